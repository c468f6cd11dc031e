/*
 * Runs a received installer as a separate process and watches it through its window, as a
 * singleton. saveInstallerTodisk writes SOM_install.exe to the temp folder, and startInstall
 * starts it, finds its progress-bar child window through WindowsMessages by trying two main-window
 * captions, and returns the bar's range and position. GetProgressStatus and CloseNSIS reuse the
 * winMessages object and the handle that startInstall stored, so startInstall has to run first.
 */
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Configuration;
using System.Threading;

namespace UpdateService
{
    public sealed class ControlNSIS
    {
        private static readonly ControlNSIS instance = new ControlNSIS();
        private ControlNSIS()
        {
            // GetTempPath ends with a directory separator, so the file name can be appended
            // directly.
            StringBuilder path = new StringBuilder();
            path.Append(Path.GetTempPath().ToString());
            path.Append("SOM_install.exe");
            m_InstallerPath = path.ToString();
        }

        public static ControlNSIS Instance
        {
            get
            {
                return instance;
            }
        }

        int m_ProgressBarHandle;
        string m_InstallerPath;
        WindowsMessages winMessages;

        public string getLog()
        {
            // Reads the whole configured log in 2048-byte chunks as ASCII; a missing file throws.
            using (FileStream logFile = new FileStream(ConfigurationManager.AppSettings.Get("PathToInstallLog"), FileMode.Open))
            {
                byte[] bytes = new byte[2048];
                StringBuilder stringBuff = new StringBuilder();
                int readBytes = 0;
                while ((readBytes = logFile.Read(bytes, 0, bytes.Length)) != 0)
                {
                    stringBuff.Append(Encoding.ASCII.GetString(bytes, 0, readBytes));
                }
                return stringBuff.ToString();
            }
        }

        public bool saveInstallerTodisk(byte[] data)
        {
            // create a new file and write the data
            FileStream installerFile = new FileStream(m_InstallerPath, FileMode.Create);
            installerFile.Write(data, 0, data.Length);
            installerFile.Close();
            return true;
        }


        public string startInstall()
        {
            // The search gives the window about 2 s to appear, then polls up to 30 more rounds 500
            // ms apart, checking the old caption first and then the new one each round, for
            // roughly 17 s in all.
            int trying = 0;
            Process.Start(m_InstallerPath);
            Thread.Sleep(2000);

            winMessages = new WindowsMessages();
            //for old installers
            winMessages.searchForMainCaption = "SAPS SimSW install";
            winMessages.SearchForChildCaption = null;
            winMessages.setChildWindowClass = "msctls_progress32";
            
            trying = 0;
            while ((m_ProgressBarHandle = winMessages.SearchForChildHandle()) == 0 && trying++ < 30)
            {
                Thread.Sleep(500);
                if (m_ProgressBarHandle == 0) //the captions and class were not found. maybe its a new installer
                {
                    winMessages.searchForMainCaption = "SOM install";
                    winMessages.SearchForChildCaption = null;
                    winMessages.setChildWindowClass = "msctls_progress32";
                    m_ProgressBarHandle = winMessages.SearchForChildHandle();
                    if (m_ProgressBarHandle != 0)
                    {
                        break;
                    }
                    winMessages.searchForMainCaption = "SAPS SimSW install";
                }
            }

            // Null tells the caller that no progress bar was found, in place of the
            // low;high;position text.
            if (m_ProgressBarHandle == 0)
                return null;

            // we have a progress bar handle! gather all info and return it
            int low = winMessages.sendMessage(m_ProgressBarHandle, (int)WindowsMessages.Msgs.PBM_GETRANGE, 0, 0);
            int high = winMessages.sendMessage(m_ProgressBarHandle, (int)WindowsMessages.Msgs.PBM_GETRANGE, 1, 0);
            int pos = winMessages.sendMessage(m_ProgressBarHandle, (int)WindowsMessages.Msgs.PBM_GETPOS, 0, 0);
            // The result looks like "0;100;0": the two range values read with the 0 and 1
            // arguments, then the current position.
            StringBuilder sb = new StringBuilder();
            sb.Append(low);
            sb.Append(";");
            sb.Append(high);
            sb.Append(";");
            sb.Append(pos);
            return sb.ToString();
        }

        public string GetProgressStatus()
        {
            // Sends to the handle found by startInstall and returns the raw position as text.
            return winMessages.sendMessage(m_ProgressBarHandle, (int)WindowsMessages.Msgs.PBM_GETPOS, 0, 0).ToString();
        }

        public bool CloseNSIS()
        {
            // Looks for a Button child captioned "&Close" under the main window found during
            // startInstall; false means there was no such button to press.
            winMessages.setChildWindowClass = "Button";
            
            winMessages.SearchForChildCaption = "&Close"; // old installer
            int childWinHandle = winMessages.SearchForChildHandle();

            if (childWinHandle == 0)
            {
               return false;
            }

            winMessages.sendMessage(childWinHandle, 0x00F5, 0, 0);
            return true;
        }

        /// <summary>
        /// testing purpose only. please do not use it
        /// </summary>
        internal string startInstall(string path)
        {
            // The new path replaces m_InstallerPath for all later calls on the singleton.
            m_InstallerPath = path;
            return startInstall();
        }
    }
}
