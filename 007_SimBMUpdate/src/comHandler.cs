/*
 * Sends and receives the framed serial protocol used to talk to the connected devices. EncryptDLE
 * wraps an outgoing payload as STX, escaped data, ETX, an XOR checksum and CR. Incoming bytes read
 * from frmMain's port are fed one at a time to CommPacketReceiver, whose state machine rebuilds
 * the payload in RxInputBuffer and, when the checksum matches, passes it to NewMessage. NewMessage
 * decodes the reply, fills dVer or the SimMan fields, and raises the matching flag in devResp,
 * which awaitDevResponce polls until it turns true or the timeout passes. awaitSerProgResponce
 * reads raw bytes with no framing. Parser state and reply flags are all static fields shared by
 * every caller.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.Compatibility.VB6;
using System.Runtime.InteropServices;

namespace SimBMUpdate
{
    static class comHandler
    {
        /// <summary>
        /// True from an STX until the frame ends or is dropped. Bytes that arrive while it is false
        /// are ignored until the next STX.
        /// </summary>
        private static bool Active;
        /// <summary>
        /// True while payload bytes are being collected. ETX clears it, so the next data byte is
        /// taken as the received checksum instead of payload.
        /// </summary>
        private static bool ChkActive;
        /// <summary>
        /// Set by a DLE so that the next byte is unescaped by subtracting 64. InsertChar clears it.
        /// </summary>
        private static bool DleActive;
        /// <summary>
        /// Number of payload bytes stored so far. They sit in RxInputBuffer[1] to
        /// RxInputBuffer[MsgLen], and index 0 is never written.
        /// </summary>
        private static short MsgLen;
        /// <summary>
        /// Running XOR of the unescaped payload bytes, compared with CheckSumRec when CR arrives.
        /// </summary>
        private static byte CheckSumCalc;
        /// <summary>
        /// The byte received after ETX, already unescaped if it followed a DLE.
        /// </summary>
        private static byte CheckSumRec;

        /// <summary>
        /// Reply flags set by NewMessage and polled by awaitDevResponce. Nothing in this class sets
        /// them back to false, so a flag still true from an earlier reply ends the next wait for
        /// that reply on its first pass.
        /// </summary>
        public static globals_Renamed.T_DEV_RESP devResp;

        /// <summary>
        /// Version bytes from the most recent version reply of any device type. Each new version
        /// reply overwrites all three fields.
        /// </summary>
        public static globals_Renamed.T_DEV_VERSIONS dVer;

        /// <summary>
        /// Set only by airway replies and kept until the next one arrives.
        /// </summary>
        public static globals_Renamed.T_SIMMAN_AIRWAY_TYPE simManAirwayType;

        /// <summary>
        /// Set only by chest drain replies and kept until the next one arrives.
        /// </summary>
        public static globals_Renamed.T_SIMMAN_CHESTDRAIN simManChestdrain;

        /// <summary>
        /// 1025 elements so that payload indexes 1 to 1024 fit. InsertChar drops any frame that
        /// would go past that.
        /// </summary>
        private static byte[] RxInputBuffer = new byte[1025];

        /// <summary>
        /// Polls the port one byte per pass and feeds each byte to CommPacketReceiver. It stops
        /// when the devResp field chosen by respType becomes set, or when timeout units of
        /// GetTickCount have passed since the start. Returns true if the reply arrived in time.
        /// Returns false on timeout or if an exception is raised in the loop. The local
        /// timeOutOccured is true when the reply was seen, not when time ran out.
        /// </summary>
        public static bool awaitDevResponce(ref globals_Renamed.T_DEV_RESP_TYPES respType, ref short timeout)
        {
            Information.Err().Clear();
            bool functionReturnValue = default;
            try
            {
                byte ReceivedData;
                var timeOutOccured = false;
                var tStart = globals_Renamed.GetTickCount();
                do
                {
                    // One byte per pass, so a reply of n bytes needs at least n passes. Each byte
                    // advances the receiver before the flag is checked, so a frame completed by
                    // this byte is seen in the same pass.
                    ReceivedData = My.MyProject.Forms.frmMain.readComPort();
                    CommPacketReceiver(ReceivedData);
                    // Each case checks only its own field. A respType with no case leaves
                    // timeOutOccured false, so the loop runs until the timeout.
                    switch (respType)
                    {
                        case globals_Renamed.T_DEV_RESP_TYPES.devRespSBMnBGetVer:
                            {
                                if (devResp.dvRespSBMnBGetVer != false)
                                {
                                    timeOutOccured = true;
                                }
                                break;
                            }

                        case globals_Renamed.T_DEV_RESP_TYPES.devRespSBHdBGetVer:
                            {
                                if (devResp.dvRespSBHdBGetVer != false)
                                {
                                    timeOutOccured = true;
                                }
                                break;
                            }

                        case globals_Renamed.T_DEV_RESP_TYPES.devRespSMMnBGetVer:
                            {
                                if (devResp.dvRespSMMnBGetVer != false)
                                {
                                    timeOutOccured = true;
                                }
                                break;
                            }

                        case globals_Renamed.T_DEV_RESP_TYPES.devRespSMPPBGetVer:
                            {
                                if (devResp.dvRespSMPPBGetVer != false)
                                {
                                    timeOutOccured = true;
                                }
                                break;
                            }

                        case globals_Renamed.T_DEV_RESP_TYPES.devRespMonitor:
                            {
                                if (devResp.dvRespMonitor != false)
                                {
                                    timeOutOccured = true;
                                }
                                break;
                            }

                        case globals_Renamed.T_DEV_RESP_TYPES.devRespMonitorGetVer:
                            {
                                if (devResp.dvRespMonitorGetVer != false)
                                {
                                    timeOutOccured = true;
                                }

                                break;
                            }

                        case globals_Renamed.T_DEV_RESP_TYPES.devRespLinkBox:
                            {
                                if (devResp.dvRespLinkBox != false)
                                {
                                    timeOutOccured = true;
                                }

                                break;
                            }

                        case globals_Renamed.T_DEV_RESP_TYPES.devRespSBGetMan:
                            {
                                if (devResp.dvRespSBGetMan != false)
                                {
                                    timeOutOccured = true;
                                }

                                break;
                            }

                        case globals_Renamed.T_DEV_RESP_TYPES.devRespSMGetMan:
                            {
                                if (devResp.dvRespSMGetMan != false)
                                {
                                    timeOutOccured = true;
                                }

                                break;
                            }

                        case globals_Renamed.T_DEV_RESP_TYPES.devRespSMGetAirway:
                            {
                                if (devResp.dvRespSMGetAirway != false)
                                {
                                    timeOutOccured = true;
                                }

                                break;
                            }

                        case globals_Renamed.T_DEV_RESP_TYPES.devRespSMGetChestdrain:
                            {
                                if (devResp.dvRespSMGetChestdrain != false)
                                {
                                    timeOutOccured = true;
                                }

                                break;
                            }

                        case globals_Renamed.T_DEV_RESP_TYPES.devRespCANprogResp:
                            {
                                if (devResp.dvRespCANprogResp != false)
                                {
                                    timeOutOccured = true;
                                }

                                break;
                            }

                        case globals_Renamed.T_DEV_RESP_TYPES.devRespLnkBGetVer:
                            {
                                if (devResp.dvRespLnkBGetVer != false)
                                {
                                    timeOutOccured = true;
                                }
                                break;
                            }

                        case globals_Renamed.T_DEV_RESP_TYPES.devRespSBMnBTargetId:
                            {
                                if (devResp.dvRespSBMnBTargetId != false)
                                {
                                    timeOutOccured = true;
                                }
                                break;
                            }

                        // This case and the next test numeric fields, which count as set when they
                        // are not zero, rather than boolean flags.
                        case globals_Renamed.T_DEV_RESP_TYPES.devSBMnBTargetId:
                            {
                                if (devResp.dvSBMnBTargetId != 0)
                                {
                                    timeOutOccured = true;
                                }
                                break;
                            }

                        case globals_Renamed.T_DEV_RESP_TYPES.devSerProgRespData:
                            {
                                if (devResp.dvSerProgRespData != 0)
                                {
                                    timeOutOccured = true;
                                }

                                break;
                            }

                        case globals_Renamed.T_DEV_RESP_TYPES.devSerProgResp:
                            {
                                if (devResp.dvSerProgResp != false)
                                {
                                    timeOutOccured = true;
                                }

                                break;
                            }
                    }

                    // Lets the application process pending window messages while the loop spins,
                    // so the form stays responsive during the wait.
                    Application.DoEvents();
                }
                while (!(timeOutOccured || globals_Renamed.GetTickCount() - tStart >= timeout));

                functionReturnValue = timeOutOccured;
            }
            catch (Exception ex)
            {
                // Any exception ends the wait with false, the same result as a timeout.
                Information.Err().Clear();
                functionReturnValue = false;
                Information.Err().Clear();
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Reads raw bytes straight from the port without CommPacketReceiver, so no framing or
        /// checksum applies. When all is true, the first byte read ends the wait. Otherwise only a
        /// byte equal to respData ends it. Returns true when the wait ended that way and false when
        /// timeout ticks passed first. respData is only read, never written.
        /// </summary>
        public static bool awaitSerProgResponce(ref byte respData, ref short timeout, [Optional, DefaultParameterValue(false)] ref bool all)
        {
            bool respOk;
            byte bRead;
            var timeOutOccured = false;
            var tStart = globals_Renamed.GetTickCount();
            do
            {
                bRead = My.MyProject.Forms.frmMain.readComPort();
                // Every byte read overwrites this field, so after the wait it holds the last byte
                // seen, whether it matched or not.
                devResp.dvSerProgRespData = bRead;
                if (all == true)
                {
                    timeOutOccured = true;
                }
                else
                {
                    if (bRead == respData)
                    {
                        timeOutOccured = true;
                    }
                }

                Application.DoEvents();
            }
            while (!(timeOutOccured || globals_Renamed.GetTickCount() - tStart >= timeout));
            respOk = timeOutOccured;
            return respOk;
        }


        /// <summary>
        /// Advances the frame parser by one byte. For example, the bytes STX, 0x41, DLE, 0x45, ETX,
        /// 0x44, CR store 0x41 and 0x05 with CheckSumCalc 0x41 ^ 0x05 = 0x44. The parser then takes
        /// 0x44 as CheckSumRec and, on CR, calls NewMessage(2).
        /// </summary>
        public static void CommPacketReceiver(byte ReceivedData)
        {
            byte X;
            X = ReceivedData;
            // if STX received:
            if (X == globals_Renamed.ASCII_STX)
            {
                HandleSTX();
            }
            else if (Active == true) // if message collection active
            {
                switch (X)
                {
                    case globals_Renamed.ASCII_ETX:
                        {
                            ChkActive = false; // end of message, except checksum byte
                            break;
                        }

                    case globals_Renamed.ASCII_DLE:
                        {
                            DleActive = true;
                            break;
                        }

                    case globals_Renamed.ASCII_CR:
                        {
                            // CR ends the frame. Both checksums cover only the unescaped payload.
                            // A mismatch drops the frame, and parsing resumes at the next STX.
                            if (CheckSumCalc == CheckSumRec)
                            {
                                NewMessage(MsgLen); // if checksum correct handle
                            }
                            else
                            {
                                StopAndRestore(); // if checksum not correct scrap message
                            }

                            break;
                        }

                    default:
                        {
                            if (!DleActive) // if not dle
                            {
                                // Outside an escape, the control bytes with their own cases above
                                // are handled there, so any other byte below 32 is treated as
                                // corruption and drops the frame.
                                if (X < 32)
                                {
                                    StopAndRestore();
                                }
                                else
                                {
                                    InsertChar(X);
                                }
                            }
                            else // was dle
                            {
                                // Undoes the escape, so 0x42 becomes 0x02. A byte below 64 after
                                // DLE wraps to a value of 32 or more. Results of 32 or more
                                // were never escaped, so that frame is dropped.
                                X = unchecked((byte)(X - 64));
                                if (X >= 32)
                                {
                                    StopAndRestore();
                                }
                                else
                                {
                                    InsertChar(X);
                                }
                            }

                            break;
                        }
                }
            }
        }


        /// <summary>
        /// Clears only Active. HandleSTX resets the buffer length and checksums when the next frame
        /// starts.
        /// </summary>
        private static void StopAndRestore()
        {
            Active = false;
        }


        /// <summary>
        /// Decodes a complete frame. RxInputBuffer[1] is the reply code; it selects the devResp
        /// flag to raise and where the version bytes sit. Version bytes are read as low software,
        /// high software and hardware from indexes 2, 3 and 4, or from 3, 4 and 5 when index 2
        /// carries a sub-code. An unrecognised reply code raises no flag. An empty frame (MsgLength
        /// 0) is only discarded.
        /// </summary>
        private static void NewMessage(short MsgLength)
        {
            short i;
            string pack = "";
            if (MsgLength > 0)
            {
                for (i = 1; i <= MsgLength; i++)
                {
                    int length = 0;
                    pack = pack + HexByte(ref RxInputBuffer[i], ref length) + " ";
                }
                switch (RxInputBuffer[1])
                {
                    case (byte)globals_Renamed.S_VERSION_UMR:
                        {
                            devResp.dvRespLnkBGetVer = true;
                            dVer.HWver = RxInputBuffer[4];
                            dVer.SWVerH = RxInputBuffer[3];
                            dVer.SWVerL = RxInputBuffer[2];
                            break;
                        }

                    case (byte)globals_Renamed.S_VERSION_MON:
                        {
                            devResp.dvRespMonitorGetVer = true;
                            dVer.HWver = RxInputBuffer[4];
                            dVer.SWVerH = RxInputBuffer[3];
                            dVer.SWVerL = RxInputBuffer[2];
                            break;
                        }

                    // Only sub-code 0x20 is handled. Its next byte 0x21 raises the flag awaited as
                    // devRespSBGetMan and 0x20 the one awaited as devRespSMGetMan. Any other value
                    // raises nothing.
                    case (byte)globals_Renamed.S_GET_MANIKIN_RESP:
                        {
                            switch (RxInputBuffer[2])
                            {
                                case 0x20:
                                    {
                                        switch (RxInputBuffer[3])
                                        {
                                            case 0x21:
                                                {
                                                    devResp.dvRespSBGetMan = true;
                                                    break;
                                                }
                                            case 0x20:
                                                {
                                                    devResp.dvRespSMGetMan = true;
                                                    break;
                                                }
                                        }

                                        break;
                                    }
                            }

                            break;
                        }

                    // The same reply raises both main-board version flags, so a wait for either
                    // type ends on it.
                    case (byte)globals_Renamed.S_VERSION_MAN:
                        {
                            dVer.HWver = RxInputBuffer[4];
                            dVer.SWVerH = RxInputBuffer[3];
                            dVer.SWVerL = RxInputBuffer[2];
                            devResp.dvRespSBMnBGetVer = true;
                            devResp.dvRespSMMnBGetVer = true;
                            break;
                        }

                    // The sub-code 0x23 occupies index 2, which shifts the version bytes up by one
                    // index. Other sub-codes are ignored.
                    case (byte)globals_Renamed.S_HEADCTRL_RESP:
                        {
                            if (RxInputBuffer[2] == 0x23)
                            {
                                dVer.HWver = RxInputBuffer[5];
                                dVer.SWVerH = RxInputBuffer[4];
                                dVer.SWVerL = RxInputBuffer[3];
                                devResp.dvRespSBHdBGetVer = true;
                            }

                            break;
                        }

                    // Same layout as the head control reply, with sub-code 0x25 required.
                    case (byte)globals_Renamed.S_PEDALPULSE_RESP:
                        {
                            if (RxInputBuffer[2] == 0x25)
                            {
                                dVer.HWver = RxInputBuffer[5];
                                dVer.SWVerH = RxInputBuffer[4];
                                dVer.SWVerL = RxInputBuffer[3];
                                devResp.dvRespSMPPBGetVer = true;
                            }

                            break;
                        }

                    // Any CAN bootloader reply raises the flag, whatever its content.
                    case (byte)globals_Renamed.S_CAN_BOOTLOAD_RESP: // CAN programming
                        {
                            devResp.dvRespCANprogResp = true;
                            break;
                        }

                    case (byte)globals_Renamed.S_AIRWAY_RESP: // Simman
                        {
                            switch (RxInputBuffer[2]) // response number
                            {
                                // Airway sub-code: type byte 0x21 selects type 0 and 0x22 selects
                                // type 1; anything else is unknown. The flag is raised in every
                                // case, so the wait also ends on an unrecognised value.
                                case 0x22:
                                    {
                                        switch (RxInputBuffer[3])
                                        {
                                            case 0x20:
                                                {
                                                    simManAirwayType = globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_UNKNOWN;
                                                    break;
                                                }

                                            case 0x21:
                                                {
                                                    simManAirwayType = globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_0;
                                                    break;
                                                }

                                            case 0x22:
                                                {
                                                    simManAirwayType = globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_1;
                                                    break;
                                                }

                                            default:
                                                {
                                                    simManAirwayType = globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_UNKNOWN;
                                                    break;
                                                }
                                        }

                                        devResp.dvRespSMGetAirway = true;
                                        break;
                                    }

                                // Chest drain byte 0x21 means with and 0x22 means without;
                                // anything else is unknown. The flag is raised in every case.
                                case 0x23: // Chestdrain
                                    {
                                        switch (RxInputBuffer[3])
                                        {
                                            case 0x20:
                                                {
                                                    simManChestdrain = globals_Renamed.T_SIMMAN_CHESTDRAIN.SIMMAN_CHESTDRAIN_UNKNOWN;
                                                    break;
                                                }

                                            case 0x21:
                                                {
                                                    simManChestdrain = globals_Renamed.T_SIMMAN_CHESTDRAIN.SIMMAN_WITH_CHESTDRAIN;
                                                    break;
                                                }

                                            case 0x22:
                                                {
                                                    simManChestdrain = globals_Renamed.T_SIMMAN_CHESTDRAIN.SIMMAN_WITHOUT_CHESTDRAIN;
                                                    break;
                                                }

                                            default:
                                                {
                                                    simManChestdrain = globals_Renamed.T_SIMMAN_CHESTDRAIN.SIMMAN_CHESTDRAIN_UNKNOWN;
                                                    break;
                                                }
                                        }

                                        devResp.dvRespSMGetChestdrain = true;
                                        break;
                                    }
                            }

                            break;
                        }
                }
            }

            // Clearing Active makes the parser ignore any further bytes until the next STX.
            Active = false;
        }


        /// <summary>
        /// Resets all parser state for a new frame. With ChkActive true, bytes go to the payload
        /// until ETX arrives.
        /// </summary>
        private static void HandleSTX()
        {
            CheckSumCalc = 0;
            CheckSumRec = 0;
            MsgLen = 0;
            DleActive = false;
            ChkActive = true;
            Active = true;
        }


        /// <summary>
        /// Stores one decoded byte. Before ETX it is appended and folded into the XOR checksum.
        /// After ETX it overwrites CheckSumRec.
        /// </summary>
        private static void InsertChar(byte X)
        {
            DleActive = false;
            if (ChkActive == true)
            {
                // MsgLen 1024 means the last slot is full, so a 1025th payload byte drops the
                // frame instead of writing past the buffer.
                if (MsgLen >= RxInputBuffer.Length - 1)
                {
                    StopAndRestore();
                    return;
                }

                MsgLen = (short)(MsgLen + 1);
                RxInputBuffer[MsgLen] = X;
                CheckSumCalc = (byte)((uint)CheckSumCalc ^ (uint)X);
            }
            else
            {
                CheckSumRec = X;
            }
        }


        /// <summary>
        /// Hex text of Value, left-padded with zeros to length characters. A length of 0 means 2
        /// and is written back to the caller as 2. For example, 10 gives "0A", and 171 gives "00AB"
        /// with length 4 but "B" with length 1, because only the rightmost characters are kept.
        /// </summary>
        public static string HexByte(ref byte Value, [Optional, DefaultParameterValue(0)] ref int length)
        {
            if (length == 0)
            {
                length = 2;
            }

            return Strings.Right(new string('0', length) + Conversion.Hex(Value), length);
        }


        /// <summary>
        /// Builds a send frame: STX, then each payload byte, with any byte below 32 sent as DLE
        /// followed by the byte plus 64. Then come ETX, the XOR of the unescaped payload escaped
        /// the same way, and CR. For example, {0x41, 0x05} gives STX 0x41 DLE 0x45 ETX 0x44 CR,
        /// seven bytes, which CommPacketReceiver decodes back to the same two bytes.
        /// </summary>
        public static byte[] EncryptDLE(ref byte[] SignalData)
        {
            byte X, CSum = default;
            byte[] returnValue;
            short i, j;
            string pack;
            // Sized for a frame with no escapes: payload plus STX, ETX, checksum and CR. For two
            // payload bytes that is 6 elements.
            var packet = new byte[Information.UBound(SignalData, 1) + 4 + 1];
            j = 0;
            packet[j] = globals_Renamed.ASCII_STX;
            var loopTo = (short)Information.UBound(SignalData, 1);
            for (i = 0; i <= loopTo; i++)
            {
                X = SignalData[i];
                // The checksum uses the byte before escaping, matching the XOR that InsertChar
                // computes on the receiving side.
                CSum = (byte)(CSum ^ X);
                if (X < 32)
                {
                    // An escaped byte needs two slots instead of one, so the array grows by one
                    // element.
                    Array.Resize(ref packet, Information.UBound(packet, 1) + 1 + 1);
                    j = (short)(j + 1);
                    packet[j] = globals_Renamed.ASCII_DLE;
                    j = (short)(j + 1);
                    packet[j] = (byte)(X + 64);
                }
                else
                {
                    j = (short)(j + 1);
                    packet[j] = X;
                }
            }

            j = (short)(j + 1);
            packet[j] = globals_Renamed.ASCII_ETX;
            // A checksum below 32 is escaped like data. An empty payload has checksum 0, so its
            // frame ends with ETX DLE 0x40 CR.
            if (CSum < 32)
            {
                Array.Resize(ref packet, Information.UBound(packet, 1) + 1 + 1);
                j = (short)(j + 1);
                packet[j] = globals_Renamed.ASCII_DLE;
                j = (short)(j + 1);
                packet[j] = (byte)(CSum + 64);
            }
            else
            {
                j = (short)(j + 1);
                packet[j] = CSum;
            }

            j = (short)(j + 1);
            packet[j] = globals_Renamed.ASCII_CR;
            pack = "";
            var loopTo1 = (short)Information.UBound(packet, 1);
            for (i = 0; i <= loopTo1; i++)
            {
                pack = pack + Conversion.Str(packet[i]) + " ";
            }

            returnValue = (byte[])Support.CopyArray(packet);
            return returnValue;
        }
    } // module
}
