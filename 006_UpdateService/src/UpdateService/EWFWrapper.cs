/*
 * Runs the ewfmgr.exe tool against drive c: with different switches and reports success by looking
 * for an exact status line in its output. Each call starts a new process, reads all of its
 * standard output, waits for it to exit, and returns true only if the expected text, spacing
 * included, appears. Any exception is printed to the console and reported as false. All methods
 * share the one static process field, which each call replaces.
 */
using System;
using System.Diagnostics;

namespace UpdateService
{
    static class EwfWrapper
    {
        /// <summary>
        /// Overwritten by every call; it holds only the most recently started process.
        /// </summary>
        private static Process m_EwfMgr;

        #region Methods

        #region public

        public static bool AreEwfActive
        {
            get
            {
                try
                {
                    m_EwfMgr = new Process();
                    m_EwfMgr.StartInfo.FileName = "ewfmgr.exe";
                    m_EwfMgr.StartInfo.Arguments = "c:";
                    m_EwfMgr.StartInfo.UseShellExecute = false;
                    m_EwfMgr.StartInfo.RedirectStandardOutput = true;
                    m_EwfMgr.Start();

                    // Reading the output to its end before WaitForExit keeps the child from
                    // blocking on a full output pipe.
                    if (m_EwfMgr.StandardOutput.ReadToEnd().Contains("State           ENABLED"))
                    {
                        m_EwfMgr.WaitForExit();
                        return true;
                    }

                    m_EwfMgr.WaitForExit();
                    return false;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// True when the output shows the boot command set to COMMIT.
        /// </summary>
        public static bool setCommitFlag()
        {
            try
            {
                m_EwfMgr = new Process();
                m_EwfMgr.StartInfo.FileName = "ewfmgr.exe";
                m_EwfMgr.StartInfo.Arguments = "c: -commit";
                m_EwfMgr.StartInfo.UseShellExecute = false;
                m_EwfMgr.StartInfo.RedirectStandardOutput = true;
                m_EwfMgr.Start();

                if (m_EwfMgr.StandardOutput.ReadToEnd().Contains("Boot Command    COMMIT"))
                {
                    m_EwfMgr.WaitForExit();
                    return true;
                }

                m_EwfMgr.WaitForExit();
                return false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// True when the output contains the boot command DISABLE.
        /// </summary>
        public static bool disableEWF()
        {
            try
            {
                m_EwfMgr = new Process();
                m_EwfMgr.StartInfo.FileName = "ewfmgr.exe";
                m_EwfMgr.StartInfo.Arguments = "c: -DISABLE";
                m_EwfMgr.StartInfo.UseShellExecute = false;
                m_EwfMgr.StartInfo.RedirectStandardOutput = true;
                m_EwfMgr.Start();

                if (m_EwfMgr.StandardOutput.ReadToEnd().Contains("Boot Command    DISABLE"))
                {
                    m_EwfMgr.WaitForExit();
                    return true;
                }

                m_EwfMgr.WaitForExit();
                return false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }

        public static bool enableEWF()
        {
            try
            {
                m_EwfMgr = new Process();
                m_EwfMgr.StartInfo.FileName = "ewfmgr.exe";
                m_EwfMgr.StartInfo.Arguments = "c: -ENABLE";
                m_EwfMgr.StartInfo.UseShellExecute = false;
                m_EwfMgr.StartInfo.RedirectStandardOutput = true;
                m_EwfMgr.Start();

                if (m_EwfMgr.StandardOutput.ReadToEnd().Contains("Boot Command    ENABLE"))
                {
                    m_EwfMgr.WaitForExit();
                    return true;
                }

                m_EwfMgr.WaitForExit();
                return false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Matches the longer "DISABLED" wording, while disableEWF matches "DISABLE", which text
        /// ending in "DISABLED" also contains.
        /// </summary>
        public static bool commitAndDisableEWF()
        {
            try
            {
                m_EwfMgr = new Process();
                m_EwfMgr.StartInfo.FileName = "ewfmgr.exe";
                m_EwfMgr.StartInfo.Arguments = "c: -COMMITANDDISABLE";
                m_EwfMgr.StartInfo.UseShellExecute = false;
                m_EwfMgr.StartInfo.RedirectStandardOutput = true;
                m_EwfMgr.Start();

                if (m_EwfMgr.StandardOutput.ReadToEnd().Contains("Boot Command    DISABLED"))
                {
                    m_EwfMgr.WaitForExit();
                    return true;
                }

                m_EwfMgr.WaitForExit();
                return false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }

        #endregion

        #endregion
    }
}
