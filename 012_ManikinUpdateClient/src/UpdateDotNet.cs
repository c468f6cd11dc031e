/*
 * Installs the .NET package on a manikin through the remoting client. It selects the "DotNet"
 * module, uploads the installer, starts it and polls its progress. Success is decided by asking
 * the target whether .NET 4 is installed, ten seconds after polling ends, not by how the polling
 * went.
 */
using System;
using System.Threading;

namespace ManikinUpdateClient
{
    class UpdateDotNet : UpdateModuleBaseClass
    {
        const string ModuleName = "DotNet";

        ////Start Update
        public bool doUpdate(Filecontrol ModuleFileControl, ref UpdateService.RemotingClient remClient)
        {
             string strModuleName = getFullModuleName(ModuleName);

             if (ModuleFileControl.getFileName == null)
             {
                 m_EndMessage = generateEndMessage(ModuleName, Properties.Resources.NoUpdateAvailable);
                 return true;
             }

            // Size plus 100, with 100 already counted for contacting the module; the reply from
            // startDotNetInstall later replaces both.
            setModuleProgressMax = (int)ModuleFileControl.getSize + 100;
            setModuleProgressValue = 100;

            setProgressText = string.Format(Properties.Resources.ProgressInitContact0, strModuleName);
            
            // Selection is tried once, with no retries.
            if(!remClient.SelectModule(ModuleName))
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

            setProgressText = string.Format(Properties.Resources.ProgressUpdate0, strModuleName);
            string tmp;
            tmp = remClient.startDotNetInstall();
            if (tmp == null)
            {
                if (m_Shutdown == false)
                {
                    setProgressText = string.Format(Properties.Resources.ProgressUpdateFailed0, strModuleName);
                    m_EndMessage = generateEndMessage(ModuleName, Properties.Resources.FailedStart);
                }
               
                return false;
            }

            // Field 0 of the reply becomes the maximum and field 2 the current value, as in
            // "300;x;0". This parsing lies outside the try, so a malformed reply throws out of
            // doUpdate.
            string[] progress = tmp.Split(';');
            int progressMax = int.Parse(progress[0]);
            setModuleProgressMax = progressMax;
            setModuleProgressValue = int.Parse(progress[2]);

            // Errors while polling or ending the update are swallowed; the installation check
            // after the pause decides the result.
            try
            {
                int status;
                do
                {
                    status = int.Parse(remClient.GetProgressStatus());
                    setModuleProgressValue = status;
                }
                while (status<progressMax);

                remClient.EndUpdate();
            }
            catch
            {
            }

            System.Threading.Thread.Sleep(10000);

            if (remClient.isDotNet4Installed())
            {
                m_EndMessage = generateEndMessage(ModuleName, Properties.Resources.Success);
            }
            else
            {
                m_EndMessage = generateEndMessage(ModuleName, Properties.Resources.FailedDotNet);
                return false;
            }
            return true;
        }
    }
}
