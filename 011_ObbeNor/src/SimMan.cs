using System;
using System.Collections.Concurrent;
using System.Collections;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Windows;
using System.Security.Cryptography;
using System.IO;
using System.Management;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Text;

namespace ObbeNor
{
	class SimMan
	{
		private static object syncObj = new object();

		// RemObj the remoted object
		private UpdateService.ServerObject remObj;

		// try to find a channel set. If not found then make it available
		private static readonly string ChannelName = "tcp" + DateTime.Now.Ticks.ToString();

		// binary sound file to play at IPConfig script
		private string identificationSound;

		// the timeout for communication with the remote service
		private int callTimeout = 0;

		private const int RunScriptTimeout = 18000; // Timeout running script remote object in milliseconds

		public SimMan(IPAddress serverIP)
		{
			identificationSound = Tools.GetAppSettingOrDefault("IdentificationSound", "C:\\Windows\\Media\\chimes.wav");
			int updateServicePort = Tools.GetAppSettingOrDefault("UpdateServicePort", 9897);
			int connectTimeout = Tools.GetAppSettingOrDefault("UpdateServiceConnectionCheckTimeout", 3000);

			// Also used as the channel timeout, and restored on the proxy after ReleaseAndRenewIP.
			callTimeout = Tools.GetAppSettingOrDefault("ManikinUpdateServiceCallTimeout", 20000);

			// Only the first instance registers the channel, so the channel timeout comes from
			// that instance's callTimeout.
			if (ChannelServices.GetChannel(ChannelName) == null)
			{
				Hashtable ht = new Hashtable();
				ht["name"] = ChannelName;
				ht["timeout"] = callTimeout;
				ChannelServices.RegisterChannel(new TcpChannel(ht, null, null), false);
			}

			// GetObject creates a proxy without contacting the host, so connection errors only
			// appear on the first call; with the default port the URL ends in :9897/UpdateService.
			remObj = (UpdateService.ServerObject)Activator.GetObject(typeof(UpdateService.ServerObject), string.Format("tcp://{0}:{1}/UpdateService", serverIP, updateServicePort));
		}

		/// <summary>
		/// Sets a timeout in milliseconds through the channel sink properties of the proxy.
		/// </summary>
		private void SetTimeout(int msec)
		{
			// NOTE: This requires some funky syntax since Remoting API is not cool
			ChannelServices.GetChannelSinkProperties(remObj)["timeout"] = msec;
		}

		public void Close()
		{
			remObj.Disconnect();
		}

		/// <summary>
		/// Builds Rijndael with ISO10126 padding. The first 32 derived bytes become the key and the
		/// next 16 the IV. GetBytes continues one byte stream, so swapping the two calls would
		/// change both values and the ciphertext.
		/// </summary>
		static SymmetricAlgorithm GetAlgorithm()
		{
			SymmetricAlgorithm algo = Rijndael.Create();
			Rfc2898DeriveBytes rdb = new Rfc2898DeriveBytes("SCRIPT_KEY_PASSWORD_PLACEHOLDER", new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });

			algo.Padding = PaddingMode.ISO10126;
			algo.Key = rdb.GetBytes(32);
			algo.IV = rdb.GetBytes(16);

			return algo;
		}

		/// <summary>
		/// Encodes the text as UTF-16, encrypts it and returns Base64. Closing the CryptoStream
		/// writes the final padded block, so ms is read only after Close.
		/// </summary>
		static string Encrypt(string clearText)
		{
			SymmetricAlgorithm algorithm = GetAlgorithm();
			byte[] clearBytes = Encoding.Unicode.GetBytes(clearText);
			MemoryStream ms = new MemoryStream();
			CryptoStream cs = new CryptoStream(ms, algorithm.CreateEncryptor(), CryptoStreamMode.Write);
			cs.Write(clearBytes, 0, clearBytes.Length);
			cs.Close();
			return Convert.ToBase64String(ms.ToArray());
		}

		// command used to finish a manikin disconnect
		public void ReleaseAndRenewIP()
		{
			try
			{
				Log.Info("Release and renew IP");

				string script = "ipconfig /release\nipconfig /renew";
				Log.Info("Running Script: '{0}'", script);

				string result, error;
				// Uses a 10-second script timeout instead of RunScriptTimeout; a SocketException
				// is caught on its own and logged as expected.
				remObj.RunScript(Encrypt(script), 10000, out result, out error);
				Log.Info("Running Script Result = {0}", result);
				Log.Info("Running Script Error = {0}", error);
			}
			catch (SocketException)
			{
				Log.Info("Release and renew IP returned with exception (this is expected)");
			}
			catch (Exception ex)
			{
				Log.Error(ex, "Unable to release and renew IP");
			}

			// Runs whether or not the call failed, setting the proxy timeout back to callTimeout.
			SetTimeout(callTimeout);
		}

		// play the identification sound
		public void PlayIdentificationSound()
		{
			try
			{
				remObj.PlaySound(identificationSound);
			}
			catch (Exception ex)
			{
				Log.Info(ex, "Unable to play identification sound");
			}
		}

		// command used to get the current network configuration
		public bool GetNetworkConfiguration(out string config)
		{
			try
			{
				config = remObj.GetNetworkConfiguration();
				return true;
			}
			catch (Exception ex)
			{
				Log.Error(ex, "Unable to get network configuration from manikin");
				config = null;
				return false; // if remoting fails
			}
		}

		// command used to set the current network configuration
		public bool SetManikinName(string manikinName)
		{
			try
			{
				// Only ComputerName is sent; for example, SIM01 gives the XML declaration followed
				// by
				// <ComputerConfiguration><ComputerName>SIM01</ComputerName></ComputerConfiguration>.
				string config = string.Format("<?xml version=\"1.0\"?>" +
						"<ComputerConfiguration>" +
						"<ComputerName>{0}</ComputerName>" +
						"</ComputerConfiguration>", manikinName);

				Log.Info("Applying profile '{0}'", config);
				// set the profile
				remObj.SetNetworkConfiguration(config);

				return true;
			}
			catch (Exception ex)
			{
				Log.Info(ex, "Commit and reboot of patient simulator returned with an exception (but this might be normal behavior depending on settings)");

				return false; // if remoting fails
			}
		}

		// notify the simulator to reboot
		public bool CommitAndRestart()
		{
			try
			{
				// Send the reboot command.
				remObj.CommitAndReboot();
			}
			catch (Exception)
			{
			}
			// Always returns true, and any exception from the reboot call is discarded.
			return true;
		}


		// notify the simulator to reboot
		public bool Restart()
		{
			try
			{
				// Send the reboot command.
				remObj.rebootSOM();
			}
			catch (Exception)
			{
			}
			// Same as CommitAndRestart: always true, and exceptions are ignored.
			return true;
		}

		// execute a script string remote
		private bool RunScript(string script, out string result, out string error)
		{
			// Set first so the catch can log them even if the call throws. On failure, result
			// becomes a translated message and error holds the exception text.
			result = "";
			error = "";
			try
			{
				return remObj.RunScript(Encrypt(script), RunScriptTimeout, out result, out error);
			}
			catch (Exception ex)
			{
				Log.Info("Result = {0}", result);
				Log.Info("Error = {0}", error);
				result = Localization.Translate("Unable to execute script on server");
				error = ex.ToString();
				return false; // if remoting fails
			}
		}

		public void BrowseAndApplyScript()
		{
			Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog();
			ofd.CheckFileExists = true;
			ofd.CheckPathExists = true;
			ofd.Filter = Localization.Translate("Batch files") + " (*.bat)|*.bat";
			ofd.Multiselect = false;
			ofd.Title = Localization.Translate("Select a batch script to apply to simulator");
			var result = ofd.ShowDialog();
			// ShowDialog returns bool?, so only an explicit true continues, and the user must then
			// confirm the warning with OK.
			if (result == true)
			{
				if (MessageBox.Show(Localization.Translate(Properties.Resources.WarningApplyScriptMayCauseFailure), AppTools.ProgramName, System.Windows.MessageBoxButton.OKCancel) == MessageBoxResult.OK)
				{
					string fileName = ofd.FileName;

					Log.Info("Running script on server: {0}", fileName);

					string script = null;

					try
					{
						using (var sr = new StreamReader(fileName))
						{
							script = sr.ReadToEnd();
						}
					}
					catch (Exception ex)
					{
						Log.Info(ex, string.Format("Unable to read file {0}", fileName));
						return;
					}

					if (script == null)
					{
						Log.Info("Unable to open file '{0}'", fileName);
						MessageBox.Show(Localization.Translate("Unable to open file '{0}'", fileName));
						return;
					}

					Log.Info("Running script on server:\n{0}", script);

					bool? ok = null;
					string resultText = null;
					string errorText = null;
					ok = RunScript(script, out resultText, out errorText);
					string message = Localization.Translate("Script was executed on server. See the log for full script output.");
					message += Environment.NewLine + Environment.NewLine + Tools.ReplaceNewLines(errorText);
					message += Environment.NewLine + Environment.NewLine + Tools.ReplaceNewLines(resultText);

					// Caps the dialog text; for example, a 1500-character message is cut to its
					// first 1023 characters.
					if (message.Length > 1024)
					{
						message = message.Substring(0, 1023);
					}

					Log.Info("Ok = {0}", ok);
					// The full output goes only to the log, with doubled carriage returns
					// collapsed first.
					Log.Info("Result =\n{0}", resultText.Replace("\r\r", "\r"));
					Log.Info("Error =\n{0}", errorText.Replace("\r\r", "\r"));
					MessageBox.Show(message, AppTools.ProgramName);
				}
			}
		}

		public static bool IsManikinPortOpen(IPAddress address)
		{
			// IPAddress.Any is reported closed without trying to connect.
			if (address.Equals(IPAddress.Any))
				return false;

			int updateServicePort = Tools.GetAppSettingOrDefault("UpdateServicePort", 9897);
			int connectTimeout = Tools.GetAppSettingOrDefault("UpdateServiceConnectionCheckTimeout", 3000);

			// Uses the same UpdateServicePort setting as the constructor, so the check probes the
			// port the proxy connects to; the connect timeout defaults to 3000 ms.
			return NetworkTools.IsPortOpen(address, updateServicePort, connectTimeout);
		}
	}
}
