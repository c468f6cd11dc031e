/*
 * First wizard step, which finds simulators on the network and lets the user pick one. Start runs
 * the SimMan3G and SimPad detections into a local list and reads an optional server= argument. It
 * then marshals both to the UI thread, where UpdateManikinSelection fills the observable
 * collection, wires each item's selection event and may auto-select. Choosing an item, or running
 * the can't-find command, sets ManikinInfo and advances with Next.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Net.Sockets;
using System.Collections.Concurrent;

namespace ObbeNor
{
	class DiscoveryViewModel : WizardStepWithMessage
	{
		public DiscoveryViewModel()
		{
			CanGoBack = false;
			ApplyText = Properties.Resources.Button_TryAgain;
			IsNextApply = true;
		}

		public override string Title
		{
			get
			{
				return Properties.Resources.AppTitle;
			}
		}

		ManikinInfo manikinInfo;

		public ManikinInfo ManikinInfo
		{
			get
			{
				return manikinInfo;
			} 
			set
			{
				if (manikinInfo == value)
					return;

				manikinInfo = value;
				// Any assignment, including null, marks the step as ready.
				IsReadyForNext = true;
				NotifyPropertyChanged(() => ManikinInfo);
			}
		}

		ObservableCollection<ManikinInfo> manikinInfoItems = new ObservableCollection<ManikinInfo>();
		public ObservableCollection<ManikinInfo> ManikinInfoItems
		{
			get
			{
				return manikinInfoItems;
			}
		}

		/// <summary>
		/// Handler for each listed item's SelectManikinInfoEvent; choosing an item also moves the
		/// wizard on.
		/// </summary>
		void SelectManikinInfoEvent(ManikinInfo mi)
		{
			this.ManikinInfo = mi;
			Next();
		}

		public bool NeedHelpFindingSimulator;

		public ICommand CantFindSimulatorCommand
		{
			get
			{
				return new DelegateCommand(
					(o) =>
					{
						this.ManikinInfo = null;
						NeedHelpFindingSimulator = true;
						IsReadyForNext = true;
						Next();
					}, 
					(o) =>
					{
						return IsReadyForNext;
					});
			}
		}

		public override void Start(CancellationToken cancellationToken)
		{
			// Assigns the field directly, so no change notification fires and IsReadyForNext is
			// left as it was.
			manikinInfo = null;
			NeedHelpFindingSimulator = false;
			Log.IsError = false;
			List<ManikinInfo> manikinInfoList = new List<ManikinInfo>();

			SetMessage(MessageEnum.Message, Properties.Resources.DetectingManikins);

			// Detect SimMan
			if (cancellationToken.IsCancellationRequested)
				return;
			SimMan3G.SimMan3GDetection(ref manikinInfoList, SetMessage);

			// Detect SimPads
			SimPadViewModel.SimPadDetection(ref manikinInfoList, SetMessage);

			// Check if command line has server= switch
			string commandLineName = null;
			string[] args = Environment.GetCommandLineArgs();
			// If server= appears more than once, the last one wins; for example, server=SIM01
			// gives commandLineName SIM01.
			foreach (string arg in args)
			{
				const string argName = "server=";
				if (arg.StartsWith(argName))
				{
					commandLineName = arg.Substring(argName.Length);
				}
			}

			// The observable collection is filled on the dispatcher thread, and Invoke waits until
			// that update is done.
			Application.Current.Dispatcher.Invoke(new Action<List<ManikinInfo>, string>(UpdateManikinSelection), manikinInfoList, commandLineName);

			NotifyPropertyChanged(() => CantFindSimulatorCommand);
		}

		void UpdateManikinSelection(List<ManikinInfo> manikinInfoList, string commandLineName)
		{
			ManikinInfo autoSelectInfo = null;
			manikinInfoItems.Clear();
			foreach (ManikinInfo info in manikinInfoList)
			{
				info.SelectManikinInfoEvent += SelectManikinInfoEvent;
				manikinInfoItems.Add(info);
				// Names match case-insensitively, so server=sim01 selects an item named SIM01.
				if (commandLineName != null && info.Name.Equals(commandLineName, StringComparison.InvariantCultureIgnoreCase))
				{
					autoSelectInfo = info;
				}
			}
			if (ManikinInfoItems.Count > 0)
			{
				if (Environment.CommandLine.Contains("/collectLinkBoxLogs"))
				{
					SetMessage(MessageEnum.Message, Properties.Resources.PleaseSelectManikinLogCollect);
				}
				else
				{
					SetMessage(MessageEnum.Message, Properties.Resources.PleaseSelectManikin);
				}
				IsReadyForNext = true;
			}
			else
			{
				SetMessage(MessageEnum.Message, Properties.Resources.Info_NoManikinsFound + "\r\n\r\n" + Properties.Resources.Info_MakeSureDevicesAreOnNetwork);
				IsReadyForNext = true;
			}
			// Auto-selection runs only after the whole list and the message are in place, so Next
			// sees a complete selection.
			if (autoSelectInfo != null)
			{
				SelectManikinInfoEvent(autoSelectInfo);
			}
			NotifyPropertyChanged(() => DeviceListEmpty);
		}

		public bool DeviceListEmpty
		{
			get
			{
				return manikinInfoItems.Count == 0;
			}
		}
	}
}
