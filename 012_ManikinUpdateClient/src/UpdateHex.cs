/*
 * Programs a module's firmware from its file. iHexConv turns the file into data rows, then the
 * module is selected and its bootloader initialized. Each row is sent in turn, and the update ends
 * with the CRC from the converter. Progress counts one unit per row plus six for the fixed stages.
 * Each remote failure also appends the module name and the client's last error to
 * m_ExceptionMessages, which getExceptionMessages returns.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Diagnostics;
using ManikinUpdateClient.Properties;
using System.Threading;

namespace ManikinUpdateClient
{
    class UpdateHex : UpdateModuleBaseClass
    {
        /// <summary>
        /// Grows across calls on the same instance and is never cleared here, so one object
        /// collects the failures of every module it updated.
        /// </summary>
        StringBuilder m_ExceptionMessages = new StringBuilder();

        public bool doUpdate(string ModuleName, Filecontrol ModuleFileControl, ref UpdateService.RemotingClient remClient)
        {
            string strModuleName = getFullModuleName(ModuleName);
            if (ModuleFileControl.getFileName == null)
            {
                m_EndMessage = generateEndMessage(ModuleName, Resources.NoUpdateAvailable);
                return true;
            }

            iHexConv hexConv = new iHexConv(ModuleFileControl.getFileName);
            ArrayList hexFile = new ArrayList();
            // The row layout is chosen by module name; every name other than these two gets the
            // makePIC24Hrows layout.
            if (ModuleName == "Compressorboard" || ModuleName == "Pulseboard")
            {
                hexFile = hexConv.makeSTM32rows(128);
            }
            else
            {
                hexFile = hexConv.makePIC24Hrows();
            }
            // The CRC is taken from the converter after the rows are built and is sent only with
            // EndUpdate at the end.
            ushort checkSum = hexConv.getCRC();

            // With 100 rows the maximum is 106. The value starts at 1 and reaches 5 after
            // selection, boot initialization, the bootloader reply and copy preparation. It
            // reaches 105 after the last row and 106 on success.
            setModuleProgressMax = hexFile.Count + 6;
            setModuleProgressValue = 1;

            setProgressText = string.Format(Resources.ProgressInitContact0, strModuleName);

            if (m_Shutdown)
                return false;

            if (remClient.SelectModule(ModuleName) == false)
            {
                m_ExceptionMessages.Append(ModuleName + ":");
                m_ExceptionMessages.Append(remClient.getLastError + Environment.NewLine);
                if (m_Shutdown == false)
                {
                    setProgressText = string.Format(Resources.ProgressInitContactFailed0, strModuleName);
                    m_EndMessage = generateEndMessage(ModuleName, Resources.FailedInitContact);
                }
                return false;

            }

            try
            {
                // Sent as "<module>;-;<version>". Any exception is swallowed, so the update
                // continues without the version.
                string strVersion = ModuleName + ";-;" + ModuleFileControl.getVersion;
                remClient.SetParameter("version", strVersion);
            }
            catch
            {

            }

            setModuleProgressValue = getModuleProgressValue + 1;

            setProgressText = string.Format(Resources.ProgressInitBoot0, strModuleName);
            if (m_Shutdown)
                return false;
            if (remClient.InitializeUpdate() == false)
            {
                m_ExceptionMessages.Append(ModuleName + ":");
                m_ExceptionMessages.Append(remClient.getLastError + Environment.NewLine);
                if (m_Shutdown == false)
                {
                    Console.WriteLine("ERROR: " + remClient.getLastError);
                    setProgressText = string.Format(Resources.ProgressInitBootFailed0, strModuleName);
                    m_EndMessage = generateEndMessage(ModuleName, Resources.FailedInitBootLoad);
                }
                return false;
            }
            Thread.Sleep(50);
            setModuleProgressValue = getModuleProgressValue + 1;

            string strBootLoaderVer = remClient.GetBootLoaderVer();
            if (m_Shutdown)
                return false;
            if (strBootLoaderVer == null)
            {
                m_ExceptionMessages.Append(ModuleName + ":");
                m_ExceptionMessages.Append(remClient.getLastError + Environment.NewLine);
                if (m_Shutdown == false)
                {
                    Console.WriteLine("ERROR: " + remClient.getLastError);
                    setProgressText = string.Format(Resources.ProgressInitBootFailed0, strModuleName);
                    m_EndMessage = generateEndMessage(ModuleName, Resources.FailedInitBootLoad);
                }

                return false;
            }

            setModuleProgressValue = getModuleProgressValue + 1;
            setProgressText = string.Format(Resources.ProgressPrepCopy, strModuleName);
            if (m_Shutdown)
                return false;
            setModuleProgressValue = getModuleProgressValue + 1;
            setProgressText = string.Format(Resources.Programming0, strModuleName);

            Stopwatch s = new Stopwatch();
            
            // Rows go one per TransferData call in list order, with a 50 ms pause after each, so
            // 100 rows take at least five seconds. m_Shutdown is checked before every row, and the
            // first rejected row ends the update with no retry.
            foreach (byte[] arrDatarow in hexFile)
            {
                if (m_Shutdown)
                    return false;
                if (remClient.TransferData(arrDatarow) == false)
                {
                    m_ExceptionMessages.Append(ModuleName + ":");
                    m_ExceptionMessages.Append(remClient.getLastError + Environment.NewLine);
                    if (m_Shutdown == false)
                    {
                        setProgressText = string.Format(Resources.ProgressProgramFailed0, strModuleName);
                        m_EndMessage = generateEndMessage(ModuleName, Resources.FailedFlash);
                    }
                    return false;
                }

                Thread.Sleep(50);
                setModuleProgressValue = getModuleProgressValue + 1;

             }

            setProgressText = string.Format(Resources.ProgressStarting0, strModuleName);

            if (m_Shutdown)
                return false;
            if (remClient.EndUpdate(checkSum) == false)
            {
                m_ExceptionMessages.Append(ModuleName + ":");
                m_ExceptionMessages.Append(remClient.getLastError + Environment.NewLine);
                if (m_Shutdown == false)
                {
                    setProgressText = string.Format(Resources.ProgressStartFailed0, strModuleName);
                    m_EndMessage = generateEndMessage(ModuleName, Resources.FailedStart);
                }
                return false;
            }
            setProgressText = string.Format(Resources.ProgressSuccess0, strModuleName);

            m_EndMessage = generateEndMessage(ModuleName, Resources.Success);
            setModuleProgressValue = getModuleProgressMax;

            return true;
        }

        /// <summary>
        /// Returns every "module:error" line appended so far, or an empty string if nothing failed.
        /// </summary>
        public string getExceptionMessages
        {
            get
            {
                return m_ExceptionMessages.ToString();
            }
        }
    }
}
