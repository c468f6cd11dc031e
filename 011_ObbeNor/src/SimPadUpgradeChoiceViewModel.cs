/*
 * A wizard step that lets the user choose how to upgrade a SimPad device's firmware. The
 * constructor copies the device, its versions and the upgrade file from a SimPadViewModel. Start
 * turns off going back and calls CheckVersions, which asks SimPadUSBViewModel for the firmware
 * version the installer holds and SimPadMissingImageViewmodel for a downloadable version, then
 * derives CanUpgrade, CanDownload and the texts by comparing them with DeviceVersion. The download
 * and USB commands open a SimPadMissingImageWindow and re-run CheckVersions when it returns true.
 * A custom .spu or .vs2 file can replace the installer firmware when the command line contains
 * /allowcustomspu.
 */
using Microsoft.Win32;
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace ObbeNor
{
	class SimPadUpgradeChoiceViewModel : WizardStep
	{
		public SimPadDevice SimPadDevice { get; set; }
		public Version InstallerVersion { get; set; }
		public Version DeviceVersion { get; set; }
		public Version DownloadVersion { get; set; }
		public string UpgradeFile { get; set; }

		/// <summary>
		/// A plain substring test on the whole command line, so any text containing
		/// "/allowcustomspu" turns this on.
		/// </summary>
		public bool IsCustomUpgradeEnabled => Environment.CommandLine.Contains("/allowcustomspu");

		bool _canUpgrade = true;
		public bool CanUpgrade
		{
			get { return _canUpgrade; }
			set
			{
				// This setter, like the other flag setters here, sends a notice on every
				// assignment, even when the value is unchanged.
				_canUpgrade = value;
				NotifyPropertyChanged(() => CanUpgrade);
			}
		}

		bool _canDownload = true;
		public bool CanDownload
		{
			get { return _canDownload; }
			set
			{
				_canDownload = value;
				NotifyPropertyChanged(() => CanDownload);
			}
		}

		bool _isInitialized = false;
		public bool IsInitialized
		{
			get { return _isInitialized; }
			set
			{
				_isInitialized = value;
				NotifyPropertyChanged(() => IsInitialized);
			}
		}

		public ICommand UpgradeCommand
		{
			get
			{
				return new DelegateCommand((o) =>
				{
					// Start sets IsReadyForNext to false, and this is the only place in this class
					// that turns it back on, just before Next.
					IsReadyForNext = true;
					Next();
				},
				(o) =>
				{
					return true;
				});
			}
		}

		public ICommand DownloadCommand
		{
			get
			{
				return new DelegateCommand((o) =>
				{
					DoDownload();
				},
				(o) =>
				{
					return true;
				});
			}
		}
		public ICommand USBCommand
		{
			get
			{
				return new DelegateCommand((o) =>
				{
					DoUSB();
				},
				(o) =>
				{
					return true;
				});
			}
		}
		public ICommand SelectCustomCommand
		{
			get
			{
				return new DelegateCommand((o) =>
				{
					OpenFileDialog dlg = new OpenFileDialog();
					dlg.DefaultExt = "*.spu";
					dlg.Title = Properties.Resources.SelectCustomUpgradeTitle;
					if (dlg.ShowDialog() == true)
					{
						// Both extensions are compared ignoring case, so "FW.SPU" passes; any
						// other file is rejected with a message and the earlier choice stays.
						if( !dlg.FileName.EndsWith(".spu", StringComparison.InvariantCultureIgnoreCase) && !dlg.FileName.EndsWith(".vs2", StringComparison.InvariantCultureIgnoreCase) )
						{
							MessageBox.Show(Properties.Resources.MustBeValidSPUFile);
						}
						else
						{
							UpgradeFile = dlg.FileName;
							// The custom file's version replaces the installer version, and
							// CanUpgrade is set without comparing it to DeviceVersion, so an older
							// or equal version can also be chosen.
							InstallerVersion = SimPadViewModel.ExtractSPUVersion(UpgradeFile);
							CanUpgrade = true;
							NotifyPropertyChanged(() => InstallerVersion);
							NotifyPropertyChanged(() => UpgradeText);
							NotifyPropertyChanged(() => UpgradeFile);
							UpdateVersionText();
						}
					}
				},
				(o) =>
				{
					return IsCustomUpgradeEnabled;
				});
			}
		}


		public string LinkboxVersionText
		{
			get
			{
				// Both SimPad platforms get the SimPad wording; every other platform is called a
				// LinkBox.
				if (SimPadDevice.Platform == SimPadDevice.PlatformType.PT_SIMPAD || SimPadDevice.Platform == SimPadDevice.PlatformType.PT_SIMPAD_PLUS)
				{
					return String.Format(Properties.Resources.SimPadVersionIsFormat, DeviceVersion);
				}
				return String.Format(Properties.Resources.LinkBoxVersionIsFormat, DeviceVersion);
			}
		}

		public string UpgradeText
		{
			get { return String.Format(Properties.Resources.UpgradeFirmwareFormat, InstallerVersion); }
		}

		public string DownloadText
		{
			get { return String.Format(Properties.Resources.DownloadFirmwareFormat, DownloadVersion); }
		}

        string _detailsText = "";
        public string DetailsText
        {
            get { return _detailsText; }
            set
            {
                _detailsText = value;
                NotifyPropertyChanged(() => DetailsText);
            }
        }

		public SimPadUpgradeChoiceViewModel(SimPadViewModel model)
		{
			SimPadDevice = model.SimPadDevice;
			InstallerVersion = model.InstallerVersion;
			DeviceVersion = model.DeviceVersion;
			UpgradeFile = model.UpgradeFile;
		}

		public override string Title => Properties.Resources.Title_UpgradeChoice;

		public override void Start(CancellationToken cancellationToken)
		{
			CanGoBack = false;
			IsReadyForNext = false;
			CheckVersions();
		}

		SimPad.SimPadMissingImageViewmodel.AvailableUpdate _availableUpdate;
		private void CheckVersions()
		{
			String UpgradeFile;
			Version version;
			if (!SimPadUSBViewModel.InstallerSimPadVersion(SimPadDevice.Platform, SimPadDevice.IsPlusPlatform, out version, out UpgradeFile))
			{
				InstallerVersion = null;
                CanUpgrade = false;
                UpdateVersionText();
			}
			InstallerVersion = version;
			this.UpgradeFile = UpgradeFile;
			// For example, installer 2.1 against device 2.0 gives true, while equal versions give
			// false.
			CanUpgrade = InstallerVersion > DeviceVersion;

			_availableUpdate = SimPad.SimPadMissingImageViewmodel.GetAvailableDownloadVersion(SimPadDevice.IsPlusPlatform);
			// A download is offered only for a version newer than the device and, when the
			// installer has one, newer than that too. For example, with device 1.0 and installer
			// 1.2, a download of 1.3 is allowed and a download of 1.2 is not.
			CanDownload = _availableUpdate != null && Version.Parse(_availableUpdate.UpdateData.version) > DeviceVersion && (InstallerVersion == null || Version.Parse(_availableUpdate.UpdateData.version) > InstallerVersion);
			if (CanDownload)
			{
				this.DownloadVersion = Version.Parse(_availableUpdate.UpdateData.version);
				NotifyPropertyChanged(() => DownloadText);
			}
			NotifyPropertyChanged(() => DownloadVersion);

			IsInitialized = true;

			NotifyPropertyChanged(() => this.UpgradeFile);
			NotifyPropertyChanged(() => InstallerVersion);
			NotifyPropertyChanged(() => UpgradeText);
			UpdateVersionText();
		}

		private void UpdateVersionText()
		{
            // A default Version, which is 0.0, counts as no firmware, the same as null.
            if(InstallerVersion == null || InstallerVersion == new Version())
            {
                DetailsText = Properties.Resources.Error_NoFirmwareAvailable;

                // Special message if we know what is on the device and it's up to date
                try {
                    // Parse errors or other exceptions in this extra check are swallowed, leaving
                    // only the no-firmware text.
                    if (DeviceVersion != null && _availableUpdate != null)
                    {
                        DownloadVersion = Version.Parse(_availableUpdate.UpdateData.version);
                        if (DownloadVersion != null && DeviceVersion >= DownloadVersion)
                        {
                            DetailsText += " "+ Properties.Resources.Error_FirmwareUpToDate;
                        }
                    }
                }
                catch
                {
                }


                return;
            }

			// With installer firmware newer than the device, no detail text is shown; otherwise
			// the up-to-date text shows unless a newer download is offered.
			if ( InstallerVersion > DeviceVersion )
			{
				DetailsText = "" ;
			}
			else
			{
				DetailsText = Properties.Resources.Error_FirmwareUpToDate;
				if (CanDownload)
				{
					DetailsText = "";
				}
			}
		}

        private void DoDownload()
 		{
            try
            {
                SimPad.SimPadMissingImageWindow w = new SimPad.SimPadMissingImageWindow(Application.Current.MainWindow, false, SimPadDevice.IsPlusPlatform);
                bool? result = w.ShowDialog();

                // Only a dialog result of true triggers CheckVersions, so cancelling or closing
                // the window leaves the current choices unchanged.
                if (result == true)
                {
                    //trigger recheck
                    CheckVersions();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged with an empty message and are not shown to the user.
                Log.Error(ex, "");
            }


        }

		private void DoUSB()
 		{
            try
            {
                SimPad.SimPadMissingImageWindow w = new SimPad.SimPadMissingImageWindow(Application.Current.MainWindow, true, SimPadDevice.IsPlusPlatform);
                bool? result = w.ShowDialog();

                if (result == true)
                {
                    //trigger recheck
                    CheckVersions();
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "");
            }
        }


    }
}
