/*
 * Updates manikin boards, a link box and a monitor over one shared SerialPort. scanDevices probes
 * every port, builds a clsConnDevices list holding the device and file versions of each device
 * found, and passes it to UpdateDevStatus, which prints the status and sets each entry's Update
 * flag. Start or Update All then call UpdateDevice for each entry, which hands it to
 * updateCANBoard, updateSerBoard or updateMonitor. Every exchange uses whatever speed and port
 * setupComPort applied last from activePortName, so each step depends on how the step before it
 * left the port. Progress bar steps are summed before a run and advanced by updateProgress.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Diagnostics;
using System.Drawing;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Scripting;
using SimBMUpdate.My;
using SimBMUpdate.My.Resources;

namespace SimBMUpdate
{
	partial class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Port name that setupComPort applies before it opens the port. scanDevices sets it to
		/// each port in turn and UpdateDevice sets it to the port stored on the device entry, so
		/// every exchange goes to the name set last. An empty value keeps the port's current name.
		/// </summary>
		public string activePortName;
		private SerialPort _comPort;

		/// <summary>
		/// The setter moves the ErrorReceived handler from the old port object to the new one, so
		/// assigning null in frmMain_FormClosing also detaches it.
		/// </summary>
		public virtual SerialPort comPort {
			get { return _comPort; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				SerialErrorReceivedEventHandler value_ErrorReceived = commPort_OnErrorReceived;
				if (_comPort is object) {
					_comPort.ErrorReceived -= value_ErrorReceived;
				}
				_comPort = value;
				if (_comPort is object) {
					_comPort.ErrorReceived += value_ErrorReceived;
				}
			}
		}
		/// <summary>
		/// True only while the constructor runs InitializeComponent.
		/// chkForceUpdate_CheckStateChanged ignores events raised during that time.
		/// </summary>
		private bool IsInitializing;
		/// <summary>
		/// Devices from the last scan that was reported. UpdateDevStatus replaces it with a new
		/// list whose entries carry their Update flags, and the Start, Update All and advanced
		/// options handlers read it.
		/// </summary>
		public clsConnDevices connDevices = new clsConnDevices();

		[STAThread()]
		public static void Main()
		{
			// The form's title reads the product while the form is created
			globals_Renamed.ManikinMode = FileHandler.getProduct();
			// Runs the message loop on the project's default frmMain instance. Closing that form
			// ends the program, because frmMain_FormClosing calls ProjectData.EndApp.
			Application.Run(MyProject.Forms.frmMain);
		}

		[DebuggerNonUserCode()]
		public frmMain()
		{
			// The serial port object exists from construction on. setupComPort only reconfigures
			// and reopens this one instance and never creates another.
			Load += frmMain_Load;
			FormClosing += frmMain_FormClosing;
			comPort = new SerialPort();

			// The flag brackets InitializeComponent so that state changes made while the designer
			// code builds the controls do not start scans.
			IsInitializing = true;
			InitializeComponent();

			IsInitializing = false;
			// Runs after the designer defaults, so the resource texts replace the button, frame
			// and title texts set there.
			InitializeForm();
		}

		/// <summary>
		/// Puts the monitor into download mode and returns the first non-zero byte it sends back,
		/// or 0 when nothing arrives. updateMonitor reads the value: below 3 means the download
		/// program has to be sent first, and 3 or more means the monitor program can be sent. In
		/// command-line mode only 2 is accepted. The port is left open at 115200 for the transfer
		/// that follows.
		/// </summary>
		private byte startMonitorDownload(ref T_DEV_STATUS Device)
		{
			byte result = 0;
			string msg;
			// The return value is not used. The call runs the break, preloader and identity
			// sequence and leaves the port reopened at 19200 before the commands below.
			checkTargetId(globals_Renamed.T_DEVICES.DevMonitor);

			// By operator precedence this reads (!cmdLineMode) | (cmdLineMode & mode ==
			// MON_NORM_UPDATE). Interactive runs and command-line runs in normal mode take the
			// automatic path; the two manual modes take the else branch.
			if (!globals_Renamed.cmdLineMode | globals_Renamed.cmdLineMode & Device.MonUpdateMode == globals_Renamed.T_MON_UPDATE_MODE.MON_NORM_UPDATE) {
				var buf = new byte[2];
				buf[0] = (byte)globals_Renamed.S_MONITOR_CTRL;
				buf[1] = (byte)131;
				// The request is sent at 19200, and the port is then reopened at 115200, the speed
				// used to read the replies.
				writeSerPort(comHandler.EncryptDLE(ref buf));
				setupComPort(115200, globals_Renamed.COM_TIMEOUT_VAL, true);

				// check if update program is in monitor already...
				short i = 0;
				// Reads at most three bytes and stops at the first non-zero one. readComPort
				// returns 0 on a timeout, so 0 here means no reply, and each read can wait up to
				// COM_TIMEOUT_VAL.
				do {
					buf[0] = readComPort();
					result = buf[0];
					i = (short)(i + 1);
				} while (i < 3 & buf[0] == 0);

				// no program ready in the monitor...try to put it in APPload
				if (buf[0] == 0) {
					// When there is still no reply, the download-start command is sent at 19200.
					// The port is then reopened at 115200 and polled up to ten times, with a
					// Delay(1000) after each read, so the monitor has time to start.
					buf = new byte[1];
					setupComPort(19200, globals_Renamed.COM_TIMEOUT_VAL, true);
					buf[0] = (byte)globals_Renamed.S_MONITORDOWNL_DOWNLOAD_START;
					writeSerPort(comHandler.EncryptDLE(ref buf));
					setupComPort(115200, globals_Renamed.COM_TIMEOUT_VAL, true);
					// wait for the monitor to start up
					i = 0;
					do {
						buf[0] = readComPort();
						result = buf[0];
						globals_Renamed.Delay(1000);
						i = (short)(i + 1);
					} while (i < 10 & buf[0] == 0);
				}
			}
			else {
				// Manual command-line modes: the start command is sent and the user is told which
				// monitor button to press. Any other mode returns 0 at once without waiting.
				setupComPort(19200, globals_Renamed.COM_TIMEOUT_VAL, true);
				// cmd line mode. Apparent problem with the monitor. ?
				// Quite often the monitor will fail to communicate if
				// it is started up from CEDownl.exe ???
				var buf = new byte[1];
				buf[0] = (byte)globals_Renamed.S_MONITORDOWNL_DOWNLOAD_START;
				writeSerPort(comHandler.EncryptDLE(ref buf));
				setupComPort(115200, globals_Renamed.COM_TIMEOUT_VAL, true);
				// wait for the monitor to start up
				switch (Device.MonUpdateMode) {
					case globals_Renamed.T_MON_UPDATE_MODE.MON_MAN_DWNLPROG_UPDATE:
						msg = "";
						updateMsgs(ref msg);
						msg = "Waiting for user to push";
						updateMsgs(ref msg);
						msg = "'Download Download program' on monitor";
						updateMsgs(ref msg);
						break;

					case globals_Renamed.T_MON_UPDATE_MODE.MON_MAN_MONPROG_UPDATE:
						msg = "";
						updateMsgs(ref msg);
						msg = "Waiting for user to push";
						updateMsgs(ref msg);
						msg = "'Download Monitor program' on monitor";
						updateMsgs(ref msg);
						break;

					default:
						return 0;
				}

				// Polls up to 40 reads and pumps window messages between them, so the form keeps
				// repainting while the user works on the monitor. The loop ends early at the first
				// non-zero byte.
				int i = 0;
				do {
					buf = new byte[1];
					buf[0] = readComPort();
					i = (int)(i + 1);
					Application.DoEvents();
				} while (!(i >= 40 | buf[0] > 0));
				if (buf[0] == 0) {
					return buf[0];
				}
				else {
					// In the download-program mode, a reply other than 2 is answered with a single
					// unencoded byte 3. Up to three more reads then collect the next reply, which
					// becomes the return value.
					if (Device.MonUpdateMode == globals_Renamed.T_MON_UPDATE_MODE.MON_MAN_DWNLPROG_UPDATE & !(buf[0] == 2)) {
						buf = new byte[1];
						buf[0] = 3;
						writeSerPort(buf);
						i = 0;
						do {
							buf[0] = readComPort();
							i = (int)(i + 1);
							Application.DoEvents();
						} while (!(i >= 3 | buf[0] > 0));
					}
					return buf[0];
				}
			}
			return result;
		}

		/// <summary>
		/// Compares two device lists in both directions by their Device field only. There is a
		/// change when a device type is in one list and not in the other; counts and versions are
		/// ignored, so {A, A} against {A} is no change while {A} against {A, B} is. On a change it
		/// hides the advanced options button, and it shows the button whenever the new list holds a
		/// DevSimManMainboard or DevSimManMainboardNoProg entry.
		/// </summary>
		private bool connDeviceChange(ref clsConnDevices last, ref clsConnDevices now)
		{
			var deviceChange = default(bool);
			foreach (T_DEV_STATUS devLast in last) {
				bool exitLastIter = false;
				foreach (T_DEV_STATUS devNow in now) {
					if (devNow.Device == devLast.Device) {
						exitLastIter = true;
						break;
					}
				}
				if (!exitLastIter) {
					deviceChange = true;
				}
			}
			foreach (T_DEV_STATUS devNow in now) {
				bool exitLastIter = false;
				foreach (T_DEV_STATUS devLast in last) {
					if (devNow.Device == devLast.Device) {
						exitLastIter = true;
						break;
					}
				}
				if (!exitLastIter) {
					deviceChange = true;
				}
			}
			if (deviceChange) {
				cmdAdvancedOptions.Visible = false;
			}

			foreach (T_DEV_STATUS dev in now) {
				if (dev.Device == globals_Renamed.T_DEVICES.DevSimManMainboard | dev.Device == globals_Renamed.T_DEVICES.DevSimManMainboardNoProg) {
					cmdAdvancedOptions.Visible = true;
					break;
				}
			}

			return deviceChange;
		}

		/// <summary>
		/// Builds one status entry for Device on the port in activePortName and appends it to
		/// connDevs. The device versions come from getVersions, and the file versions, name and
		/// path from FileHandler.findLatestHexFile. Airway type and chest drain are queried only
		/// for DevSimManMainboard; every other type records both as unknown.
		/// </summary>
		private void addDevice(ref globals_Renamed.T_DEVICES Device, ref clsConnDevices connDevs)
		{
			var dev = new T_DEV_STATUS();
			globals_Renamed.T_DEV_VERSIONS ver = getVersions(ref Device);
			// A reply of 0.0 is taken as a missed answer and the query is repeated once. If the
			// second reply is also 0.0 it is kept, and UpdateDevStatus then prints the str223 text
			// in place of a version.
			if (ver.SWVerH == 0 & ver.SWVerL == 0) {
				ver = getVersions(ref Device);
			}
			if (Device == globals_Renamed.T_DEVICES.DevSimManMainboard) {
				dev.SMAirwayType = getAirwayType();
				dev.SMChestdrain = getChestdrain();
			}
			else {
				dev.SMAirwayType = globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_UNKNOWN;
				dev.SMChestdrain = globals_Renamed.T_SIMMAN_CHESTDRAIN.SIMMAN_CHESTDRAIN_UNKNOWN;
			}
			FileHandler.T_HEX_FILE f = FileHandler.findLatestHexFile(ref Device);
			dev.Device = Device;
			dev.HWver = ver.HWver;
			dev.DevSWverH = ver.SWVerH;
			dev.DevSWverL = ver.SWVerL;
			dev.FileSWverH = f.fileVerH;
			dev.FileSWverL = f.fileVerL;
			dev.fileName = f.FileName;
			dev.FilePath = f.FilePath;
			dev.comPort = activePortName;
			connDevs.Add(ref dev);
		}

		/// <summary>
		/// Sets dev.Update, and when it ends up true, raises prbProgress.Maximum by the number of
		/// steps that device's update will take. With cmdLine, a file name is enough; otherwise the
		/// file must be newer or the airway setting must have changed. Callers set Maximum to 1
		/// before running this over the devices, so the total covers one update run.
		/// </summary>
		public void updateInd(ref T_DEV_STATUS dev, [Optional, DefaultParameterValue(false)] ref bool cmdLine)
		{
			if (cmdLine) {
				if (!string.IsNullOrEmpty(dev.fileName)) {
					dev.Update = true;
				}
			}
			else {
				dev.Update = false;
				// The major version is tested first; the minor version counts only when the file's
				// major is not lower. Example: device 2.5 with file 2.7 gets an update, but device
				// 2.5 with file 1.9 or file 2.5 does not.
				if ((uint)dev.FileSWverH > (uint)dev.DevSWverH) {
					dev.Update = true;
				}
				else if ((uint)dev.FileSWverH >= (uint)dev.DevSWverH & (uint)dev.FileSWverL > (uint)dev.DevSWverL) {
					dev.Update = true;
				}
				else if (dev.SMAirwayChanged) {
					dev.Update = true;
				}
			}
			// update the progress bar:
			if (dev.Update) {
				string[] hexBuf;
				short noOfPackets;
				// if monitor is changed, do not add that amount to the progress bar
				// because the update will probably not be performed.
				if (dev.Device == globals_Renamed.T_DEVICES.DevSimBabyHeadboard | dev.Device == globals_Renamed.T_DEVICES.DevSimBabyHeadboardNoProg) {
					hexBuf = FileHandler.ReadHexFile(dev.FilePath + dev.fileName);
					noOfPackets = (short)(Information.UBound(hexBuf, 1) - 1);
					prbProgress.Maximum = (int)(Math.Round(prbProgress.Maximum + noOfPackets / 50d));
				}
				else if (dev.Device == globals_Renamed.T_DEVICES.DevMonitor) {
					// The monitor file is read with ReadExeFile, the same reader updateMonitor
					// uses, so the count matches the lines that routine sends.
					hexBuf = FileHandler.ReadExeFile(dev.FilePath + dev.fileName);
					noOfPackets = (short)(Information.UBound(hexBuf, 1) - 1);
					prbProgress.Maximum = (int)(Math.Round(prbProgress.Maximum + noOfPackets / 100d + 2d));
				}
				else {
					hexBuf = FileHandler.ReadHexFile(dev.FilePath + dev.fileName);
					noOfPackets = (short)(Information.UBound(hexBuf, 1) - 1);
					prbProgress.Maximum = (int)(Math.Round(prbProgress.Maximum + noOfPackets / 100d + 2d));
				}
			}
		}

		/// <summary>
		/// Enables Start when Force update is checked or any entry in connDevs has its Update flag
		/// set, and then moves the focus to Start. It relies on the flags that UpdateDevStatus
		/// stored in the list.
		/// </summary>
		public void checkEnableStartBtn(ref clsConnDevices connDevs)
		{
			// Cmdline mode (update from cmd line) must be made before call to this func.
			if (globals_Renamed.cmdLineMode) {
				return;
				// go out if called from cmd line. Updates have already been made.
			}

			bool en = false;
			System.Windows.Forms.Button cmd = cmdStart;
			// Force update will overrun dev. versions
			if (chkForceUpdate.CheckState == CheckState.Checked) {
				en = true;
			}
			else {
				foreach (T_DEV_STATUS dev in connDevs) {
					if (dev.Update) {
						en = true;
					}
				}
			}
			cmd.Enabled = en;

			if (cmd.Enabled) {
				// if the "ok"-button is enabled - let's jump over there
				cmd.Focus();
			}

			cmd = null;
		}

		/// <summary>
		/// Replaces lastDevs with a list rebuilt from nowDevs. For each device it prints the device
		/// version and the newest file version, runs updateInd to set the Update flag and size the
		/// progress bar, and adds the entry. It then reports that no devices were found or that
		/// nothing needs updating, or enables Update All.
		/// </summary>
		private void UpdateDevStatus(ref clsConnDevices lastDevs, ref clsConnDevices nowDevs)
		{
			// Both update buttons stay off while the list is rebuilt. The DoEvents calls let the
			// disabled state paint before the per-device work below.
			cmdStart.Enabled = false;
			cmdUpdateAll.Enabled = false;
			Application.DoEvents();
			Application.DoEvents();

			// The caller's variable gets a new list instead of a cleared one; scanDevices passes
			// connDevices here, so the new entries end up there.
			lastDevs = null;
			lastDevs = new clsConnDevices();

			// Maximum starts at 1 and Value at the minimum, and each updateInd call below adds its
			// device's steps on top.
			prbProgress.Maximum = 1;
			prbProgress.Value = prbProgress.Minimum;

			T_DEV_STATUS devStat;
			bool updAvail = false;
			string msg;
			bool cmdLine;
			// The loop variable is copied into devStat so that updateInd can set its Update flag
			// by ref. That changed copy is the one added to lastDevs below.
			foreach (T_DEV_STATUS devStat_loopVariable in nowDevs) {
				devStat = devStat_loopVariable;
				switch (devStat.Device) {
					case globals_Renamed.T_DEVICES.DevMonitor:
						msg = "";
						updateMsgs(ref msg);
						// IIf shows "H.L" when either version part is above zero and the str223
						// text when both are zero. A device that reports 2 and 0 is printed as
						// 2.0.
						msg = Resources.str251 + Interaction.IIf(devStat.DevSWverH > 0 | devStat.DevSWverL > 0, devStat.DevSWverH + "." + devStat.DevSWverL, Resources.str223);
						updateMsgs(ref msg);
						if (string.IsNullOrEmpty(devStat.fileName)) {
							msg = Resources.str248;
							updateMsgs(ref msg);
						}
						else {
							msg = Resources.str252 + Interaction.IIf(devStat.FileSWverH > 0 | devStat.FileSWverL > 0, devStat.FileSWverH + "." + devStat.FileSWverL, Resources.str223);
							updateMsgs(ref msg);
						}
						cmdLine = false;
						updateInd(ref devStat, ref cmdLine);
						break;

					case globals_Renamed.T_DEVICES.DevSimBabyHeadboard:
					case globals_Renamed.T_DEVICES.DevSimBabyHeadboardNoProg:
						msg = "";
						updateMsgs(ref msg);
						msg = Resources.str204 + Interaction.IIf(devStat.DevSWverH > 0 | devStat.DevSWverL > 0, devStat.DevSWverH + "." + devStat.DevSWverL, Resources.str223);
						updateMsgs(ref msg);
						if (string.IsNullOrEmpty(devStat.fileName)) {
							msg = Resources.str248;
							updateMsgs(ref msg);
						}
						else {
							msg = Resources.str205 + Interaction.IIf(devStat.FileSWverH > 0 | devStat.FileSWverL > 0, devStat.FileSWverH + "." + devStat.FileSWverL, Resources.str223);
							updateMsgs(ref msg);
						}
						cmdLine = false;
						updateInd(ref devStat, ref cmdLine);
						break;

					case globals_Renamed.T_DEVICES.DevSimBabyMainBoard:
					case globals_Renamed.T_DEVICES.DevSimBabyMainBoardNoProg:
						msg = "";
						updateMsgs(ref msg);
						msg = Resources.str202 + Interaction.IIf(devStat.DevSWverH > 0 | devStat.DevSWverL > 0, devStat.DevSWverH + "." + devStat.DevSWverL, Resources.str223);
						updateMsgs(ref msg);
						if (string.IsNullOrEmpty(devStat.fileName)) {
							msg = Resources.str248;
							updateMsgs(ref msg);
						}
						else {
							msg = Resources.str203 + Interaction.IIf(devStat.FileSWverH > 0 | devStat.FileSWverL > 0, devStat.FileSWverH + "." + devStat.FileSWverL, Resources.str223);
							updateMsgs(ref msg);
						}
						cmdLine = false;
						updateInd(ref devStat, ref cmdLine);
						break;

					case globals_Renamed.T_DEVICES.DevSimManMainboard:
					case globals_Renamed.T_DEVICES.DevSimManMainboardNoProg:
						msg = "";
						updateMsgs(ref msg);
						msg = Resources.str234 + Interaction.IIf(devStat.DevSWverH > 0 | devStat.DevSWverL > 0, devStat.DevSWverH + "." + devStat.DevSWverL, Resources.str223);
						updateMsgs(ref msg);
						if (string.IsNullOrEmpty(devStat.fileName)) {
							msg = Resources.str248;
							updateMsgs(ref msg);
						}
						else {
							msg = Resources.str235 + Interaction.IIf(devStat.FileSWverH > 0 | devStat.FileSWverL > 0, devStat.FileSWverH + "." + devStat.FileSWverL, Resources.str223);
							updateMsgs(ref msg);
						}
						// Airway and chest-drain lines appear only for the programmed mainboard
						// type, because addDevice queries those values only for
						// DevSimManMainboard; the NoProg type always holds the unknown values.
						if (devStat.Device == globals_Renamed.T_DEVICES.DevSimManMainboard) {
							if (devStat.SMAirwayType == globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_0) {
								msg = "SimMan airway Type 1 detected";
								updateMsgs(ref msg);
							}
							else if (devStat.SMAirwayType == globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_1) {
								msg = "SimMan airway Type 2 detected";
								updateMsgs(ref msg);
							}
							if (devStat.SMChestdrain == globals_Renamed.T_SIMMAN_CHESTDRAIN.SIMMAN_WITH_CHESTDRAIN) {
								msg = "Chestdrain detected";
								updateMsgs(ref msg);
							}
							else if (devStat.SMChestdrain == globals_Renamed.T_SIMMAN_CHESTDRAIN.SIMMAN_WITHOUT_CHESTDRAIN) {
								msg = "No chestdrain detected";
								updateMsgs(ref msg);
							}
						}
						cmdLine = false;
						updateInd(ref devStat, ref cmdLine);
						break;

					case globals_Renamed.T_DEVICES.DevSimManPedalPulseBoard:
					case globals_Renamed.T_DEVICES.DevSimManPedalPulseBoardNoProg:
						msg = "";
						updateMsgs(ref msg);
						msg = Resources.str236 + Interaction.IIf(devStat.DevSWverH > 0 | devStat.DevSWverL > 0, devStat.DevSWverH + "." + devStat.DevSWverL, Resources.str223);
						updateMsgs(ref msg);
						if (string.IsNullOrEmpty(devStat.fileName)) {
							msg = Resources.str248;
							updateMsgs(ref msg);
						}
						else {
							msg = Resources.str237 + Interaction.IIf(devStat.FileSWverH > 0 | devStat.FileSWverL > 0, devStat.FileSWverH + "." + devStat.FileSWverL, Resources.str223);
							updateMsgs(ref msg);
						}
						cmdLine = false;
						updateInd(ref devStat, ref cmdLine);
						break;

					case globals_Renamed.T_DEVICES.DevLinkBox:
						msg = "";
						updateMsgs(ref msg);
						msg = Resources.str200 + Interaction.IIf(devStat.DevSWverH > 0 | devStat.DevSWverL > 0, devStat.DevSWverH + "." + devStat.DevSWverL, Resources.str223);
						updateMsgs(ref msg);
						if (string.IsNullOrEmpty(devStat.fileName)) {
							msg = Resources.str248;
							updateMsgs(ref msg);
						}
						else {
							msg = Resources.str201 + Interaction.IIf(devStat.FileSWverH > 0 | devStat.FileSWverL > 0, devStat.FileSWverH + "." + devStat.FileSWverL, Resources.str223);
							updateMsgs(ref msg);
						}
						cmdLine = false;
						updateInd(ref devStat, ref cmdLine);
						break;

					// The NoProg link box prints str223 in place of a version, without reading the
					// stored numbers.
					case globals_Renamed.T_DEVICES.DevLinkBoxNoProg:
						msg = "";
						updateMsgs(ref msg);
						msg = Resources.str200 + Resources.str223;
						updateMsgs(ref msg);
						if (string.IsNullOrEmpty(devStat.fileName)) {
							msg = Resources.str248;
							updateMsgs(ref msg);
						}
						else {
							msg = Resources.str201 + Interaction.IIf(devStat.FileSWverH > 0 | devStat.FileSWverL > 0, devStat.FileSWverH + "." + devStat.FileSWverL, Resources.str223);
							updateMsgs(ref msg);
						}
						cmdLine = false;
						updateInd(ref devStat, ref cmdLine);
						break;

					// These two types print nothing, but when present they are still added to the
					// list below.
					case globals_Renamed.T_DEVICES.DevSimBaby:
					 // no CAN-board
						break;

					case globals_Renamed.T_DEVICES.DevSimMan:
					 // no CAN-board
						break;
				}
				// Every entry is kept, flagged or not, so the rebuilt list holds the full set of
				// devices for the next change check.
				lastDevs.Add(ref devStat);
				if (devStat.Update) {
					updAvail = true;
				}
			}

			// Status summary in interactive mode only. No devices gives two hint lines and nothing
			// to update gives str207; whenever devices were found, Update All becomes available.
			if (!globals_Renamed.cmdLineMode) {
				if (lastDevs.Count() == 0) {
					msg = Resources.str225;
					updateMsgs(ref msg);
					msg = "";
					updateMsgs(ref msg);
					msg = Resources.str222;
					updateMsgs(ref msg);
					Application.DoEvents();
					Application.DoEvents();
				}
				else if (!updAvail) {
					msg = "";
					updateMsgs(ref msg);
					msg = Resources.str207;
					updateMsgs(ref msg);
					cmdUpdateAll.Enabled = true;
				}
				else {
					cmdUpdateAll.Enabled = true;
				}
			}

			// Precedence groups this as (count <= 2 & interactive) && (the active manikin is
			// either link box type).
			if (lastDevs.Count() <= 2 & !globals_Renamed.cmdLineMode && activeManikin == globals_Renamed.T_DEVICES.DevLinkBox | activeManikin == globals_Renamed.T_DEVICES.DevLinkBoxNoProg) {
				// The Device.LinkBoxMon isn't found via COMs. This means that only one or two
				// devices are available even with two dev. attached to the PC (e.g. Linkbox+monitor).
				// Give the user an advise.
				msg = "";
				updateMsgs(ref msg);
				msg = Resources.str225;
				updateMsgs(ref msg);
			}
		}

		/// <summary>
		/// Closing the form runs frmMain_FormClosing, which releases the port and ends the
		/// application. UpdateDevice also calls this after a fatal monitor failure.
		/// </summary>
		public void endProgram()
		{
			Close();
		}

		/// <summary>
		/// Checking the box enables Start at once, since a forced update does not depend on
		/// versions. Unchecking it disables Start and rescans. cmdStart_Click sets the box back to
		/// Unchecked at its end, which comes back here when the box was checked.
		/// </summary>
		private void chkForceUpdate_CheckStateChanged(object eventSender, System.EventArgs eventArgs)
		{
			if (IsInitializing)
				return;

			if (chkForceUpdate.CheckState == CheckState.Checked) {
				cmdStart.Enabled = true;
			}
			else {
				cmdStart.Enabled = false;
				scanDevices();
			}
		}

		/// <summary>
		/// For each DevSimManMainboard or NoProg entry in connDevices, shows frmSimManOptions with
		/// that entry's airway and chest-drain values. ShowDialog blocks until the dialog closes,
		/// and the loop on Done then pumps messages until the dialog reports that it has finished.
		/// </summary>
		private void cmdAdvancedOptions_Click(object eventSender, System.EventArgs eventArgs)
		{
			foreach (T_DEV_STATUS dev_loopVariable in connDevices) {
				T_DEV_STATUS dev = dev_loopVariable;
				if (dev.Device == globals_Renamed.T_DEVICES.DevSimManMainboard | dev.Device == globals_Renamed.T_DEVICES.DevSimManMainboardNoProg) {
					var simManOpts = new frmSimManOptions();
					simManOpts.AirwayType = dev.SMAirwayType;
					simManOpts.ChestDrain = dev.SMChestdrain;
					simManOpts.ShowDialog();
					while (!simManOpts.Done) {
						Application.DoEvents();
					}
					// On OK, dev gets the chosen values, is marked as changed and is flagged for
					// update. The progress bar is reset to 1 and resized by running updateInd over
					// every device, and then Start is checked again.
					if (simManOpts.res == MsgBoxResult.Ok) {
						dev.SMAirwayType = simManOpts.AirwayType;
						dev.SMChestdrain = simManOpts.ChestDrain;
						dev.SMAirwayChanged = true;
						prbProgress.Maximum = 1;
						prbProgress.Value = prbProgress.Minimum;
						dev.Update = true;

						foreach (T_DEV_STATUS dev_loopVariable_ in connDevices) {
							T_DEV_STATUS dev_ = dev_loopVariable_;
							bool cmdLine = false;
							updateInd(ref dev_, ref cmdLine);
						}
						checkEnableStartBtn(ref connDevices);
						checkEnableStartBtn(ref connDevices);
					}
					// Close runs after the dialog has already returned, for both OK and cancel.
					simManOpts.Close();
					simManOpts = null;

				}
			}
		}

		private void cmdHelp_Click(object eventSender, System.EventArgs eventArgs)
		{
			// The help text joins str110, the major and minor assembly version (version 3.2 shows
			// as 3.2) and str224.
			Interaction.MsgBox(Resources.str110 + MyProject.Application.Info.Version.Major + "." + MyProject.Application.Info.Version.Minor + "\r\n\r\n" + Resources.str224, MsgBoxStyle.OkOnly, MyProject.Application.Info.ProductName + " -Help");
		}

		private void cmdQuit_Click(object eventSender, System.EventArgs eventArgs)
		{
			endProgram();
		}

		/// <summary>
		/// Appends txt to the status list, splitting long text into lines of 60 characters, and
		/// selects the last line so the list scrolls to it. An empty string adds a blank separator
		/// line, which callers use before each block of messages. Once the list holds more than
		/// 20000 lines it is cleared before the next add.
		/// </summary>
		public void updateMsgs(ref string txt)
		{
			// Log the msgs in the list box
			if (lstMsgs.Items.Count > 20000) {
				// flush the box. It will be too big.
				lstMsgs.Items.Clear();
			}

			if (Strings.Len(txt) > 60) {
				short idx = 1;
				do {
					lstMsgs.Items.Add(Strings.Mid(txt, idx, 60));
					idx = (short)(idx + 60);
				} while (!(idx >= Strings.Len(txt)));
			}
			else {
				lstMsgs.Items.Add(txt);
			}

			lstMsgs.SelectedIndex = lstMsgs.Items.Count - 1;
		}

		/// <summary>
		/// Shows the enabled or disabled picture of the given manikin or link box in pctConnDevice,
		/// and clears the picture for any other device. Images are loaded from the program
		/// directory, or, when its path contains \bin, from the part of the path before \bin;
		/// sendHexloader finds its file the same way. A load error goes to errHandler and leaves
		/// the old image.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization | MethodImplOptions.NoInlining)]
		private void setConnectionPicture(ref globals_Renamed.T_DEVICES Device, bool enabled)
		{
			try {
				string file;
				switch (Device) {
					case globals_Renamed.T_DEVICES.DevLinkBox:
					case globals_Renamed.T_DEVICES.DevLinkBoxNoProg:
						if (enabled) {
							file = "LinkEn.jpg";
						}
						else {
							file = "LinkDis.jpg";
						}

						// Example: the program directory X:\tool\bin\Debug is cut to X:\tool, so
						// the file is read from X:\tool\LinkEn.jpg.
						if (MyProject.Application.Info.DirectoryPath.IndexOf("\\bin") < 0) {
							pctConnDevice.Image = Image.FromFile(System.IO.Path.Combine(MyProject.Application.Info.DirectoryPath, file));
						}
						else {
							pctConnDevice.Image = Image.FromFile(MyProject.Application.Info.DirectoryPath.Substring(0, MyProject.Application.Info.DirectoryPath.IndexOf("\\bin")) + "\\" + file);
						}
						break;

					case globals_Renamed.T_DEVICES.DevSimBaby:
						if (enabled) {
							file = "SimBabyEn.jpg";
						}
						else {
							file = "SimBabyDis.jpg";
						}
						if (MyProject.Application.Info.DirectoryPath.IndexOf("\\bin") < 0) {
							pctConnDevice.Image = Image.FromFile(System.IO.Path.Combine(MyProject.Application.Info.DirectoryPath, file));
						}
						else {
							pctConnDevice.Image = Image.FromFile(MyProject.Application.Info.DirectoryPath.Substring(0, MyProject.Application.Info.DirectoryPath.IndexOf("\\bin")) + "\\" + file);
						}
						break;

					case globals_Renamed.T_DEVICES.DevSimMan:
						if (enabled) {
							file = "SimManEn.jpg";
						}
						else {
							file = "SimManDis.jpg";
						}
						if (MyProject.Application.Info.DirectoryPath.IndexOf("\\bin") < 0) {
							pctConnDevice.Image = Image.FromFile(System.IO.Path.Combine(MyProject.Application.Info.DirectoryPath, file));
						}
						else {
							pctConnDevice.Image = Image.FromFile(MyProject.Application.Info.DirectoryPath.Substring(0, MyProject.Application.Info.DirectoryPath.IndexOf("\\bin")) + "\\" + file);
						}
						break;

					default:
						pctConnDevice.Image = null;
						break;
				}
			}
			catch (Exception e) {
				ProjectData.SetProjectError(e);
				globals_Renamed.errHandler(Information.Err().Number, Information.Err().Source, Information.Err().Description, "frmMain", "setConnectionPicture");
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Updates one device entry and reports whether it finished without failure. A completed
		/// update and a skipped one (Update false) both return true; a failure returns false. The
		/// timer and update buttons are disabled and the connection picture is greyed for the run,
		/// and the port is switched to the entry's own port at 19200 before the update routine
		/// starts. Device types not listed below return false.
		/// </summary>
		public bool UpdateDevice(ref T_DEV_STATUS Device)
		{
			var result = default(bool);
			string msg;
			tmrGetDevice.Enabled = false;
			cmdStart.Enabled = false;
			cmdUpdateAll.Enabled = false;
			setConnectionPicture(ref activeManikin, false);

			activePortName = Device.comPort;
			setupComPort(19200, globals_Renamed.COM_TIMEOUT_VAL, true);

			var res = default(T_UPDATE_RES);
			switch (Device.Device) {
				case globals_Renamed.T_DEVICES.DevSimBabyHeadboard:
				case globals_Renamed.T_DEVICES.DevSimBabyHeadboardNoProg:
					if (Device.Update) {
						// Both headboard types are passed to updateCANBoard as the programmed
						// type, which selects the headboard node. On success the flag is cleared
						// on Device.
						bool success = updateCANBoard(globals_Renamed.T_DEVICES.DevSimBabyHeadboard, Device.FilePath + Device.fileName);
						if (success) {
							res = T_UPDATE_RES.UPD_PERFORMED_OK;
							Device.Update = false;
						}
						else {
							res = T_UPDATE_RES.UPD_FAILED;
						}
					}
					else {
						res = T_UPDATE_RES.UPD_NOT_PERFORMED;
					}

					msg = "";
					updateMsgs(ref msg);

					switch (res) {
						case T_UPDATE_RES.UPD_PERFORMED_OK:
							msg = Resources.str208;
							updateMsgs(ref msg);
							result = true;
							break;

						case T_UPDATE_RES.UPD_NOT_PERFORMED:
							msg = Resources.str209;
							updateMsgs(ref msg);
							msg = Resources.str210;
							updateMsgs(ref msg);
							result = true;
							break;

						case T_UPDATE_RES.UPD_FAILED:
							msg = Resources.str211;
							updateMsgs(ref msg);
							result = false;
							break;

						case T_UPDATE_RES.UPD_BOARD_NOT_FOUND:
							result = false;
							break;
					}

					break;

				case globals_Renamed.T_DEVICES.DevSimBabyMainBoard:
				case globals_Renamed.T_DEVICES.DevSimBabyMainBoardNoProg:
					if (Device.Update) {
						// Boards loaded over the serial line go through updateSerBoard, which
						// picks its loader and messages from Device.Device.
						bool success = updateSerBoard(ref Device);
						if (success) {
							res = T_UPDATE_RES.UPD_PERFORMED_OK;
							Device.Update = false;
						}
						else {
							res = T_UPDATE_RES.UPD_FAILED;
						}
					}
					else {
						res = T_UPDATE_RES.UPD_NOT_PERFORMED;
					}

					msg = "";
					updateMsgs(ref msg);

					switch (res) {
						case T_UPDATE_RES.UPD_PERFORMED_OK:
							msg = Resources.str212;
							updateMsgs(ref msg);
							result = true;
							break;

						case T_UPDATE_RES.UPD_NOT_PERFORMED:
							msg = Resources.str213;
							updateMsgs(ref msg);
							msg = Resources.str210;
							updateMsgs(ref msg);
							result = true;
							break;

						case T_UPDATE_RES.UPD_FAILED:
							msg = Resources.str214;
							updateMsgs(ref msg);
							result = false;
							break;

						case T_UPDATE_RES.UPD_BOARD_NOT_FOUND:
							result = false;
							break;
					}
					break;

				case globals_Renamed.T_DEVICES.DevSimManMainboard:
				case globals_Renamed.T_DEVICES.DevSimManMainboardNoProg:
					if (Device.Update) {
						bool success = updateSerBoard(ref Device);
						if (success) {
							res = T_UPDATE_RES.UPD_PERFORMED_OK;
							Device.Update = false;
							// When either value is known, updateSerBoard writes the airway and
							// chest-drain settings along with the program, so the changed mark is
							// cleared together with the flag.
							Device.SMAirwayChanged = false;
						}
						else {
							res = T_UPDATE_RES.UPD_FAILED;
						}
					}
					else {
						res = T_UPDATE_RES.UPD_NOT_PERFORMED;
					}

					msg = "";
					updateMsgs(ref msg);

					switch (res) {
						case T_UPDATE_RES.UPD_PERFORMED_OK:
							msg = Resources.str239;
							updateMsgs(ref msg);
							result = true;
							break;

						case T_UPDATE_RES.UPD_NOT_PERFORMED:
							msg = Resources.str240;
							updateMsgs(ref msg);
							msg = Resources.str210;
							updateMsgs(ref msg);
							result = true;
							break;

						case T_UPDATE_RES.UPD_FAILED:
							msg = Resources.str241;
							updateMsgs(ref msg);
							result = false;
							break;

						case T_UPDATE_RES.UPD_BOARD_NOT_FOUND:
							result = false;
							break;
					}
					break;

				case globals_Renamed.T_DEVICES.DevSimManPedalPulseBoard:
				case globals_Renamed.T_DEVICES.DevSimManPedalPulseBoardNoProg:
					if (Device.Update) {
						bool success = updateCANBoard(globals_Renamed.T_DEVICES.DevSimManPedalPulseBoard, Device.FilePath + Device.fileName);
						if (success) {
							res = T_UPDATE_RES.UPD_PERFORMED_OK;
							Device.Update = false;
						}
						else {
							res = T_UPDATE_RES.UPD_FAILED;
						}
					}
					else {
						res = T_UPDATE_RES.UPD_NOT_PERFORMED;
					}

					msg = "";
					updateMsgs(ref msg);

					switch (res) {
						case T_UPDATE_RES.UPD_PERFORMED_OK:
							msg = Resources.str242;
							updateMsgs(ref msg);
							result = true;
							break;

						case T_UPDATE_RES.UPD_NOT_PERFORMED:
							msg = Resources.str243;
							updateMsgs(ref msg);
							msg = Resources.str210;
							updateMsgs(ref msg);
							result = true;
							break;

						case T_UPDATE_RES.UPD_FAILED:
							msg = Resources.str244;
							updateMsgs(ref msg);
							result = false;
							break;

						case T_UPDATE_RES.UPD_BOARD_NOT_FOUND:
							result = false;
							break;
					}
					break;

				case globals_Renamed.T_DEVICES.DevMonitor:
					if (Device.Update) {
						bool success = updateMonitor(ref Device);
						if (success) {
							res = T_UPDATE_RES.UPD_PERFORMED_OK;
							Device.Update = false;
						}
						else {
							res = T_UPDATE_RES.UPD_FAILED;
						}
					}
					else {
						res = T_UPDATE_RES.UPD_NOT_PERFORMED;
					}

					msg = "";
					updateMsgs(ref msg);

					switch (res) {
						case T_UPDATE_RES.UPD_PERFORMED_OK:
							msg = Resources.str253;
							updateMsgs(ref msg);
							result = true;
							break;

						case T_UPDATE_RES.UPD_NOT_PERFORMED:
							msg = Resources.str256;
							updateMsgs(ref msg);
							msg = Resources.str210;
							updateMsgs(ref msg);
							result = true;
							break;

						case T_UPDATE_RES.UPD_FAILED:
							msg = Resources.str255;
							updateMsgs(ref msg);
							// A failed monitor update shows a critical message and then closes the
							// form through endProgram. The method still returns false to its
							// caller.
							Interaction.MsgBox("A fatal error occurred while updating the monitor. " + "\r\n" + "The monitor returned an error message. " + "\r\n" + "\r\n" + "Please do the following:" + "\r\n" + "-Push the 'Quit' button on the monitor. " + "\r\n" + "-Check connections to the PC, monitor and the linkbox. " + "\r\n" + "-Turn off and then on power for the monitor and the linkbox." + "\r\n" + "-Click the 'OK' button in this message. " + "\r\n" + "-Retry the update operation. " + "\r\n" + "\r\n" + "Zalrevel Manikin Update will terminate after you have clicked 'OK'. " + "\r\n" + "This is to protect the program in the monitor. " + "\r\n" + "\r\n" + "We are sorry for the inconvenience.", MsgBoxStyle.Critical, "Fatal Error");
							result = false;
							endProgram();
							break;

						case T_UPDATE_RES.UPD_BOARD_NOT_FOUND:
							result = false;
							break;
					}
					break;

				case globals_Renamed.T_DEVICES.DevLinkBox:
				case globals_Renamed.T_DEVICES.DevLinkBoxNoProg:
					if (Device.Update) {
						bool success = updateSerBoard(ref Device);
						if (success) {
							res = T_UPDATE_RES.UPD_PERFORMED_OK;
							Device.Update = false;
						}
						else {
							res = T_UPDATE_RES.UPD_FAILED;
						}
					}
					else {
						res = T_UPDATE_RES.UPD_NOT_PERFORMED;
					}

					msg = "";
					updateMsgs(ref msg);

					switch (res) {
						case T_UPDATE_RES.UPD_PERFORMED_OK:
							msg = Resources.str215;
							updateMsgs(ref msg);
							result = true;
							break;

						case T_UPDATE_RES.UPD_NOT_PERFORMED:
							msg = Resources.str216;
							updateMsgs(ref msg);
							msg = Resources.str210;
							updateMsgs(ref msg);
							result = true;
							break;

						case T_UPDATE_RES.UPD_FAILED:
							msg = Resources.str217;
							updateMsgs(ref msg);
							result = false;
							break;

						case T_UPDATE_RES.UPD_BOARD_NOT_FOUND:
							result = false;
							break;
					}
					break;
			}

			return result;
		}

		/// <summary>
		/// With Force update checked, this hands over to cmdUpdateAll_Click, which asks for
		/// confirmation. Otherwise it runs UpdateDevice on each entry in connDevices with the
		/// buttons locked, fills the bar, and rescans only when every device succeeded.
		/// </summary>
		private void cmdStart_Click(object eventSender, System.EventArgs eventArgs)
		{
			chkForceUpdate.Enabled = false;
			if (chkForceUpdate.CheckState == CheckState.Checked) {
				cmdUpdateAll_Click(cmdUpdateAll, new System.EventArgs());
			}
			else {
				// Normal update ("Force update" not checked)
				cmdStart.Enabled = false;
				cmdUpdateAll.Enabled = false;
				cmdHelp.Enabled = false;
				cmdQuit.Enabled = false;
				cmdAdvancedOptions.Enabled = false;
				bool successfull = true;

				prbProgress.Value = prbProgress.Minimum;
				// UpdateDevice gets a copy of each entry, so flag changes it makes do not reach
				// connDevices. The rescan below rebuilds them.
				foreach (T_DEV_STATUS dev_loopVariable in connDevices) {
					T_DEV_STATUS dev = dev_loopVariable;
					// A failed device marks the run as failed, but the loop still tries the
					// remaining devices, with a Delay(1000) after each one.
					if (!UpdateDevice(ref dev)) {
						successfull = false;
					}
					globals_Renamed.Delay(1000);
				}
				// Fills the bar. updateProgress never goes past Maximum - 1, so only this line
				// completes it.
				prbProgress.Value = prbProgress.Maximum;

				string msg = "";
				updateMsgs(ref msg);
				msg = Resources.str218;
				updateMsgs(ref msg);
				setConnectionPicture(ref activeManikin, true);

				// After a failed run there is no rescan, so connDevices and the status list keep
				// the results of the last scan.
				if (successfull) {
					scanDevices();
				}

				cmdHelp.Enabled = true;
				cmdQuit.Enabled = true;
				cmdUpdateAll.Enabled = true;
				cmdAdvancedOptions.Enabled = true;
			}
			chkForceUpdate.Enabled = true;
			chkForceUpdate.CheckState = CheckState.Unchecked;
		}

		/// <summary>
		/// Writes one fixed 35-byte frame as it is, without EncryptDLE. getVersions and
		/// checkForDevice send it twice after the monitor version request.
		/// </summary>
		private void sendUMRPoll()
		{
			var buffer = new byte[35];

			buffer[0] = 5;
			buffer[1] = 5;
			buffer[2] = 117;
			buffer[3] = 109;
			buffer[4] = 97;
			buffer[5] = 105;
			buffer[6] = 105;
			buffer[7] = 105;
			buffer[8] = 105;
			buffer[9] = 105;
			buffer[10] = 120;
			buffer[11] = 120;
			buffer[12] = 120;
			buffer[13] = 120;
			buffer[14] = 120;
			buffer[15] = 120;
			buffer[16] = 120;
			buffer[17] = 120;
			buffer[18] = 120;
			buffer[19] = 120;
			buffer[20] = 120;
			buffer[21] = 120;
			buffer[22] = 120;
			buffer[23] = 120;
			buffer[24] = 120;
			buffer[25] = 120;
			buffer[26] = 120;
			buffer[27] = 120;
			buffer[28] = 120;
			buffer[29] = 120;
			buffer[30] = 120;
			buffer[31] = 120;
			buffer[32] = 120;
			buffer[33] = 120;
			buffer[34] = 13;

			writeSerPort(buffer);
		}

		/// <summary>
		/// Asks Device for its hardware and software versions and returns them, or all zeros when
		/// it does not answer in time or an exception occurs. Replies arrive in comHandler.dVer,
		/// which is zeroed first so that a value from an earlier device cannot be returned. Each
		/// branch clears its comHandler.devResp flag before sending, like every other request in
		/// this file. A device type without a case returns the zeroed dVer.
		/// </summary>
		private globals_Renamed.T_DEV_VERSIONS getVersions(ref globals_Renamed.T_DEVICES Device)
		{
			var result = default(globals_Renamed.T_DEV_VERSIONS);
			bool devNotFound = false;
			comHandler.dVer.HWver = 0;
			comHandler.dVer.SWVerH = 0;
			comHandler.dVer.SWVerL = 0;

			try {
				setupComPort(19200, globals_Renamed.COM_TIMEOUT_VAL, true);

				switch (Device) {
					// The monitor gets a manikin version request, a monitor version request and
					// two poll frames, followed by one wait with timeout 3000.
					case globals_Renamed.T_DEVICES.DevMonitor:
						var buf = new byte[1];
						comHandler.devResp.dvRespMonitorGetVer = false;
						// if all is OK, we'll get responce.
						buf[0] = (byte)globals_Renamed.S_REQVERSION_MAN;
						writeSerPort(comHandler.EncryptDLE(ref buf));
						buf[0] = (byte)globals_Renamed.S_REQVERSION_MON;
						// query monitor for version
						writeSerPort(comHandler.EncryptDLE(ref buf));
						sendUMRPoll();
						sendUMRPoll();
						var respType = globals_Renamed.T_DEV_RESP_TYPES.devRespMonitorGetVer;
						short timeoutDur = 3000;
						if (!comHandler.awaitDevResponce(ref respType, ref timeoutDur)) {
							devNotFound = true;
						}
						break;

					case globals_Renamed.T_DEVICES.DevSimBabyMainBoard:
					case globals_Renamed.T_DEVICES.DevSimBabyMainBoardNoProg:
						comHandler.devResp.dvRespSBMnBGetVer = false;
						buf = new byte[1];
						buf[0] = (byte)globals_Renamed.S_REQVERSION_MAN;
						// ver number
						writeSerPort(comHandler.EncryptDLE(ref buf));
						respType = globals_Renamed.T_DEV_RESP_TYPES.devRespSBMnBGetVer;
						timeoutDur = 3000;
						if (!comHandler.awaitDevResponce(ref respType, ref timeoutDur)) {
							devNotFound = true;
						}
						break;

					// If the link box does not answer, the boards are reset and the request is
					// sent once more. Only a second miss marks the device as not found.
					case globals_Renamed.T_DEVICES.DevLinkBox:
						buf = new byte[1];
						buf[0] = (byte)globals_Renamed.S_REQVERSION_UMR;
						// ver number
						comHandler.devResp.dvRespLnkBGetVer = false;
						writeSerPort(comHandler.EncryptDLE(ref buf));
						respType = globals_Renamed.T_DEV_RESP_TYPES.devRespLnkBGetVer;
						timeoutDur = 3000;
						if (!comHandler.awaitDevResponce(ref respType, ref timeoutDur)) {
							// we might get in a difficult situation with the monitor. Causes a failure in the
							// com-port (some bit missing from stream, such as half"7")
							resetBoards();
							comHandler.devResp.dvRespLnkBGetVer = false;
							writeSerPort(comHandler.EncryptDLE(ref buf));
							respType = globals_Renamed.T_DEV_RESP_TYPES.devRespLnkBGetVer;
							timeoutDur = 3000;
							if (!comHandler.awaitDevResponce(ref respType, ref timeoutDur)) {
								devNotFound = true;
							}
						}
						break;

					case globals_Renamed.T_DEVICES.DevSimBabyHeadboard:
					case globals_Renamed.T_DEVICES.DevSimBabyHeadboardNoProg:
						comHandler.devResp.dvRespSBHdBGetVer = false;
						buf = new byte[2];
						buf[0] = (byte)globals_Renamed.S_HEADCTRL_CMD;
						// ref to function - special
						buf[1] = 35;
						// ver number
						writeSerPort(comHandler.EncryptDLE(ref buf));
						respType = globals_Renamed.T_DEV_RESP_TYPES.devRespSBHdBGetVer;
						timeoutDur = 3000;
						if (!comHandler.awaitDevResponce(ref respType, ref timeoutDur)) {
							devNotFound = true;
						}
						break;

					case globals_Renamed.T_DEVICES.DevSimManMainboard:
					case globals_Renamed.T_DEVICES.DevSimManMainboardNoProg:
						comHandler.devResp.dvRespSMMnBGetVer = false;
						buf = new byte[1];
						buf[0] = (byte)globals_Renamed.S_REQVERSION_MAN;
						// ver number
						writeSerPort(comHandler.EncryptDLE(ref buf));
						respType = globals_Renamed.T_DEV_RESP_TYPES.devRespSMMnBGetVer;
						timeoutDur = 3000;
						if (!comHandler.awaitDevResponce(ref respType, ref timeoutDur)) {
							devNotFound = true;
						}
						break;

					case globals_Renamed.T_DEVICES.DevSimManPedalPulseBoard:
					case globals_Renamed.T_DEVICES.DevSimManPedalPulseBoardNoProg:
						comHandler.devResp.dvRespSMPPBGetVer = false;
						buf = new byte[2];
						buf[0] = (byte)globals_Renamed.S_PEDALPULSE;
						// ref to function - special
						buf[1] = 37;
						// ver number
						writeSerPort(comHandler.EncryptDLE(ref buf));
						respType = globals_Renamed.T_DEV_RESP_TYPES.devRespSMPPBGetVer;
						timeoutDur = 3000;
						if (!comHandler.awaitDevResponce(ref respType, ref timeoutDur)) {
							devNotFound = true;
						}
						break;
				}

				// Not found gives 0.0.0, which addDevice takes as a missed answer and queries once
				// more.
				if (devNotFound) {
					result.HWver = 0;
					result.SWVerH = 0;
					result.SWVerL = 0;
				}
				else {
					result = comHandler.dVer;
				}
			}
			catch (Exception ex) {
				ProjectData.SetProjectError(ex);
				globals_Renamed.errHandler(Information.Err().Number, Information.Err().Source, Information.Err().Description, "FrmMain", "GetVersions");
				result.HWver = 0;
				result.SWVerH = 0;
				result.SWVerL = 0;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		/// <summary>
		/// Requests the mainboard airway type with a two-byte S_AIRWAY command. Returns
		/// comHandler.simManAirwayType when the answer arrives, and the unknown type on a timeout
		/// or an exception.
		/// </summary>
		private globals_Renamed.T_SIMMAN_AIRWAY_TYPE getAirwayType()
		{
			globals_Renamed.T_SIMMAN_AIRWAY_TYPE result;
			var buf = new byte[2];

			try {
				buf[0] = (byte)globals_Renamed.S_AIRWAY;
				// SM main function
				buf[1] = 39;
				// get Airway type
				comHandler.devResp.dvRespSMGetAirway = false;
				writeSerPort(comHandler.EncryptDLE(ref buf));
				var respType = globals_Renamed.T_DEV_RESP_TYPES.devRespSMGetAirway;
				short timeoutDur = 3000;
				if (comHandler.awaitDevResponce(ref respType, ref timeoutDur)) {
					result = comHandler.simManAirwayType;
				}
				else {
					result = globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_UNKNOWN;
				}
			}
			catch (Exception ex) {
				ProjectData.SetProjectError(ex);
				globals_Renamed.errHandler(Information.Err().Number, Information.Err().Source, Information.Err().Description, "FrmMain", "GetAirwayType");
				result = globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_UNKNOWN;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		/// <summary>
		/// Same exchange as getAirwayType but with second command byte 40. Returns
		/// comHandler.simManChestdrain, or the unknown value on a timeout or an exception.
		/// </summary>
		private globals_Renamed.T_SIMMAN_CHESTDRAIN getChestdrain()
		{
			globals_Renamed.T_SIMMAN_CHESTDRAIN result;
			var buf = new byte[2];

			try {
				buf[0] = (byte)globals_Renamed.S_AIRWAY;
				// SM main function
				buf[1] = 40;
				// get chestdrain
				comHandler.devResp.dvRespSMGetChestdrain = false;
				writeSerPort(comHandler.EncryptDLE(ref buf));
				var respType = globals_Renamed.T_DEV_RESP_TYPES.devRespSMGetChestdrain;
				short timeoutDur = 3000;
				if (comHandler.awaitDevResponce(ref respType, ref timeoutDur)) {
					result = comHandler.simManChestdrain;
				}
				else {
					result = globals_Renamed.T_SIMMAN_CHESTDRAIN.SIMMAN_CHESTDRAIN_UNKNOWN;
				}
			}
			catch (Exception ex) {
				ProjectData.SetProjectError(ex);
				globals_Renamed.errHandler(Information.Err().Number, Information.Err().Source, Information.Err().Description, "FrmMain", "getChestdrain");
				result = globals_Renamed.T_SIMMAN_CHESTDRAIN.SIMMAN_CHESTDRAIN_UNKNOWN;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		/// <summary>
		/// Closes the port, applies activePortName when one is set, the given speed, 8N1 framing
		/// and the same timeout for reads and writes, then reopens the port and empties both
		/// buffers. The close comes first because SerialPort refuses a new PortName while it is
		/// open, and Close on a closed port does nothing. Open throws when the port cannot be
		/// opened; scanDevices catches this and skips that port.
		/// </summary>
		private void setupComPort(int baudRate, short timeoutVal = globals_Renamed.COM_TIMEOUT_VAL, bool open = true)
		{
			comPort.Close();
			var cp = comPort;
			if (!string.IsNullOrEmpty(activePortName)) {
				cp.PortName = activePortName;
			}
			cp.BaudRate = baudRate;
			cp.Parity = Parity.None;
			cp.DataBits = 8;
			cp.StopBits = StopBits.One;
			cp.ReadTimeout = timeoutVal;
			cp.WriteTimeout = timeoutVal;
			if (open) {
				cp.Open();
				cp.DiscardInBuffer();
				cp.DiscardOutBuffer();
			}
			cp = null;
		}

		/// <summary>
		/// Programs a headboard or pedal-pulse board through CAN bootload commands, and returns
		/// true only when the board answers a version query afterwards. Each command waits for a
		/// devRespCANprogResp answer; if one is missing, the method returns false at once, without
		/// the closing reset. Exceptions are reported through errHandler, and one thrown before the
		/// final version check leaves the result false.
		/// </summary>
		private bool updateCANBoard(globals_Renamed.T_DEVICES boardType, string hexFileName)
		{
			var result = default(bool);
			var buf = new byte[16];
			string msg;

			try {
				byte[] buffer;
				byte target;
				switch (boardType) {
					case globals_Renamed.T_DEVICES.DevSimBabyHeadboard:
					case globals_Renamed.T_DEVICES.DevSimBabyHeadboardNoProg:

						msg = "";
						updateMsgs(ref msg);
						msg = Resources.str219;
						updateMsgs(ref msg);
						// The board's enter command is sent twice, with a Delay(1000) after each.
						// target then holds the node id used in the bootload frames.
						buffer = new byte[2];
						buffer[0] = (byte)globals_Renamed.S_HEADCTRL_CMD;
						buffer[1] = 32;
						 // special

						writeSerPort(comHandler.EncryptDLE(ref buffer));
						globals_Renamed.Delay(1000);
						buffer[0] = (byte)globals_Renamed.S_HEADCTRL_CMD;
						buffer[1] = 32;
						 // special
						writeSerPort(comHandler.EncryptDLE(ref buffer));
						globals_Renamed.Delay(1000);
						target = (byte)globals_Renamed.HEAD_NODEID;
						break;

					case globals_Renamed.T_DEVICES.DevSimManPedalPulseBoard:
					case globals_Renamed.T_DEVICES.DevSimManPedalPulseBoardNoProg:

						msg = "";
						updateMsgs(ref msg);
						msg = Resources.str245;
						updateMsgs(ref msg);
						buffer = new byte[2];
						buffer[0] = (byte)globals_Renamed.S_PEDALPULSE;
						buffer[1] = 36;
						 // special
						writeSerPort(comHandler.EncryptDLE(ref buffer));
						globals_Renamed.Delay(1000);
						buffer[0] = (byte)globals_Renamed.S_PEDALPULSE;
						buffer[1] = 36;
						 // special
						writeSerPort(comHandler.EncryptDLE(ref buffer));
						globals_Renamed.Delay(1000);
						target = (byte)globals_Renamed.PEDPULSE_NODEID;
						break;

					default:
						result = false;
						return result;
				}

				string[] hexBuf = FileHandler.ReadHexFile(hexFileName);
				// endPtr = UBound - 1, the same packet count that updateInd uses. The loop below
				// also stops at the first type 1 record.
				short endPtr = (short)(Information.UBound(hexBuf, 1) - 1);

				// UMRcmd is reused for every frame: bytes 0 and 1 select the command, and bytes 2
				// to 9 carry parameters or eight data bytes.
				var UMRcmd = new byte[10];
				UMRcmd[0] = (byte)globals_Renamed.S_CAN_BOOTLOAD_CMD;
				UMRcmd[1] = 32;
				UMRcmd[2] = 0;
				UMRcmd[3] = 2;
				UMRcmd[4] = 0;
				UMRcmd[5] = target;
				UMRcmd[6] = 29;
				UMRcmd[7] = 4;
				UMRcmd[8] = 13;
				UMRcmd[9] = 255;

				comHandler.devResp.dvRespCANprogResp = false;
				writeSerPort(comHandler.EncryptDLE(ref UMRcmd));
				var respType = globals_Renamed.T_DEV_RESP_TYPES.devRespCANprogResp;
				short timeoutDur = 3000;
				if (!comHandler.awaitDevResponce(ref respType, ref timeoutDur)) {
					result = false;
					return result;
				}

				// The extra setup frame is sent only for the headboard. Other types returned
				// earlier, so the pedal-pulse board goes straight to the data.
				if (!(boardType == globals_Renamed.T_DEVICES.DevSimManPedalPulseBoard) & !(boardType == globals_Renamed.T_DEVICES.DevSimManPedalPulseBoardNoProg)) {
					UMRcmd[0] = (byte)globals_Renamed.S_CAN_BOOTLOAD_CMD;
					UMRcmd[1] = 32;
					UMRcmd[2] = 0;
					UMRcmd[3] = 2;
					UMRcmd[4] = 0;
					UMRcmd[5] = 0;
					UMRcmd[6] = 29;
					UMRcmd[7] = 2;

					comHandler.devResp.dvRespCANprogResp = false;
					writeSerPort(comHandler.EncryptDLE(ref UMRcmd));
					respType = globals_Renamed.T_DEV_RESP_TYPES.devRespCANprogResp;
					timeoutDur = 3000;
					if (!comHandler.awaitDevResponce(ref respType, ref timeoutDur)) {
						result = false;
						return result;
					}
				}

				int chksum = 0;
				short idx;
				// Each type 0 record gives 16 data bytes in buf, which are sent as two frames of
				// eight, each acknowledged before the next, and every data byte is added to
				// chksum. updateProgress runs every 50 lines, the step updateInd uses for
				// headboards.
				for (idx = 0; idx <= endPtr; idx++) {
					if (idx % 50 == 0) {
						updateProgress();
					}
					if (HexIO.getRecTypeFromHexLine(hexBuf[idx]) == 0) {
						HexIO.getDataFromHexLine(hexBuf[idx], ref buf);
						short buf_idx = 2;
						short cnt = 0;
						for (int i = 0; i <= 7; i++) {
							chksum = (int)(chksum + buf[i]);
							UMRcmd[buf_idx] = buf[i];
							buf_idx = (short)(buf_idx + 1);
						}
						UMRcmd[0] = (byte)globals_Renamed.S_CAN_BOOTLOAD_CMD;
						UMRcmd[1] = 33;
						comHandler.devResp.dvRespCANprogResp = false;
						writeSerPort(comHandler.EncryptDLE(ref UMRcmd));
						respType = globals_Renamed.T_DEV_RESP_TYPES.devRespCANprogResp;
						timeoutDur = 3000;
						if (!comHandler.awaitDevResponce(ref respType, ref timeoutDur)) {
							result = false;
							return result;
						}
						buf_idx = 2;
						cnt = 8;
						for (int i = 0; i <= 7; i++) {
							chksum = (int)(chksum + buf[cnt]);
							UMRcmd[buf_idx] = buf[cnt];
							buf_idx = (short)(buf_idx + 1);
							cnt = (short)(cnt + 1);
						}
						UMRcmd[0] = (byte)globals_Renamed.S_CAN_BOOTLOAD_CMD;
						UMRcmd[1] = 33;
						comHandler.devResp.dvRespCANprogResp = false;
						writeSerPort(comHandler.EncryptDLE(ref UMRcmd));
						respType = globals_Renamed.T_DEV_RESP_TYPES.devRespCANprogResp;
						timeoutDur = 3000;
						if (!comHandler.awaitDevResponce(ref respType, ref timeoutDur)) {
							result = false;
							return result;
						}
					}
					else if (HexIO.getRecTypeFromHexLine(hexBuf[idx]) == 1) {
						// end of data: write checksum etc
						break;
					}
				}

				// The final frame carries the 16-bit two's complement of the byte sum, low byte
				// first. Example: a sum of 0x1234 gives 65536 - 0x1234 = 0xEDCC, so byte 8 is 0xCC
				// and byte 9 is 0xED; 0x1234 + 0xEDCC wraps to 0.
				chksum = chksum & 0xFFFF;
				int sum = 65536 - chksum;
				UMRcmd[0] = (byte)globals_Renamed.S_CAN_BOOTLOAD_CMD;
				UMRcmd[1] = 32;
				UMRcmd[2] = 0;
				UMRcmd[3] = 0;
				UMRcmd[4] = 0;
				UMRcmd[5] = 0;
				UMRcmd[6] = 29;
				UMRcmd[7] = 3;

				// distribute to 2 bytes
				var hi = default(double);
				hi = Math.Round((sum & 0xFF00) / 256d);
				var lo = default(double);
				lo = (sum & 0xFF);

				UMRcmd[8] = (byte)(lo);
				UMRcmd[9] = (byte)(hi);

				// No answer is awaited for the checksum frame. A Delay(5000) comes before the
				// version query below.
				writeSerPort(comHandler.EncryptDLE(ref UMRcmd));

				globals_Renamed.Delay(5000);

				// A version reply after programming is the test of success. The headboard wait
				// uses timeout 5000 and the pedal-pulse board 3000.
				switch (boardType) {
					case globals_Renamed.T_DEVICES.DevSimBabyHeadboard:
					case globals_Renamed.T_DEVICES.DevSimBabyHeadboardNoProg:
						// get version info....
						comHandler.devResp.dvRespSBHdBGetVer = false;
						buffer = new byte[2];
						buffer[0] = (byte)globals_Renamed.S_HEADCTRL_CMD;
						// ref to function - special
						buffer[1] = 35;
						// ver number
						writeSerPort(comHandler.EncryptDLE(ref buffer));
						respType = globals_Renamed.T_DEV_RESP_TYPES.devRespSBHdBGetVer;
						timeoutDur = 5000;
						if (comHandler.awaitDevResponce(ref respType, ref timeoutDur)) {
							result = true;
						}
						else {
							result = false;
						}
						break;

					case globals_Renamed.T_DEVICES.DevSimManPedalPulseBoard:
					case globals_Renamed.T_DEVICES.DevSimManPedalPulseBoardNoProg:
						// get version info....
						comHandler.devResp.dvRespSMPPBGetVer = false;
						buffer = new byte[2];
						buffer[0] = (byte)globals_Renamed.S_PEDALPULSE;
						// ref to function - special
						buffer[1] = 37;
						// ver number
						writeSerPort(comHandler.EncryptDLE(ref buffer));
						respType = globals_Renamed.T_DEV_RESP_TYPES.devRespSMPPBGetVer;
						timeoutDur = 3000;
						if (comHandler.awaitDevResponce(ref respType, ref timeoutDur)) {
							result = true;
						}
						else {
							result = false;
						}
						break;
				}

				// resetBoards runs whether or not the version reply arrived.
				resetBoards();
			}
			catch (Exception ex) {
				ProjectData.SetProjectError(ex);
				globals_Renamed.errHandler(Information.Err().Number, Information.Err().Source, Information.Err().Description, "FrmMain", "UpdateCANBoard");
				ProjectData.ClearProjectError();
			}
			return result;
		}

		/// <summary>
		/// Writes a fixed list of two- and four-byte frames unencoded, each followed by Delay(10).
		/// checkTargetId sends it right after the break and the zero byte, followed by
		/// sendPreloader2.
		/// </summary>
		private void sendPreloader1()
		{
			var buffer = new byte[4];
			buffer[0] = 230;
			buffer[1] = 11;
			buffer[2] = 64;
			buffer[3] = 250;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 230;
			buffer[1] = 10;
			buffer[2] = 32;
			buffer[3] = 250;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 230;
			buffer[1] = 240;
			buffer[2] = 96;
			buffer[3] = 250;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 154;
			buffer[1] = 183;
			buffer[2] = 254;
			buffer[3] = 112;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 164;
			buffer[1] = 0;
			buffer[2] = 178;
			buffer[3] = 254;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[2];
			buffer[0] = 126;
			buffer[1] = 183;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[4];
			buffer[0] = 134;
			buffer[1] = 240;
			buffer[2] = 45;
			buffer[3] = 251;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[2];
			buffer[0] = 61;
			buffer[1] = 248;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[4];
			buffer[0] = 234;
			buffer[1] = 0;
			buffer[2] = 96;
			buffer[3] = 250;
			sendAndDelay(ref buffer, 10);
		}

		/// <summary>
		/// A longer fixed list, sent the same way as sendPreloader1, in the order written and
		/// directly after it.
		/// </summary>
		private void sendPreloader2()
		{
			var buffer = new byte[4];
			buffer[0] = 230;
			buffer[1] = 11;
			buffer[2] = 0;
			buffer[3] = 252;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 230;
			buffer[1] = 10;
			buffer[2] = 0;
			buffer[3] = 250;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 230;
			buffer[1] = 9;
			buffer[2] = 0;
			buffer[3] = 252;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 26;
			buffer[1] = 137;
			buffer[2] = 255;
			buffer[3] = 0;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 10;
			buffer[1] = 137;
			buffer[2] = 255;
			buffer[3] = 132;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[2];
			buffer[0] = 224;
			buffer[1] = 50;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[4];
			buffer[0] = 230;
			buffer[1] = 241;
			buffer[2] = 0;
			buffer[3] = 32;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[2];
			buffer[0] = 224;
			buffer[1] = 0;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[4];
			buffer[0] = 154;
			buffer[1] = 183;
			buffer[2] = 254;
			buffer[3] = 112;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 243;
			buffer[1] = 246;
			buffer[2] = 178;
			buffer[3] = 254;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[2];
			buffer[0] = 126;
			buffer[1] = 183;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[4];
			buffer[0] = 154;
			buffer[1] = 183;
			buffer[2] = 254;
			buffer[3] = 112;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 243;
			buffer[1] = 248;
			buffer[2] = 178;
			buffer[3] = 254;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[2];
			buffer[0] = 126;
			buffer[1] = 183;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[4];
			buffer[0] = 154;
			buffer[1] = 183;
			buffer[2] = 254;
			buffer[3] = 112;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 243;
			buffer[1] = 249;
			buffer[2] = 178;
			buffer[3] = 254;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[2];
			buffer[0] = 126;
			buffer[1] = 183;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[4];
			buffer[0] = 154;
			buffer[1] = 183;
			buffer[2] = 254;
			buffer[3] = 112;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 243;
			buffer[1] = 250;
			buffer[2] = 178;
			buffer[3] = 254;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[2];
			buffer[0] = 126;
			buffer[1] = 183;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[4];
			buffer[0] = 154;
			buffer[1] = 183;
			buffer[2] = 254;
			buffer[3] = 112;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 243;
			buffer[1] = 251;
			buffer[2] = 178;
			buffer[3] = 254;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[2];
			buffer[0] = 126;
			buffer[1] = 183;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 73;
			buffer[1] = 98;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 61;
			buffer[1] = 5;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[4];
			buffer[0] = 204;
			buffer[1] = 0;
			buffer[2] = 204;
			buffer[3] = 0;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 242;
			buffer[1] = 243;
			buffer[2] = 192;
			buffer[3] = 255;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[2];
			buffer[0] = 13;
			buffer[1] = 26;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 73;
			buffer[1] = 99;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 61;
			buffer[1] = 5;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[4];
			buffer[0] = 204;
			buffer[1] = 0;
			buffer[2] = 204;
			buffer[3] = 0;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 242;
			buffer[1] = 243;
			buffer[2] = 196;
			buffer[3] = 255;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[2];
			buffer[0] = 13;
			buffer[1] = 19;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 73;
			buffer[1] = 101;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 61;
			buffer[1] = 3;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[4];
			buffer[0] = 242;
			buffer[1] = 243;
			buffer[2] = 162;
			buffer[3] = 255;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[2];
			buffer[0] = 13;
			buffer[1] = 14;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 73;
			buffer[1] = 103;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 61;
			buffer[1] = 5;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[4];
			buffer[0] = 204;
			buffer[1] = 0;
			buffer[2] = 204;
			buffer[3] = 0;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 194;
			buffer[1] = 243;
			buffer[2] = 208;
			buffer[3] = 255;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[2];
			buffer[0] = 13;
			buffer[1] = 7;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[4];
			buffer[0] = 71;
			buffer[1] = 246;
			buffer[2] = 8;
			buffer[3] = 0;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[2];
			buffer[0] = 61;
			buffer[1] = 7;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[4];
			buffer[0] = 204;
			buffer[1] = 0;
			buffer[2] = 204;
			buffer[3] = 0;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 194;
			buffer[1] = 243;
			buffer[2] = 212;
			buffer[3] = 255;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[2];
			buffer[0] = 96;
			buffer[1] = 52;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 64;
			buffer[1] = 53;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 45;
			buffer[1] = 1;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 13;
			buffer[1] = 255;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[4];
			buffer[0] = 154;
			buffer[1] = 182;
			buffer[2] = 254;
			buffer[3] = 112;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[2];
			buffer[0] = 126;
			buffer[1] = 182;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 113;
			buffer[1] = 103;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[4];
			buffer[0] = 247;
			buffer[1] = 246;
			buffer[2] = 176;
			buffer[3] = 254;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 154;
			buffer[1] = 183;
			buffer[2] = 254;
			buffer[3] = 112;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 243;
			buffer[1] = 246;
			buffer[2] = 178;
			buffer[3] = 254;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[2];
			buffer[0] = 126;
			buffer[1] = 183;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 220;
			buffer[1] = 82;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 185;
			buffer[1] = 97;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 204;
			buffer[1] = 0;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 220;
			buffer[1] = 82;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 153;
			buffer[1] = 97;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 204;
			buffer[1] = 0;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[4];
			buffer[0] = 154;
			buffer[1] = 182;
			buffer[2] = 254;
			buffer[3] = 112;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[2];
			buffer[0] = 126;
			buffer[1] = 182;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[4];
			buffer[0] = 247;
			buffer[1] = 246;
			buffer[2] = 176;
			buffer[3] = 254;
			sendAndDelay(ref buffer, 10);
			buffer[0] = 134;
			buffer[1] = 240;
			buffer[2] = 255;
			buffer[3] = 7;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[2];
			buffer[0] = 61;
			buffer[1] = 237;
			sendAndDelay(ref buffer, 10);
			buffer = new byte[4];
			buffer[0] = 234;
			buffer[1] = 0;
			buffer[2] = 0;
			buffer[3] = 224;
			sendAndDelay(ref buffer, 10);
		}

		/// <summary>
		/// Writes msg as it is and then pauses for Delay(ms). msg is passed by ref but is not
		/// changed.
		/// </summary>
		private void sendAndDelay(ref byte[] msg, int ms)
		{
			writeSerPort(msg);
			globals_Renamed.Delay(ms);
		}

		/// <summary>
		/// Holds the line in the break state for one second (Thread.Sleep(1000)) and then releases
		/// it. resetBoards and checkTargetId both start with it.
		/// </summary>
		private void sendBreak()
		{
			comPort.BreakState = true;
			System.Threading.Thread.Sleep(1000);
			comPort.BreakState = false;
		}

		/// <summary>
		/// Runs the sequence that brings a serial board into its programming loader: break, a zero
		/// byte, both preloader lists, a reopen at 19200, and the identity frame from
		/// sendTargetIdent. It then waits up to 1000 for a serial-programming reply matching the
		/// board's TARGET_ID_RESP value. DevMonitor goes through the whole sequence but has no case
		/// in the second switch, so it always returns false; unlisted types return false before
		/// anything is sent.
		/// </summary>
		private bool checkTargetId(globals_Renamed.T_DEVICES boardType)
		{
			var result = default(bool);
			byte targetType;

			switch (boardType) {
				case globals_Renamed.T_DEVICES.DevSimBabyMainBoard:
				case globals_Renamed.T_DEVICES.DevSimBabyMainBoardNoProg:
					targetType = globals_Renamed.TARGET_ID_RESP_SBMB;
					break;

				case globals_Renamed.T_DEVICES.DevSimManMainboard:
				case globals_Renamed.T_DEVICES.DevSimManMainboardNoProg:
					targetType = globals_Renamed.TARGET_ID_RESP_SMMB;
					break;

				case globals_Renamed.T_DEVICES.DevLinkBox:
				case globals_Renamed.T_DEVICES.DevLinkBoxNoProg:
					targetType = globals_Renamed.TARGET_ID_RESP_LINK;
					break;

				case globals_Renamed.T_DEVICES.DevMonitor:
					targetType = globals_Renamed.TARGET_ID_RESP_MON;
					break;

				default:
					result = false;
					return result;
			}

			sendBreak();
			globals_Renamed.Delay(3);
			var buf = new byte[1];
			buf[0] = 0;
			writeSerPort(buf);
			globals_Renamed.Delay(10);
			sendPreloader1();
			globals_Renamed.Delay(10);
			sendPreloader2();
			globals_Renamed.Delay(10);

			// Reopening also empties both buffers, which drops whatever the preloader writes left
			// behind.
			setupComPort(19200, globals_Renamed.COM_TIMEOUT_VAL, true);

			comHandler.devResp.dvSerProgResp = false;
			sendTargetIdent(ref boardType);
			switch (boardType) {
				case globals_Renamed.T_DEVICES.DevSimBabyMainBoard:
				case globals_Renamed.T_DEVICES.DevSimBabyMainBoardNoProg:
					short timeout = 1000;
					bool ignore = false;
					if (comHandler.awaitSerProgResponce(ref targetType, ref timeout, ref ignore)) {
						result = true;
					}
					else {
						result = false;
					}
					break;

				case globals_Renamed.T_DEVICES.DevSimManMainboard:
				case globals_Renamed.T_DEVICES.DevSimManMainboardNoProg:
					timeout = 1000;
					ignore = false;
					if (comHandler.awaitSerProgResponce(ref targetType, ref timeout, ref ignore)) {
						result = true;
					}
					else {
						result = false;
					}
					break;

				case globals_Renamed.T_DEVICES.DevLinkBox:
				case globals_Renamed.T_DEVICES.DevLinkBoxNoProg:
					timeout = 1000;
					ignore = false;
					if (comHandler.awaitSerProgResponce(ref targetType, ref timeout, ref ignore)) {
						result = true;
					}
					else {
						result = false;
					}
					break;

				default:
					result = false;
					break;
			}
			return result;
		}

		/// <summary>
		/// Advances the bar by one but stops at Maximum - 1, so step estimates that run over cannot
		/// make Value exceed Maximum and throw. Callers set Value to Maximum once all devices are
		/// done.
		/// </summary>
		private void updateProgress()
		{
			var pb = prbProgress;
			if (pb.Value < pb.Maximum - 1) {
				pb.Value = pb.Value + 1;
			}
			pb = null;
		}

		/// <summary>
		/// Sends program lines to the monitor, each with its length, an XOR checksum and an ACK/NAK
		/// exchange. The outer loop repeats while startMonitorDownload reports a value below 3, and
		/// each such pass sends the download program; it ends after a pass that sends Device's own
		/// file. A timeout, or more than five reply rounds for one line, returns false. At the end
		/// the port is reopened at 19200 and the boards are reset.
		/// </summary>
		private bool updateMonitor(ref T_DEV_STATUS Device)
		{
			var result = true;
			updateProgress();

			string msg = "";
			updateMsgs(ref msg);
			msg = Resources.str257;
			updateMsgs(ref msg);

			// Stays at MON_DL_INIT until the first pass chooses which file to send.
			T_MON_DL monDLstatus = T_MON_DL.MON_DL_INIT;
			string file;
			byte resp;
			do {
				int idx;
				byte[] buf;
				// Same precedence grouping as in startMonitorDownload: interactive runs and
				// normal-mode command-line runs take this branch.
				if (!globals_Renamed.cmdLineMode | globals_Renamed.cmdLineMode & Device.MonUpdateMode == globals_Renamed.T_MON_UPDATE_MODE.MON_NORM_UPDATE) {
					resp = startMonitorDownload(ref Device);

					buf = new byte[1];
					if (resp < 3) {
						// if CEDownl.exe is ready to receive programming data,
						// we don't want to update the monitor.
						monDLstatus = T_MON_DL.MON_DL_UPDATE_DL;
						file = FileHandler.getHexFilesPath() + "CEDownl.exe";
					}
					else {
						// if the monitor has started updatestate
						monDLstatus = T_MON_DL.MON_DL_UPDATE_MON;
						file = Device.FilePath + Device.fileName;
						// Byte 3 is sent, and the loader must answer with target 2 within timeout
						// 3000 before any line goes out.
						buf[0] = 3;
						writeSerPort(buf);
						// check to see that it really started
						byte target = 2;
						short timeout = 3000;
						bool ignore = false;
						if (!comHandler.awaitSerProgResponce(ref target, ref timeout, ref ignore)) {
							result = false;
							return result;
						}
					}
				}
				else {
					// cmd line interface
					resp = startMonitorDownload(ref Device);
					// The manual command-line modes need reply 2 from startMonitorDownload. Any
					// other reply, or any other mode, fails without sending anything.
					if (Device.MonUpdateMode == globals_Renamed.T_MON_UPDATE_MODE.MON_MAN_DWNLPROG_UPDATE) {
						if (resp != 2) {
							result = false;
							return result;
						}
					}
					else if (Device.MonUpdateMode == globals_Renamed.T_MON_UPDATE_MODE.MON_MAN_MONPROG_UPDATE) {
						if (resp != 2) {
							result = false;
							return result;
						}
					}
					else {
						result = false;
						return result;
					}
					msg = "Updating...";
					updateMsgs(ref msg);
					monDLstatus = T_MON_DL.MON_DL_UPDATE_MON;
					file = Device.FilePath + Device.fileName;
				}
				updateProgress();

				string[] hexBuf = FileHandler.ReadExeFile(file);
				// The bar advances every 100 lines only while the monitor's own program is being
				// sent, which matches the /100 steps updateInd counts for the monitor.
				for (idx = (int)(Information.LBound(hexBuf, 1)); idx <= (int)(Information.UBound(hexBuf, 1)); idx++) {
					if (idx % 100 == 0 & monDLstatus == T_MON_DL.MON_DL_UPDATE_MON) {
						updateProgress();
					}
					// Packet layout: a length byte, the line's characters, then the XOR of those
					// characters. Example: the line "AB" gives 2, 65, 66, 3, since 65 XOR 66 is 3.
					buf = new byte[Strings.Len(hexBuf[idx]) + 1 + 1];
					byte chksm = 0;
					short k = 0;
					buf[0] = (byte)(Strings.Len(hexBuf[idx]));
					short cnt;
					for (cnt = 1; cnt <= Strings.Len(hexBuf[idx]); cnt = (short)(cnt + 1)) {
						buf[cnt] = (byte)(Strings.Asc(Strings.Mid(hexBuf[idx], (int)cnt, 1)));
						chksm = (byte)((byte)chksm ^ (uint)buf[cnt]);
					}
					// Old input is dropped just before each packet, so the reply read below
					// belongs to this packet.
					comPort.DiscardInBuffer();
					buf[cnt] = chksm;
					writeSerPort(buf);
					var exitLoop = false;
					while (!exitLoop) {
						// Await ACK
						byte target = 0;
						short timeout = 3000;
						bool ignore = true;
						if (comHandler.awaitSerProgResponce(ref target, ref timeout, ref ignore)) {
							resp = comHandler.devResp.dvSerProgRespData;
							// 6 ends the line and 21 resends it. Any other byte is followed by one
							// more wait, and that reply either ends the line (6) or resends it.
							switch (resp) {
								case 6:
									// ack
									exitLoop = true;
									break;

								case 21:
									// NAK
									writeSerPort(buf);
									break;

								default:
									// lets serve the device with TWO packets...
									target = 0;
									timeout = 3000;
									ignore = true;
									comHandler.awaitSerProgResponce(ref target, ref timeout, ref ignore);
									resp = comHandler.devResp.dvSerProgRespData;
									if (resp == 6) {
										exitLoop = true;
									}
									else {
										writeSerPort(buf);
									}
									break;
							}
						}
						else {
							result = false;
							return result;
						}
						k = (short)(k + 1);
						if (k > 5) {
							result = false;
							return result;
						}
					}
				}

				// A single zero byte closes each pass after its last line.
				buf = new byte[1];
				buf[0] = 0;
				writeSerPort(buf);
			} while (!(monDLstatus == T_MON_DL.MON_DL_UPDATE_MON));

			// we have to reset baud rate since CEDownl.exe has been downloaded...
			setupComPort(19200, globals_Renamed.COM_TIMEOUT_VAL, true);
			resetBoards();

			return result;
		}

		/// <summary>
		/// Programs a DevSimBabyMainBoard, DevSimManMainboard or DevLinkBox entry, or their NoProg
		/// types, from its hex file, and returns true only when every line was accepted. The steps
		/// are checkTargetId at 19200, sendHexloader with a flash type, 56000 baud while the
		/// loader's start-up replies are awaited, an optional settings record for the mainboard,
		/// and then the hex lines one by one. resetBoards ends a full run, and exceptions are
		/// reported and return false.
		/// </summary>
		private bool updateSerBoard(ref T_DEV_STATUS Device)
		{
			var result = default(bool);
			string msg;

			try {
				globals_Renamed.T_FLASHTYPE flashType = globals_Renamed.T_FLASHTYPE.FLASHTYPE_UNDEFINED;
				switch (Device.Device) {
					case globals_Renamed.T_DEVICES.DevSimBabyMainBoard:
					case globals_Renamed.T_DEVICES.DevSimBabyMainBoardNoProg:
						msg = "";
						updateMsgs(ref msg);
						msg = Resources.str220;
						updateMsgs(ref msg);
						break;

					case globals_Renamed.T_DEVICES.DevSimManMainboard:
					case globals_Renamed.T_DEVICES.DevSimManMainboardNoProg:
						msg = "";
						updateMsgs(ref msg);
						msg = Resources.str238;
						updateMsgs(ref msg);
						break;

					case globals_Renamed.T_DEVICES.DevLinkBox:
					case globals_Renamed.T_DEVICES.DevLinkBoxNoProg:
						msg = "";
						updateMsgs(ref msg);
						msg = Resources.str221;
						updateMsgs(ref msg);
						break;

					default:
						result = false;
						return result;
				}

				string[] hexBuf = FileHandler.ReadHexFile(Device.FilePath + Device.fileName);
				// noPackets = UBound - 1 is the last index sent.
				short noPackets = (short)(Information.UBound(hexBuf, 1) - 1);

				checkTargetId(Device.Device);
				updateProgress();

				globals_Renamed.Delay(10);
				// Insert hexloader...
				if (Device.Device == globals_Renamed.T_DEVICES.DevLinkBox | Device.Device == globals_Renamed.T_DEVICES.DevLinkBoxNoProg) {
					flashType = globals_Renamed.T_FLASHTYPE.FLASHTYPE_AMD;
				}
				else {
					flashType = globals_Renamed.T_FLASHTYPE.FLASHTYPE_UNDEFINED;
					// default = FLASHTYPE_INTEL
				}
				sendHexloader(Device.Device, flashType);

				globals_Renamed.Delay(1);
				// Change to high speed
				updateProgress();
				// At 56000 baud with timeout 10000, the loop reads loader replies. P and R reset
				// the miss counter, Z means ready, e is handled below, and more than five other
				// bytes cause a failure. Only Z lets the transfer go on.
				setupComPort(56000, 10000, true);
				comHandler.devResp.dvSerProgResp = false;
				var cnt = (short)(0);
				bool exitLoop = false;
				byte target = 0;
				byte resp = 0;
				while (true) {
					if (exitLoop) {
						break;
					}
					target = 0;
					var timeout = (short)(10000);
					var ignore = (bool)(true);
					if (comHandler.awaitSerProgResponce(ref target, ref timeout, ref ignore)) {
						comHandler.devResp.dvSerProgResp = false;
						resp = comHandler.devResp.dvSerProgRespData;
						switch (resp) {
							case // 'P'
								80:
								// OK
								cnt = 0;
								break;

							case // 'R'
								82:
								// Retry this packet
								cnt = 0;
								break;

							case // 'Z'
								90:
								// OK
								cnt = 0;
								exitLoop = true;
								break;

							// For a link box, the first e switches to the default loader and
							// repeats the identification, the loader upload and the speed change.
							// A second e, or an e from another board, ends the wait, and since it
							// is not Z the update fails below.
							case // 'e'
								101:
								// Linkbox is started
								// This is either a bug in the amd target initialization or
								// a protocol in the amd the dload file. The LC repeats a packet
								// received after reset routine in the amd hexload.
								// We therefore have to reset the target type in order to
								// work around this problem.
								if (Device.Device == globals_Renamed.T_DEVICES.DevLinkBox | Device.Device == globals_Renamed.T_DEVICES.DevLinkBoxNoProg) {
									if (flashType == globals_Renamed.T_FLASHTYPE.FLASHTYPE_AMD) {
										// second time we'll exit
										flashType = globals_Renamed.T_FLASHTYPE.FLASHTYPE_UNDEFINED;
										// default = FLASHTYPE_INTEL
										setupComPort(19200, globals_Renamed.COM_TIMEOUT_VAL, true);
										checkTargetId(Device.Device);
										globals_Renamed.Delay(10);
										sendHexloader(Device.Device, flashType);
										globals_Renamed.Delay(10);
										setupComPort(56000, 10000, true);
										cnt = 0;
									}
									else {
										exitLoop = true;
									}
								}
								else {
									exitLoop = true;
								}
								break;

							default:
								cnt = (short)(cnt + 1);
								break;
						}
					}
					else {
						result = false;
						return result;
					}
					if (cnt > 5) {
						result = false;
						return result;
					}
				}
				if (resp != 90)
				{
				 // if not OK>
					result = false;
					return result;
				}

				if (Device.Device == globals_Renamed.T_DEVICES.DevSimManMainboard | Device.Device == globals_Renamed.T_DEVICES.DevSimManMainboardNoProg) {
					string chkBotCmd;
					chkBotCmd = ":04FF0000";
					if (Device.SMAirwayType == globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_0) {
						chkBotCmd += "5AA5";
					}
					else if (Device.SMAirwayType == globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_1) {
						chkBotCmd += "A55A";
					}
					else {
						chkBotCmd += "0000";
					}
					if (Device.SMChestdrain == globals_Renamed.T_SIMMAN_CHESTDRAIN.SIMMAN_WITH_CHESTDRAIN) {
						chkBotCmd += "A55A";
					}
					else if (Device.SMChestdrain == globals_Renamed.T_SIMMAN_CHESTDRAIN.SIMMAN_WITHOUT_CHESTDRAIN) {
						chkBotCmd += "5AA5";
					}
					else {
						chkBotCmd += "0000";
					}

					// Either known value is enough because the test uses |.
					// HexIO.calcChecksumFromHexLine supplies the checksum digits of the settings
					// line.
					if (!(Device.SMAirwayType == globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_UNKNOWN) | !(Device.SMChestdrain == globals_Renamed.T_SIMMAN_CHESTDRAIN.SIMMAN_CHESTDRAIN_UNKNOWN)) {
						noPackets = (short)(noPackets + 2);
						hexBuf = (string[])Utils.CopyArray(hexBuf, new string[noPackets + 1]);
						hexBuf[noPackets] = hexBuf[noPackets - 2];
						hexBuf[noPackets - 2] = ":02000004002FCB";
						chkBotCmd += HexIO.calcChecksumFromHexLine(chkBotCmd);
						hexBuf[noPackets - 1] = chkBotCmd;
					}
				}

				// Each line is converted to binary and written. s, b and S accept it; F and
				// unknown bytes resend it; 1 and o fail at once. A timeout of 1000, or a sixth
				// reply for the same line, also fails.
				for (short idx = 0; idx <= noPackets; idx++) {
					cnt = 0;
					if (idx % 100 == 0) {
						updateProgress();
					}
					byte[] b = HexIO.HexStringToBinary(ref hexBuf[idx]);

					// insert the hex-file into the target
					comHandler.devResp.dvSerProgResp = false;
					writeSerPort(b);
					exitLoop = false;
					while (true) {
						if (exitLoop) {
							break;
						}
						target = 0;
						var timeout = (short)(1000);
						var ignore = (bool)(true);
						if (comHandler.awaitSerProgResponce(ref target, ref timeout, ref ignore)) {
							target = comHandler.devResp.dvSerProgRespData;
							switch (target) {
								case // 's'
									115:
									// Hex line OK
									exitLoop = true;
									break;

								case // 'F'
									70:
									writeSerPort(b);
									break;

								case // 'b'
									98:
									// Linkbox responds 'b'
									exitLoop = true;
									break;

								case // '1'
									49:
									// Something is wrong with the target
									result = false;
									return result;

								case // 'S'
									83:
									// Stop or jump or start command received
									exitLoop = true;
									break;

								case // 'o'
									111:
									result = false;
									return result;

								default:
									// UMR or unknown packet received.
									writeSerPort(b);
									break;
							}
						}
						else {
							// something went wrong....
							result = false;
							return result;
						}
						cnt = (short)(cnt + 1);
						if (cnt > 5) {
							result = false;
							return result;
						}
					}
				}

				// Finally reset the target boards in order to disable the
				// manikin controls
				resetBoards();

				result = true;
				// ...things ok.
			}
			catch (Exception e) {
				ProjectData.SetProjectError(e);
				globals_Renamed.errHandler(Information.Err().Number, Information.Err().Source, Information.Err().Description, "FrmMain", "UpdateSerBoard");
				result = false;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		// Send the hex loader data to the update target.
		// The hexloader starts immediately when the buffer is
		// executed in the targets CPU
		[MethodImpl(MethodImplOptions.NoOptimization | MethodImplOptions.NoInlining)]
		private void sendHexloader(globals_Renamed.T_DEVICES Device, globals_Renamed.T_FLASHTYPE flashType = globals_Renamed.T_FLASHTYPE.FLASHTYPE_UNDEFINED)
		{
			// Finds the array named for the target in Ihexload.h, located as in
			// setConnectionPicture, then sends the byte after each 0x token one at a time. Each
			// byte is written unencoded and passed to awaitSerProgResponce as the expected reply,
			// with timeout 1000. A missed reply ends the upload without an error, and
			// updateSerBoard then learns of it from the loader replies it waits for.
			short startPos;
			var fso = new Scripting.FileSystemObjectClass();
			File fil = null;
			TextStream ts = null;
			try {
				if (MyProject.Application.Info.DirectoryPath.IndexOf("\\bin") < 0) {
					fil = fso.GetFile(MyProject.Application.Info.DirectoryPath + "\\Ihexload.h");
				}
				else {
					fil = fso.GetFile(MyProject.Application.Info.DirectoryPath.Substring(0, MyProject.Application.Info.DirectoryPath.IndexOf("\\bin")) + "\\Ihexload.h");
				}
				ts = fil.OpenAsTextStream(IOMode.ForReading, Tristate.TristateFalse);
				string var;
				switch (Device) {
					case globals_Renamed.T_DEVICES.DevSimBabyMainBoard:
					case globals_Renamed.T_DEVICES.DevSimBabyMainBoardNoProg:
						var = "manikinIhexLoader[]";
						break;

					case globals_Renamed.T_DEVICES.DevSimManMainboard:
					case globals_Renamed.T_DEVICES.DevSimManMainboardNoProg:
						var = "manikinIhexLoader[]";
						break;

					case globals_Renamed.T_DEVICES.DevLinkBox:
					case globals_Renamed.T_DEVICES.DevLinkBoxNoProg:
						// Use Intel or AMD hexloader depending on target flash type
						if (flashType == globals_Renamed.T_FLASHTYPE.FLASHTYPE_AMD) {
							var = "linkAMDIhexLoader[]";
						}
						else {
							var = "linkIhexLoader[]";
						}
						break;

					default:
						return;
				}

				short startPtr = 0;
				string str;
				// Skips lines until one contains the array name, compared without regard to case;
				// startPtr stays 0 until then. If the name never appears, the stream ends here and
				// nothing is sent.
				while (!ts.AtEndOfStream & startPtr == 0) {
					str = ts.ReadLine();
					startPtr = (short)(Strings.InStr(1, str, var, Microsoft.VisualBasic.CompareMethod.Text));
				}
				var buf = new byte[1];
				if (!ts.AtEndOfStream) {
					do {
						str = ts.ReadLine();
						short endPtr = 1;
						// Scan the buffer and find the data...
						do {
							startPtr = (short)(Strings.InStr(endPtr, str, "*/", Microsoft.VisualBasic.CompareMethod.Text));
							if (startPtr > 0) {
								if (Strings.InStr(endPtr, str, "*/", Microsoft.VisualBasic.CompareMethod.Text) < Strings.InStr(1, str, "0x", Microsoft.VisualBasic.CompareMethod.Text)) {
									// No data on line & the line contains a comment..
									// check for data on the next
									startPtr = (short)(Strings.InStr(1, str, "0x", Microsoft.VisualBasic.CompareMethod.Text));
									if (startPtr > 0) {
										// Handle data and go to next "0x" string.
										// if startPtr = 0, nothing is found and
										// we'll go to the next line

										buf[0] = HexIO.HexToByte(Strings.Mid(str, startPtr + 2, 2));
										comHandler.devResp.dvSerProgResp = false;
										writeSerPort(buf);
										byte target = buf[0];
										short timeout = 1000;
										bool ignore = false;
										if (!comHandler.awaitSerProgResponce(ref target, ref timeout, ref ignore)) {
											return;
											// something is wrong. Ignore the rest and go out...
										}
									}
								}
								endPtr = (short)(startPtr + 1);
							}
							else if (Strings.InStr(1, str, "};", Microsoft.VisualBasic.CompareMethod.Text) != 0) {
								break;
							}
							else {
								// If the line contains no comments, just search for
								// the "0x" string...
								startPtr = (short)(Strings.InStr(endPtr, str, "0x", Microsoft.VisualBasic.CompareMethod.Text));
								if (startPtr > 0) {
									// Handle data and go to next "0x" string.
									// if startPtr = 0, nothing is found and
									// we'll go to the next line

									buf[0] = HexIO.HexToByte(Strings.Mid(str, startPtr + 2, 2));
									comHandler.devResp.dvSerProgResp = false;
									writeSerPort(buf);
									var target = (byte)(buf[0]);
									short timeout = 1000;
									bool ignore = false;
									if (!comHandler.awaitSerProgResponce(ref target, ref timeout, ref ignore)) {
										return;
										// something is wrong. Ignore the rest and go out...
									}
								}
								endPtr = (short)(startPtr + 1);
							}
						} while (startPtr > 0);
					} while (!(ts.AtEndOfStream | Strings.InStr(1, str, "};", Microsoft.VisualBasic.CompareMethod.Text) > 0));
				}
				fil = null;
				ts = null;
			}
			catch (Exception ex) {
				ProjectData.SetProjectError(ex);
				// Error 53 is the Visual Basic file-not-found number; it is reported with the file
				// name added.
				if (Information.Err().Number == 53) {
					globals_Renamed.errHandler(Information.Err().Number, Information.Err().Source, Information.Err().Description + ":Ihexload.h", "frmMain", "SendHexLoader");
				}
				else if (Information.Err().Number != 0) {
					globals_Renamed.errHandler(Information.Err().Number, Information.Err().Source, Information.Err().Description, "frmMain", "SendHexLoader");
				}
				fil = null;
				ts = null;
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Writes the fixed five-byte identity frame for the board type, unencoded; types without a
		/// case send nothing. checkTargetId then waits for the matching TARGET_ID_RESP reply.
		/// </summary>
		private void sendTargetIdent(ref globals_Renamed.T_DEVICES Tid)
		{
			switch (Tid) {
				case globals_Renamed.T_DEVICES.DevSimBabyMainBoard:
				case globals_Renamed.T_DEVICES.DevSimBabyMainBoardNoProg:
					var sendBuff = new byte[5];
					sendBuff[0] = 2;
					sendBuff[1] = 15;
					sendBuff[2] = 0;
					sendBuff[3] = 8;
					sendBuff[4] = 0;
					writeSerPort(sendBuff);
					break;

				case globals_Renamed.T_DEVICES.DevSimManMainboard:
				case globals_Renamed.T_DEVICES.DevSimManMainboardNoProg:
					sendBuff = new byte[5];
					sendBuff[0] = 5;
					sendBuff[1] = 0;
					sendBuff[2] = 15;
					sendBuff[3] = 0;
					sendBuff[4] = 8;
					writeSerPort(sendBuff);
					break;

				case globals_Renamed.T_DEVICES.DevLinkBox:
				case globals_Renamed.T_DEVICES.DevLinkBoxNoProg:
					sendBuff = new byte[5];
					sendBuff[0] = 2;
					sendBuff[1] = 15;
					sendBuff[2] = 0;
					sendBuff[3] = 4;
					sendBuff[4] = 0;
					writeSerPort(sendBuff);
					break;

				case globals_Renamed.T_DEVICES.DevMonitor:
					sendBuff = new byte[5];
					sendBuff[0] = 2;
					sendBuff[1] = 15;
					sendBuff[2] = 0;
					sendBuff[3] = 2;
					sendBuff[4] = 0;
					writeSerPort(sendBuff);
					break;
			}
		}

		/// <summary>
		/// Sends a break and a zero byte, writes a fixed four-byte pattern eight times (cnt 1 to 8)
		/// with Delay(10) between writes, and ends with Delay(3000). It runs after each board
		/// update, after the monitor transfer, and before a link box version request is retried.
		/// </summary>
		private void resetBoards()
		{
			var buf = new byte[1];
			sendBreak();
			buf[0] = 0;
			writeSerPort(buf);
			// empty the buffer from the errorenous brk-char.
			globals_Renamed.Delay(10);

			// hard resetting of communication might be a good solution to
			// problems regarding communication errors dependant on previous
			// communication with the MotorBoard
			buf = new byte[4];
			short cnt = 1;
			do {
				buf[0] = 183;
				buf[1] = 72;
				buf[2] = 183;
				buf[3] = 183;
				writeSerPort(buf);
				globals_Renamed.Delay(10);
				cnt = (short)(cnt + 1);
			} while (!(cnt > 8));
			// as much as the buffer in the harware can contain

			// wait for the controller(s) to detect the reset.
			globals_Renamed.Delay(3000);
		}

		/// <summary>
		/// Update All: asks for confirmation, and on Cancel only turns the timer back on. The first
		/// pass sets an Update flag for each entry with a file (always true, except for the
		/// monitor, which keeps the version test) and adds those entries' steps to the bar. The
		/// second pass runs UpdateDevice on every entry. Unlike cmdStart_Click, it turns the timer
		/// back on at the end.
		/// </summary>
		private void cmdUpdateAll_Click(object eventSender, System.EventArgs eventArgs)
		{
			tmrGetDevice.Enabled = false;
			// The style combines the Critical and Question icons with OK/Cancel. Only Cancel is
			// tested, so any other result goes ahead.
			var dialogRes = Interaction.MsgBox(Resources.str229 + "\r\n" + Resources.str230 + "\r\n" + Resources.str231 + "\r\n" + Resources.str232, MsgBoxStyle.Critical | MsgBoxStyle.OkCancel | MsgBoxStyle.Question, Resources.str233);

			if (dialogRes == MsgBoxResult.Cancel) {
				tmrGetDevice.Enabled = true;
				return;
			}

			cmdStart.Enabled = false;
			cmdUpdateAll.Enabled = false;
			cmdHelp.Enabled = false;
			cmdQuit.Enabled = false;
			cmdAdvancedOptions.Enabled = false;
			tmrGetDevice.Enabled = false;

			var succ = default(bool);
			prbProgress.Value = prbProgress.Minimum;
			prbProgress.Maximum = 1;
			// Scan for dev.
			foreach (T_DEV_STATUS dev_loopVariable in connDevices) {
				T_DEV_STATUS dev = dev_loopVariable;
				if (!string.IsNullOrEmpty(dev.fileName)) {
					if (dev.Device == globals_Renamed.T_DEVICES.DevMonitor) {
						dev.Update = false;
						if ((uint)dev.FileSWverH > (uint)dev.DevSWverH) {
							dev.Update = true;
						}
						else if ((uint)dev.FileSWverH >= (uint)dev.DevSWverH & (uint)dev.FileSWverL > (uint)dev.DevSWverL) {
							dev.Update = true;
						}
						else if (dev.SMAirwayChanged) {
							dev.Update = true;
						}
					}
					else {
						dev.Update = true;
					}
					// update the progress bar:
					if (dev.Update) {
						string[] hexBuf = FileHandler.ReadHexFile(dev.FilePath + dev.fileName);
						short noOfPackets = (short)(Information.UBound(hexBuf, 1) - 1);
						if (dev.Device == globals_Renamed.T_DEVICES.DevSimBabyHeadboard | dev.Device == globals_Renamed.T_DEVICES.DevSimBabyHeadboardNoProg) {
							prbProgress.Maximum = (int)(Math.Round(prbProgress.Maximum + noOfPackets / 50d));
						}
						else {
							prbProgress.Maximum = (int)(Math.Round(prbProgress.Maximum + noOfPackets / 100d + 2d));
						}
					}
				}
			}
			succ = true;
			foreach (T_DEV_STATUS dev_loopVariable in connDevices) {
				T_DEV_STATUS dev = dev_loopVariable;
				if (!UpdateDevice(ref dev)) {
					// Return the status from the individual updates
					succ = false;
				}
				globals_Renamed.Delay(1000);
				// just be sure that all targets are ready to start....
			}

			prbProgress.Value = prbProgress.Maximum;

			// ...and rescan
			string msg = "";
			updateMsgs(ref msg);
			msg = Resources.str218;
			updateMsgs(ref msg);
			setConnectionPicture(ref activeManikin, true);

			// As in cmdStart_Click, a rescan follows only when every device succeeded.
			if (succ) {
				scanDevices();
			}

			cmdHelp.Enabled = true;
			cmdQuit.Enabled = true;
			cmdUpdateAll.Enabled = true;
			tmrGetDevice.Enabled = true;
			cmdAdvancedOptions.Enabled = true;
		}

		/// <summary>
		/// Port error events are received and ignored. Failures still appear as exceptions in
		/// writeSerPort and readComPort.
		/// </summary>
		private void commPort_OnErrorReceived(object sender, SerialErrorReceivedEventArgs eventArgs)
		{
		}

		/// <summary>
		/// Applies the resource texts to the buttons, tooltips, frames and title. The title gets a
		/// suffix for SIMBABY or SIMMAN mode and none for MANMODE_NO or any other value.
		/// </summary>
		private void InitializeForm()
		{
			string suffix = "";
			if (globals_Renamed.ManikinMode == globals_Renamed.T_MANIKIN_MODE.MANMODE_NO) {
				suffix = "";
			}
			else if (globals_Renamed.ManikinMode == globals_Renamed.T_MANIKIN_MODE.MANMODE_SIMBABY) {
				suffix = " - SimBaby";
			}
			else if (globals_Renamed.ManikinMode == globals_Renamed.T_MANIKIN_MODE.MANMODE_SIMMAN) {
				suffix = " - SimMan";
			}

			this.cmdStart.Text = Resources.str101;
			ToolTip1.SetToolTip(this.cmdStart, Resources.str107);

			this.cmdHelp.Text = Resources.str102;
			ToolTip1.SetToolTip(this.cmdHelp, Resources.str108);

			this.cmdQuit.Text = Resources.str103;
			ToolTip1.SetToolTip(this.cmdQuit, Resources.str109);

			this.fraConnection.Text = Resources.str104;
			this.fraUpdPrg.Text = Resources.str105;
			this.fraStatus.Text = Resources.str106;

			this.Text = Resources.str111 + suffix;

			this.chkForceUpdate.Text = Resources.str112;
			ToolTip1.SetToolTip(this.chkForceUpdate, Resources.str113);
		}

		/// <summary>
		/// Runs globals_Renamed.Main once the form loads, then starts the bar at its minimum and
		/// the comHandler airway and chest-drain values at unknown.
		/// </summary>
		private void frmMain_Load(object eventSender, System.EventArgs eventArgs)
		{
			globals_Renamed.Main();

			prbProgress.Value = prbProgress.Minimum;
			comHandler.simManAirwayType = globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_UNKNOWN;
			comHandler.simManChestdrain = globals_Renamed.T_SIMMAN_CHESTDRAIN.SIMMAN_CHESTDRAIN_UNKNOWN;
		}

		/// <summary>
		/// Closes and disposes the port on any close, drops the picture and the icon, and ends the
		/// application through ProjectData.EndApp. Setting comPort to null runs its setter, which
		/// removes the error handler from the disposed port. Cancel is written back unchanged, so
		/// the close is never refused here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization | MethodImplOptions.NoInlining)]
		private void frmMain_FormClosing(object eventSender, FormClosingEventArgs eventArgs)
		{
			bool Cancel = eventArgs.Cancel;
			var UnloadMode = eventArgs.CloseReason;
			if (comPort.IsOpen) {
				comPort.DiscardInBuffer();
				comPort.DiscardOutBuffer();
				comPort.Close();
			}
			comPort.Dispose();
			comPort = null;
			pctConnDevice.Image = null;
			this.Icon = null;
			ProjectData.EndApp();
			eventArgs.Cancel = Cancel;
		}

		/// <summary>
		/// Disables both update buttons, prints str222 and scans. UpdateDevStatus may turn Update
		/// All back on if the device set changed.
		/// </summary>
		public void findManikin()
		{
			cmdStart.Enabled = false;
			cmdUpdateAll.Enabled = false;
			string msg = Resources.str222;
			updateMsgs(ref msg);
			scanDevices();
		}

		/// <summary>
		/// Writes the whole array. A failure is passed to errHandler and not rethrown, so the
		/// protocol routines carry on and notice it only as a missing reply.
		/// </summary>
		private void writeSerPort(byte[] msg)
		{
			try {
				comPort.Write(msg, 0, msg.Length);
			}
			catch (Exception e) {
				ProjectData.SetProjectError(e);
				globals_Renamed.errHandler(Information.Err().Number, Information.Err().Source, Information.Err().Description, "Main", "WriteSerPort");
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Returns one byte, or 0 when the read throws: a timeout after ReadTimeout, a closed port,
		/// or -1 at end of stream, which the checked cast turns into an OverflowException. Callers
		/// cannot tell a received 0 from no reply.
		/// </summary>
		public byte readComPort()
		{
			byte result;
			try {
				result = checked((byte)(comPort.ReadByte()));
			}
			catch (Exception e) {
				result = (byte)(0);
			}
			return result;
		}

		/// <summary>
		/// Sends a short probe for Device on the open port and returns whether the expected answer
		/// arrived in time. Timeouts are 2000, or 3000 for the pedal-pulse bootloader and the
		/// monitor. DevLinkBoxNoProg and unlisted types return false without sending anything.
		/// </summary>
		private bool checkForDevice(ref globals_Renamed.T_DEVICES Device)
		{
			var result = default(bool);
			switch (Device) {
				case globals_Renamed.T_DEVICES.DevLinkBox:
					var Buf = new byte[1];
					comHandler.devResp.dvRespLnkBGetVer = false;
					Buf[0] = (byte)globals_Renamed.S_REQVERSION_UMR;
					// ver number
					writeSerPort(comHandler.EncryptDLE(ref Buf));
					// The link box request is sent twice, Delay(50) apart, and then one answer is
					// awaited.
					globals_Renamed.Delay(50);
					// The Linkbox (LC) might not have started if it is
					// in fast mode. Repeat the called routine.
					writeSerPort(comHandler.EncryptDLE(ref Buf));
					var respType = globals_Renamed.T_DEV_RESP_TYPES.devRespLnkBGetVer;
					short timeoutDur = 2000;
					result = comHandler.awaitDevResponce(ref respType, ref timeoutDur);
					break;

				case globals_Renamed.T_DEVICES.DevLinkBoxNoProg:
					// Linkbox doesn't respond well with a DLE encrypted packet.
					// The LC only repeats data that it has a relation too. Just messaging
					// it with random data will result in a sleep state.
					break;

				case globals_Renamed.T_DEVICES.DevSimBaby:
					comHandler.devResp.dvRespSBGetMan = false;
					var buffer = new byte[2];
					buffer[0] = (byte)globals_Renamed.S_GET_MANIKIN;
					buffer[1] = 32;
					writeSerPort(comHandler.EncryptDLE(ref buffer));
					respType = globals_Renamed.T_DEV_RESP_TYPES.devRespSBGetMan;
					timeoutDur = 2000;
					result = comHandler.awaitDevResponce(ref respType, ref timeoutDur);
					break;

				case globals_Renamed.T_DEVICES.DevSimMan:
					comHandler.devResp.dvRespSMGetMan = false;
					buffer = new byte[2];
					buffer[0] = (byte)globals_Renamed.S_GET_MANIKIN;
					buffer[1] = 32;
					writeSerPort(comHandler.EncryptDLE(ref buffer));
					respType = globals_Renamed.T_DEV_RESP_TYPES.devRespSMGetMan;
					timeoutDur = 2000;
					result = comHandler.awaitDevResponce(ref respType, ref timeoutDur);
					break;

				case globals_Renamed.T_DEVICES.DevSimManPedalPulseBoard:
					comHandler.devResp.dvRespSMPPBGetVer = false;
					// if all is ok we'll get a responce....
					buffer = new byte[2];
					buffer[0] = (byte)globals_Renamed.S_PEDALPULSE;
					// dispatcher SM-PP-BOARD
					buffer[1] = 37;
					// ver number
					writeSerPort(comHandler.EncryptDLE(ref buffer));
					respType = globals_Renamed.T_DEV_RESP_TYPES.devRespSMPPBGetVer;
					timeoutDur = 2000;
					result = comHandler.awaitDevResponce(ref respType, ref timeoutDur);
					break;

				case globals_Renamed.T_DEVICES.DevSimManPedalPulseBoardNoProg:
					// We cannot tell which software we're dealing with here since
					// none respond. The bootloader does respond, but it is not
					// compatible with the updater...
					var Data = new byte[10];
					Data[0] = (byte)globals_Renamed.S_CAN_BOOTLOAD_CMD;
					Data[1] = 32;
					Data[2] = 0;
					Data[3] = 0;
					Data[4] = 0;
					Data[5] = (byte)globals_Renamed.PEDPULSE_NODEID;
					Data[6] = 29;
					Data[7] = 5;
					Data[8] = 13;
					Data[9] = 255;
					comHandler.devResp.dvRespCANprogResp = false;
					writeSerPort(comHandler.EncryptDLE(ref Data));
					respType = globals_Renamed.T_DEV_RESP_TYPES.devRespCANprogResp;
					timeoutDur = 3000;
					if (!comHandler.awaitDevResponce(ref respType, ref timeoutDur)) {
						result = false;
					}
					else {
						result = true;
					}
					break;

				case globals_Renamed.T_DEVICES.DevMonitor:
					Buf = new byte[1];
					// At most two rounds: monCnt is 1 after the first, and the loop repeats only
					// while monCnt is not above 1 and no answer came, so a second miss ends with
					// false.
					int monCnt = 0;
					do {
						comHandler.devResp.dvRespMonitorGetVer = false;
						// If all is ok, we'll get responce.
						Buf[0] = (byte)globals_Renamed.S_REQVERSION_MAN;
						writeSerPort(comHandler.EncryptDLE(ref Buf));
						Buf[0] = (byte)globals_Renamed.S_REQVERSION_MON;
						// query monitor for version
						writeSerPort(comHandler.EncryptDLE(ref Buf));
						sendUMRPoll();
						sendUMRPoll();
						respType = globals_Renamed.T_DEV_RESP_TYPES.devRespMonitorGetVer;
						timeoutDur = 3000;
						if (!comHandler.awaitDevResponce(ref respType, ref timeoutDur)) {
							result = false;
						}
						else {
							result = true;
						}
						monCnt = (int)(monCnt + 1);
					} while (!(monCnt > 1 | result));
					break;

				default:
					result = false;
					break;
			}

			return result;
		}

		/// <summary>
		/// Probes every serial port at 19200 8N1: a link box, a monitor, and a SimBaby or SimMan
		/// manikin with its boards. The versions and the latest update file of each device found
		/// are read; when the set of devices changed, it is reported and becomes connDevices.
		/// </summary>
		private void scanDevices()
		{
			// A new list for each scan; it is compared with connDevices at the end.
			var nowDevs = new clsConnDevices();
			var manikin = globals_Renamed.T_DEVICES.DevNo;
			globals_Renamed.T_DEVICES dev;

			// For each port: when a link box is found, the manikin probes below still run on that
			// port; when a monitor is found, probing that port stops; otherwise the DevSimBaby
			// probe runs, then the DevSimMan probe.
			foreach (string portName in SerialPort.GetPortNames()) {
				// On Windows only the ports the registry lists as serial ports are probed.
				if (Environment.OSVersion.Platform == PlatformID.Win32NT && !Registry.ValidComPort(portName)) {
					continue;
				}
				activePortName = portName;
				// A port that cannot be opened is skipped, and the next port overwrites
				// activePortName.
				try {
					setupComPort(19200, globals_Renamed.COM_TIMEOUT_VAL, true);
				}
				catch (Exception) {
					continue;
				}

				dev = globals_Renamed.T_DEVICES.DevLinkBox;
				bool linkBox = checkForDevice(ref dev);
				// manikin records the link box, and a manikin found later on this or any other
				// port replaces it, so the last one found wins.
				if (linkBox) {
					addDevice(ref dev, ref nowDevs);
					manikin = dev;
				}
				else {
					dev = globals_Renamed.T_DEVICES.DevMonitor;
					if (checkForDevice(ref dev)) {
						addDevice(ref dev, ref nowDevs);
						comPort.Close();
						continue;
					}
				}

				dev = globals_Renamed.T_DEVICES.DevSimBaby;
				if (checkForDevice(ref dev)) {
					manikin = dev;
					dev = globals_Renamed.T_DEVICES.DevSimBabyMainBoard;
					addDevice(ref dev, ref nowDevs);
					dev = globals_Renamed.T_DEVICES.DevSimBabyHeadboard;
					addDevice(ref dev, ref nowDevs);
				}
				else {
					dev = globals_Renamed.T_DEVICES.DevSimMan;
					if (checkForDevice(ref dev)) {
						manikin = dev;
						dev = globals_Renamed.T_DEVICES.DevSimManMainboard;
						addDevice(ref dev, ref nowDevs);
						dev = globals_Renamed.T_DEVICES.DevSimManPedalPulseBoard;
						// The programmed pedal-pulse board is tried first, then its bootloader.
						// dev keeps whichever type answered, and addDevice records that type.
						bool pedalPulseBoard = checkForDevice(ref dev);
						if (!pedalPulseBoard) {
							dev = globals_Renamed.T_DEVICES.DevSimManPedalPulseBoardNoProg;
							pedalPulseBoard = checkForDevice(ref dev);
						}
						if (pedalPulseBoard) {
							addDevice(ref dev, ref nowDevs);
						}
					}
				}
				comPort.Close();
			}

			// The connection picture changes only when the manikin type differs from the last
			// scan. DevNo clears it through the default case.
			if (manikin != activeManikin) {
				activeManikin = manikin;
				setConnectionPicture(ref activeManikin, true);
			}
			// A changed software version (the rescan after an update) rebuilds and reports the list too.
			bool versionChange = false;
			foreach (T_DEV_STATUS devNow in nowDevs) {
				foreach (T_DEV_STATUS devLast in connDevices) {
					// Versions are compared for every pair with the same Device, so with duplicate
					// types any pair that differs counts.
					if (devNow.Device == devLast.Device && (devNow.DevSWverH != devLast.DevSWverH || devNow.DevSWverL != devLast.DevSWverL)) {
						versionChange = true;
					}
				}
			}
			// Only a change in device types or software versions rebuilds connDevices and reprints
			// the status. Otherwise the existing entries and their Update flags are kept.
			// connDeviceChange runs on every scan and also sets whether the advanced options
			// button is shown.
			if (connDeviceChange(ref connDevices, ref nowDevs) | versionChange) {
				UpdateDevStatus(ref connDevices, ref nowDevs);
			}
		}

		private void tmrGetDevice_Tick(object eventSender, System.EventArgs eventArgs)
		{
			// The timer turns itself off for the scan and the Start check, so one tick cannot run
			// inside another, and turns back on at the end. checkEnableStartBtn then sets Start
			// from the flags in connDevices.
			tmrGetDevice.Enabled = false;
			// Start stays off too (as in findManikin): the scan pumps messages while it waits, and
			// an update clicked from there would take the port from under it.
			cmdStart.Enabled = false;
			scanDevices();
			checkEnableStartBtn(ref connDevices);
			tmrGetDevice.Enabled = true;
		}

		/// <summary>
		/// Result of one device update in UpdateDevice. Each branch there turns it into messages
		/// and a true or false return value.
		/// </summary>
		private enum T_UPDATE_RES : int
		{
			UPD_PERFORMED_OK = 0,
			UPD_NOT_PERFORMED = 1,
			UPD_FAILED = 2,
			UPD_BOARD_NOT_FOUND = 3
		}
		/// <summary>
		/// Which file the current updateMonitor pass sends: the monitor's own program or the
		/// download program.
		/// </summary>
		private enum T_MON_DL : int
		{
			MON_DL_INIT = 0,
			MON_DL_UPDATE_MON = 1,
			MON_DL_UPDATE_DL = 2
		}

		/// <summary>
		/// Empty handlers, attached by the cmdStart property setter in the designer file.
		/// </summary>
		private void cmdStart_Enter(object sender, System.EventArgs e)
		{

		}

		private void cmdStart_Paint(object sender, PaintEventArgs e)
		{

		}
	}
}
