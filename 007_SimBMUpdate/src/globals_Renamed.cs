/*
 * Holds the shared protocol constants, enums and structs of a firmware updater, plus the program
 * entry point. Main gets the product from FileHandler, then tests the command line for each
 * supported switch through CommandLine. If any switch is present it drives the default frmMain
 * unattended. Otherwise it shows a syntax box or starts the interactive form. In switch mode each
 * selected block scans frmMain.connDevices for matching device kinds, sets update options on the
 * entry and passes it to updateInd and UpdateDevice, with failures gathered in one shared status
 * flag. Delay pumps window messages while it waits, and errHandler reports a fatal error and shuts
 * the main form down.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using SimBMUpdate;

namespace SimBMUpdate
{
	/// <summary>
	/// Static holder reached by class name from the rest of the program; it carries no instance
	/// state, only constants, two static fields, static methods and nested types.
	/// </summary>
	internal sealed class globals_Renamed
	{
		
		//*****************************************************************
		//** Constants
		//*****************************************************************
		
        public const string COMPANY_NAME = "Zalrevel Medical";
        public const Int16 COM_TIMEOUT_VAL = 3000;

        //** Constants for Outbuf()
        public const Int16 OUTBUF_LINES = 2000;
        /// <summary>
        /// Both buffer sizes are Int16 constants, so they must stay at or below 32767.
        /// </summary>
        public const Int16 OUTBUF_SIZE = 64;
					
        //** Start address for program data in DOWNLOAD.hex file */					
        public const int PROGSTART_ADDR = 0x200;
		
        //** Hex-file record type values
		public const Int16 HEX_LINE_SIZE = 78;
			
		/// <summary>
		/// These are the Intel HEX record type codes: 00 data, 01 end of file and 02 extended
		/// segment address.
		/// </summary>
		public const Int16 RECTYPE_DATA = 0x0;
		public const Int16 RECTYPE_EOF = 0x1;
		public const Int16 RECTYPE_EXTADDR = 0x2;
		
		/// <summary>
		/// Standard ASCII control codes; the ASCII_* names further down are aliases with the same
		/// values, so either spelling compares equal.
		/// </summary>
		public const int STX = 0x2;
		public const int DLE = 0x10;
		/// <summary>
		/// Chk holds the ETX value 0x03, and ASCII_ETX below is defined as this same constant.
		/// </summary>
		public const int Chk = 0x3;
		public const int CR = 0xD;
		public const int ASCII_STX = STX;
		public const int ASCII_ETX = Chk;
		public const int ASCII_DLE = DLE;
		public const int ASCII_CR = CR;
		
		/// <summary>
		/// The PC-to-monitor codes 0x2 and 0x3 reuse the values of the monitor-to-PC codes below,
		/// so only the direction of the message tells them apart.
		/// </summary>
		public const Int16 D_PCTOMON_CONTINUE_DOWNLOAD = 0x2;
		public const Int16 D_PCTOMON_SWITCH_TO_ORDINARY = 0x3;
		
		public const Int16 D_MONTOPC_READY_TO_RECEIVE_FILE_DATA = 0x2;
		public const Int16 D_MONTOPC_VERSION_IDENTIFIER = 0x3;
		/// <summary>
		/// The lowest accepted download version identifier has the same value, 0x3, as
		/// D_MONTOPC_VERSION_IDENTIFIER.
		/// </summary>
		public const Int16 D_LOWEST_DOWNLOAD_VERSION_INDETIFIER = 0x3;

        // SerialFunctionID protocol IDs to/from monitor
		public const Int16 S_MONITOR_DOWNLOAD_START = 54;
		/// <summary>
		/// The downloader start ID is one above the monitor download start ID.
		/// </summary>
		public const Int16 S_MONITORDOWNL_DOWNLOAD_START = 55;
		
		/// <summary>
		/// Serial function IDs come in request/response pairs where the response is the request
		/// plus one, for example S_REQVERSION_MON 58 answered by S_VERSION_MON 59; every pair in
		/// this block follows that spacing.
		/// </summary>
		public const Int16 S_REQVERSION_MON = 58;
		public const Int16 S_VERSION_MON = 59;
	
		public const Int16 S_REQVERSION_UMR = 70;
		public const Int16 S_VERSION_UMR = 71;
		
		/// <summary>
		/// S_MONITOR_CTRL has no paired response ID in this class.
		/// </summary>
		public const Int16 S_MONITOR_CTRL = 116;

		public const Int16 S_REQVERSION_MAN = 120;
		public const Int16 S_VERSION_MAN = 121;
		
		public const Int16 S_GET_MANIKIN = 141;
		public const Int16 S_GET_MANIKIN_RESP = 142;
		
		public const Int16 S_PEDALPULSE = 214;
		public const Int16 S_PEDALPULSE_RESP = 215;

		public const Int16 S_HEADCTRL_CMD = 222;
		public const Int16 S_HEADCTRL_RESP = 223;
		
        public const Int16 S_CAN_BOOTLOAD_CMD = 226;
        public const Int16 S_CAN_BOOTLOAD_RESP = 227;
		
        public const Int16 S_AIRWAY = 232;
        public const Int16 S_AIRWAY_RESP = 233;
        
        //* mon controls
		public const int T_MON_DOWNLOAD_START = 131;
		
		//** CAN bootloader function codes for monitor
		public const int S_CAN_BOOTLOAD_CTRL = 0x20;
		/// <summary>
		/// The data code is one above the control code; the control value 0x20 also appears as
		/// S_HEAD_BOOTSTRAP_CMD, S_MANIKIN_ID and MAN_ID_SIMMAN, so these codes are only distinct
		/// within their own message kind.
		/// </summary>
		public const int S_CAN_BOOTLOAD_DATA = 0x21;
									
		//** CAN bootloader function for head board
		public const int S_HEAD_BOOTSTRAP_CMD = 0x20;
		public const int S_HEAD_GET_VER = 0x23;

		//** CAN bootloader function for manikins
		public const int S_MANIKIN_ID = 0x20;
		/// <summary>
		/// MAN_ID_SIMBABY has the same value, 0x21, as HEAD_NODEID below.
		/// </summary>
		public const int MAN_ID_SIMMAN = 0x20;
		public const int MAN_ID_SIMBABY = 0x21;
		
		//** CAN bootloader function for pedal pulse board
		public const int S_PEDAL_PULSE_BOOTSTRAP_CMD = 0x24;
		/// <summary>
		/// The pedal pulse bootstrap command value 0x24 is also PEDPULSE_NODEID below.
		/// </summary>
		public const int S_PEDALPULSE_GET_VER = 0x25;

        //** CAN bootloader functions for sim man
		public const int S_SIMMAN_AIRWAY_TYPE_RESP = 0x22;
		public const int S_SIMMAN_CHESTDRAIN_RESP = 0x23;
		/// <summary>
		/// Here each response code sits below its get command (0x22 answers 0x27, 0x23 answers
		/// 0x28), the reverse of the serial ID pairs above.
		/// </summary>
		public const int S_GET_SIMMAN_AIRWAY_TYPE = 0x27;
		public const int S_GET_SIMMAN_CHESTDRAIN = 0x28;
		
        //** CAN bootloader CAN nodes for modules
		public const Int16 HEAD_NODEID = 0x21;
		/// <summary>
		/// Node IDs address single modules on the CAN bus and share values with some function codes
		/// above.
		/// </summary>
		public const Int16 PEDPULSE_NODEID = 0x24;
		
        //** CAN bootloader module identifiers
		public const int MID1 = 0xD;
		public const int MID2 = 0xFF;
		
        //** CAN bootloader target identifiers
		public const int TARGET_ID_RESP_SMMB = 0x8;
		/// <summary>
		/// SMMB and SBMB both resolve to 0x8, and LINK and MON both resolve to 0x4, so a target ID
		/// value alone cannot separate those pairs.
		/// </summary>
		public const int TARGET_ID_RESP_SBMB = 0x8;
		public const int TARGET_ID_RESP_LINK = 0x4;
		
		//* Monitor
		public const int TARGET_ID_RESP_MON = 0x4;
		
		//*****************************************************************
		//** variables
		//*****************************************************************
									
        public const string MAN_HEX_LOADER = "manikinIhexLoader[]";
        /// <summary>
        /// The loader names are compile-time string constants even though they sit under the
        /// variables banner, and they are kept verbatim, brackets included.
        /// </summary>
        public const string SIMMAN_HEX_LOADER = "manikinIhexLoaderSMMB[]";
        public const string LINK_HEX_LOADER = "linkIhexLoader[]";
        public const string LINK_AMD_HEX_LOADER = "linkAMDIhexLoader[]";
		
		/// <summary>
		/// Set once at the start of Main from FileHandler.getProduct(), before any command-line
		/// switch is read.
		/// </summary>
		public static T_MANIKIN_MODE ManikinMode;
		/// <summary>
		/// Main declares a local with the same name, so only its explicit
		/// globals_Renamed.cmdLineMode assignments reach this field: true in switch mode, false in
		/// interactive mode, and left at this initial false on the syntax-box path.
		/// </summary>
		public static bool cmdLineMode = false; //true if launched from command line...
									
        //*****************************************************************
        //** Util Functions
        //*****************************************************************

        //** Command line arguments mode
		public static bool CommandLine(ref string Parameter, [Optional, DefaultParameterValue("")] ref string cmdLine)
		{
			//** empty?? chars used for commandArgument... get the initial string from Command()... 
			if (string.CompareOrdinal((cmdLine), " ") < 0)
			{
				// When cmdLine sorts before a single space, as an empty string does, the process's
				// own argument string from Command() is used instead.
				cmdLine = Microsoft.VisualBasic.Interaction.Command();
			}
			
			bool CommandLine = false;
			// Text comparison makes the search case-insensitive, so -LNK on the command line
			// matches -lnk; InStr returns a 1-based position, or 0 when the switch is absent.
			int pos = Strings.InStr(1, (cmdLine), (Strings.UCase(Parameter)), CompareMethod.Text);
			if (pos > 0)
			{
				// pos now points at the character just after the switch: -lnk found at position 1
				// gives pos 5.
				pos = checked(pos + Strings.Len(Parameter));
				CommandLine = true;
				// A following character above space means the match is only the prefix of a longer
				// word. For cmdLine "-lnkprodtest" and Parameter "-lnk", Mid at 5 is "p", so the
				// result is false. At the end of the string Mid returns an empty string, which
				// sorts below space and keeps the result true.
				if (string.CompareOrdinal(Microsoft.VisualBasic.Strings.Mid(cmdLine, pos, 1), " ") > 0)
				{
					CommandLine = false;
				}
			}
			else
			{
				CommandLine = false;
			}
			return CommandLine;
		}
				
		//* Error handler for global Events
		//* use this for global routines in modules etc. where
		//* ME.errHandler cannot be used.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization | System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void errHandler(int ErrorNumber, string ErrorSource, string ErrorMessage, string ModuleName, string FunctionName)
		{
			// Shows a critical message box with the application title as the source, then calls
			// endProgram on the default frmMain and clears that default instance.
			Microsoft.VisualBasic.Interaction.MsgBox("Error Number:" + Microsoft.VisualBasic.CompilerServices.Conversions.ToString(ErrorNumber) + "\r\nError Message:" + ErrorMessage + "\r\nSource:" + SimBMUpdate.My.MyProject.Application.Info.Title + "\r\nModule:" + ModuleName + "\r\nFunction:" + FunctionName, Microsoft.VisualBasic.MsgBoxStyle.Critical, null);
			SimBMUpdate.My.MyProject.Forms.@frmMain.endProgram();
			SimBMUpdate.My.MyProject.Forms.@frmMain = null;
		}
				
		//** Func for getting windows TickCount
		public static int GetTickCount() { return Environment.TickCount; }
		
		//** Func for Windows's Common control starting method
		[DllImport("comctl32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
		public static extern void InitCommonControls();
		
		//** Description: Mainfunction in program
		public static void Main()
		{
			// InitCommonControls is only called on NT-family Windows.
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				InitCommonControls();
			
			//## Try to find connected manikins...
			ManikinMode = FileHandler.getProduct();
			
			//* if launched from commandline
			bool stat = false;
			// devUpdated records whether the current block found at least one matching device, and
			// each block resets it before scanning.
			bool devUpdated = false;
			bool indFlag;
			string msg;
			T_DEV_STATUS monDevInfo = default(T_DEV_STATUS);
			// Only the -mntmp link-box fallback fills LatestHexFile.
			FileHandler.T_HEX_FILE LatestHexFile = default(FileHandler.T_HEX_FILE);
			// All work goes through the default frmMain instance; this local is cleared at the end
			// of Main.
			frmMain sbModF = SimBMUpdate.My.MyProject.Forms.@frmMain;
			
			// Each switch is tested separately against a fresh copy of the full command line and
			// the results are ORed, so any one supported switch turns on unattended mode, while
			// unknown words alone do not.
			string parameter = "-lnk";
			string cmdLine = Microsoft.VisualBasic.Interaction.Command();
			bool cmdLineMode = globals_Renamed.CommandLine(ref parameter, ref cmdLine);
			parameter = "-sbm";
			cmdLine = Microsoft.VisualBasic.Interaction.Command();
			cmdLineMode = cmdLineMode | globals_Renamed.CommandLine(ref parameter, ref cmdLine);
			parameter = "-sbh";
			cmdLine = Microsoft.VisualBasic.Interaction.Command();
			cmdLineMode = cmdLineMode | globals_Renamed.CommandLine(ref parameter, ref cmdLine);
			parameter = "-smm";
			cmdLine = Microsoft.VisualBasic.Interaction.Command();
			cmdLineMode = cmdLineMode | globals_Renamed.CommandLine(ref parameter, ref cmdLine);
			parameter = "-smp";
			cmdLine = Microsoft.VisualBasic.Interaction.Command();
			cmdLineMode = cmdLineMode | globals_Renamed.CommandLine(ref parameter, ref cmdLine);
			parameter = "-mon";
			cmdLine = Microsoft.VisualBasic.Interaction.Command();
			cmdLineMode = cmdLineMode | globals_Renamed.CommandLine(ref parameter, ref cmdLine);
			parameter = "-mntmp";
			cmdLine = Microsoft.VisualBasic.Interaction.Command();
			cmdLineMode = cmdLineMode | globals_Renamed.CommandLine(ref parameter, ref cmdLine);
			parameter = "-mntdp";
			cmdLine = Microsoft.VisualBasic.Interaction.Command();
			cmdLineMode = cmdLineMode | globals_Renamed.CommandLine(ref parameter, ref cmdLine);
			parameter = "-smaw0";
			cmdLine = Microsoft.VisualBasic.Interaction.Command();
			cmdLineMode = cmdLineMode | globals_Renamed.CommandLine(ref parameter, ref cmdLine);
			parameter = "-smaw1";
			cmdLine = Microsoft.VisualBasic.Interaction.Command();
			cmdLineMode = cmdLineMode | globals_Renamed.CommandLine(ref parameter, ref cmdLine);
			parameter = "-smcd";
			cmdLine = Microsoft.VisualBasic.Interaction.Command();
			cmdLineMode = cmdLineMode | globals_Renamed.CommandLine(ref parameter, ref cmdLine);
			parameter = "-smncd";
			cmdLine = Microsoft.VisualBasic.Interaction.Command();
			cmdLineMode = cmdLineMode | globals_Renamed.CommandLine(ref parameter, ref cmdLine);
			parameter = "-lnkprodtest";
			cmdLine = Microsoft.VisualBasic.Interaction.Command();
			cmdLineMode = cmdLineMode | globals_Renamed.CommandLine(ref parameter, ref cmdLine);
			if (cmdLineMode)
			{
				// The static flag is set explicitly because the local cmdLineMode above hides it.
				globals_Renamed.cmdLineMode = true;
				// stat starts true and the blocks below only ever set it to false. It is shared by
				// every block, so one failure also makes each later selected block post its own
				// failure message.
				stat = true;
				sbModF.Show();
				// The two DoEvents calls handle pending window messages so the form appears before
				// the update work, which runs on this same thread.
				System.Windows.Forms.Application.DoEvents();
				System.Windows.Forms.Application.DoEvents();
				// Start, Help, force-update, Quit and advanced options are disabled while switch
				// mode runs; only Quit and Help are turned back on at the end.
				sbModF.cmdStart.Enabled = false;
				sbModF.cmdHelp.Enabled = false;
				sbModF.chkForceUpdate.Enabled = false;
				sbModF.cmdQuit.Enabled = false;
				sbModF.cmdAdvancedOptions.Enabled = false;
				// connDevices is read by every block below only after findManikin has run.
				sbModF.findManikin();
				parameter = "-lnk";
				cmdLine = Microsoft.VisualBasic.Interaction.Command();
				// Blocks run in a fixed order (link box, SimBaby main and head, SimMan main and
				// pulse, monitor, the two manual monitor modes, then the test), whatever order the
				// switches have on the command line.
				if (globals_Renamed.CommandLine(ref parameter, ref cmdLine))
				{
					//** Linkbox
					if (sbModF.connDevices.Count() > 0)
					{
						// Reset for each block so that the not-found message below reflects only
						// this block's scan.
						devUpdated = false;
						
						//* try to find a linkbox...
                        foreach (T_DEV_STATUS monDevInfo_loopVariable in sbModF.connDevices)
                        {
                            monDevInfo = monDevInfo_loopVariable;
                            // Both the normal and the NoProg kind of link box are updated, and
                            // every matching entry is processed, not just the first.
                            if (monDevInfo.Device == globals_Renamed.T_DEVICES.DevLinkBox | monDevInfo.Device == globals_Renamed.T_DEVICES.DevLinkBoxNoProg)
							{
								devUpdated = true;
								// Before each device the progress bar gets a maximum of 1 and is
								// set back to its minimum; the end of switch mode sets it to the
								// maximum.
								sbModF.prbProgress.Maximum = 1;
								sbModF.prbProgress.Value = sbModF.prbProgress.Minimum;
								indFlag = true;
								// indFlag is set to true again before every call because updateInd
								// receives it by reference.
								sbModF.updateInd(ref monDevInfo, ref indFlag);
								// A failed UpdateDevice only clears stat, and the loop still goes
								// on to the next matching device.
								if (!sbModF.UpdateDevice(ref monDevInfo))
								{
									stat = false;
								}
							}
                        }
                        
						// A 3000 ms pause, with messages pumped through Delay, follows every block
						// whose device list was non-empty, whether or not any entry matched.
						globals_Renamed.Delay(3000);
					}
					else
					{
						stat = false;
					}
					// When no entry matched, the block posts the not-found message and then,
					// because stat is now false, its failure message as well.
					if (!devUpdated)
					{
						stat = false;
						msg = SimBMUpdate.My.Resources.Resources.str226;
						SimBMUpdate.My.MyProject.Forms.@frmMain.updateMsgs(ref msg);
					}
					
					//** Finish
					if (stat == false)
					{
						msg = SimBMUpdate.My.Resources.Resources.str217;
						SimBMUpdate.My.MyProject.Forms.@frmMain.updateMsgs(ref msg);
					}
				}
				
				parameter = "-sbm";
				cmdLine = Microsoft.VisualBasic.Interaction.Command();
				if (globals_Renamed.CommandLine(ref parameter, ref cmdLine))
				{
					//** SimBaby Mainboard Update...
					if (sbModF.connDevices.Count() > 0)
					{
						devUpdated = false;
						
						//* try to find a SimBaby mainboard...
						foreach (T_DEV_STATUS monDevInfo_loopVariable in sbModF.connDevices)
                        {
                            monDevInfo = monDevInfo_loopVariable;
                            if (monDevInfo.Device == globals_Renamed.T_DEVICES.DevSimBabyMainBoard | monDevInfo.Device == globals_Renamed.T_DEVICES.DevSimBabyMainBoardNoProg)
							{
								devUpdated = true;
								
								//** airway
								parameter = "-smaw0";
								cmdLine = Microsoft.VisualBasic.Interaction.Command();
								// -smaw0 takes priority over -smaw1 when both are given; with
								// neither, the airway type of this SimBaby entry is set to
								// unknown.
								if (globals_Renamed.CommandLine(ref parameter, ref cmdLine))
								{
									monDevInfo.SMAirwayType = globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_0;
								}
								else
								{
									parameter = "-smaw1";
									cmdLine = Microsoft.VisualBasic.Interaction.Command();
									if (globals_Renamed.CommandLine(ref parameter, ref cmdLine))
									{
										monDevInfo.SMAirwayType = globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_1;
									}
									else
									{
										monDevInfo.SMAirwayType = globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_UNKNOWN;
									}
								}
								
								sbModF.prbProgress.Maximum = 1;
								sbModF.prbProgress.Value = sbModF.prbProgress.Minimum;
								indFlag = true;
								sbModF.updateInd(ref monDevInfo, ref indFlag);
								if (!sbModF.UpdateDevice(ref monDevInfo))
								{
									stat = false;
								}
							}
                        }                        
						
						globals_Renamed.Delay(3000);
					}
					else
					{
						stat = false;
					}
					if (!devUpdated)
					{
						stat = false;
						msg = SimBMUpdate.My.Resources.Resources.str227;
						SimBMUpdate.My.MyProject.Forms.@frmMain.updateMsgs(ref msg);
					}
					//** Finish
					if (stat == false)
					{
						msg = SimBMUpdate.My.Resources.Resources.str214;
						SimBMUpdate.My.MyProject.Forms.@frmMain.updateMsgs(ref msg);
					}
				}
				
				parameter = "-sbh";
				cmdLine = Microsoft.VisualBasic.Interaction.Command();
				if (globals_Renamed.CommandLine(ref parameter, ref cmdLine))
				{
					//** SimBaby Headboard Update...
					if (sbModF.connDevices.Count() > 0)
					{
						devUpdated = false;
						
						//* try to find a SimBaby headboard...
						foreach (T_DEV_STATUS monDevInfo_loopVariable in sbModF.connDevices)
                        {
                            monDevInfo = monDevInfo_loopVariable;
                            if (monDevInfo.Device == globals_Renamed.T_DEVICES.DevSimBabyHeadboard | monDevInfo.Device == globals_Renamed.T_DEVICES.DevSimBabyHeadboardNoProg)
							{
								devUpdated = true;
								sbModF.prbProgress.Maximum = 1;
								sbModF.prbProgress.Value = sbModF.prbProgress.Minimum;
								indFlag = true;
								sbModF.updateInd(ref monDevInfo, ref indFlag);
								if (!sbModF.UpdateDevice(ref monDevInfo))
								{
									stat = false;
								}
							}
                        }                        
						
						globals_Renamed.Delay(3000);
					}
					else
					{
						stat = false;
					}
					if (!devUpdated)
					{
						stat = false;
						msg = SimBMUpdate.My.Resources.Resources.str228;
						SimBMUpdate.My.MyProject.Forms.@frmMain.updateMsgs(ref msg);
					}
					//** Finish
					if (stat == false)
					{
						msg = SimBMUpdate.My.Resources.Resources.str211;
						SimBMUpdate.My.MyProject.Forms.@frmMain.updateMsgs(ref msg);
					}
				}
				
				parameter = "-smm";
				cmdLine = Microsoft.VisualBasic.Interaction.Command();
				if (globals_Renamed.CommandLine(ref parameter, ref cmdLine))
				{
					//** SimMan Mainboard Update...
					if (sbModF.connDevices.Count() > 0)
					{
						devUpdated = false;
						
						//* try to find a SimMan...
						foreach (T_DEV_STATUS monDevInfo_loopVariable in sbModF.connDevices)
						{
							monDevInfo = monDevInfo_loopVariable;
							if (monDevInfo.Device == globals_Renamed.T_DEVICES.DevSimManMainboard | monDevInfo.Device == globals_Renamed.T_DEVICES.DevSimManMainboardNoProg)
							{
								devUpdated = true;
								
								//*** chest drain???
								parameter = "-smcd";
								cmdLine = Microsoft.VisualBasic.Interaction.Command();
								// -smcd takes priority over -smncd; with neither, SMChestdrain
								// keeps whatever value the entry already had.
								if (globals_Renamed.CommandLine(ref parameter, ref cmdLine))
								{
									monDevInfo.SMChestdrain = globals_Renamed.T_SIMMAN_CHESTDRAIN.SIMMAN_WITH_CHESTDRAIN;
								}
								else
								{
									parameter = "-smncd";
									cmdLine = Microsoft.VisualBasic.Interaction.Command();
									if (globals_Renamed.CommandLine(ref parameter, ref cmdLine))
									{
										monDevInfo.SMChestdrain = globals_Renamed.T_SIMMAN_CHESTDRAIN.SIMMAN_WITHOUT_CHESTDRAIN;
									}
								}
								
								//*** airway
								parameter = "-smaw0";
								cmdLine = Microsoft.VisualBasic.Interaction.Command();
								// Unlike the SimBaby block, giving no airway switch leaves
								// SMAirwayType as the entry already had it instead of setting it
								// to unknown.
								if (globals_Renamed.CommandLine(ref parameter, ref cmdLine))
								{
									monDevInfo.SMAirwayType = globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_0;
								}
								else
								{
									parameter = "-smaw1";
									cmdLine = Microsoft.VisualBasic.Interaction.Command();
									if (globals_Renamed.CommandLine(ref parameter, ref cmdLine))
									{
										monDevInfo.SMAirwayType = globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_1;
									}
								}
								
								sbModF.prbProgress.Maximum = 1;
								sbModF.prbProgress.Value = sbModF.prbProgress.Minimum;
								indFlag = true;
								sbModF.updateInd(ref monDevInfo, ref indFlag);
								if (!sbModF.UpdateDevice(ref monDevInfo))
								{
									stat = false;
								}
							}
                        }
						
						globals_Renamed.Delay(3000);
					}
					else
					{
						stat = false;
					}
					if (!devUpdated)
					{
						stat = false;
						msg = SimBMUpdate.My.Resources.Resources.str246;
						SimBMUpdate.My.MyProject.Forms.@frmMain.updateMsgs(ref msg);
					}
					//** Finish
					if (stat == false)
					{
						msg = SimBMUpdate.My.Resources.Resources.str241;
						SimBMUpdate.My.MyProject.Forms.@frmMain.updateMsgs(ref msg);
					}
				}
				
				parameter = "-smp";
				cmdLine = Microsoft.VisualBasic.Interaction.Command();
				if (globals_Renamed.CommandLine(ref parameter, ref cmdLine))
				{
					//** SimMan Pulse Board Update...
					if (sbModF.connDevices.Count() > 0)
					{
						devUpdated = false;
						
						//* try to find a pedal pulse board...
						foreach (T_DEV_STATUS monDevInfo_loopVariable in sbModF.connDevices)
						{
							monDevInfo = monDevInfo_loopVariable;
							if (monDevInfo.Device == globals_Renamed.T_DEVICES.DevSimManPedalPulseBoard | monDevInfo.Device == globals_Renamed.T_DEVICES.DevSimManPedalPulseBoardNoProg)
							{
								devUpdated = true;
								sbModF.prbProgress.Maximum = 1;
								sbModF.prbProgress.Value = sbModF.prbProgress.Minimum;
								indFlag = true;
								sbModF.updateInd(ref monDevInfo, ref indFlag);
								if (!sbModF.UpdateDevice(ref monDevInfo))
								{
									stat = false;
								}
							}
                        }
						
						globals_Renamed.Delay(3000);
					}
					else
					{
						stat = false;
					}
					if (!devUpdated)
					{
						stat = false;
						msg = SimBMUpdate.My.Resources.Resources.str247;
						SimBMUpdate.My.MyProject.Forms.@frmMain.updateMsgs(ref msg);
					}
					//** Finish
					if (stat == false)
					{
						msg = SimBMUpdate.My.Resources.Resources.str244;
						SimBMUpdate.My.MyProject.Forms.@frmMain.updateMsgs(ref msg);
					}
				}
				
				parameter = "-mon";
				cmdLine = Microsoft.VisualBasic.Interaction.Command();
				if (globals_Renamed.CommandLine(ref parameter, ref cmdLine))
				{
					//** Monitor
					if (sbModF.connDevices.Count() > 0)
					{
						devUpdated = false;
						
						//* try to find a monitor...
						foreach (T_DEV_STATUS monDevInfo_loopVariable in sbModF.connDevices)
						{
							monDevInfo = monDevInfo_loopVariable;
							// Only DevMonitor counts here, since T_DEVICES has no NoProg kind for
							// the monitor.
							if (monDevInfo.Device == globals_Renamed.T_DEVICES.DevMonitor)
							{
								devUpdated = true;
								sbModF.prbProgress.Maximum = 1;
								sbModF.prbProgress.Value = sbModF.prbProgress.Minimum;
								indFlag = true;
								sbModF.updateInd(ref monDevInfo, ref indFlag);
								// For a plain -mon update, the normal update mode is set after
								// updateInd and just before UpdateDevice.
								monDevInfo.MonUpdateMode = globals_Renamed.T_MON_UPDATE_MODE.MON_NORM_UPDATE;
								if (!sbModF.UpdateDevice(ref monDevInfo))
								{
									stat = false;
								}
							}
                        }
						
						globals_Renamed.Delay(3000);
					}
					else
					{
						stat = false;
					}
					if (!devUpdated)
					{
						stat = false;
						msg = SimBMUpdate.My.Resources.Resources.str254;
						SimBMUpdate.My.MyProject.Forms.@frmMain.updateMsgs(ref msg);
					}
					//** Finish
					if (stat == false)
					{
						msg = SimBMUpdate.My.Resources.Resources.str255;
						SimBMUpdate.My.MyProject.Forms.@frmMain.updateMsgs(ref msg);
					}
				}
				
				parameter = "-mntmp";
				cmdLine = Microsoft.VisualBasic.Interaction.Command();
				if (globals_Renamed.CommandLine(ref parameter, ref cmdLine))
				{
					//** Manually update the monitor program (use when regular update fails)
					if (sbModF.connDevices.Count() > 0)
					{
						devUpdated = false;
						
						//* try to find a monitor...
						foreach (T_DEV_STATUS monDevInfo_loopVariable in sbModF.connDevices)
						{
							monDevInfo = monDevInfo_loopVariable;
							if (monDevInfo.Device == globals_Renamed.T_DEVICES.DevMonitor)
							{
								devUpdated = true;
								// The entry is forced to update and its mode is set to
								// MON_MAN_MONPROG_UPDATE before updateInd, whereas -mon sets its
								// mode after updateInd.
								monDevInfo.Update = true;
								monDevInfo.MonUpdateMode = globals_Renamed.T_MON_UPDATE_MODE.MON_MAN_MONPROG_UPDATE;
								sbModF.prbProgress.Maximum = 1;
								sbModF.prbProgress.Value = sbModF.prbProgress.Minimum;
								indFlag = true;
								sbModF.updateInd(ref monDevInfo, ref indFlag);
								if (!sbModF.UpdateDevice(ref monDevInfo))
								{
									stat = false;
								}
							}
                        }
						
						// With no monitor in the list, each DevLinkBox entry (not the NoProg kind)
						// is rewritten as a monitor and updated with the newest monitor hex file,
						// so this mode still runs when only a link box answered.
						if (!devUpdated)
						{
							foreach (T_DEV_STATUS monDevInfo_loopVariable in sbModF.connDevices)
							{
								monDevInfo = monDevInfo_loopVariable;
								if (monDevInfo.Device == globals_Renamed.T_DEVICES.DevLinkBox)
								{
									devUpdated = true;
									// The entry's device, software and hardware versions are
									// overwritten in place, with the versions zeroed, so
									// UpdateDevice handles it as a monitor.
									monDevInfo.Device = globals_Renamed.T_DEVICES.DevMonitor;
									monDevInfo.DevSWverH = 0;
									monDevInfo.DevSWverL = 0;
									var tmpMan = globals_Renamed.T_DEVICES.DevMonitor;
									// tmpMan is needed because findLatestHexFile takes its device
									// by reference, and an enum member cannot be passed by ref in
									// C#.
									LatestHexFile = FileHandler.findLatestHexFile(ref tmpMan);
									monDevInfo.fileName = LatestHexFile.FileName;
									monDevInfo.FilePath = LatestHexFile.FilePath;
									monDevInfo.FileSWverH = LatestHexFile.fileVerH;
									monDevInfo.FileSWverL = LatestHexFile.fileVerL;
									monDevInfo.HWver = 0;
									monDevInfo.Update = true;
									monDevInfo.MonUpdateMode = globals_Renamed.T_MON_UPDATE_MODE.MON_MAN_MONPROG_UPDATE;
									sbModF.prbProgress.Maximum = 1;
									sbModF.prbProgress.Value = sbModF.prbProgress.Minimum;
									indFlag = true;
									sbModF.updateInd(ref monDevInfo, ref indFlag);
									if (!sbModF.UpdateDevice(ref monDevInfo))
									{
										stat = false;
									}
								}
							}
                        }
						
						globals_Renamed.Delay(3000);
					}
					else
					{
						stat = false;
					}
					if (!devUpdated)
					{
						stat = false;
						msg = SimBMUpdate.My.Resources.Resources.str254;
						SimBMUpdate.My.MyProject.Forms.@frmMain.updateMsgs(ref msg);
					}
					//** Finish
					if (stat == false)
					{
						msg = SimBMUpdate.My.Resources.Resources.str255;
						SimBMUpdate.My.MyProject.Forms.@frmMain.updateMsgs(ref msg);
					}
				}
				
				parameter = "-mntdp";
				cmdLine = Microsoft.VisualBasic.Interaction.Command();
				if (globals_Renamed.CommandLine(ref parameter, ref cmdLine))
				{
					//** Manually update the monitor download program (use when regular update fails)
					if (sbModF.connDevices.Count() > 0)
					{
						devUpdated = false;
						
						//* try to find a monitor...
						foreach (T_DEV_STATUS monDevInfo_loopVariable in sbModF.connDevices)
						{
							monDevInfo = monDevInfo_loopVariable;
							if (monDevInfo.Device == globals_Renamed.T_DEVICES.DevMonitor)
							{
								devUpdated = true;
								// The download program is given by fixed name from the hex-files
								// folder, so no version lookup is made and the file version fields
								// keep their current values.
								monDevInfo.fileName = "CEDownl.exe";
								monDevInfo.FilePath = FileHandler.getHexFilesPath();
								monDevInfo.Update = true;
								monDevInfo.MonUpdateMode = globals_Renamed.T_MON_UPDATE_MODE.MON_MAN_DWNLPROG_UPDATE;
								sbModF.prbProgress.Maximum = 1;
								sbModF.prbProgress.Value = sbModF.prbProgress.Minimum;
								indFlag = true;
								sbModF.updateInd(ref monDevInfo, ref indFlag);
								if (!sbModF.UpdateDevice(ref monDevInfo))
								{
									stat = false;
								}
							}
                        }
						
						// This fallback matches the -mntmp one, except that it uses the fixed
						// download program and sets the file versions to zero.
						if (!devUpdated)
						{
							foreach (T_DEV_STATUS monDevInfo_loopVariable in sbModF.connDevices)
							{
								monDevInfo = monDevInfo_loopVariable;
								if (monDevInfo.Device == globals_Renamed.T_DEVICES.DevLinkBox)
								{
									devUpdated = true;
									monDevInfo.Device = globals_Renamed.T_DEVICES.DevMonitor;
									monDevInfo.DevSWverH = 0;
									monDevInfo.DevSWverL = 0;
									monDevInfo.fileName = "CEDownl.exe";
									monDevInfo.FilePath = FileHandler.getHexFilesPath();
									monDevInfo.FileSWverH = 0;
									monDevInfo.FileSWverL = 0;
									monDevInfo.HWver = 0;
									monDevInfo.Update = true;
									monDevInfo.MonUpdateMode = globals_Renamed.T_MON_UPDATE_MODE.MON_MAN_DWNLPROG_UPDATE;
									sbModF.prbProgress.Maximum = 1;
									sbModF.prbProgress.Value = sbModF.prbProgress.Minimum;
									indFlag = true;
									sbModF.updateInd(ref monDevInfo, ref indFlag);
									if (!sbModF.UpdateDevice(ref monDevInfo))
									{
										stat = false;
									}
								}
							}
                        }
						
						globals_Renamed.Delay(3000);
					}
					else
					{
						stat = false;
					}
					if (!devUpdated)
					{
						stat = false;
						msg = SimBMUpdate.My.Resources.Resources.str254;
						SimBMUpdate.My.MyProject.Forms.@frmMain.updateMsgs(ref msg);
					}
					//** Finish
					if (stat == false)
					{
						msg = SimBMUpdate.My.Resources.Resources.str255;
						SimBMUpdate.My.MyProject.Forms.@frmMain.updateMsgs(ref msg);
					}
				}
				
				//#############  Test ######################
				parameter = "-lnkprodtest";
				cmdLine = Microsoft.VisualBasic.Interaction.Command();
				if (globals_Renamed.CommandLine(ref parameter, ref cmdLine))
				{
					//** prodtest
					if (sbModF.connDevices.Count() > 0)
					{
						devUpdated = false;
						
						//* try to find a linkbox...
						foreach (T_DEV_STATUS monDevInfo_loopVariable in sbModF.connDevices)
                        {
                            monDevInfo = monDevInfo_loopVariable;
                            if (monDevInfo.Device == globals_Renamed.T_DEVICES.DevLinkBox | monDevInfo.Device == globals_Renamed.T_DEVICES.DevLinkBoxNoProg)
							{
								devUpdated = true;
								// -lnkprodtest follows the link-box update path with only the file
								// name swapped; the file path and versions stay as found, and it
								// posts the same not-found and failure messages as -lnk.
								monDevInfo.fileName = "Umr_test.hex";
								sbModF.prbProgress.Maximum = 1;
								sbModF.prbProgress.Value = sbModF.prbProgress.Minimum;
								indFlag = true;
								sbModF.updateInd(ref monDevInfo, ref indFlag);
								if (!sbModF.UpdateDevice(ref monDevInfo))
								{
									stat = false;
								}
							}
                        }
                        
						globals_Renamed.Delay(3000);
					}
					else
					{
						stat = false;
					}
					if (!devUpdated)
					{
						stat = false;
						msg = SimBMUpdate.My.Resources.Resources.str226;
						SimBMUpdate.My.MyProject.Forms.@frmMain.updateMsgs(ref msg);
					}
					
					//** Finish
					if (stat == false)
					{
						msg = SimBMUpdate.My.Resources.Resources.str217;
						SimBMUpdate.My.MyProject.Forms.@frmMain.updateMsgs(ref msg);
					}
				}
				
				// The bar ends full whether or not the updates succeeded.
				sbModF.prbProgress.Value = sbModF.prbProgress.Maximum;
				// On full success the program ends; on any failure the form stays open with the
				// tmrGetDevice polling timer off, and Quit and Help enabled again.
				if (stat)
				{
					sbModF.endProgram();
				}
				else
				{
					SimBMUpdate.My.MyProject.Forms.@frmMain.tmrGetDevice.Enabled = false;
				}
				sbModF.cmdQuit.Enabled = true;
				sbModF.cmdHelp.Enabled = true;
			}
			else
			{
				//* Show error message if in unsupported cmdline mode...
				parameter = "-?";
				cmdLine = Microsoft.VisualBasic.Interaction.Command();
				// Reaching this branch means no supported switch matched, so the syntax box
				// appears for -? or for any other non-empty command line.
				if (globals_Renamed.CommandLine(ref parameter, ref cmdLine) | Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Interaction.Command(), "", false) != 0)
				{
					Microsoft.VisualBasic.Interaction.MsgBox("Syntax:" + "\r\n" + "-lnk    Update LinkBox" + "\r\n" + "-sbm    Update SimBaby Mainboard" + "\r\n" + "-sbh    Update SimBaby Headboard" + "\r\n" + "-smm    Update SimMan Mainboard" + "\r\n" + "-smp    Update SimMan Pedal Pulseboard" + "\r\n" + "-mon    Update Monitor" + "\r\n" + "-smaw0  SimMan old airway type" + "\r\n" + "-smaw1  SimMan new airway type" + "\r\n" + "-smcd   SimMan with chestdrain" + "\r\n" + "-smncd  SimMan without chestdrain" + "\r\n" + "-mntmp  Manually update monitor" + "\r\n" + "-mntdp  Manually update monitor download program", Microsoft.VisualBasic.MsgBoxStyle.OkOnly, null);
					sbModF.endProgram();
				}
				else
				{
					// else show the form to more graphically update devices ...
					globals_Renamed.cmdLineMode = false;
					sbModF.Show();
					System.Windows.Forms.Application.DoEvents();
					System.Windows.Forms.Application.DoEvents();
					sbModF.cmdStart.Enabled = false;
					sbModF.findManikin();
					// checkEnableStartBtn receives connDevices by reference right after
					// findManikin, and Start was disabled just before it.
					sbModF.checkEnableStartBtn(ref sbModF.connDevices);
					// From now on the devices are looked for every 2 s.
					sbModF.tmrGetDevice.Enabled = true;
				}
			}
			// Clears only this local reference; the default form instance it pointed to is left
			// untouched.
			sbModF = null;
		}
		
		//* Takes a milisecond delay value and loops 
		//* till the GetTickCount has increased above that value. This means that
		//* if the gettickcount is 60 000  and a call to the method delay with 100
		//* is given ... it will loop till the gettickcount is 60 100 before returning 
		//* control to the application.
		public static void Delay(int ms)
		{
			// Environment.TickCount counts milliseconds since system start and wraps from
			// int.MaxValue to int.MinValue after about 24.9 days.
			int DelayStartTime = GetTickCount();
			// The unchecked subtraction stays correct across the wrap. Start 2147483600 and a
			// current value of -2147483596 give a difference of 100, so Delay(100) ends there. A
			// ms of zero or less returns at once.
			while (unchecked(GetTickCount() - DelayStartTime) < ms)
			{
				// DoEvents keeps the form responsive, but it also lets other handlers, such as
				// enabled timer ticks, run during the wait.
				System.Windows.Forms.Application.DoEvents();
			}
		}
			
		//*
		//** Enumerarions
		//*
		
		//** Devices
		public enum T_DEVICES
		{
			/// <summary>
			/// Each updatable board kind has a NoProg partner one value higher, and the switch
			/// handlers in Main accept both; the monitor has no such partner.
			/// </summary>
			DevNo = 0,
			DevSimBabyHeadboard = 1,
			DevSimBabyHeadboardNoProg = 2,
			DevSimBabyMainBoard = 3,
			DevSimBabyMainBoardNoProg = 4,
			DevSimManMainboard = 5,
			DevSimManMainboardNoProg = 6,
			DevSimManPedalPulseBoard = 7,
			DevSimManPedalPulseBoardNoProg = 8,
			DevMonitor = 9,
			DevLinkBox = 10,
			DevLinkBoxNoProg = 11,
			DevSimBaby = 12,
			DevSimMan = 13
		}
		
		//* SimMan airway type from SimMan
		public enum T_SIMMAN_AIRWAY_TYPE
		{
			/// <summary>
			/// Values start at 0x20, the same base as T_SIMMAN_CHESTDRAIN, so the raw values of the
			/// two enums overlap.
			/// </summary>
			SIMMAN_AIRWAY_TYPE_UNKNOWN = 0x20,
			//* old airway
			SIMMAN_AIRWAY_TYPE_0 = 0x21,
			//* new airway
			SIMMAN_AIRWAY_TYPE_1 = 0x22
		}
		
		//* SimMan chestdrain from SimMan
		public enum T_SIMMAN_CHESTDRAIN
		{
			SIMMAN_CHESTDRAIN_UNKNOWN = 0x20,
			SIMMAN_WITH_CHESTDRAIN = 0x21,
			SIMMAN_WITHOUT_CHESTDRAIN = 0x22
		}
		
		//** Type of flash chip on pulseboard
		public enum T_FLASHTYPE
		{
			/// <summary>
			/// FLASHTYPE_UNDEFINED is 0, so a field of this type that has not been assigned reads
			/// as undefined.
			/// </summary>
			FLASHTYPE_UNDEFINED = 0,
			FLASHTYPE_AMD = 1,
			FLASHTYPE_INTEL = 2
		}
			
		//** responses from IHEX uploaders
		public enum T_IHEXSTATUS
		{
			/// <summary>
			/// The values are ASCII character codes, so a single received byte maps directly to a
			/// member; for RAM and ROM the success and failure codes differ only in letter case
			/// (0x41 and 0x61 differ by 0x20).
			/// </summary>
			T_RAM_OK = 0x41, //** "A"
			T_RAM_FAIL = 0x61, //** "a"
			T_ROM_OK = 0x4D, //** "M"
			T_ROM_FAIL = 0x6D, //** "m"
			T_PAGE_ERASED = 0x50, //** "P"
			T_ERASE_DONE = 0x5A, //** "Z"
			T_ERASE_FAILED = 0x65, //** "e"
			T_BURNED = 0x62, //** "b"
			T_BURN_FAILED = 0x31, //** "1"
			T_SERREC_OK = 0x73, //** "s"
			T_SERREC_DONE = 0x53, //** "S"
			T_SERREC_FAILED = 0x46, //** "F"
			T_REC_NOTIMPLEMENTED = 0x6e, //** "n"
			T_ODD_RECORD = 0x6F, //** "o"
			T_UPAND_RUNNING = 0x52 //** "R"
		}
		
		//** Manikin mode
		public enum T_MANIKIN_MODE
		{
			/// <summary>
			/// MANMODE_NO is 0, which is also the value ManikinMode holds before Main assigns it.
			/// </summary>
			MANMODE_NO = 0,
			MANMODE_SIMBABY = 1,
			MANMODE_SIMMAN = 2
		}
			
		//** Monitor update mode
		public enum T_MON_UPDATE_MODE
		{
			/// <summary>
			/// This mode is read by UpdateDevice. Main sets NORM for -mon, MONPROG for -mntmp and
			/// DWNLPROG for -mntdp.
			/// </summary>
			MON_NORM_UPDATE = 0,
			MON_MAN_DWNLPROG_UPDATE = 1,
			MON_MAN_MONPROG_UPDATE = 2
		}
			
		//** Structs
		
		//* Contains a connected device and its status
		public struct T_DEV_CONN_STATUS
		{
			/// <summary>
			/// Pairs a device kind with its status record.
			/// </summary>
			public T_DEVICES Device;
			public T_DEV_STATUS Status;
		}
		
		//* Contains Device responses
		public struct T_DEV_RESP
		{
			//** Response from manikin mainboard bootloader program GetVersion
			public bool dvRespSBMnBGetVer;
			
			//** Response from manikin head board bootloader program GetVersion
			public bool dvRespSBHdBGetVer;
			
			//** Response from manikin mainboard bootloader program GetVersion
			public bool dvRespSMMnBGetVer;
			
			//** Response from manikin pedal pulse board bootloader program GetVersion
			public bool dvRespSMPPBGetVer;
			
			//** Response from monitor (general response that monitor is alive)
			public bool dvRespMonitor;
			
			//** Response from monitor GetVersion (version of program in monitor)
			public bool dvRespMonitorGetVer;
			
			//** Response from Linkbox (alive)
			public bool dvRespLinkBox;
			
			//** Response from Linkbox GetVersion (version number )
			public bool dvRespLnkBGetVer;
			
			//** Response from simbaby get manikin bus
			public bool dvRespSBGetMan;
			
			//** Response from simman get manikin bus
			public bool dvRespSMGetMan;
			
			//** Response from simman get airway type (for simman manikin type)
			public bool dvRespSMGetAirway;
			
			//** Response from simman get chestdrain type (for simman manikin type)
			public bool dvRespSMGetChestdrain;
			
			//** Response from can programming
			public bool dvRespCANprogResp;
			
			//** Response from bootloader target...
			public bool dvRespSBMnBTargetId;
			
			//** bootloader target no.
			public byte dvSBMnBTargetId;
			
			//** Response from serial programming (flash loading...)
			public byte dvSerProgRespData;
			/// <summary>
			/// Set when a serial programming response arrived; the byte it carried is held in
			/// dvSerProgRespData above.
			/// </summary>
			public bool dvSerProgResp;
		}
						
		public enum T_DEV_RESP_TYPES
		{
			devRespSBMnBGetVer = 0,
			//** Response from manikin mainboard bootloader program GetVersion
			devRespSBHdBGetVer = 1,
			//** Response from manikin head board bootloader program GetVersion
			devRespSMMnBGetVer = 2,
			//** Response from manikin mainboard bootloader program GetVersion
			devRespSMPPBGetVer = 3,
			//** Response from manikin pedal pulse board bootloader program GetVersion
			devRespMonitor = 4,
			//** Response from monitor (general response that monitor is alive)
			devRespMonitorGetVer = 5,
			//** Response from monitor GetVersion (version of program in monitor)
			devRespLinkBox = 6,
			//** Response from Linkbox (alive)
			devRespSBGetMan = 7,
			//** Response from simbaby get manikin bus
			devRespSMGetMan = 8,
			//** Response from simman get manikin bus
			devRespSMGetAirway = 9,
			//** Response from simman get airway type (for simman manikin type)
			devRespSMGetChestdrain = 10,
			//** Response from simman get chestdrain type (for simman manikin type)
			devRespCANprogResp = 11,
			//** Response from can programming
			devRespLnkBGetVer = 12,
			//** Response from Linkbox GetVersion (version number )
			devRespSBMnBTargetId = 13,
			//** Response from bootloader target...
			devSBMnBTargetId = 14,
			//** bootloader target no.
			devSerProgRespData = 15,
			//** Response from serial programming (flash loading...)
			devSerProgResp = 16
		}
			
		//* Contains versions from different mcu/devices
		public struct T_DEV_VERSIONS
		{
			/// <summary>
			/// The low software version byte is declared before the high one, and the hardware
			/// version is a single byte.
			/// </summary>
			public byte SWVerL;
			public byte SWVerH;
			public byte HWver;
		}
	}
	
}
