/*
 * Finds devices on the machine's serial ports by sending version and identity requests and
 * collecting the framed replies. Detect walks every port name and opens one shared SerialPort at
 * 19200 baud, 8N1, under each name. CheckForDevices writes the requests, each wrapped by
 * EncryptDLE. AwaitResponse then reads bytes up to each CR, unwraps them with DecryptDLE and hands
 * the payload to ParseMessage, which turns the first byte, and for some replies the second and
 * third, into Response objects. One response list is passed by ref down this chain and grows
 * across all ports.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace ObbeNor
{
    public class LinkBox
    {
        public enum T_DEVICES
        {
            DevNo,
            DevSimBabyHeadboard,
            DevSimBabyHeadboardNoProg,
            DevSimBabyMainBoard,
            DevSimBabyMainBoardNoProg,
            DevSimManMainboard,
            DevSimManMainboardNoProg,
            DevSimManPedalPulseBoard,
            DevSimManPedalPulseBoardNoProg,
            DevMonitor,
            DevLinkBox,
            DevLinkBoxNoProg,
            DevSimBaby,
            DevSimMan
        };

        /// <summary>
        /// Each status value is the character code of one printable letter or digit, so a status
        /// fits in a single byte; for example T_UPAND_RUNNING is 82, the code of 'R'.
        /// </summary>
        public enum T_IHEXSTATUS
        {
            T_UPAND_RUNNING = (int)'R',
            T_ERASE_FAILED = (int)'e',
            T_PAGE_ERASED = (int)'P',
            T_ERASE_DONE = (int)'Z',
            T_BURN_FAILED = (int)'1',
            T_SERREC_OK = (int)'s',
            T_SERREC_DONE = (int)'S',
            T_SERREC_FAILED = (int)'F',
            T_BURNED = (int)'b',
            T_REC_NOTIMPLEMENTED = (int)'n',
            T_ODD_RECORD = (int)'o',
            T_RAM_OK = (int)'A',
            T_RAM_FAIL = (int)'a',
            T_ROM_OK = (int)'M',
            T_ROM_FAIL = (int)'m'
        };

        /// <summary>
        /// Kinds of reply a Response can carry; Response.ToString prints the Description text next
        /// to the name through Tools.GetDescription. ParseMessage produces ten of these members,
        /// and a 121 reply always becomes dvRespSBMnBGetVer, never dvRespSMMnBGetVer.
        /// </summary>
        public enum ResponseType
        {
            [Description("SimBaby/SimMan Mainboard")]
            dvRespSBMnBGetVer, //old devRespSBMnBGetVer, (simbaby/simman)
            [Description("SimBaby Headboard")]
            dvRespSBHdBGetVer, //old devRespSBHdBGetVer, (simbaby)
            [Description("SimBaby/SimMan Mainboard")]
            dvRespSMMnBGetVer,
            [Description("SimMan PedalPulse")]
            dvRespSMPPBGetVer,
            dvRespMonitor, // old devRespMonitor,
            dvRespMonitorGetVer, // old devRespMonitorGetVer,
            [Description("LinkBox")]
            dvRespLinkBox,
            [Description("SimBaby Classic")]
            dvRespSBGetMan,
            [Description("SimMan Classic")]
            dvRespSMGetMan,
            [Description("SimMan Airway")]
            dvRespSMGetAirway,
            [Description("SimMan Chest Drain")]
            dvRespSMGetChestdrain,
            dvRespCANprogResp, // old devRespCANprogResp,
            [Description("LinkBox")]
            dvRespLnkBGetVer,
            dvRespSBMnBTargetId,
            dvSerProgResp, // old devSerProgResp,
        }

        /// <summary>
        /// Integer values match ResponseType only up to devRespSBMnBTargetId (13); devSBMnBTargetId
        /// then takes 14 and shifts the rest, so casting between the two enums is not a
        /// name-for-name mapping.
        /// </summary>
        public enum T_DEV_RESP_TYPES
        {
            devRespSBMnBGetVer,
            devRespSBHdBGetVer,
            devRespSMMnBGetVer,
            devRespSMPPBGetVer,
            devRespMonitor,
            devRespMonitorGetVer,
            devRespLinkBox,
            devRespSBGetMan,
            devRespSMGetMan,
            devRespSMGetAirway,
            devRespSMGetChestdrain,
            devRespCANprogResp,
            devRespLnkBGetVer,
            devRespSBMnBTargetId,
            devSBMnBTargetId,
            devSerProgRespData,
            devSerProgResp
        };

        /// <summary>
        /// Values are the character codes 32, 33 and 34; ParseMessage casts the third reply byte
        /// straight to this type and maps any other byte to SIMMAN_AIRWAY_TYPE_UNKNOWN.
        /// </summary>
        public enum T_SIMMAN_AIRWAY_TYPE
        {
            SIMMAN_AIRWAY_TYPE_UNKNOWN = ' ',
            SIMMAN_AIRWAY_TYPE_0 = '!',
            SIMMAN_AIRWAY_TYPE_1 = '\"'
        }

        /// <summary>
        /// Same 32/33/34 encoding as the airway type; ParseMessage maps unknown third bytes of a
        /// chest drain reply to SIMMAN_CHESTDRAIN_UNKNOWN.
        /// </summary>
        public enum T_SIMMAN_CHESTDRAIN
        {
            SIMMAN_CHESTDRAIN_UNKNOWN = ' ',
            SIMMAN_WITH_CHESTDRAIN = '!',
            SIMMAN_WITHOUT_CHESTDRAIN = '\"'
        }

        public enum T_FLASHTYPE
        {
            FLASHTYPE_UNDEFINED,
            FLASHTYPE_AMD,
            FLASHTYPE_INTEL
        }

        public enum T_MAN_DOWNLOAD_MODE
        {
            MAN_DWNL_AREADY,
            MAN_DWNL_IMMEDIATE
        }

        public enum T_MAN_MON_STATUS
        {
            MAN_STATUS_UNDEFINED,
            MAN_STATUS_DOWNLOAD,
            MAN_STATUS_LIMITED_OP,
            MAN_STATUS_FULL_OP
        }

        public enum T_MANIKIN_MODE
        {
            MANMODE_NO,
            MANMODE_SIMBABY,
            MANMODE_SIMMAN
        }

        public enum T_MON_UPDATE_MODE
        {
            MON_NORM_UPDATE,
            MON_MAN_DWNLPROG_UPDATE,
            MON_MAN_MONPROG_UPDATE
        }

        public struct T_DEV_CONN_STATUS
        {
            public T_DEVICES Device;
            /// <summary>
            /// T_DEV_STATUS is a class, so copies of this struct share one status object and a
            /// change made through one copy shows in all.
            /// </summary>
            public T_DEV_STATUS Status;
        }

        /// <summary>
        /// Filled by the byte-array Response constructor; HWver 0 is also what that constructor
        /// stores when the reply has no hardware byte, and ToString then leaves the hardware
        /// version out.
        /// </summary>
        public struct T_DEV_VERSIONS
        {
            public byte SWVerL;
            public byte SWVerH;
            public byte HWver;
        }

        public class T_DEV_STATUS
        {
            public T_DEVICES Device;
            public byte DevSWverH; // Software version from device
            public byte DevSWverL; // Software version from device
            public byte FileSWverH; // Software version in file
            public byte FileSWverL; // Software version in file
            public byte HWver; // Hardware version
            public String fileName; // File with new software
            public String FilePath; // Path to file
            public bool Update; // Has to be updated
            public string comPort;
            public T_SIMMAN_AIRWAY_TYPE SMAirwayType;
            public T_SIMMAN_CHESTDRAIN SMChestdrain;
            public bool SMAirwayChanged;
            public T_MON_UPDATE_MODE MonUpdateMode;
        }

        public struct T_DEV_RESP
        {
            public Boolean dvRespSBMnBGetVer;
            public Boolean dvRespSBHdBGetVer;
            public Boolean dvRespSMMnBGetVer;
            public Boolean dvRespSMPPBGetVer;
            public Boolean dvRespMonitor;
            public Boolean dvRespMonitorGetVer;
            public Boolean dvRespLinkBox;
            public Boolean dvRespSBGetMan;
            public Boolean dvRespSMGetMan;
            public Boolean dvRespSMGetAirway;
            public Boolean dvRespSMGetChestdrain;
            public Boolean dvRespCANprogResp;
            public Boolean dvRespLnkBGetVer;
            public Boolean dvRespSBMnBTargetId;
            public byte dvSBMnBTargetId;
            public byte dvSerProgRespData;
            public Boolean dvSerProgResp;
        }

        /// <summary>
        /// Reply record with read-only properties: every constructor sets the type and port and at
        /// most one of version, chestDrain or airwayType, leaving the others null, and each logs
        /// the reply as it is built.
        /// </summary>
        public class Response
        {
            private ResponseType type;

            private T_DEV_VERSIONS? version;
            private T_SIMMAN_CHESTDRAIN? chestDrain;
            private T_SIMMAN_AIRWAY_TYPE? airwayType;
            
            private String portName;

            public ResponseType Type
            {
                get { return type;  }
            }

            public T_DEV_VERSIONS? Version
            {
                get { return version; }
            }

            public T_SIMMAN_CHESTDRAIN? ChestDrain
            {
                get { return chestDrain; }
            }

            public T_SIMMAN_AIRWAY_TYPE? AirwayType
            {
                get { return airwayType; }
            }

            public String PortName
            {
                get { return portName; }
            }

            public Response(ResponseType type, String portName)
            {
                this.type = type;
                this.portName = portName;

                Log.Info("LinkBox: Response {0} {1}", type, portName);
            }

            public Response(ResponseType type, String portName, T_SIMMAN_AIRWAY_TYPE airwayType)
            {
                this.type = type;
                this.portName = portName;
                this.airwayType = airwayType;

                Log.Info("LinkBox: Response {0} {1} AirwayType: {2}", type, portName, airwayType);
            }

            public Response(ResponseType type, String portName, T_SIMMAN_CHESTDRAIN chestDrain)
            {
                this.type = type;
                this.portName = portName;
                this.chestDrain = chestDrain;

                Log.Info("LinkBox: Response {0} {1} ChestDrain: {2}", type, portName,chestDrain);
            }

            /// <summary>
            /// Reads SWVerL at offset, SWVerH at offset+1 and HWver at offset+2 when that index
            /// exists, else 0. Example: payload {71, 7, 2, 5} with offset 1 gives SWVerL 7, SWVerH
            /// 2, HWver 5; payload {71, 7, 2} gives HWver 0 because 1 + 2 is not below the length
            /// 3. Data must hold at least offset+2 bytes, or reading SWVerH throws
            /// IndexOutOfRangeException.
            /// </summary>
            public Response(ResponseType type, String portName, byte[] data, int offset)
            {
                this.type = type;
                this.portName = portName;

                T_DEV_VERSIONS version;
                version = new T_DEV_VERSIONS();

                if (offset + 2 >= data.Length)
                    version.HWver = 0;
                else version.HWver = data[offset + 2];

                version.SWVerH = data[offset + 1];
                version.SWVerL = data[offset];
                this.version = version;

                Log.Info("LinkBox: Response {0} {1} Version: {2} {3} {4}", type, portName,version.HWver, version.SWVerH, version.SWVerL);
            }

            /// <summary>
            /// Joins the parts with single spaces, e.g. "Type: dvRespLnkBGetVer (LinkBox) Port:
            /// COM3 HW ver: 5 SW ver: 2.7"; a hardware version of 0 is left out, and the software
            /// version prints the high byte before the low byte.
            /// </summary>
            public override String ToString()
            {
                List<string> sb = new List<string>();

                sb.Add(String.Format("Type: {0} ({1})", type, Tools.GetDescription(type)));
                sb.Add(String.Format("Port: {0}", portName));

                if (version.HasValue)
                {
                    T_DEV_VERSIONS v = version.Value;
                    if (v.HWver != 0)
                    {
                        sb.Add(String.Format("HW ver: {0}", v.HWver));
                    }
                    sb.Add(String.Format("SW ver: {0}.{1}", v.SWVerH, v.SWVerL));
                }

                if (chestDrain.HasValue)
                {
                    sb.Add(String.Format("ChestDrain: {0}", chestDrain));
                }

                if (airwayType.HasValue)
                {
                    sb.Add(String.Format("AirwayType: {0}", airwayType));
                }

                return String.Join(" ", sb.ToArray());
            }
        }

        public const String COMPANY_NAME = "Zalrevel Medical";
        /// <summary>
        /// Default read and write timeout in milliseconds that SetupComPort applies.
        /// </summary>
        public const short COM_TIMEOUT_VAL = 3000;

        public const short OUTBUF_LINES = 2000;
        public const short OUTBUF_SIZE = 64;
        public const int PROGSTART_ADDR = 0x200;
        public const short HEX_LINE_SIZE = 0x4E;
        public const short RECTYPE_DATA = 0;
        public const short RECTYPE_EOF = 1;
        public const short RECTYPE_EXTADDR = 2;
        /// <summary>
        /// Framing bytes checked by DecryptDLE; EncryptDLE writes the same values 2, 3 and 13 as
        /// literals, so a change here has to be made there too.
        /// </summary>
        public const int STX = 0x02;
        public const int DLE = 0x10;
        public const int Chk = 3;
        public const int CR = 13;
        public const short D_PCTOMON_CONTINUE_DOWNLOAD = 2;
        public const short D_PCTOMON_SWITCH_TO_ORDINARY = 3;
        public const short D_MONTOPC_READY_TO_RECEIVE_FILE_DATA = 2;
        public const short D_MONTOPC_VERSION_IDENTIFIER = 3;
        public const short D_LOWEST_DOWNLOAD_VERSION_INDETIFIER = 3;

        public const short S_MONITOR_DOWNLOAD_START = 54;
        public const short S_MONITORDOWNL_DOWNLOAD_START = 55;

        /// <summary>
        /// Each request code is paired with a reply code one higher (58/59, 70/71, 120/121,
        /// 141/142, 214/215, 222/223, 226/227, 232/233); ParseMessage switches on the reply values,
        /// written there as literals.
        /// </summary>
        public const short S_REQVERSION_MON = 58;
        public const short S_VERSION_MON = 59;
        public const short S_REQVERSION_UMR = 70;
        public const short S_VERSION_UMR = 71;
        public const short S_MONITOR_CTRL = 116;
        public const short S_REQVERSION_MAN = 120;
        public const short S_VERSION_MAN = 121;
        public const short S_GET_MANIKIN = 141;
        public const short S_GET_MANIKIN_RESP = 142;

        public const short S_PEDALPULSE = 214;
        public const short S_PEDALPULSE_RESP = 215;
        public const short S_HEADCTRL_CMD = 222;
        public const short S_HEADCTRL_RESP = 223;
        public const short S_CAN_BOOTLOAD_CMD = 226;
        public const short S_CAN_BOOTLOAD_RESP = 227;
        public const short S_AIRWAY = 232;
        public const short S_AIRWAY_RESP = 233;
        public const int T_MON_DOWNLOAD_START = 131;
        public const int S_CAN_BOOTLOAD_CTRL = 32;
        public const int S_CAN_BOOTLOAD_DATA = 33;

        /// <summary>
        /// Sub-codes carried in the second or third byte after a command byte, so equal values such
        /// as 32 in S_HEAD_BOOTSTRAP_CMD, S_MANIKIN_ID and MAN_ID_SIMMAN do not clash when the
        /// command byte differs.
        /// </summary>
        public const int S_HEAD_BOOTSTRAP_CMD = 32;
        public const int S_HEAD_GET_VER = 35;
        public const int S_MANIKIN_ID = 32;
        /// <summary>
        /// Third byte of a 142 reply: ParseMessage maps 32 to dvRespSMGetMan and 33 to
        /// dvRespSBGetMan.
        /// </summary>
        public const int MAN_ID_SIMMAN = 32;
        public const int MAN_ID_SIMBABY = 33;

        public const int S_PEDAL_PULSE_BOOTSTRAP_CMD = 36;
        public const int S_PEDALPULSE_GET_VER = 37;
        public const int S_SIMMAN_AIRWAY_TYPE_RESP = 34;
        public const int S_SIMMAN_CHESTDRAIN_RESP = 35;
        public const int S_GET_SIMMAN_AIRWAY_TYPE = 39;
        public const int S_GET_SIMMAN_CHESTDRAIN = 40;
        public const short HEAD_NODEID = 33;
        public const short PEDPULSE_NODEID = 36;
        public const int MID1 = 13;
        public const int MID2 = 255;

        public const int TARGET_ID_RESP_SMMB = 8;
        public const int TARGET_ID_RESP_SBMB = 8;
        public const int TARGET_ID_RESP_LINK = 4;
        public const int TARGET_ID_RESP_MON = 4;

        public const String MAN_HEX_LOADER = "manikinIhexLoader[]";
        public const String SIMMAN_HEX_LOADER = "manikinIhexLoaderSMMB[]";
        public const String LINK_HEX_LOADER = "linkIhexLoader[]";
        public const String LINK_AMD_HEX_LOADER = "linkAMDIhexLoader[]";

        /// <summary>
        /// Dispatches on the first payload byte, which is a reply code; unknown codes, and known
        /// codes whose sub-bytes don't match, add nothing. Version bytes start at offset 1, or at
        /// offset 2 where byte 1 echoes a sub-command (headboard 35, pedal pulse 37). Replies 142
        /// and 233 must carry at least three bytes, and 223 and 215 at least two, or the indexing
        /// throws IndexOutOfRangeException.
        /// </summary>
        private static void ParseMessage(String portName, byte[] data, ref List<Response> responses)
        {
            // DecryptDLE returns null for a frame with no matching checksum, so this guard is what
            // drops bad frames.
            if (data == null || data.Length == 0)
                return;

            switch (data[0])
            {
                // LinkBox
                case 71: // 'G'
                    responses.Add(new Response(ResponseType.dvRespLnkBGetVer, portName, data, 1));
                    break;

                // Monitor
                case 59: // ';'
                    responses.Add(new Response(ResponseType.dvRespMonitorGetVer, portName, data, 1));
                    break;

                // SimBaby/SimMan Manikin    
                case 142:
                    // A 142 reply is a manikin identity: byte 1 must be 32 (S_MANIKIN_ID), and
                    // byte 2 picks SimBaby (33) or SimMan (32); any other combination is ignored.
                    switch ((char)data[1])
                    {
                        case ' ': // 32
                            switch ((char)data[2])
                            {
                                case '!': // 33
                                    responses.Add(new Response(ResponseType.dvRespSBGetMan, portName));
                                    break;
                                case ' ': // 32
                                    responses.Add(new Response(ResponseType.dvRespSMGetMan, portName));
                                    break;
                            }
                            break;
                    }
                    break;

                // SimBaby/SimMan Mainboard    
                case 121: // 'y'
                    // Reply to S_REQVERSION_MAN; it is recorded as dvRespSBMnBGetVer whichever
                    // manikin sent it.
                    responses.Add(new Response(ResponseType.dvRespSBMnBGetVer, portName, data, 1));
                    break;

                // SimBaby Headboard    
                case 223:
                    switch ((char)data[1])
                    {
                        case '#': // 35
                            responses.Add(new Response(ResponseType.dvRespSBHdBGetVer, portName, data, 2));
                            break;
                    }
                    break;

                // SimMan PedalPulse    
                case 215:
                    switch ((char)data[1])
                    {
                        case (char)S_PEDALPULSE_GET_VER: // 37:
                            responses.Add(new Response(ResponseType.dvRespSMPPBGetVer, portName, data, 2));
                            break;
                    }
                    break;

                // Reply to a CAN bootload command; nothing past the code byte is kept.
                case 227:
                    responses.Add(new Response(ResponseType.dvRespCANprogResp, portName));
                    break;

                case 233:
                    // Byte 1 selects airway (34) or chest drain (35), and any other value adds
                    // nothing. For these two, every value of byte 2 yields a response, with
                    // unrecognised values mapped to UNKNOWN.
                    switch (data[1])
                    {
                        case 34:
                            switch ((T_SIMMAN_AIRWAY_TYPE)data[2])
                            {
                                case T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_UNKNOWN:
                                    responses.Add(new Response(ResponseType.dvRespSMGetAirway, portName, T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_UNKNOWN));
                                    break;

                                case T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_0:
                                    responses.Add(new Response(ResponseType.dvRespSMGetAirway, portName, T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_0));
                                    break;

                                case T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_1:
                                    responses.Add(new Response(ResponseType.dvRespSMGetAirway, portName, T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_1));
                                    break;
                                default:
                                    responses.Add(new Response(ResponseType.dvRespSMGetAirway, portName, T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_UNKNOWN));
                                    break;
                            }
                            break;

                        case 35:
                            switch ((T_SIMMAN_CHESTDRAIN)data[2])
                            {
                                case T_SIMMAN_CHESTDRAIN.SIMMAN_CHESTDRAIN_UNKNOWN:
                                    responses.Add(new Response(ResponseType.dvRespSMGetChestdrain, portName, T_SIMMAN_CHESTDRAIN.SIMMAN_CHESTDRAIN_UNKNOWN));
                                    break;

                                case T_SIMMAN_CHESTDRAIN.SIMMAN_WITH_CHESTDRAIN:
                                    responses.Add(new Response(ResponseType.dvRespSMGetChestdrain, portName, T_SIMMAN_CHESTDRAIN.SIMMAN_WITH_CHESTDRAIN));
                                    break;
                                case T_SIMMAN_CHESTDRAIN.SIMMAN_WITHOUT_CHESTDRAIN:
                                    responses.Add(new Response(ResponseType.dvRespSMGetChestdrain, portName, T_SIMMAN_CHESTDRAIN.SIMMAN_WITHOUT_CHESTDRAIN));
                                    break;
                                default:
                                    responses.Add(new Response(ResponseType.dvRespSMGetChestdrain, portName, T_SIMMAN_CHESTDRAIN.SIMMAN_CHESTDRAIN_UNKNOWN));
                                    break;
                            }
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Unwraps one frame made by EncryptDLE and returns its payload, or null if no CR arrives
        /// with a matching checksum. After STX, bytes go into the payload and the XOR checksum
        /// until byte 3; the next data byte after that is taken as the received checksum, and CR
        /// compares the two. A DLE means the following byte had 64 added and must come out below
        /// 32. Example: 2, 16, 69, 3, 16, 69, 13 yields payload {5}, with checksum 5 equal to 5.
        /// </summary>
        private static byte[] DecryptDLE(byte[] data)
        {
            List<byte> msgData = new List<byte>();
            byte CalcChecksum = 0x00;
            bool DLEfound = false;
            bool Startfound = false;
            bool ChkNotFound = true;
            byte Checksum = 0x0000;
            foreach(byte next in data)
            {
                byte readdata = (byte) (next & 0x00FF);
            // STX resets the escape and phase flags. Data bytes before any STX go to Checksum,
            // because Startfound is still false.
            if ( readdata == STX )
	        {
	            DLEfound = false;
	            Startfound = true;
	            ChkNotFound = true;
	        }
            else if ( ChkNotFound )
	        {
	            switch ( readdata )
	            {
	            case Chk: // EOF
	                Startfound = false;
	                break;
	            case DLE: // DLE found
	                DLEfound = true;
	                break;
	            case CR: // CR
		            // On a mismatch the loop keeps going, so a later CR in the same array can
		            // still return a payload; once the array is used up the method returns null.
		            if (CalcChecksum == Checksum) // Checksum Ok?
		            {
		                return msgData.ToArray();
		            }
		            else
		            {
                        Log.Info("Checksum failed");
		            }
	                break;
	            default:
	                {
                        bool ok = false;
		            if ( !DLEfound )
		            {
			            // Unescaped bytes below 32, other than STX, 3, DLE and CR, are logged and
			            // dropped without touching the payload or the checksum.
			            if ( readdata < 32 )
                        {
                            Log.Info("Some error");
                        }
			            else // Data found
                        {
                            ok = true;
			            }
		            }
		            else
		            {
                        // Undoes the +64 from EncryptDLE, so 69 becomes 5. Byte arithmetic wraps,
                        // so 40 becomes 232; any result of 32 or more is logged and dropped.
                        readdata -= (byte)64;
			            if ( readdata >= 32 )
                        {
                            Log.Info ("Some error (1)");
                        }
			            else
                        {
                            ok = true;
			            }
		            }
		            if (ok)
		            {
	                    DLEfound = false;
			            if ( Startfound )
			            {
				            msgData.Add(readdata);
				            CalcChecksum ^= readdata;
			            }
			            else // Checksum found
			            {
				            // Each later data byte overwrites this one, so the last byte before CR
				            // wins; an escaped checksum such as 16, 69 arrives here as 5.
				            Checksum = readdata; // Checksum found
			            }
		            }
                    }
	                break;
	            }
	        }
        }
            return null;
        }

        /// <summary>
        /// Builds the frame DecryptDLE expects: 2, then the payload with any value below 32 sent as
        /// DLE followed by value+64, then 3, then the XOR of the raw payload escaped the same way,
        /// then 13. Escaping keeps control values out of the body, so a 13 can only end the frame.
        /// Example: {222, 35} gives checksum 222 ^ 35 = 253 and frame 2, 222, 35, 3, 253, 13; {5}
        /// gives 2, 16, 69, 3, 16, 69, 13.
        /// </summary>
        private static byte[] EncryptDLE(byte[] SignalData)
        {
            byte CheckSignal = 0x00; // Checksum of data bytes
            int iData = 0;

            List<byte> encryptData = new List<byte>();
            encryptData.Add((byte) 2); // STX
            for( iData = 0; iData < SignalData.Length; iData++ ) // For each signal byte...
	        {
	            byte Data_Value = SignalData[iData];
	            // The checksum uses the raw value from before escaping, which matches DecryptDLE
	            // XORing after it undoes the escape.
	            CheckSignal ^= Data_Value;
                if (Data_Value < 32)
                {
                    encryptData.Add((byte)DLE); // Add DLE..
                    encryptData.Add((byte)(Data_Value + 64)); // Offset by 64..
                }
                else
                {
                    encryptData.Add(Data_Value); // Add data byte
                }
	        }
	
	        encryptData.Add((byte) 3); // Add ETX
	        if ( CheckSignal < 32 )
	        {
		        encryptData.Add((byte) DLE);       // Add DLE..
		        encryptData.Add((byte)(CheckSignal + 64)); // Offset by 64..
	        }
	        else
	        {
		        encryptData.Add(CheckSignal);     // Add Checksum
	        }
	        encryptData.Add((byte) 13); // Add CR

            return encryptData.ToArray();
        }

        /// <summary>
        /// Writes the whole frame; with the WriteTimeout set by SetupComPort, a stalled port throws
        /// TimeoutException, which reaches the catch in Detect.
        /// </summary>
        private static void WriteSerPort(SerialPort comPort, byte[] msg)
        {
            comPort.Write(msg, 0, msg.Length);
        }

        /// <summary>
        /// Renders bytes as decimal values, each followed by a space, e.g. {2, 70} as "2 70 "; null
        /// and empty input both give "&lt;null&gt;".
        /// </summary>
        private static String ToString(byte[] b)
        {
            if (b == null || b.Length == 0)
            {
                return "<null>";
            }

            StringBuilder sb = new StringBuilder();

            foreach (byte bb in b)
            {
                sb.Append(String.Format("{0} ", bb.ToString()));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Polls every 10 ms for up to timeout ms from the call, adding bytes to block until a CR,
        /// then decodes and parses that frame. Reading stops at the CR even if more bytes are
        /// waiting, so each frame is handled alone and the rest is read on the next pass. Bytes
        /// that have not yet reached a CR stay in block across passes. If no frame completes, the
        /// method returns only at the timeout.
        /// </summary>
        private static void AwaitResponse(SerialPort port, int timeout, ref List<Response> result)
        {
            DateTime timeEnd;
            List<byte> block = new List<byte>();

            // Despite its name, timeEnd holds the start time; the loop condition measures how much
            // time has passed since it.
            timeEnd = DateTime.Now;
            while ((DateTime.Now.Subtract(timeEnd)).TotalMilliseconds < timeout)
            {
                int bytesToRead = port.BytesToRead;
                if (bytesToRead > 0)
                {
                    int readData = 0;
                    for (int n = 0; n < bytesToRead; n++)
                    {
                        readData = port.ReadByte();
                        block.Add((byte) readData);
                        if (readData == CR)
                        {
                            break;
                        }
                    }
                    if (readData == CR)
                    {
                        byte[] raw = block.ToArray();
                        block.Clear();
                        byte[] data = DecryptDLE(raw);

                        ParseMessage(port.PortName, data, ref result);

                        // With the buffer empty after a frame, one extra 100 ms wait decides the
                        // end. Any byte arriving in that window keeps the loop running until the
                        // next quiet check or the timeout.
                        if (port.BytesToRead == 0)
                        {
                            Thread.Sleep(100);
                            if (port.BytesToRead == 0)
                            {
                                break;
                            }
                            else
                            {
                                Log.Info("LinkBox: Waiting...");
                            }
                        }
                    }
                }

                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Sends every identity request back to back without waiting, then collects whatever
        /// answers arrive within 2000 ms. Replies may come in any order, because ParseMessage keys
        /// on each reply's own code. Closing the port at the end lets Detect reuse the same
        /// SerialPort under the next name.
        /// </summary>
        private static void CheckForDevices(SerialPort port, ref List<Response> responses)
        {
            byte[] arr = null;
            int timeOut = 2000;

            // Get Link Box
            arr = new byte[1];
            // The LinkBox version request goes out twice, 50 ms apart; if both are answered, the
            // list gets two dvRespLnkBGetVer entries.
            arr[0] = (byte)S_REQVERSION_UMR;
            WriteSerPort(port, EncryptDLE(arr));

            Thread.Sleep(50);
            WriteSerPort(port, EncryptDLE(arr));

            // SimBaby/SimMan mainboard?
            arr = new byte[1];
            arr[0] = (byte)S_REQVERSION_MAN;
            WriteSerPort(port, EncryptDLE(arr));

            // SimBaby headboard?
            arr = new byte[2];
            // Two-byte request, S_HEADCTRL_CMD with sub-command S_HEAD_GET_VER, answered by 223
            // followed by 35.
            arr[0] = (byte)S_HEADCTRL_CMD;
            arr[1] = (byte)S_HEAD_GET_VER;
            WriteSerPort(port, EncryptDLE(arr));

            // SimBaby/SimMan
            arr = new byte[2];
            // Answered by 142, 32 and a manikin id byte, which ParseMessage turns into SimBaby or
            // SimMan.
            arr[0] = (byte)S_GET_MANIKIN;
            arr[1] = (byte)S_MANIKIN_ID;
            WriteSerPort(port, EncryptDLE(arr));

            // Collect responses
            AwaitResponse(port, timeOut, ref responses);

            port.Close();
        }

        /// <summary>
        /// Close comes first, so this can be called on a port that is already open. It then sets
        /// 8N1 at the given baud rate and the read and write timeouts in milliseconds. With open
        /// true it also opens the port and clears both buffers; Detect passes false and opens each
        /// port itself after setting PortName.
        /// </summary>
        private static void SetupComPort(SerialPort comPort, int baudRate, int timeout = (int)COM_TIMEOUT_VAL, bool open = true)
        {
            comPort.Close();

            comPort.BaudRate = baudRate;
            comPort.Parity = Parity.None;
            comPort.DataBits = 8;
            comPort.StopBits = StopBits.One;
            comPort.ReadTimeout = timeout;
            comPort.WriteTimeout = timeout;

            if (open)
            {
                comPort.Open();
                comPort.DiscardInBuffer();
                comPort.DiscardOutBuffer();
            }
        }

        /// <summary>
        /// Returns the replies from every port that could be opened, each tagged with its port
        /// name, so one list can mix devices from several ports. A port that fails to open, or
        /// throws during the exchange, is logged and skipped. An empty list means no device
        /// answered.
        /// </summary>
        public static List<Response> Detect()
        {
            List<Response> responses = new List<Response>();

            SerialPort comPort = new SerialPort();

            // Only configures the port: 19200 baud, 8N1, 3000 ms timeouts. These settings stay on
            // the object for every port tried.
            SetupComPort(comPort, 19200, (int)COM_TIMEOUT_VAL, false);
            // 1. Loop through com ports
            foreach (string portName in SerialPort.GetPortNames())
            {
                Log.Info("LinkBox: Checking port = {0}", portName);

                try
                {
                    comPort.PortName = portName;
                    comPort.Open();
                    // Clears stale bytes so AwaitResponse sees only replies to this round of
                    // requests.
                    comPort.DiscardInBuffer();
                    comPort.DiscardOutBuffer();

                    CheckForDevices(comPort, ref responses);
                }
                catch (Exception e)
                {
                    // If CheckForDevices throws, the port is not closed by it, so it is closed
                    // here to let the next Open on the same SerialPort object succeed.
                    Log.Info(e, String.Format("LinkBox: Unable to check port: {0}", portName));
                    comPort.Close();
                }
            }

            return responses;
        }
    }
}
