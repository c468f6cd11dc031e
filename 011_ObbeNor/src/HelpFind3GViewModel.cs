/*
 * Wizard step for a 3G manikin that shows two buttons instead of a usable Next. One button looks
 * up a network configuration tool's install folder in the registry and runs its updater.exe. The
 * other starts the manikin update through StateMachine, first asking the user about link-local
 * download when such adapters exist. The manikin info passed to the constructor is optional, and
 * when it is null the update starts with no name.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using Microsoft.Win32;

namespace ObbeNor
{
	class HelpFind3GViewModel : WizardStepWithMessage
	{
		public List<ButtonItemInfo> ButtonItems { get; set; }

        /// <summary>
        /// Public field behind ManikinInfo; it stays null when the constructor gets no info.
        /// </summary>
        public ManikinInfo _manikinInfo;
		public ManikinInfo ManikinInfo { get { return _manikinInfo; } }
		public bool NoManikinInfo { get { return _manikinInfo == null; } }

		public HelpFind3GViewModel(ManikinInfo info = null)
		{
			_manikinInfo = info;

			CanGoBack = true;
			ButtonItems = new List<ButtonItemInfo>();
            // Each button gets a label, extra text and a command, and the command ignores its
            // parameter.
            ButtonItems.Add(new ButtonItemInfo(ObbeNor.Properties.Resources.Button_Launch3GNetworkConfig, ObbeNor.Properties.Resources.Button_Launch3GNetworkConfig_Extra, new DelegateCommand(o => OnLaunch3GNetworkConfig())));
            ButtonItems.Add(new ButtonItemInfo(ObbeNor.Properties.Resources.Button_Launch3GManikinUpdate, ObbeNor.Properties.Resources.Button_Launch3GManikinUpdate_Extra, new DelegateCommand(o => OnLaunch3GManikinUpdate())));
		}

		public override string Title
		{
            get { return ObbeNor.Properties.Resources.Manikin_SimMan3G; }
		}

		public override void Start(CancellationToken cancellationToken)
		{
			// Next stays disabled, so the user moves on only through the buttons.
			IsReadyForNext = false;
		}

		public override void Stop(StopMethod method)
		{
			base.Stop(method);
		}

		public static void OnLaunch3GNetworkConfig()
		{
			// Any exception from registry access or process start is swallowed, so a failure
			// leaves no visible result.
			try
			{
                // Keys are tried in order, with a plain and a Wow6432Node view for each. The first
                // key whose "Path" value leads to an existing updater.exe starts it and ends the
                // loop.
                foreach (var keyPath in new string[] {
                    @"SOFTWARE\Zalrevel Medical\Zalrevel 3G Network Configuration",
                    @"SOFTWARE\Wow6432Node\Zalrevel Medical\Zalrevel 3G Network Configuration",
                    @"SOFTWARE\Zalrevel Medical\Zalrevel Network Configuration",
                    @"SOFTWARE\Wow6432Node\Zalrevel Medical\Zalrevel Network Configuration",
                    @"SOFTWARE\Zalrevel Medical\JaltaVikig",
                    @"SOFTWARE\Wow6432Node\Zalrevel Medical\JaltaVikig",
                } )
                {
                    RegistryKey subKey = Registry.LocalMachine.OpenSubKey(keyPath);
                    if (subKey != null)
                    {
                        string path = subKey.GetValue("Path") as string;
                        if (path != null)
                        {
                            path = path + @"\updater.exe";
                            if (File.Exists(path))
                            {
                                Process.Start(path, "/close3gconfigtool");
                                break;
                            }
                        }
                    }
                }
			}
			catch
			{
			}
		}

		void OnLaunch3GManikinUpdate()
		{
			// Becomes true only when a link-local adapter exists and the user answers Yes. No
			// continues with false, and Cancel returns before the update starts.
			bool linklocalDownload = false;
			bool hasLinkLocalAdapters = NetworkTools.HasLinkLocalAdapters();
			Log.Info("OnLaunch3GManikinUpdate, hasLinkLocalAdapters = {0}", hasLinkLocalAdapters);
			if (hasLinkLocalAdapters)
			{
                MessageBoxResult result = MessageBox.Show(ObbeNor.Properties.Resources.AreYouUpgradingSimMan3G, AppTools.ProgramName, MessageBoxButton.YesNoCancel);
				if (result == MessageBoxResult.Cancel)
					return;
				if (result == MessageBoxResult.Yes)
					linklocalDownload = true;
			}

			// Passes the manikin's name, or null when no info was given.
			StateMachine.Start3GManikinUpdate(linklocalDownload, ManikinInfo != null ? ManikinInfo.Name : null);
		}
	}
}
