/*
 * Flashes a base board module over the remoting client in fixed stages. It selects the module,
 * sends its version, passes the file size and initializes the update. It then reads the bootloader
 * version, uploads the file, waits for programming to finish and ends the update. Each stage
 * checks m_Shutdown and returns false without an end message while shutting down; other failures
 * set a progress text and end message. A missing file counts as "no update available" and returns
 * true.
 */
using System;
using System.Linq;
using ManikinUpdateClient.Properties;

namespace ManikinUpdateClient
{
    class UpdateBaseBoard:UpdateModuleBaseClass
    {
        public bool doUpdate(string ModuleName, Filecontrol ModuleFileControl, ref UpdateService.RemotingClient remClient)
        {
            string strModuleName = getFullModuleName(ModuleName);

            
            if (ModuleFileControl.getFileName == null)
            {
                m_EndMessage = generateEndMessage(ModuleName, Resources.NoUpdateAvailable);
                return true;
            }

            ////Start Update
            setModuleProgressMax = (int)ModuleFileControl.getSize + 100 + 400;
            setModuleProgressValue = 100;

            setProgressText = string.Format(Resources.ProgressInitContact0, strModuleName);

            if (m_Shutdown)
                return false;

            if(!remClient.SelectModule(ModuleName))
            {
                if (m_Shutdown == false)
                {
                    setProgressText = string.Format(Resources.ProgressInitContactFailed0, strModuleName);
                    m_EndMessage = generateEndMessage(ModuleName, Resources.FailedInitContact);
                }
                return false;
            }

            try
            {
                // Sent as "<module>;-;<version>". Any exception here is swallowed, so a failure to
                // set the version does not stop the update.
                string strVersion = ModuleName + ";-;" + ModuleFileControl.getVersion;
                remClient.SetParameter("version", strVersion);
            }
            catch
            {

            }

            setModuleProgressValue = getModuleProgressValue + 100;

            setProgressText = string.Format(Resources.ProgressInitBoot0, strModuleName);
            if (m_Shutdown)
                return false;
            remClient.SetBaseboardFileSize(ModuleFileControl.getSize);
            if (remClient.InitializeUpdate() == false)
            {
                if (m_Shutdown == false)
                {
                    Console.WriteLine("ERROR: " + remClient.getLastError);
                    setProgressText = string.Format(Resources.ProgressInitBootFailed0, strModuleName);
                    m_EndMessage = generateEndMessage(ModuleName, Resources.FailedInitBootLoad);
                }
                return false;
            }

            setModuleProgressValue = getModuleProgressValue + 100;

            string strBootLoaderVer = remClient.GetBootLoaderVer();
            if (m_Shutdown)
                return false;
            if (strBootLoaderVer == null)
            {
                if (m_Shutdown == false)
                {
                    Console.WriteLine("ERROR: " + remClient.getLastError);
                    setProgressText = string.Format(Resources.ProgressInitBootFailed0, strModuleName);
                    m_EndMessage = generateEndMessage(ModuleName, Resources.FailedInitBootLoad);
                }
               
                return false;
            }

            setModuleProgressValue = getModuleProgressValue + 100;
            if (m_Shutdown)
                return false;
            //copy file
            setProgressText = string.Format(Resources.ProgressUpload0, strModuleName);
            if (!remClient.TransferData(ModuleFileControl.getContent()))
            {
                if (m_Shutdown == false)
                {
                    setProgressText = string.Format(Resources.ProgressUploadFailed0, strModuleName);
                    m_EndMessage = generateEndMessage(ModuleName, Resources.FailedUpload);
                }
                return false;
            }

            setModuleProgressValue = getModuleProgressValue + 100;
            setProgressText = string.Format(Resources.Programming0, strModuleName);
            string progress = null;

            // Each status reply is split on ';', and a numeric field sets the value to that number
            // plus 6. A field containing DONE or ABORT sets it to size plus 6 and ends the loop.
            // "ABORT -Bad sim format" in the reply fails the update first, and any other
            // non-numeric field makes int.Parse throw out of doUpdate. While shutting down,
            // replies are not parsed and the loop ends only on a reply that is exactly "DONE".
            do
            {
                progress = remClient.GetProgressStatus();
                if (!m_Shutdown)
                {
                    if (progress.Contains("ABORT -Bad sim format"))
                    {
                        setProgressText = string.Format(Resources.ProgressProgramFailed0, strModuleName);
                        m_EndMessage = generateEndMessage(ModuleName, Resources.FailedFlash);
                        return false;
                    }
                    else
						if (progress!="DONE")
						{
							string[] split = progress.Split(';');
							foreach (string s in split)
							{
								if(s.Contains("DONE") || s.Contains("ABORT"))
								{
									setModuleProgressValue = (int)ModuleFileControl.getSize + 6;
									progress = "DONE";
								}
								else if (s.Length > 0)
								{
									int v = int.Parse(s);
									setModuleProgressValue = v + 6;
								}

							}
						}
                }
				
            } while (progress != "DONE");

            setProgressText = string.Format(Resources.ProgressStarting0, strModuleName);

            if (m_Shutdown)
                return false;
            if (remClient.EndUpdate() == false)
            {
                if (m_Shutdown == false)
                {
                    setProgressText = string.Format(Resources.ProgressStartFailed0, strModuleName);
                    m_EndMessage = generateEndMessage(ModuleName, Resources.FailedStart);
                }
                return false;
            }
            setProgressText = string.Format(Resources.ProgressSuccess0, strModuleName);

            m_EndMessage = generateEndMessage(ModuleName, Resources.Success);
            // On success the bar is set to its maximum, whatever value was last reported.
            setModuleProgressValue = getModuleProgressMax;

            return true;
        }
    }
}
