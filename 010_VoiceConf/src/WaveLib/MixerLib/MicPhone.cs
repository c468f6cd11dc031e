/*
 * Controls the capture volume and input routing of a Windows multimedia mixer through MixerNative
 * calls. The constructor routes the wave-in multiplexer to the microphone, opens a mixer handle by
 * device name, and caches the bounds and ID of the selected line's volume control.
 * selectInputSource repeats the routing and the lookup when switching to line-in. SetMicVolume
 * writes a volume to the matching source lines of the wave-in destination, GetMicVol reads the
 * cached control, and MuteMic and UnMuteMic hand the level back and forth through muteVol and
 * isMicMuted. The handle in hMixer is shared by every method except setInputSel, and Dispose or
 * the finalizer closes it.
 */
using System;
using System.Linq;

using System.Runtime.InteropServices;
using VoiceConf;

namespace WaveLib.MixerLib
{
    public class MicPhone : IDisposable
    {
        /// <summary>
        /// Mixer handle opened by InitMic. It stays IntPtr.Zero if opening fails, and
        /// GetVolumeMicControl and GetMicVol return false while it is zero.
        /// </summary>
        private IntPtr hMixer;
        /// <summary>
        /// Bounds of the cached volume control, filled by GetVolumeMicControl and returned
        /// unchanged by getMinVolume and getMaxVolume. They stay 0 if that lookup never succeeds.
        /// </summary>
        private uint dwVolumeMin;
        private uint dwVolumeMax;
        /// <summary>
        /// ID of the volume control that GetMicVol reads. SetMicVolume does not use it; it looks up
        /// its own controls on each call.
        /// </summary>
        private uint dwVolumeControllID;
        /// <summary>
        /// Volume that UnMuteMic restores. The constructor sets it to 100000, and UnMuteMic treats
        /// that value as "nothing saved yet" and reads the live volume instead.
        /// </summary>
        private uint muteVol;
        /// <summary>
        /// Last volume that SetMicVolume applied. GetMicVol returns it without touching the mixer
        /// when ConfigManager reports IsManikin.
        /// </summary>
        private uint currentMicVol;
        /// <summary>
        /// Set by InitMic when a device name matched. It chooses whether the opened index is a
        /// mixer ID or a wave-in device ID.
        /// </summary>
        private bool deviceFoundInList;
        /// <summary>
        /// True between a successful volume read in MuteMic and the next UnMuteMic. MuteMic uses it
        /// so that muting twice does not overwrite the saved volume with 0.
        /// </summary>
        public bool isMicMuted;
        public enum INPUT_SOURCE { MICROPHONE, LINE_IN };
        /// <summary>
        /// Selected input line type, which is only ever microphone or line-in. It drives the line
        /// lookup in GetVolumeMicControl and the name matching in SetMicVolume.
        /// </summary>
        private MIXERLINE_COMPONENTTYPE componentType = MIXERLINE_COMPONENTTYPE.MIXERLINE_COMPONENTTYPE_SRC_MICROPHONE;

        public MicPhone(String inputName = "")
        {
            hMixer = IntPtr.Zero;
            muteVol = 100000;
            currentMicVol = 30000;
            // Routing is done first and on its own short-lived handle, so it runs even when
            // InitMic fails. In that case hMixer stays zero and the volume control is never
            // cached.
            setInputSel(componentType);
            if (InitMic(inputName))
            {
                GetVolumeMicControl();
            }
        }

        ~MicPhone()
        {
            // Goes through Dispose so the mixer handle is closed even when the caller never
            // disposes the object.
            Dispose();
        }


        public void Dispose()
        {
            if (hMixer != IntPtr.Zero)
            {
                MixerNative.mixerClose(hMixer);
            }
        }



        
        //Opens the mixer whose name matches the given input name, or the default wave-in mixer
        private bool InitMic(String inputName = "")
        {
            // With no mixer devices at all, this method returns false and the object is left
            // without a handle.
            int numDev = MixerNative.mixerGetNumDevs();
            int deviceToOpen = 0;
            deviceFoundInList = false;

            MIXERCAPS microphoneCapabiities;
            microphoneCapabiities = new MIXERCAPS();
            // The loop does not stop at the first match, so when several devices share a name the
            // last one wins. A null inputName throws at its Length.
            for (int i = 0; i < numDev; ++i)
            {
                if ((MixerNative.mixerGetDevCaps(i, ref microphoneCapabiities, Marshal.SizeOf(microphoneCapabiities)) == 0))
                {
                    // Both names are cut to their first 31 characters before the exact,
                    // case-sensitive comparison. The default empty name matches only a device
                    // whose name is empty.
                    if (String.Equals(inputName.Substring(0, inputName.Length > 31 ? 31 : inputName.Length),
                        microphoneCapabiities.szPname.Substring(0,microphoneCapabiities.szPname.Length > 31?31:microphoneCapabiities.szPname.Length)))
                    {
                        deviceToOpen = i;
                        deviceFoundInList = true;
                    }
                }
            }

            if (numDev != 0)
            {
                // A matched name opens mixer index i. Otherwise 0 is opened with the wave-in flag,
                // which picks the mixer tied to wave-in device 0.
                if (MixerNative.mixerOpen(out hMixer, deviceToOpen, IntPtr.Zero, IntPtr.Zero, (uint) (deviceFoundInList?MixerNative.MIXER_OBJECTF_MIXER:MixerNative.MIXER_OBJECTF_WAVEIN)) != 0)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        public uint getMaxVolume()
        {
            return dwVolumeMax;
        }

        public uint getMinVolume()
        {
            return dwVolumeMin;
        }

        public bool selectInputSource(INPUT_SOURCE source)
        {

            // If the requested source is already selected, nothing is sent to the mixer and the
            // call returns true.
            if (source == INPUT_SOURCE.MICROPHONE && componentType== MIXERLINE_COMPONENTTYPE.MIXERLINE_COMPONENTTYPE_SRC_MICROPHONE)
            {
                return true;
            }

            if (source == INPUT_SOURCE.LINE_IN && componentType == MIXERLINE_COMPONENTTYPE.MIXERLINE_COMPONENTTYPE_SRC_LINE)
            {
                return true;
            }

            if (source == INPUT_SOURCE.MICROPHONE)
            {
                componentType = MIXERLINE_COMPONENTTYPE.MIXERLINE_COMPONENTTYPE_SRC_MICROPHONE;


                // A routing failure is only reported. The method still goes on to look up the
                // volume control of the new line.
                if (!setInputSel(componentType))
                {
                    NetDataLib.ClientWarningManager.get().reportError("selectInputSource, setInputSel (MIXERLINE_COMPONENTTYPE_SRC_MICROPHONE) failed");
                }
                   
                if (GetVolumeMicControl())
                {
                    return true;
                }
                else
                { 
                    // Reaching here means the previous type was line-in, because the early returns
                    // ruled out microphone. This restores it, but the multiplexer routing set
                    // above is not reverted.
                    componentType = MIXERLINE_COMPONENTTYPE.MIXERLINE_COMPONENTTYPE_SRC_LINE;
                   
                }
            }
            else if (source == INPUT_SOURCE.LINE_IN)
            {
                componentType = MIXERLINE_COMPONENTTYPE.MIXERLINE_COMPONENTTYPE_SRC_LINE;

                if (!setInputSel(componentType))
                    NetDataLib.ClientWarningManager.get().reportError("selectInputSource, setInputSel (MIXERLINE_COMPONENTTYPE_SRC_LINE) failed");


                if (GetVolumeMicControl())
                {
                    return true;
                }
                else
                { 
                    // Restores the microphone type that was selected before this call.
                    componentType = MIXERLINE_COMPONENTTYPE.MIXERLINE_COMPONENTTYPE_SRC_MICROPHONE;
                }
            }
            

                return false;
        }

        
        //Gets the volume control of the selected input line (or of the first destination line
        // if the input line is not found) and stores its bounds and control id
        private unsafe bool GetVolumeMicControl()
        {
            MIXERLINE line;

            line = new MIXERLINE();
            MIXERLINECONTROLS lineControls;
            lineControls = new MIXERLINECONTROLS();

            IntPtr ptrControls = IntPtr.Zero;


            // The handle comes from InitMic. Without it no line can be queried, so the cached
            // bounds and ID keep their old values.
            if (hMixer == IntPtr.Zero)
            {
                return false;
            }

            line.cbStruct = (UInt32)sizeof(MIXERLINE);
            line.dwComponentType = (UInt32)componentType;



            // First asks for the line with the selected component type. If that fails, it falls
            // back to destination 0 by clearing the type and querying by destination index.
            if ((MixerNative.mixerGetLineInfo(hMixer, ref line, MixerNative.MIXER_OBJECTF_HMIXER | MixerNative.MIXER_GETLINEINFOF_COMPONENTTYPE)) != MixerNative.MMSYSERR_NOERROR)
            {
                line.dwComponentType = 0;
                line.dwDestination = 0;
                if (MixerNative.mixerGetLineInfo(hMixer, ref line, MixerNative.MIXER_OBJECTF_HMIXER | MixerNative.MIXER_GETLINEINFOF_DESTINATION) != MixerNative.MMSYSERR_NOERROR)
                {
                    return false;                
                }
            }


            lineControls.cbStruct = (UInt32)sizeof(MIXERLINECONTROLS);
            lineControls.dwLineID = line.dwLineID;
            lineControls.dwControlType = MIXERCONTROL_CONTROLTYPE.VOLUME;
            lineControls.cControls = 1;
            lineControls.cbmxctrl = (UInt32)Marshal.SizeOf(typeof(MIXERCONTROL));
            // Room for exactly one MIXERCONTROL, matching cControls = 1 and the ONEBYTYPE flag, so
            // the driver returns only the line's first volume control.
            ptrControls = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MIXERCONTROL)));
            lineControls.pamxctrl = ptrControls;


            if ((MixerNative.mixerGetLineControls(hMixer, ref lineControls, (MixerNative.MIXER_GETLINECONTROLSF_ONEBYTYPE | MixerNative.MIXER_OBJECTF_HMIXER))) != MixerNative.MMSYSERR_NOERROR)
            
            {
                // The buffer is freed on both the failure and success paths, so no native memory
                // from this call outlives it.
                if (ptrControls != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptrControls);
                    ptrControls = IntPtr.Zero;
                }

                return false;
            }

            MIXERCONTROL control = (MIXERCONTROL)Marshal.PtrToStructure(ptrControls, typeof(MIXERCONTROL));

            // These copies are what getMinVolume, getMaxVolume and GetMicVol rely on after a
            // successful lookup.
            dwVolumeMin = control.Bounds.dwMinimum;
            dwVolumeMax = control.Bounds.dwMaximum;
            dwVolumeControllID = control.dwControlID;


            if (ptrControls != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptrControls);
                ptrControls = IntPtr.Zero;
            }

            return true;
        }

        public unsafe bool SetMicVolume(uint volume)
        {

            MIXERLINECONTROLS lineControls;
            lineControls = new MIXERLINECONTROLS();
            MIXERLINE line;
            line = new MIXERLINE();
            MIXERCONTROL multiplexerControl;

            multiplexerControl = new MIXERCONTROL();

            String lookfor = "";
            // The source line is matched by a name fragment chosen from the selected type. For
            // example, a source named "Microphone" upper-cases to "MICROPHONE" and contains "MIC".
            if (componentType == MIXERLINE_COMPONENTTYPE.MIXERLINE_COMPONENTTYPE_SRC_MICROPHONE)
            {
                lookfor = "MIC";
            }
            else
            if (componentType == MIXERLINE_COMPONENTTYPE.MIXERLINE_COMPONENTTYPE_SRC_LINE)
            {
                lookfor = "LINE IN";
            }
            else
            {
                return false;
            }

            line.cbStruct = (UInt32)Marshal.SizeOf(line);
            line.dwComponentType = (UInt32)MIXERLINE_COMPONENTTYPE.MIXERLINE_COMPONENTTYPE_DST_WAVEIN;
            // Finds the wave-in destination line. Its cConnections gives the number of source
            // lines fed into recording.
            if (MixerNative.mixerGetLineInfo(this.hMixer, ref line, MixerNative.MIXER_GETLINEINFOF_COMPONENTTYPE) != MixerNative.MMSYSERR_NOERROR)
            {
                return false;
            }
            UInt32 dstLineId = line.dwLineID;

            UInt32 nConnections = line.cConnections;
            if (nConnections == 0)
            {
                return false;
            }
            // Every matching source gets the volume, not just the first one. The loop ends only
            // after all connections are checked or a call fails.
            for (UInt32 i = 0; i < nConnections; i++)
            {
                line.dwSource = i;
                // Reuses the same MIXERLINE with dwSource set to i, so each pass overwrites the
                // name, line ID and type read in the pass before.
                MixerNative.mixerGetLineInfo(this.hMixer, ref line, MixerNative.MIXER_GETLINEINFOF_SOURCE);
                String lineName = new string(line.szName);

                if ((lineName.ToUpper().Contains(lookfor)) )
                {
                    dstLineId = line.dwLineID;//source is the destination to ouput
                }
                else if (line.dwComponentType == (uint)componentType)
                {
                    dstLineId = line.dwLineID;//source is the destination to ouput
                }
                else
                {
                    continue;
                }

                //Specify the structure to send and set the volume through it
                // THIS IS SPECIFIC TO THIS SYSTEM
                uint multiplexerControlSize = 152;

                int buffersize = Marshal.SizeOf(typeof(MIXERCONTROL));

                lineControls.pamxctrl = Marshal.AllocCoTaskMem((int)multiplexerControlSize);
                lineControls.cbStruct = (UInt32)Marshal.SizeOf(lineControls);
                lineControls.dwLineID = dstLineId;
                lineControls.dwControlType = MIXERCONTROL_CONTROLTYPE.VOLUME;
                lineControls.cControls = 1;
                lineControls.cbmxctrl = multiplexerControlSize;


                multiplexerControl.cbStruct = multiplexerControlSize;

                // Fetches the first volume control of the matched source into the pamxctrl buffer.
                // Any failure ends the whole call with false, and currentMicVol is left unchanged.
                if (MixerNative.mixerGetLineControls(this.hMixer, ref lineControls, MixerNative.MIXER_GETLINECONTROLSF_ONEBYTYPE) != MixerNative.MMSYSERR_NOERROR)
                {
                    return false;
                }


                multiplexerControl = (MIXERCONTROL)Marshal.PtrToStructure(lineControls.pamxctrl, typeof(MIXERCONTROL));
                MIXERCONTROLDETAILS mxcdMute = new MIXERCONTROLDETAILS();
                MIXERCONTROLDETAILS_UNSIGNED value = new MIXERCONTROLDETAILS_UNSIGNED();
                mxcdMute.cMultipleItems = 0;
                mxcdMute.dwControlID = multiplexerControl.dwControlID;
                mxcdMute.cbStruct = (UInt32)Marshal.SizeOf(mxcdMute);
                mxcdMute.cbDetails = (UInt32)Marshal.SizeOf(value);
                // With one channel the value applies to all channels of the control. The volume is
                // sent as given, with no clamping to dwVolumeMin or dwVolumeMax.
                mxcdMute.cChannels = 1;
                value.dwValue = volume;

                //location in memory where MIXERCONTROLDETAILS_UNSIGNED is created
                mxcdMute.paDetails = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(MIXERCONTROLDETAILS_UNSIGNED)));
                //transfer MIXERCONTROLDETAILS_UNSIGNED to the memory block 
                Marshal.StructureToPtr(value, mxcdMute.paDetails, false);
                if (MixerNative.mixerSetControlDetails(this.hMixer, ref mxcdMute, MixerNative.MIXER_SETCONTROLDETAILSF_VALUE) != MixerNative.MMSYSERR_NOERROR)
                {
                    return false;
                }
            }

            // Also reached when no source matched, so the call returns true and records the volume
            // even if no control was changed.
            currentMicVol = volume;
            return true;
        }

        //Get the MicVolume
        public unsafe bool GetMicVol(ref uint val)
        {

            if (hMixer == IntPtr.Zero)
            {
                return false;
            }

            // In this mode the mixer is never queried, and the value last set by SetMicVolume, or
            // the initial 30000, is returned.
            if (ConfigManager.sGet().IsManikin)
            {
                val = currentMicVol;
                return true;
            }


            IntPtr paVol = IntPtr.Zero;
            paVol = Marshal.AllocHGlobal(sizeof(MIXERCONTROLDETAILS_UNSIGNED));

            MIXERCONTROLDETAILS mxcd = new MIXERCONTROLDETAILS();
            mxcd.cbStruct = (uint)sizeof(MIXERCONTROLDETAILS);

            // Reads the control cached by GetVolumeMicControl. That control can differ from the
            // ones SetMicVolume writes, which are found by name or type on each call.
            mxcd.dwControlID = dwVolumeControllID;
            mxcd.cChannels = 1;
            mxcd.cMultipleItems = 0;
            mxcd.cbDetails = (UInt32)sizeof(MIXERCONTROLDETAILS_UNSIGNED);

            mxcd.paDetails = paVol;

            var res = MixerNative.mixerGetControlDetails(this.hMixer, ref mxcd, MixerNative.MIXER_OBJECTF_HMIXER | MixerNative.MIXER_GETCONTROLDETAILSF_VALUE);

            // On failure val keeps whatever value the caller passed in.
            if (res != MixerNative.MMSYSERR_NOERROR)
            {
                if (paVol != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(paVol);
                }
                return false;
            }

            MIXERCONTROLDETAILS_UNSIGNED volMus;
            volMus = (MIXERCONTROLDETAILS_UNSIGNED)Marshal.PtrToStructure(paVol, typeof(MIXERCONTROLDETAILS_UNSIGNED));

            val = volMus.dwValue;

            if (paVol != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(paVol);
            }

            return true;

        }

        //Mutes the Mic
        public Boolean MuteMic()
        {
            // The current volume is saved into muteVol, unless the mic is already muted, so
            // UnMuteMic can restore it. If the read fails, nothing changes and true is still
            // returned.
            uint currentVol = 0;
            // When the read fails, isMicMuted and muteVol stay as they were. Otherwise the flag is
            // set before the write, so it stays true even if SetMicVolume(0) fails.
            if (GetMicVol(ref currentVol))
            {
                if (!isMicMuted)
                {
                    muteVol = currentVol;
                }
                isMicMuted = true;
                return SetMicVolume(0);
            }

            return true;
        }

        //UnMutes the mic
        public Boolean UnMuteMic()
        {
            // The sentinel means MuteMic never saved a level. In that case the current volume is
            // read and written back; if the read fails, false is returned and isMicMuted is not
            // touched.
            if (muteVol == 100000)
            {
                if (!GetMicVol(ref muteVol))
                {
                    return false;
                }
            }

            // Example: MuteMic read 40000, stored it in muteVol and set 0; this call writes 40000
            // back. The flag is cleared whether or not the write succeeds.
            if (SetMicVolume(muteVol))
            {
                isMicMuted = false;
                return true;
            }
            isMicMuted = false;
            return false;
        }

        private unsafe Boolean setInputSel(MIXERLINE_COMPONENTTYPE compType)
        {
            IntPtr outmx;
            VoiceConfTypes.MMResult result;
            MIXERLINE ml;
            ml = new MIXERLINE();
            MIXERLINECONTROLS mlc;
            mlc = new MIXERLINECONTROLS();
            IntPtr pmlc = IntPtr.Zero;

            // Opens its own handle for wave-in device 0, independent of hMixer and of the name
            // given to the constructor. It is closed near the end of this method.
            result = (VoiceConfTypes.MMResult)MixerNative.mixerOpen(out outmx, 0, IntPtr.Zero, IntPtr.Zero, MixerNative.MIXER_OBJECTF_WAVEIN);
            if (result != VoiceConfTypes.MMResult.MMSYSERR_NOERROR)
            {
                return false;
            }

            int nIdx = 0;
            uint dwControlID=0, nInput=0;
            MIXERCONTROL_CONTROLTYPE m_dwControlType;
            Boolean bFound = false;

            if (result == VoiceConfTypes.MMResult.MMSYSERR_NOERROR)
            {
                ml.cbStruct = (UInt32)sizeof(MIXERLINE);
                ml.dwComponentType = (UInt32)MIXERLINE_COMPONENTTYPE.MIXERLINE_COMPONENTTYPE_DST_WAVEIN;
                result = (VoiceConfTypes.MMResult)MixerNative.mixerGetLineInfo(outmx, ref ml, (MixerNative.MIXER_GETLINEINFOF_COMPONENTTYPE | MixerNative.MIXER_OBJECTF_HMIXER));
                if (result != VoiceConfTypes.MMResult.MMSYSERR_NOERROR)
                {
                    return false;
                }

                if (result == VoiceConfTypes.MMResult.MMSYSERR_NOERROR)
                {
                    // Routing works through the wave-in destination's multiplexer control. Its
                    // cMultipleItems gives the number of selectable inputs, nInput.
                    m_dwControlType = MIXERCONTROL_CONTROLTYPE.MUX;

                    mlc.cbStruct = (UInt32)sizeof(MIXERLINECONTROLS);
                    mlc.dwLineID = ml.dwLineID;
                    mlc.dwControlType = MIXERCONTROL_CONTROLTYPE.MUX;
                    mlc.cControls = 1;
                    mlc.cbmxctrl = (UInt32)Marshal.SizeOf(typeof(MIXERCONTROL));
                    pmlc = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MIXERCONTROL)));

                    mlc.pamxctrl = pmlc;
                    result = (VoiceConfTypes.MMResult)MixerNative.mixerGetLineControls((IntPtr)outmx,
                        ref mlc, ( MixerNative.MIXER_GETLINECONTROLSF_ONEBYTYPE|MixerNative.MIXER_OBJECTF_HMIXER));


                    if (result != VoiceConfTypes.MMResult.MMSYSERR_NOERROR)
                    {
                        return false;
                    }

                    MIXERCONTROL mctrl =
                        (MIXERCONTROL)Marshal.PtrToStructure(pmlc, typeof(MIXERCONTROL));

                    dwControlID = mctrl.dwControlID;
                    nInput = mctrl.cMultipleItems;





                    MIXERCONTROLDETAILS mcd;
                    mcd = new MIXERCONTROLDETAILS();
                    IntPtr pitem = IntPtr.Zero;
                    mcd.cbStruct = (UInt32)sizeof(MIXERCONTROLDETAILS);
                    mcd.dwControlID = dwControlID;
                    mcd.cChannels = 1;
                    mcd.cMultipleItems = nInput;
                    mcd.cbDetails = (UInt32)Marshal.SizeOf(typeof(MIXERCONTROLDETAILS_LISTTEXT));
                    // One MIXERCONTROLDETAILS_LISTTEXT per multiplexer input. Entry i sits at
                    // paDetails + i * cbDetails; for example, index 2 is two cbDetails past the
                    // start.
                    pitem = Marshal.AllocHGlobal((int)(mcd.cbDetails * nInput));
                    mcd.paDetails = pitem;

                    result = (VoiceConfTypes.MMResult)MixerNative.mixerGetControlDetails((IntPtr)outmx,
                        ref mcd, (MixerNative.MIXER_SETCONTROLDETAILSF_CUSTOM | MixerNative.MIXER_OBJECTF_HMIXER));

                    if (result == VoiceConfTypes.MMResult.MMSYSERR_NOERROR)
                    {

                        MIXERCONTROLDETAILS_LISTTEXT item;
                        item = new MIXERCONTROLDETAILS_LISTTEXT();

                        for (nIdx = 0; nIdx < nInput; nIdx++)
                        {
                            MIXERLINE lne;
                            lne = new MIXERLINE();
                            item = (MIXERCONTROLDETAILS_LISTTEXT)Marshal.PtrToStructure(
                                (new IntPtr(mcd.paDetails.ToInt64() + (nIdx * mcd.cbDetails))
                                ),
                                typeof(MIXERCONTROLDETAILS_LISTTEXT));

                            lne.cbStruct = (UInt32)sizeof(MIXERLINE);
                            // Each list entry's dwParam1 holds a line ID. Looking that line up
                            // gives its component type, which is compared with compType.
                            lne.dwLineID = item.dwParam1;
                            result = (VoiceConfTypes.MMResult)MixerNative.mixerGetLineInfo(outmx,
                                ref lne, (MixerNative.MIXER_OBJECTF_HMIXER | MixerNative.MIXER_GETLINEINFOF_LINEID));

                            if (result == VoiceConfTypes.MMResult.MMSYSERR_NOERROR && lne.dwComponentType == (uint)compType )
                            {
                                // Breaking here leaves nIdx at the matching input's position,
                                // which is used below to select it.
                                bFound = true;
                                break;
                            }
                        }
                    }

                    if (bFound)
                    {
                        MIXERCONTROLDETAILS mcd2;
                        mcd2 = new MIXERCONTROLDETAILS();
                        IntPtr pitem2 = IntPtr.Zero;
                        

                        mcd2.cbStruct = (UInt32)sizeof(MIXERCONTROLDETAILS);
                        mcd2.dwControlID = dwControlID;
                        mcd2.cChannels = 1;
                        mcd2.cMultipleItems = nInput;
                        mcd2.cbDetails = (UInt32)Marshal.SizeOf(typeof(MIXERCONTROLDETAILS_BOOLEAN));
                        pitem2 = Marshal.AllocHGlobal(
                            Marshal.SizeOf(typeof(MIXERCONTROLDETAILS_BOOLEAN)) * (int)nInput);
                        mcd2.paDetails = pitem2;

                        // Reads the current on/off states of all multiplexer inputs before the new
                        // selection is written.
                        result = (VoiceConfTypes.MMResult)MixerNative.mixerGetControlDetails((IntPtr)outmx,
                            ref mcd2, (MixerNative.MIXER_GETCONTROLDETAILSF_VALUE|MixerNative.MIXER_OBJECTF_HMIXER));

                        if (result == VoiceConfTypes.MMResult.MMSYSERR_NOERROR)
                        {
                            if (m_dwControlType != MIXERCONTROL_CONTROLTYPE.MUX)
                            {
                                throw new ApplicationException("MicPhone.cs, setInputSel: m_dwControlType not MUX!!");
                            }

                                MIXERCONTROLDETAILS_BOOLEAN[] details = new MIXERCONTROLDETAILS_BOOLEAN[nInput];
                                mcd2.cbStruct = (UInt32)sizeof(MIXERCONTROLDETAILS);
                                mcd2.dwControlID = dwControlID;
                                mcd2.cChannels = 1;
                                mcd2.cMultipleItems = nInput;
                                mcd2.cbDetails = (UInt32)Marshal.SizeOf(typeof(MIXERCONTROLDETAILS_BOOLEAN));
                                pitem2 = Marshal.AllocHGlobal((int)(mcd2.cbDetails * nInput));

                                // The array starts all zero, so only the matched input is set.
                                // Writing it turns every other input off.
                                details[nIdx].fValue = 1;

                                for (int i = 0; i < nInput; i++)
                                {
                                    // Copies each boolean entry into the mcd2.paDetails buffer at
                                    // an offset of i * cbDetails, the same layout the read above
                                    // used.
                                    IntPtr ppitem = new IntPtr(mcd2.paDetails.ToInt64() + (i * mcd2.cbDetails));
                                    Marshal.StructureToPtr(details[i], ppitem, false);
                                }

                                result = (VoiceConfTypes.MMResult)MixerNative.mixerSetControlDetails((IntPtr)outmx,
                                    ref mcd2, (MixerNative.MIXER_SETCONTROLDETAILSF_VALUE|MixerNative.MIXER_OBJECTF_HMIXER));


                        }
                    }
                }

                // A nonzero result here may come from the final set call or from the last line
                // lookup in the search loop. In both cases it is reported and false is returned.
                MixerNative.mixerClose(outmx);
                if (result != VoiceConfTypes.MMResult.MMSYSERR_NOERROR)
                {

                    NetDataLib.ClientWarningManager.get().reportError("setInputSel failed");
                    return false;
                }

                // True only when a matching input was found and every mixer call up to the close
                // succeeded.
                if (bFound)
                {
                    return true;
                }
            }

            return false;
        }
          
    }

}
