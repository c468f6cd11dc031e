/*
 * Uploads an application package to a manikin module through the remoting client and drives its
 * installation, reporting progress and a final message through the UpdateModuleBaseClass members.
 * A missing file counts as "no update" and succeeds. Otherwise doUpdate selects the module, sends
 * the whole file and passes the file name and the XML-serialized PatchProductInfo as parameters.
 * It then starts the install and polls until the install reports completion. Every failure returns
 * false, and the failure texts are set only when no shutdown is in progress.
 */
using System;
using System.Text;
using System.Threading;
using UnifiedTools_CS;
using System.Xml.Serialization;
using System.IO;


namespace ManikinUpdateClient
{
    class UpdateApplication : UpdateModuleBaseClass
    {
        private string ModuleName = "";
        private PatchProductInfo info;
        private string filenameWithoutExtension ;

        public UpdateApplication(string aModuleName, string aFilenameWithoutExtension, PatchProductInfo aInfo)
        {
            ModuleName = aModuleName;
            info = aInfo;
            filenameWithoutExtension = aFilenameWithoutExtension;

        }

        public bool doUpdate(Filecontrol ModuleFileControl, ref UpdateService.RemotingClient remClient)
        {
            string strModuleName = getFullModuleName(ModuleName);

            if(ModuleFileControl.getFileName == null)
            {
                m_EndMessage = generateEndMessage(ModuleName, Properties.Resources.NoUpdateAvailable);
                return true;
            }

            //Start Update

            setModuleProgressMax = (int)ModuleFileControl.getSize + 100;
            // The maximum is file size plus 100, and starting at 100 counts that share as used by
            // contacting the module.
            setModuleProgressValue = 100;

            setProgressText = string.Format(Properties.Resources.ProgressInitContact0, strModuleName);

            bool SelectOK = false;
            // Selection is tried up to ten times, each after a one-second pause, so a module that
            // never answers fails after about ten seconds.
            for(int i=0;i<10;i++)
            {
                Thread.Sleep(1000);
                if(remClient.SelectModule(ModuleName))
                {
                    SelectOK = true;
                    break;
                }
            }
            

            if(!SelectOK)
            {
                if (m_Shutdown == false)
                {
                    setProgressText = string.Format(Properties.Resources.ProgressInitContactFailed0, strModuleName);
                    m_EndMessage = generateEndMessage(ModuleName, Properties.Resources.FailedInitContact);
                }
                return false;
            }

            setProgressText = string.Format(Properties.Resources.ProgressUpload0, strModuleName);

            if (!remClient.TransferData(ModuleFileControl.getContent()))
            {
                if (m_Shutdown == false)
                {
                    setProgressText = string.Format(Properties.Resources.ProgressUploadFailed0, strModuleName);
                    m_EndMessage = generateEndMessage(ModuleName, Properties.Resources.FailedUpload);
                }
                return false;
            }

            // These parameters are set only after a successful transfer and before startSOMInstall
            // is called.
            remClient.SetParameter("filename", filenameWithoutExtension);

            XmlSerializer ser = new XmlSerializer(typeof(PatchProductInfo));
            
            MemoryStream stream = new MemoryStream();
            ser.Serialize(stream, info);

            // The serialized bytes are decoded as UTF-8 so the XML can be passed as a string
            // parameter.
            string infoOutput = Encoding.UTF8.GetString(stream.ToArray());

            remClient.SetParameter("info", infoOutput);

            setProgressText = string.Format(Properties.Resources.ProgressUpdate0, strModuleName);
            string tmp;
            tmp = remClient.startSOMInstall();
            if (tmp == null)
            {
                if (m_Shutdown == false)
                {
                    Console.WriteLine(remClient.getLastError);
                    setProgressText = string.Format(Properties.Resources.ProgressUpdateFailed0, strModuleName);
                    m_EndMessage = generateEndMessage(ModuleName, Properties.Resources.FailedStart);
                }

                return false;
            }

            try
            {

                // The start reply is split on ';'. Field 0 is the progress maximum and field 2 the
                // current value, so "500;x;20" sets 500 and 20. Polling runs until a status
                // reaches the maximum, and a malformed reply or status ends in the catch as a
                // failed start.
                string[] progress = tmp.Split(';');
                int progressMax = int.Parse(progress[0]);
                setModuleProgressMax = progressMax;
                setModuleProgressValue = int.Parse(progress[2]);
                int status;
                do
                {
                    status = int.Parse(remClient.GetProgressStatus());
                    setModuleProgressValue = status;
                }
                while (status < progressMax);

                remClient.EndUpdate();
            }
            catch
            {
                if (m_Shutdown == false)
                {
                    setProgressText = string.Format(Properties.Resources.ProgressUpdateFailed0, strModuleName);
                    m_EndMessage = generateEndMessage(ModuleName, Properties.Resources.FailedStart);
                }
                return false;
            }

            m_EndMessage = generateEndMessage(ModuleName, Properties.Resources.Success);

            return true;
        }


    }
}
