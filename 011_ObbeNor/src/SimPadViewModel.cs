using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Input;
using MDNSServices;

namespace ObbeNor
{
	/// <summary>
	/// Device menu for one SimPad, LinkBox or CPU module: reads the versions, connects the parameter
	/// bridge and lets the user choose what to do next (the choice is read back by the StateMachine).
	/// Also finds the devices over mDNS for the discovery step.
	/// </summary>
	class SimPadViewModel : WizardStepWithMessage
	{
		public enum ResultEnum
		{
			None,
			Upgrade,
			GetLogFile,
			GetTechnicalLogFile,
			ForceUpgradeSimulator,
			SetZalrevelSerialNumber,
			StartCanConfigurator,
			DateAndTime,
			WiFi,
			AboutLinkBox,
		}

		/// <summary>
		/// mDNS service types browsed for, and the family each one stands for. SimPad Plus units only
		/// announce ssh, so a "_ssh" service counts as a SimPad when its host name starts with "simpad"
		/// (or always with the Debug_DetectAllBonjour setting).
		/// </summary>
		public static readonly Dictionary<string, ManikinFamilyType> ServiceTypes = new Dictionary<string, ManikinFamilyType>()
		{
			{ "_simpad._tcp", ManikinFamilyType.SimPad },
			{ "_ssh._tcp", ManikinFamilyType.SimPad },
			{ "_linkbox._tcp", ManikinFamilyType.LinkBox },
			{ "_simcpu._tcp", ManikinFamilyType.CPUModule },
		};

		readonly string title;
		readonly string deviceTypeName;
		bool bridgeStarted;

		public SimPadDevice SimPadDevice { get; private set; }
		public GarmeLix GarmeLix { get; private set; }
		public Version InstallerVersion { get; private set; }
		public Version DeviceVersion { get; private set; }
		public string UpgradeFile { get; private set; }
		public ResultEnum Result { get; private set; }

		public override string Title => title;

		public SimPadViewModel(SimPadDevice device)
		{
			SimPadDevice = device;
			GarmeLix = new GarmeLix();
			GarmeLix.ConnectionEstablished += GarmeLix_ConnectionEstablished;
			deviceTypeName = Tools.GetDescription(device.Type);
			title = Localization.Translate("Service menu for {0}", device.Name);
		}

		/// <summary>
		/// Reads the firmware version of the device and of the installer, then connects the parameter
		/// bridge.
		/// </summary>
		public override void Start(CancellationToken cancellationToken)
		{
			Result = ResultEnum.None;
			IsReadyForNext = false;
			string ip = SimPadDevice.DeviceAddress.ToString();

			SetMessage(MessageEnum.Message, Localization.Translate("Reading the version of {0}. Please wait...", deviceTypeName));
			DeviceVersion = SimPadUploader.GetVersion(SimPadDevice.Platform, ip);
			SetMessage(MessageEnum.DetailOnly, Localization.Translate("{0} version: {1}", deviceTypeName, DeviceVersion));

			Version version;
			string upgradeFile;
			if (SimPadUSBViewModel.InstallerSimPadVersion(SimPadDevice.Platform, SimPadDevice.IsPlusPlatform, out version, out upgradeFile))
			{
				InstallerVersion = version;
				UpgradeFile = upgradeFile;
				SetMessage(MessageEnum.DetailOnly, Localization.Translate("Upgrade file {0}, version {1}", upgradeFile, version));
			}

			try
			{
				bridgeStarted = true;
				GarmeLix.StartConnect(ip);
			}
			catch (Exception ex)
			{
				// The pages that work over ssh stay usable without the bridge.
				Log.Info(ex, "Unable to connect to the parameter bridge");
				SetMessage(MessageEnum.DetailOnly, Localization.Translate("Unable to connect to the parameter bridge of {0}: {1}", deviceTypeName, ex.Message));
			}

			SetMessage(MessageEnum.Message, Localization.Translate("Select what to do with {0}:", SimPadDevice.Name));
			NotifyPropertyChanged(() => DeviceVersion);
			NotifyPropertyChanged(() => InstallerVersion);
		}

		/// <summary>
		/// Once the bridge is ready, asks it for the values the About and WiFi pages show.
		/// </summary>
		void GarmeLix_ConnectionEstablished(object sender, EventArgs e)
		{
			try
			{
				GarmeLix.ParameterManager.Register(SimPadDevice.IsNewVersion ? SimPadAboutViewModel.AboutVSParametersNew : SimPadAboutViewModel.AboutVSParameters);
			}
			catch (Exception ex)
			{
				Log.Error(ex, "Unable to register the parameters with the bridge");
			}
		}

		/// <summary>
		/// The bridge connection is handed on to the page chosen; any other way out closes it.
		/// </summary>
		public override void Stop(StopMethod stopMethod)
		{
			if (stopMethod != StopMethod.Next && bridgeStarted)
			{
				bridgeStarted = false;
				GarmeLix.Disconnect();
			}

			base.Stop(stopMethod);
		}

		void Select(ResultEnum result)
		{
			Result = result;
			Next();
		}

		public ICommand UpgradeCommand => new DelegateCommand(o => Select(ResultEnum.Upgrade));
		public ICommand GetLogFileCommand => new DelegateCommand(o => Select(ResultEnum.GetLogFile));
		public ICommand GetTechnicalLogFileCommand => new DelegateCommand(o => Select(ResultEnum.GetTechnicalLogFile));
		public ICommand ForceUpgradeSimulatorCommand => new DelegateCommand(o => Select(ResultEnum.ForceUpgradeSimulator));
		public ICommand SetZalrevelSerialNumberCommand => new DelegateCommand(o => Select(ResultEnum.SetZalrevelSerialNumber));
		public ICommand StartCanConfiguratorCommand => new DelegateCommand(o => Select(ResultEnum.StartCanConfigurator));
		public ICommand DateAndTimeCommand => new DelegateCommand(o => Select(ResultEnum.DateAndTime));
		public ICommand WiFiCommand => new DelegateCommand(o => Select(ResultEnum.WiFi));
		public ICommand AboutLinkBoxCommand => new DelegateCommand(o => Select(ResultEnum.AboutLinkBox));

		/// <summary>
		/// The first dotted number (two to four parts) in the text, e.g. "6.1.2-ALPHA" gives 6.1.2;
		/// 0.0 when there is none.
		/// </summary>
		public static Version GetVersion(string text)
		{
			if (text != null)
			{
				Match match = Regex.Match(text, @"\d+(\.\d+){1,3}");
				Version version;
				if (match.Success && Version.TryParse(match.Value, out version))
				{
					return version;
				}
			}

			return new Version();
		}

		/// <summary>
		/// Version of an upgrade file: read from the version file beside it when it has the fixed
		/// installer name (e.g. simpad-upgrade.vs2 with simpad-upgrade-version.txt), else taken from the
		/// last dotted number in the file name (e.g. SimPadLinkBox_plus_6.1.2.spu). 0.0 when unknown.
		/// </summary>
		public static Version ExtractSPUVersion(string path)
		{
			string fileName = Path.GetFileName(path);
			SimPadDevice.PlatformType platform = fileName.EndsWith(".spu", StringComparison.InvariantCultureIgnoreCase) ? SimPadDevice.PlatformType.PT_SIMPAD_PLUS : SimPadDevice.PlatformType.PT_LINKBOX;
			if (fileName.Equals(Constants.SimUpdateUpgradeFileName(platform), StringComparison.InvariantCultureIgnoreCase))
			{
				string versionFile = Path.Combine(Path.GetDirectoryName(path), Constants.SimUpdateUpgradeVersionFileName(platform));
				return File.Exists(versionFile) ? GetVersion(File.ReadAllText(versionFile)) : new Version();
			}

			MatchCollection matches = Regex.Matches(Path.GetFileNameWithoutExtension(path), @"\d+(\.\d+){1,3}");
			return matches.Count > 0 ? GetVersion(matches[matches.Count - 1].Value) : new Version();
		}

		/// <summary>
		/// Browses mDNS for the device service types for ManikinResponseTimeout ms and adds one entry per
		/// device found.
		/// </summary>
		public static void SimPadDetection(ref List<ManikinInfo> manikinInfoList, SetMessageDelegate SetMessage)
		{
			IMDNSService discovery = MDNSServiceFactory.CreateService(ServiceTypes.Keys.ToList());
			try
			{
				Thread.Sleep(Tools.GetAppSettingOrDefault("ManikinResponseTimeout", 3000));

				foreach (var item in discovery.ServiceList.Values.OrderBy(i => i.FullName))
				{
					var serviceType = ServiceTypes.FirstOrDefault(t => item.FullName.Contains("." + t.Key + "."));
					if (serviceType.Key == null)
						continue;

					if (serviceType.Key == "_ssh._tcp" && !Constants.Debug_DetectAllBonjour && !item.HostName.StartsWith("simpad", StringComparison.InvariantCultureIgnoreCase))
						continue;

					try
					{
						var device = new SimPadDevice(item, serviceType.Value);
						SetMessage(MessageEnum.DetailOnly, "Found {0} device: {1} {2}".Translate(serviceType.Value.GetDescription(), device.Name, device.DeviceAddress));
						manikinInfoList.Add(new ManikinInfo(device.Name, device.Type, device, device.Description, true));
					}
					catch (Exception ex)
					{
						Log.Info(ex, "Skipping mDNS service " + item.FullName);
						SetMessage(MessageEnum.DetailOnly, ex.Message);
					}
				}
			}
			finally
			{
				discovery.Disconnect();
			}
		}
	}
}
