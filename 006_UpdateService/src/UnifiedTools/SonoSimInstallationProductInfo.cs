namespace UnifiedTools
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using Microsoft.Win32;

    /// <summary>
    /// Class that takes care of lookup and download functionality for SonoSim
    /// </summary>
    public class SonoSimInstallationProductInfo : InstallationProductInfo
    {
        /// <summary>
        /// Registry key to find sonosim
        /// </summary>
        private const string _toolRegistry = @"HKEY_CURRENT_USER\Software\SonoSim\SonoSimController";

        /// <summary>
        /// Name of the product to find in the updater infos
        /// </summary>
        private const string _productName = "SonoSim";

        /// <summary>
        /// Location of sonosim.exe
        /// </summary>
        private string _tool;

        /// <summary>
        /// Release notes URL reported by sonosim
        /// </summary>
        private string info;

        /// <summary>
        /// Initializes a new instance of the <see cref="SonoSimInstallationProductInfo"/> class.
        /// </summary>
        public SonoSimInstallationProductInfo()
        {
            try
            {
                this.ProductName = _productName;
                this.Icon = null;
                this.MainRegistryPath = _toolRegistry;

                // try to read sonosim path
                _tool = Microsoft.Win32.Registry.GetValue(_toolRegistry, "location", null) as string;
                this.Installed = _tool != null;
                if (this.Installed && _tool != null)
                {
                    // A null result leaves Version null, and the product still counts as
                    // installed.
                    this.Version = ExecuteTool("--current-version", false);

                    if (this.Version != null)
                    {
                        this.Version = this.Version.Trim();
                    }

                    this.InstallPath = System.IO.Path.GetDirectoryName(_tool);
                    this.MainExecutable = _tool;
                }
            }
            catch
            {
                this.Installed = false;
            }
        }

        /// <summary>
        /// Gets a string that can be launched by cmd to launch sonosim in termainl mode with certain arguments
        /// </summary>
        /// <param name="arguments">Optional parameter to attach</param>
        /// <returns>String that can be used inside a cmd line</returns>
        public string GetToolString(string arguments = null)
        {
            if (arguments == null)
            {
                return _tool;
            }

            // With no tool path, null is returned. The lock below needs a non-null object.
            if (_tool == null)
            {
                return _tool;
            }

            lock (_tool)
            {
                return "\"" + _tool + "\" " + arguments;
            }
        }

        /// <summary>
        /// Executes sonosim in command line mode and returns the output if correctly executed
        /// </summary>
        /// <param name="arguments">The parameters to hand in</param>
        /// <param name="elevate">If true, the app is expected to run elevated</param>
        /// <returns>Result of the execution or null</returns>
        protected string ExecuteTool(string arguments, bool elevate = false)
        {
            if (_tool == null)
            {
                return null;
            }

            // When the host is NetworkRunner or NetworkSelector, the tool is never run and null is
            // returned.
            if (System.Environment.CommandLine.Contains("NetworkRunner") || System.Environment.CommandLine.Contains("NetworkSelector"))
            {
                return null;
            }

            try
            {
                lock (_tool)
                {
                    if (StaticLogCallback != null)
                    {
                        StaticLogCallback.Invoke("ExecuteTool " + arguments);
                    }

                    // In the MDT step (the "/showproductinstall" argument) no executables are run,
                    // so every query returns null.
                    if (System.Environment.CommandLine != null && System.Environment.CommandLine.Contains("/showproductinstall"))
                    {
                        if (StaticLogCallback != null)
                        {
                            StaticLogCallback.Invoke("Don't call sonosim during MDT");
                        }

                        return null; // no executables when in MDT step
                    }
                }
            }
            catch (Exception)
            {
            }

            // "sysnative" makes a 32-bit process start the 64-bit cmd.exe instead of the
            // redirected SysWOW64 copy.
            ProcessStartInfo startInfo = new ProcessStartInfo(System.Environment.ExpandEnvironmentVariables("%windir%") + "\\sysnative\\cmd.exe");
            startInfo.Arguments = "/C \"" + _tool + "\" " + arguments;

            startInfo.WorkingDirectory = this.InstallPath;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = true;

            // Elevation needs ShellExecute with the "runas" verb. That rules out output
            // redirection, so an elevated call can only report success, returning an empty string,
            // or failure, returning null.
            if (elevate)
            {
                // Start the process with elevated privileges to perform the upgrade
                startInfo.FileName = _tool;
                startInfo.Arguments = arguments;
                startInfo.Verb = "runas"; // if this is defined, runs as administrator if not handled
                startInfo.UseShellExecute = true;
                startInfo.RedirectStandardOutput = false;
                startInfo.CreateNoWindow = false;
                startInfo.WindowStyle = ProcessWindowStyle.Normal;
            }

            string read = string.Empty;

            Process p;
            try
            {
                p = Process.Start(startInfo);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                if (!elevate)
                {
                    throw;
                }

                // elevation was declined, so the elevated call failed
                return null;
            }

            if (elevate)
            {
                p.WaitForExit();
            }
            else
            {
                // Output lines are joined without separators, so multi-line output arrives as one
                // string.
                while (!p.StandardOutput.EndOfStream)
                {
                    read += p.StandardOutput.ReadLine();
                }

                p.WaitForExit();
            }

            // Any non-zero exit code is turned into null, regardless of the output.
            if (p.ExitCode != 0)
            {
                return null;
            }

            return read;
        }

        /// <summary>
        /// Initializes updates for all normal Installers that have a Updater.txt in their installation directory
        /// </summary>
        /// <returns>Whether could setup a auto update</returns>
        public override bool InitializeAutoUpdate()
        {
            if (File.Exists(_tool))
            {
                // do a self update
                if (ExecuteTool("--self-update", false) == null)
                {
                    ExecuteTool("--self-update", true);
                }

                // re-read the exe location now
                _tool = Microsoft.Win32.Registry.GetValue(_toolRegistry, "location", null) as string;

                this.info = ExecuteTool("--release-notes-url", false);

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Retrieve the Update Zip or Setup.exe URL
        /// </summary>
        /// <param name="fullUpdate">If tru get links to the big update file</param>
        /// <param name="location">Which location to query for</param>
        /// <param name="customBetaLocation">Custom Beta Internal name</param>
        /// <returns>Url with the file</returns>
        public override string GetUpdateDownloadURL(bool fullUpdate, AutoUpdateLocationEnum location, string customBetaLocation = null)
        {
            if (fullUpdate)
            {
                // no full update. it IS the update
                return null;
            }

            // see if sonosim has the info ready...
            try
            {
                string result = ExecuteTool("--download-url", false);
                if (result != null && result.StartsWith("http"))
                {
                    return "cmd://\"" + _tool + "\" --download-url";
                }
            }
            catch
            {
            }

            // When the tool cannot supply a download link, this fixed page is returned instead.
            return @"http://upgrade.sonosim.com/Software/";
        }

        /// <summary>
        /// Retrieve the URL with the plain text version numbers
        /// </summary>
        /// <param name="fullUpdate">If tru get links to the big update file</param>
        /// <param name="location">Which location to query for</param>
        /// <param name="customBetaLocation">Custom Beta Internal name</param>
        /// <returns>Url with the version number</returns>
        public override string GetUpdateVersionURL(bool fullUpdate, AutoUpdateLocationEnum location, string customBetaLocation = null)
        {
            if (fullUpdate)
            {
                // no full update. it IS the update
                return null;
            }

            // An empty string, not null, is returned during MDT or when the tool is missing.
            if (System.Environment.CommandLine != null && System.Environment.CommandLine.Contains("/showproductinstall"))
            {
                if (StaticLogCallback != null)
                {
                    StaticLogCallback.Invoke("GetUpdateVersionURL: Don't call sonosim during MDT");
                }

                // no sonosim stuff during mdt...
                return string.Empty;
            }

            if (_tool == null)
            {
                return string.Empty;
            }

            lock (_tool)
            {
                return "cmd://\"" + _tool + "\" --latest-version";
            }
        }

        /// <summary>
        /// Returns the update information URL depending on the location
        /// </summary>
        /// <param name="location">Which location to report</param>
        /// <param name="customBetaLocation">Custom Beta Internal name</param>
        /// <returns>Information URL</returns>
        public override string GetUpdateInformationURL(AutoUpdateLocationEnum location, string customBetaLocation = null)
        {
            return this.info;
        }

        /// <summary>
        /// Callback for automatic installation of upgrades
        /// </summary>
        /// <param name="targetFile">Setup.exe for rewriting</param>
        /// <param name="success">Returns whether the rewriting was successful</param>
        /// <param name="error">Returns possible errors</param>
        /// <returns>Whether to rewrite the file or if done within class copy (false)</returns>
        public override bool InstallDownloadedFile(string targetFile, out bool success, out string error)
        {
            // The upgrade always runs elevated. Returning true means the class handles
            // installation itself, and success reflects only a zero exit code.
            string result = ExecuteTool("--upgrade \"--upgrade-path=" + targetFile + "\"", true);

            success = result != null;
            error = null;

            return true;
        }

        /// <summary>
        /// Called when the setup.exe will protest when launched interactively
        /// </summary>
        /// <returns>True if the download is complete and the Switch to the Setup.exe should be done now</returns>
        public override bool IsDownloadSeparate()
        {
            try
            {
                // see if sonosim has the info ready...
                string result = ExecuteTool("--download-url", false);
                if (result != null && result.StartsWith("http"))
                {
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Get the update size in bytes
        /// </summary>
        /// <returns>Amount of bytes</returns>
        public long GetUpdateSize()
        {
            string result = null;
            try
            {
                result = ExecuteTool("--upgrade-download-size", false);
                // Any failure, including missing or non-numeric output, gives a size of 0.
                return int.Parse(result);
            }
            catch
            {
                // if still trouble return some defau;lt
                return 0;
            }
        }

        /// <summary>
        /// Gets the URL to sonosim's case legend URL
        /// </summary>
        /// <returns>URL or empty string</returns>
        public string GetCaseLegendsURL()
        {
            string result = null;
            try
            {
                result = ExecuteTool("--case-legend-url", false);
                return result;
            }
            catch
            {
                // if still trouble return some defau;lt
                return string.Empty;
            }
        }
    }
}
