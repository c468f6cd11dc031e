/*
 * Holds the progress and status state shared by the update modules. Subclasses write progress
 * through protected setters. Each setter raises PropertyChanged with the name of the matching
 * public getter, so a listener bound to the getters sees every change. Abort only sets a flag that
 * subclasses check between steps; it does not stop a remote call already running.
 * generateEndMessage builds a one-line result that starts with the readable module name found by
 * getFullModuleName.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace ManikinUpdateClient
{
    class UpdateModuleBaseClass : INotifyPropertyChanged
    {
        private long m_ModuleProgressCompleted;
        private long m_ModuleProgressMax;
        private long m_TotalProgressCompleted;
        private long m_TotalProgressMax;
        private string m_ProgressText;
        /// <summary>
        /// Result line for the module, written by subclasses and read through getEndMessage.
        /// </summary>
        protected string m_EndMessage;
        protected bool m_Shutdown;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised on the thread that calls the setter, so listeners run there too.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        protected long setModuleProgressMax { set { m_ModuleProgressMax = value; NotifyPropertyChanged("getModuleProgressMax"); } }
        public long getModuleProgressMax { get { return m_ModuleProgressMax; } }

        protected long setModuleProgressValue { set { m_ModuleProgressCompleted = value; NotifyPropertyChanged("getModuleProgressValue"); } }
        public long getModuleProgressValue { get { return m_ModuleProgressCompleted; } }

        protected long setTotalProgressMax { set { m_TotalProgressMax = value; NotifyPropertyChanged("getTotalProgressMax"); } }
        public long getTotalProgressMax { get { return m_TotalProgressMax; } }

        protected long setTotalProgressValue { set { m_TotalProgressCompleted = value; NotifyPropertyChanged("getTotalProgressValue"); } }
        public long getTotalProgressValue { get { return m_TotalProgressCompleted; } }

        protected string setProgressText { set { m_ProgressText = value; NotifyPropertyChanged("getProgressText");} }
        public string getProgressText { get { return m_ProgressText; } }

        public string getEndMessage { get { return m_EndMessage; } }

        /// <summary>
        /// Maps a fixed set of short names to resource strings. Any other name of the form
        /// "App.&lt;name&gt;.&lt;ext&gt;" returns the part between the prefix and the last dot:
        /// "App.Foo.dll" gives "Foo" and "App.A.B.dll" gives "A.B". Everything else gives null.
        /// That includes a null name, and "App.Foo", where Substring throws and the error is
        /// logged.
        /// </summary>
        protected string getFullModuleName(string shortModuleName)
        {
            switch (shortModuleName)
            {
                case "DrugEvent":
                    return Properties.Resources.ModuleIV;                    
                case "Headboard":
                    return Properties.Resources.ModuleHead;                    
                case "ValveControl":
                    return Properties.Resources.ModuleValveControl;
                case "Legboard":
                    return Properties.Resources.ModuleLegBoard;
                case "Compressorboard":
                    return Properties.Resources.ModuleCompressorBoard;
                case "Pulseboard":
                    return Properties.Resources.ModulePulseBoard;
                case "Baseboard":
                    return Properties.Resources.ModuleBaseBoard;
                case "SOM":
                    return Properties.Resources.ModuleSOM;
                case "FileSystem":
                    return Properties.Resources.ModuleFileSystem;
                case "DotNet":
                    return Properties.Resources.ModuleDotNet;
                default:
                    try
                    {
                        if (shortModuleName.StartsWith("App."))
                        {
                            string strAppReferenceDLL;
                            strAppReferenceDLL = shortModuleName.Substring("App.".Length);
                            strAppReferenceDLL = strAppReferenceDLL.Substring(0, strAppReferenceDLL.LastIndexOf('.'));
                            return strAppReferenceDLL;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex, "error");
                    }                       
                    return null;
            }
        }
       
        public string generateEndMessage(string a_ModuleName, string a_Message)
        {            
            // A null full name gives an empty builder, so the tab rule below still applies and the
            // message starts with tabs.
            StringBuilder stringBuilder = new StringBuilder(getFullModuleName(a_ModuleName));
            // Longer names get fewer tabs: over 19 characters gets one tab, 10 to 19 gets two, and
            // up to 9 gets three. For example, a 12-character name yields name + "\t\t: " +
            // message.
            if (stringBuilder.Length > 19)
            {
                stringBuilder.Append("\t: ");
            }
            else if (stringBuilder.Length > 9)
            {
                stringBuilder.Append("\t\t: ");
            }
            else
            {
                stringBuilder.Append("\t\t\t: ");
            }
            stringBuilder.Append(a_Message);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Only sets the flag; subclasses check it between steps.
        /// </summary>
        public void Abort()
        {
            m_Shutdown = true;            
        }
    }
}
