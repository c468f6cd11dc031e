/*
 * Runs the SOM update through a RemotingClient. It selects the module, uploads the file content
 * and starts the install, then polls progress until the reported value reaches the maximum the
 * install returned. Each failure returns false, and sets a progress text and end message only when
 * the module was not aborted. On success it waits two minutes before reporting success.
 */
using ManikinUpdateClient.Properties;
using System;
using System.Threading;
using UpdateService;

namespace ManikinUpdateClient
{
    class UpdateSOM : UpdateModuleBaseClass
    {
        private const String ModuleName = "SOM";

        /// <summary>
        /// A file control without a file name counts as success and sets a "no update" end message.
        /// </summary>
        public bool doUpdate(Filecontrol ModuleFileControl, ref RemotingClient remClient)
        {
            String fullModulename = getFullModuleName(ModuleName);
            if (ModuleFileControl.getFileName == null)
            {
                m_EndMessage = generateEndMessage(ModuleName, Resources.NoUpdateAvailable);
                return true;
            }

            // Until the install reports its own range, the bar uses the file size plus 100, with
            // 100 already counted as done.
            setModuleProgressMax = (int)ModuleFileControl.getSize + 100;
            setModuleProgressValue = 100;
            setProgressText = string.Format(Resources.ProgressInitContact0,fullModulename);
            if (!remClient.SelectModule(ModuleName))
            {
                if (!m_Shutdown)
                {                    
                    setProgressText = string.Format(Resources.ProgressInitContactFailed0, fullModulename);
                    m_EndMessage = generateEndMessage(ModuleName, Resources.FailedInitContact);
                }
                return false;
            }
            setProgressText = string.Format(Resources.ProgressUpload0, fullModulename);
            if (!remClient.TransferData(ModuleFileControl.getContent()))
            {
                if (!m_Shutdown)
                {
                    setProgressText = string.Format(Resources.ProgressUploadFailed0,fullModulename);
                    m_EndMessage = generateEndMessage(ModuleName, Resources.FailedUpload);
                }
                return false;
            }
            setProgressText = string.Format(Resources.ProgressUpdate0, fullModulename);
            // A null reply means the install did not start; the client's last error goes to the
            // console.
            string returnValues = remClient.startSOMInstall();
            if (returnValues == null) {
                if (!m_Shutdown)
                {
                    Console.WriteLine(remClient.getLastError);
                    setProgressText = string.Format(Resources.ProgressUpdateFailed0,fullModulename);
                    m_EndMessage = generateEndMessage(ModuleName, Resources.FailedStart);                    
                }
                return false;
            }

            // Parse errors, missing reply fields and exceptions from the remote calls in this
            // block all land in the catch below and are reported as a failed start.
            try
            {
                // The start reply is semicolon-separated: field 0 is the new progress maximum and
                // field 2 the starting value, while field 1 is not read. For example, "500;x;20"
                // sets the maximum to 500 and the value to 20.
                string[] updValues = returnValues.Split(';');
                int updMax = Int32.Parse(updValues[0]);
                setModuleProgressMax = updMax;
                setModuleProgressValue = Int32.Parse(updValues[2]);

                int progressCount;
                do
                {
                    // Polls with no delay until the reported count is at least the maximum; a
                    // non-numeric reply throws.
                    progressCount = Int32.Parse(remClient.GetProgressStatus());
                    setModuleProgressValue = progressCount;
                }
                while (progressCount < updMax);

                remClient.EndUpdate();
            }
            catch
            {
                if (!m_Shutdown)
                {
                    setProgressText = string.Format(Resources.ProgressUpdateFailed0, fullModulename);
                    m_EndMessage = generateEndMessage(ModuleName, Resources.FailedStart);
                }
                return false;
            }

            Thread.Sleep(120000); // wait 2 minutes to give SOM time to restart
            m_EndMessage = generateEndMessage(ModuleName, Resources.Success);
            return true;
        }
    }
}
