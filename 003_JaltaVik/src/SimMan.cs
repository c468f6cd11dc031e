/*
 * Talks to the update service on a patient simulator PC over .NET Remoting. The constructor
 * registers one TCP client channel per process, named with a start-time tick suffix, and obtains a
 * proxy to the remote UpdateService object. Every public method then calls through that proxy.
 * Scripts are encrypted before they are sent and run remotely, and their text output is parsed to
 * read or set the network adapter's speed and duplex. Most methods catch remote failures and turn
 * them into log entries and return values rather than exceptions.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Security.Cryptography;
using System.Text;
using System.Windows;

namespace JaltaVik
{
    class SimMan
    {
        private static object syncObj = new object();

        /// <summary>
        /// Computed once per process, so the name stays the same for the whole run and the
        /// constructor can tell whether the channel is already registered.
        /// </summary>
        private static readonly string ChannelName = "tcp" + DateTime.Now.Ticks.ToString();

        public enum NetworkSpeed
        {
            NotRetrieved,
            NotApplicable,
            OptimizedForSpeed,
            OptimizedForStability
        }

        /// <summary>
        /// Proxy created in the constructor; every remote call goes through it.
        /// </summary>
        private UpdateService.ServerObject remObj;
        private string identificationSound;
        private int callTimeout;
        private IPAddress serverIP;
        /// <summary>
        /// Milliseconds passed to the remote RunScript call; this is separate from the channel's
        /// call timeout.
        /// </summary>
        private const int RunScriptTimeout = 18000; //ms

        public SimMan(IPAddress serverIP)
        {
            this.serverIP = serverIP;

            this.identificationSound = Tools.GetAppSettingOrDefault<string>("IdentificationSound", @"C:\Windows\Media\chimes.wav");

            int updateServicePort = Tools.GetAppSettingOrDefault<int>("UpdateServicePort", 9897);
            int updateServiceConnectionCheckTimeout = Tools.GetAppSettingOrDefault<int>("UpdateServiceConnectionCheckTimeout", 3000);
            this.callTimeout = Tools.GetAppSettingOrDefault<int>("ManikinUpdateServiceCallTimeout", 20000);

            // Registering a channel name twice throws, so later instances reuse the first
            // registration, and its timeout is the one read by the first instance.
            if (ChannelServices.GetChannel(ChannelName) == null)
            {
                var props = new Hashtable();
                props["name"] = ChannelName;
                props["timeout"] = this.callTimeout;
                ChannelServices.RegisterChannel(new TcpChannel(props, null, null), false);
            }

            remObj = (UpdateService.ServerObject)Activator.GetObject(
                    typeof(UpdateService.ServerObject),
                    string.Format("tcp://{0}:{1}/UpdateService", serverIP, updateServicePort));
        }

        /// <summary>
        /// Changes the timeout in the proxy's channel sink properties, which affects later calls
        /// made through remObj.
        /// </summary>
        private void SetTimeout(int msec)
        {
            var o = ChannelServices.GetChannelSinkProperties(remObj);
            o["timeout"] = msec;
        }

        public void Close()
        {
            remObj.Disconnect();
        }

        /// <summary>
        /// Derives the key and IV with PBKDF2 from fixed inputs, so every call yields the same
        /// 256-bit key and 128-bit IV. This is what lets the remote side decrypt by the same
        /// derivation. ISO 10126 padding uses random fill, so repeated encryptions of one script
        /// differ in their final block.
        /// </summary>
        private static SymmetricAlgorithm GetAlgorithm()
        {
            SymmetricAlgorithm algorithm = Rijndael.Create();
            Rfc2898DeriveBytes rdb = new Rfc2898DeriveBytes(
                "<script-encryption-password>",
                Encoding.ASCII.GetBytes("<script-encryption-salt>"));
            algorithm.Padding = PaddingMode.ISO10126;
            algorithm.Key = rdb.GetBytes(32);
            algorithm.IV = rdb.GetBytes(16);

            return algorithm;
        }

        /// <summary>
        /// Encodes the text as UTF-16 before encrypting and returns Base64, so the receiver must
        /// decode Base64, decrypt, then read UTF-16. Closing the CryptoStream before ToArray is
        /// needed, because closing writes the final padded block.
        /// </summary>
        private static string Encrypt(string clearText)
        {
            SymmetricAlgorithm algorithm = GetAlgorithm();

            byte[] bytesToEncrypt = Encoding.Unicode.GetBytes(clearText);

            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, algorithm.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(bytesToEncrypt, 0, bytesToEncrypt.Length);
            cs.Close();

            return Convert.ToBase64String(ms.ToArray());
        }

        /// <summary>
        /// Release and renew IP address
        /// Use it to cause the DHCP server to hand out a new IP address to the patient simulator
        /// </summary>
        public void ReleaseAndRenewIP()
        {
            try
            {
                Log.Info("Release and renew IP");

                // Two commands separated by a newline, sent together as one script.
                string script = @"ipconfig /release" + "\n" + @"ipconfig /renew";

                Log.Info("Running Script: '{0}'", script);

                string output;
                string exception;
                // Uses a 10000 ms script timeout here instead of RunScriptTimeout.
                this.remObj.RunScript(Encrypt(script), 10000, out output, out exception);
                Log.Info("Running Script Result = {0}", output);
                Log.Info("Running Script Error = {0}", exception);

            }
            catch (SocketException)
            {
                // exception is thrown if link goes up and down when new ip is received, this is expected
                Log.Info("Release and renew IP returned with exception (this is expected)");
            }
            catch (Exception e)
            {
                Log.Error(e, "Unable to release and renew IP");
            }

            // Runs after every outcome, including errors, and sets the proxy back to the
            // configured call timeout.
            SetTimeout(this.callTimeout);
        }

        /// <summary>
        /// Method to motivate the PC owner to stop and aknowledge that the manikin is connected
        /// Plays a sound on the PC (server) side
        /// </summary>
        public void PlayIdentificationSound()
        {
            try
            {
                // Plays the configured sound file on the simulator side; a failure is logged as
                // information and otherwise ignored.
                this.remObj.PlaySound(this.identificationSound);
            }
            catch (Exception e)
            {
                Log.Info(e, "Unable to play identification sound");
            }
        }

        /// <summary>
        /// Gets IP settings for all network adapters on remote simulator (PC)
        /// </summary>
        /// <param name="config">the settings as an XML string</param>
        /// <returns>true if the settings could be retrieved</returns>
        public bool GetNetworkConfiguration(out string config)
        {
            try
            {
                // On failure, config is set to null and false is returned.
                config = this.remObj.GetNetworkConfiguration();
                return true;
            }
            catch (Exception e)
            {
                Log.Error(e, "Unable to get network configuration from patient simulator");
                config = null;
                return false;
            }
        }

        /// <summary>
        /// Sets the manikin (computer) name
        /// </summary>
        /// <param name="manikinName">the new computer name</param>
        /// <returns>true if the configuration was sent</returns>
        public bool SetManikinName(string manikinName)
        {
            try
            {
                // Builds a minimal XML profile holding only the computer name and sends it through
                // the network-configuration call.
                string config = String.Format("<?xml version=\"1.0\"?><ComputerConfiguration><ComputerName>{0}</ComputerName></ComputerConfiguration>", manikinName);
                Log.Info("Applying profile '{0}'", config);

                this.remObj.SetNetworkConfiguration(config);

                return true;
            }
            catch (Exception e1)
            {
                Log.Info(e1, "Commit and reboot of patient simulator returned with an exception (but this might be normal behavior depending on settings)");
                return false;
            }
        }

        /// <summary>
        /// Commit settings and restart simulator
        /// </summary>
        /// <returns>always true</returns>
        public bool CommitAndRestart()
        {
            try
            {
                // Exceptions are ignored and true is always returned, so callers cannot tell a
                // failed call from one whose connection dropped during the reboot.
                this.remObj.CommitAndReboot();
            }
            catch (Exception)
            {
            }

            return true;
        }

        /// <summary>
        /// Restart simulator
        /// </summary>
        /// <returns>always true</returns>
        public bool Restart()
        {
            try
            {
                this.remObj.rebootSOM();
            }
            catch (Exception)
            {
            }

            return true;
        }

        /// <summary>
        /// Outputs start as empty strings, so they are never null. If the call throws, result
        /// becomes a translated failure notice, error becomes the exception text, and false is
        /// returned. Otherwise the remote call's own return value and outputs pass through.
        /// </summary>
        private bool RunScript(string script, out string result, out string error)
        {
            result = "";
            error = "";

            try
            {
                return this.remObj.RunScript(Encrypt(script), RunScriptTimeout, out result, out error);
            }
            catch (Exception e)
            {
                Log.Info("Result = {0}", result);
                Log.Info("Error = {0}", error);
                result = Localization.Translate("Unable to execute script on server");
                error = e.ToString();

                return false;
            }
        }

        //  REG_SZ values
        //  0=Auto Speed/Duplex
        //  1=10 Mbps HD
        //  2=10 Mbps FD
        //  3=100 Mbps HD
        //  4=100 Mbps FD
        private enum Intel100PROSpeedDuplex
        {
            AutoDetect = 0x00,
            HalfDuplex10Mbps = 0x01,
            FullDuplex10Mbps = 0x02,
            HalfDuplex100Mbps = 0x03,
            FullDuplex100Mbps = 0x04
        }

        /// <summary>
        /// Gives the value's number as a decimal string, so HalfDuplex10Mbps becomes "1".
        /// </summary>
        private string ToNumString(Intel100PROSpeedDuplex speed)
        {
            return ((int)speed).ToString();
        }

        /// <summary>
        /// Runs a batch file on the simulator with a speed/duplex code as its argument.
        /// OptimizedForSpeed sends 0 (auto) and OptimizedForStability sends 1 (10 Mbps half
        /// duplex), for example "setlanspeedreg.bat 1". The two non-setting values return false
        /// without contacting the simulator.
        /// </summary>
        public bool SetNetworkSpeed(NetworkSpeed networkSpeed)
        {
            Log.Info("SetNetworkSpeed on {0}", serverIP.ToString());
            string exe = "setlanspeedreg.bat";

            if (networkSpeed == NetworkSpeed.NotApplicable || networkSpeed == NetworkSpeed.NotRetrieved)
            {
                return false;
            }

            if (networkSpeed == NetworkSpeed.OptimizedForSpeed)
            {
                exe += " " + ToNumString(Intel100PROSpeedDuplex.AutoDetect);
            }
            else
            {
                exe += " " + ToNumString(Intel100PROSpeedDuplex.HalfDuplex10Mbps);
            }

            string stdErr;
            string stdOut;

            if (!RunScript(exe, out stdOut, out stdErr))
            {
                Log.Info("SetNetworkSpeed returned false: {0}, {1}", stdOut, stdErr);
                return false;
            }

            // Success needs the "[Version 5.1." banner in the output and no "Error"; any other
            // output counts as failure even when the script ran.
            if (stdOut.Contains("[Version 5.1.") && !stdOut.Contains("Error")) //result may be: "The system cannot find the path specified", if os is not XP
            {
                Log.Info("SetNetworkSpeed returned true: {0}, {1}", stdOut, stdErr);
                return true;
            }

            Log.Info("SetNetworkSpeed returned false: {0}, {1}", stdOut, stdErr);
            return false;
        }

        /// <summary>
        /// Returns NotRetrieved when the script call fails. It returns NotApplicable when the
        /// banner is missing or no known SpeedDuplex value appears. Otherwise values 0, 3 and 4 map
        /// to OptimizedForSpeed and values 1 and 2 map to OptimizedForStability.
        /// </summary>
        public NetworkSpeed GetNetworkSpeed()
        {
            Log.Info("GetNetworkSpeed on {0}", serverIP.ToString());
            string exe = "getlanspeed.bat";

            string stdErr;
            string stdOut;

            if (!RunScript(exe, out stdOut, out stdErr))
            {
                Log.Info("GetNetworkSpeed returned false: {0}, {1}", stdOut, stdErr);
                return NetworkSpeed.NotRetrieved;
            }

            Log.Info("GetNetworkSpeed returned true: {0}, {1}", stdOut, stdErr);
            NetworkSpeed networkSpeed = NetworkSpeed.NotApplicable;

            if (stdOut.Contains("[Version 5.1.") && !stdOut.Contains("Error")) //result may be: "The system cannot find the path specified", if os is not XP
            {
                // Matches tab-separated registry query lines, for example SpeedDuplex, tab,
                // REG_SZ, tab, 3. The speed group is tested before the stability group.
                if (stdOut.Contains("SpeedDuplex\tREG_SZ\t0") ||
                    stdOut.Contains("SpeedDuplex\tREG_SZ\t3") ||
                    stdOut.Contains("SpeedDuplex\tREG_SZ\t4"))
                {
                    networkSpeed = NetworkSpeed.OptimizedForSpeed;
                }
                else if (stdOut.Contains("SpeedDuplex\tREG_SZ\t1") ||
                         stdOut.Contains("SpeedDuplex\tREG_SZ\t2"))
                {
                    networkSpeed = NetworkSpeed.OptimizedForStability;
                }
            }

            Log.Info("GetNetworkSpeed result {0} = {1}", serverIP.ToString(), networkSpeed);
            return networkSpeed;
        }

        /// <summary>
        /// Lets the user pick a local .bat file and asks for explicit confirmation. It then reads
        /// the whole file, runs its text as an encrypted remote script, and shows the combined
        /// error and output in a message box. Cancelling either dialog, or a failed read, ends
        /// without running anything.
        /// </summary>
        public void BrowseAndApplyScript()
        {
            //select batch files
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.Filter = Localization.Translate("Batch files") + " (*.bat)|*.bat";
            dlg.Multiselect = false;
            dlg.Title = Localization.Translate("Select a batch script to apply to simulator");

            if (dlg.ShowDialog() == true)
            {
                //warn if user really wants to continue
                if (MessageBox.Show(
                    Localization.Translate("WARNING: This operation might cause the patient simulator to require service by a Zalrevel technician? Only do this if you have been told to do so by Zalrevel.\n\nAre you absolutely sure you want to apply this batch script?"), 
                    AppTools.ProgramName, 
                    MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    string fileName = dlg.FileName;

                    Log.Info("Running script on server: {0}", fileName);

                    string script = null;

                    try
                    {
                        using (var fs = new StreamReader(fileName))
                        {
                            script = fs.ReadToEnd();
                        }
                    }
                    catch (Exception e1)
                    {
                        Log.Info(e1, String.Format("Unable to read file {0}", fileName));
                        return;
                    }

                    if (script == null)
                    {
                        Log.Info("Unable to open file '{0}'", fileName);
                        MessageBox.Show(Localization.Translate("Unable to open file '{0}'", fileName));
                        return;
                    }

                    Log.Info("Running script on server:\n{0}", script);

                    //execute the bat file

                    bool? ok = null;
                    string result = null;
                    string error = null;

                    // RunScript always assigns non-null result and error, which the string
                    // handling below relies on.
                    ok = this.RunScript(script, out result, out error);

                    string message = Localization.Translate("Script was executed on server. See the log for full script output.");
                    message += Environment.NewLine + Environment.NewLine + Tools.ReplaceNewLines(error);
                    message += Environment.NewLine + Environment.NewLine + Tools.ReplaceNewLines(result);

                    // Caps the message box text at 1023 characters; the full output still goes to
                    // the log below.
                    if (message.Length > 1024)
                    {
                        message = message.Substring(0, 1023);
                    }

                    Log.Info("Ok = {0}", ok);
                    // Collapses doubled carriage returns in the script output before it is logged.
                    Log.Info("Result =\n{0}", result.Replace("\r\r", "\r"));
                    Log.Info("Error =\n{0}", error.Replace("\r\r", "\r"));
                    MessageBox.Show(message, AppTools.ProgramName);

                }
            }
        }

        /// <summary>
        /// Check if a pre-determined port is open on the patient simulator
        /// </summary>
        /// <param name="address">IP address of patient simulator (server)</param>
        /// <returns>true if the port is open</returns>
        public static bool IsManikinPortOpen(IPAddress address)
        {
            if (address.Equals(IPAddress.Any))
            {
                return false;
            }

            // Reads the same port and check-timeout settings as the constructor, so the probe
            // targets the service the proxy would call.
            var port = Tools.GetAppSettingOrDefault<int>("UpdateServicePort", 9897);
            var updateServiceConnectionCheckTimeout = Tools.GetAppSettingOrDefault<int>("UpdateServiceConnectionCheckTimeout", 3000);
            var isUp = NetworkTools.IsPortOpen(address, port, updateServiceConnectionCheckTimeout);

            return isUp;
        }

    }
}
