// Stand-in for WaveLib.MixerLib.MixerNative, the Windows multimedia (winmm) mixer API, with the
// structures and constants 010_VoiceConf's MicPhone and Speaker use. It serves one virtual mixer per
// virtual sound device of the SlimDX stand-in ("Virtual Out", "Virtual Route", "Virtual In"):
// output mixers have a speaker destination with a wave source, the input mixer a wave-in destination
// with microphone and line-in sources. Every line has a volume (0..65535) and a mute control whose
// values the mixer keeps for the life of the process. There is no input multiplexer.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace WaveLib.MixerLib
{
    public enum MIXERLINE_COMPONENTTYPE : uint
    {
        MIXERLINE_COMPONENTTYPE_DST_SPEAKERS = 0x4,
        MIXERLINE_COMPONENTTYPE_DST_WAVEIN = 0x7,
        MIXERLINE_COMPONENTTYPE_SRC_LINE = 0x1002,
        MIXERLINE_COMPONENTTYPE_SRC_MICROPHONE = 0x1003,
        MIXERLINE_COMPONENTTYPE_SRC_WAVEOUT = 0x1008
    }

    public enum MIXERLINE_COMPONENTTYPES : uint
    {
        DST_SPEAKERS = 0x4,
        DST_WAVEIN = 0x7,
        SRC_LINE = 0x1002,
        SRC_MICROPHONE = 0x1003,
        SRC_WAVEOUT = 0x1008
    }

    public enum MIXERCONTROL_CONTROLTYPE : uint
    {
        MUTE = 0x20010002,
        VOLUME = 0x50030001,
        MUX = 0x70010001
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct MIXERCAPS
    {
        public ushort wMid;
        public ushort wPid;
        public uint vDriverVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szPname;
        public uint fdwSupport;
        public uint cDestinations;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct MIXERLINE
    {
        public uint cbStruct;
        public uint dwDestination;
        public uint dwSource;
        public uint dwLineID;
        public uint fdwLine;
        public uint dwUser;
        public uint dwComponentType;
        public uint cChannels;
        public uint cConnections;
        public uint cControls;
        public fixed char szShortName[16];
        public fixed char szName[64];
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct MIXERLINECONTROLS
    {
        public uint cbStruct;
        public uint dwLineID;
        public MIXERCONTROL_CONTROLTYPE dwControlType;
        public uint cControls;
        public uint cbmxctrl;
        public IntPtr pamxctrl;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct MIXERCONTROL_BOUNDS
    {
        public uint dwMinimum;
        public uint dwMaximum;
        public uint dwReserved1, dwReserved2, dwReserved3, dwReserved4;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct MIXERCONTROL
    {
        public uint cbStruct;
        public uint dwControlID;
        public MIXERCONTROL_CONTROLTYPE dwControlType;
        public uint fdwControl;
        public uint cMultipleItems;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szShortName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szName;
        public MIXERCONTROL_BOUNDS Bounds;
        public uint cSteps, dwMetricsReserved1, dwMetricsReserved2, dwMetricsReserved3, dwMetricsReserved4, dwMetricsReserved5;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct MIXERCONTROLDETAILS
    {
        public uint cbStruct;
        public uint dwControlID;
        public uint cChannels;
        public uint cMultipleItems;
        public uint cbDetails;
        public IntPtr paDetails;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct MIXERCONTROLDETAILS_UNSIGNED
    {
        public uint dwValue;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct MIXERCONTROLDETAILS_BOOLEAN
    {
        public uint fValue;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct MIXERCONTROLDETAILS_LISTTEXT
    {
        public uint dwParam1;
        public uint dwParam2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szName;
    }

    public static class MixerNative
    {
        public const int MMSYSERR_NOERROR = 0;
        public const int MMSYSERR_BADDEVICEID = 2;
        public const int MMSYSERR_INVALHANDLE = 5;
        public const int MIXERR_INVALLINE = 1024;
        public const int MIXERR_INVALCONTROL = 1025;

        public const uint MIXER_OBJECTF_MIXER = 0x00000000;
        public const uint MIXER_OBJECTF_WAVEOUT = 0x10000000;
        public const uint MIXER_OBJECTF_WAVEIN = 0x20000000;
        public const uint MIXER_OBJECTF_HMIXER = 0x80000000;

        public const uint MIXER_GETLINEINFOF_DESTINATION = 0;
        public const uint MIXER_GETLINEINFOF_SOURCE = 1;
        public const uint MIXER_GETLINEINFOF_LINEID = 2;
        public const uint MIXER_GETLINEINFOF_COMPONENTTYPE = 3;

        public const uint MIXER_GETLINECONTROLSF_ONEBYID = 1;
        public const uint MIXER_GETLINECONTROLSF_ONEBYTYPE = 2;

        public const uint MIXER_GETCONTROLDETAILSF_VALUE = 0;
        public const uint MIXER_SETCONTROLDETAILSF_VALUE = 0;
        public const uint MIXER_SETCONTROLDETAILSF_CUSTOM = 1;

        private const uint QUERYMASK = 0xF;

        private class Line
        {
            public uint Id, Destination, Source, ComponentType, Connections;
            public string Name;
        }

        private class Mixer
        {
            public string Name;
            public bool Input;
            public List<Line> Lines = new List<Line>();
        }

        private static readonly List<Mixer> sMixers = new List<Mixer>();
        private static readonly Dictionary<uint, uint> sValues = new Dictionary<uint, uint>();

        static MixerNative()
        {
            sMixers.Add(OutputMixer("Virtual Out"));
            sMixers.Add(OutputMixer("Virtual Route"));
            Mixer lIn = new Mixer { Name = "Virtual In", Input = true };
            lIn.Lines.Add(new Line { Id = 0, Destination = 0, ComponentType = (uint)MIXERLINE_COMPONENTTYPE.MIXERLINE_COMPONENTTYPE_DST_WAVEIN, Connections = 2, Name = "Recording Control" });
            lIn.Lines.Add(new Line { Id = 0x1000, Destination = 0, Source = 0, ComponentType = (uint)MIXERLINE_COMPONENTTYPE.MIXERLINE_COMPONENTTYPE_SRC_MICROPHONE, Name = "Microphone" });
            lIn.Lines.Add(new Line { Id = 0x1001, Destination = 0, Source = 1, ComponentType = (uint)MIXERLINE_COMPONENTTYPE.MIXERLINE_COMPONENTTYPE_SRC_LINE, Name = "Line In" });
            sMixers.Add(lIn);
        }

        private static Mixer OutputMixer(string aName)
        {
            Mixer lMixer = new Mixer { Name = aName };
            lMixer.Lines.Add(new Line { Id = 0, Destination = 0, ComponentType = (uint)MIXERLINE_COMPONENTTYPE.MIXERLINE_COMPONENTTYPE_DST_SPEAKERS, Connections = 1, Name = "Speakers" });
            lMixer.Lines.Add(new Line { Id = 0x1000, Destination = 0, Source = 0, ComponentType = (uint)MIXERLINE_COMPONENTTYPE.MIXERLINE_COMPONENTTYPE_SRC_WAVEOUT, Name = "Wave" });
            return lMixer;
        }

        /// <summary>
        /// Handles from mixerOpen are the mixer index plus one, so zero or any other value gives
        /// null. Unlike winmm, these functions never accept a mixer or wave device id with the
        /// MIXER_OBJECTF_MIXER, WAVEOUT or WAVEIN flags; they need an open handle.
        /// </summary>
        private static Mixer FromHandle(IntPtr aHandle)
        {
            int lIndex = (int)aHandle - 1;
            return (lIndex >= 0 && lIndex < sMixers.Count) ? sMixers[lIndex] : null;
        }

        /// <summary>
        /// Control ids: mixer number, line id and kind (1 volume, 2 mute).
        /// </summary>
        private static uint ControlId(int aMixer, Line aLine, MIXERCONTROL_CONTROLTYPE aType)
        {
            return ((uint)aMixer << 24) | (aLine.Id << 4) | (aType == MIXERCONTROL_CONTROLTYPE.VOLUME ? 1u : 2u);
        }

        public static int mixerGetNumDevs()
        {
            return sMixers.Count;
        }

        /// <summary>
        /// Fills only szPname and cDestinations and ignores cbmxcaps. winmm also fills the
        /// manufacturer, product and driver version fields.
        /// </summary>
        public static int mixerGetDevCaps(int uMxId, ref MIXERCAPS pmxcaps, int cbmxcaps)
        {
            if (uMxId < 0 || uMxId >= sMixers.Count) return MMSYSERR_BADDEVICEID;
            pmxcaps.szPname = sMixers[uMxId].Name;
            pmxcaps.cDestinations = 1;
            return MMSYSERR_NOERROR;
        }

        /// <summary>
        /// dwCallback and dwInstance are ignored, and fdwOpen is compared as a whole, so extra
        /// flags make uMxId a plain mixer number. With WAVEIN or WAVEOUT alone, uMxId counts only
        /// input or output mixers; winmm instead reads it as a wave device id and opens that
        /// device's mixer.
        /// </summary>
        public static int mixerOpen(out IntPtr phmx, int uMxId, IntPtr dwCallback, IntPtr dwInstance, uint fdwOpen)
        {
            phmx = IntPtr.Zero;
            int lCount = 0;
            for (int i = 0; i < sMixers.Count; i++)
            {
                bool lMatch = fdwOpen == MIXER_OBJECTF_WAVEIN ? sMixers[i].Input
                            : fdwOpen == MIXER_OBJECTF_WAVEOUT ? !sMixers[i].Input
                            : true;
                if (lMatch && lCount++ == uMxId)
                {
                    phmx = (IntPtr)(i + 1);
                    return MMSYSERR_NOERROR;
                }
            }
            return MMSYSERR_BADDEVICEID;
        }

        /// <summary>
        /// Releases nothing, so the handle keeps working after close. In winmm, a closed handle is
        /// no longer valid.
        /// </summary>
        public static int mixerClose(IntPtr hmx)
        {
            return FromHandle(hmx) != null ? MMSYSERR_NOERROR : MMSYSERR_INVALHANDLE;
        }

        /// <summary>
        /// cbStruct is not checked, and every line reports one channel and two controls whatever it
        /// is.
        /// </summary>
        public static unsafe int mixerGetLineInfo(IntPtr hmxobj, ref MIXERLINE pmxl, uint fdwInfo)
        {
            Mixer lMixer = FromHandle(hmxobj);
            if (lMixer == null) return MMSYSERR_INVALHANDLE;
            Line lFound = null;
            foreach (Line lLine in lMixer.Lines)
            {
                bool lIsSource = lLine.Id >= 0x1000;
                switch (fdwInfo & QUERYMASK)
                {
                    case MIXER_GETLINEINFOF_DESTINATION: if (!lIsSource && lLine.Destination == pmxl.dwDestination) lFound = lLine; break;
                    case MIXER_GETLINEINFOF_SOURCE: if (lIsSource && lLine.Destination == pmxl.dwDestination && lLine.Source == pmxl.dwSource) lFound = lLine; break;
                    case MIXER_GETLINEINFOF_LINEID: if (lLine.Id == pmxl.dwLineID) lFound = lLine; break;
                    case MIXER_GETLINEINFOF_COMPONENTTYPE: if (lLine.ComponentType == pmxl.dwComponentType) lFound = lLine; break;
                }
                if (lFound != null) break;
            }
            if (lFound == null) return MIXERR_INVALLINE;
            pmxl.dwDestination = lFound.Destination;
            pmxl.dwSource = lFound.Source;
            pmxl.dwLineID = lFound.Id;
            pmxl.dwComponentType = lFound.ComponentType;
            pmxl.cChannels = 1;
            pmxl.cConnections = lFound.Connections;
            pmxl.cControls = 2;
            fixed (char* lName = pmxl.szName, lShort = pmxl.szShortName)
            {
                for (int i = 0; i < 64; i++) lName[i] = i < lFound.Name.Length ? lFound.Name[i] : '\0';
                for (int i = 0; i < 16; i++) lShort[i] = i < lFound.Name.Length && i < 15 ? lFound.Name[i] : '\0';
            }
            return MMSYSERR_NOERROR;
        }

        /// <summary>
        /// Only MIXER_GETLINECONTROLSF_ONEBYTYPE is served; ALL and ONEBYID give
        /// MIXERR_INVALCONTROL, though winmm supports them. cbmxctrl and cControls are ignored, and
        /// one MIXERCONTROL is always written to pamxctrl.
        /// </summary>
        public static int mixerGetLineControls(IntPtr hmxobj, ref MIXERLINECONTROLS pmxlc, uint fdwControls)
        {
            Mixer lMixer = FromHandle(hmxobj);
            if (lMixer == null) return MMSYSERR_INVALHANDLE;
            if ((fdwControls & QUERYMASK) != MIXER_GETLINECONTROLSF_ONEBYTYPE) return MIXERR_INVALCONTROL;
            if (pmxlc.dwControlType != MIXERCONTROL_CONTROLTYPE.VOLUME && pmxlc.dwControlType != MIXERCONTROL_CONTROLTYPE.MUTE) return MIXERR_INVALCONTROL;
            uint lLineId = pmxlc.dwLineID;
            Line lLine = lMixer.Lines.Find(l => l.Id == lLineId);
            if (lLine == null) return MIXERR_INVALLINE;
            bool lVolume = pmxlc.dwControlType == MIXERCONTROL_CONTROLTYPE.VOLUME;
            MIXERCONTROL lControl = new MIXERCONTROL
            {
                cbStruct = (uint)Marshal.SizeOf(typeof(MIXERCONTROL)),
                dwControlID = ControlId(sMixers.IndexOf(lMixer), lLine, pmxlc.dwControlType),
                dwControlType = pmxlc.dwControlType,
                szShortName = lVolume ? "Volume" : "Mute",
                szName = lLine.Name + (lVolume ? " Volume" : " Mute"),
                Bounds = new MIXERCONTROL_BOUNDS { dwMinimum = 0, dwMaximum = lVolume ? 65535u : 1u },
                cSteps = lVolume ? 65536u : 2u
            };
            Marshal.StructureToPtr(lControl, pmxlc.pamxctrl, false);
            return MMSYSERR_NOERROR;
        }

        private static bool KnownControl(Mixer aMixer, uint aControlId)
        {
            int lIndex = sMixers.IndexOf(aMixer);
            foreach (Line lLine in aMixer.Lines)
            {
                if (ControlId(lIndex, lLine, MIXERCONTROL_CONTROLTYPE.VOLUME) == aControlId || ControlId(lIndex, lLine, MIXERCONTROL_CONTROLTYPE.MUTE) == aControlId) return true;
            }
            return false;
        }

        /// <summary>
        /// Every channel reads back one stored value, and cbDetails is ignored. A control never set
        /// reads 65535 for volume and 0 for mute, not a value taken from a device.
        /// </summary>
        public static int mixerGetControlDetails(IntPtr hmxobj, ref MIXERCONTROLDETAILS pmxcd, uint fdwDetails)
        {
            Mixer lMixer = FromHandle(hmxobj);
            if (lMixer == null) return MMSYSERR_INVALHANDLE;
            if (!KnownControl(lMixer, pmxcd.dwControlID) || (fdwDetails & QUERYMASK) != MIXER_GETCONTROLDETAILSF_VALUE) return MIXERR_INVALCONTROL;
            uint lValue;
            lock (sValues)
            {
                if (!sValues.TryGetValue(pmxcd.dwControlID, out lValue)) lValue = (pmxcd.dwControlID & 0xF) == 1 ? 65535u : 0u;
            }
            for (int i = 0; i < Math.Max(1, (int)pmxcd.cChannels); i++)
            {
                Marshal.WriteInt32(pmxcd.paDetails, i * 4, (int)lValue);
            }
            return MMSYSERR_NOERROR;
        }

        /// <summary>
        /// Only the first value at paDetails is stored, so per-channel values are not kept as they
        /// are in winmm.
        /// </summary>
        public static int mixerSetControlDetails(IntPtr hmxobj, ref MIXERCONTROLDETAILS pmxcd, uint fdwDetails)
        {
            Mixer lMixer = FromHandle(hmxobj);
            if (lMixer == null) return MMSYSERR_INVALHANDLE;
            if (!KnownControl(lMixer, pmxcd.dwControlID) || (fdwDetails & QUERYMASK) != MIXER_SETCONTROLDETAILSF_VALUE) return MIXERR_INVALCONTROL;
            lock (sValues)
            {
                sValues[pmxcd.dwControlID] = (uint)Marshal.ReadInt32(pmxcd.paDetails);
            }
            return MMSYSERR_NOERROR;
        }
    }
}
