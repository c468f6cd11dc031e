// Stand-in for CompressLib.AudioManagerNative, the Windows audio compression manager (ACM, msacm32).
// No ACM codec drivers exist here: driver enumeration finds none, and every call on a driver,
// stream or handle answers MMSYSERR_INVALHANDLE, as ACM does for a handle it does not know.
// Only the members 010_VoiceConf calls.
using System;
using System.Runtime.InteropServices;

namespace CompressLib
{
    public static class AudioManagerNative
    {
        public const int MMSYSERR_NOERROR = 0;
        public const int MMSYSERR_INVALHANDLE = 5;
        public const int ACM_METRIC_MAX_SIZE_FORMAT = 50;
        public const int ACM_STREAMOPENF_NONREALTIME = 4;

        public enum ACMMETRIC : uint
        {
            ACM_METRIC_MAX_SIZE_FORMAT = 50
        }

        public delegate bool DriverEnumDelegate(IntPtr hadid, IntPtr dwInstance, Int32 fdwSupport);
        public delegate bool FormatEnumDelegate(IntPtr hadid, IntPtr pafd, UInt32 dwInstance, UInt32 fdwSupport);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct ACMDRIVERDETAILS
        {
            public uint cbStruct;
            public uint fccType;
            public uint fccComp;
            public ushort wMid;
            public ushort wPid;
            public uint vdwACM;
            public uint vdwDriver;
            public uint fdwSupport;
            public uint cFormatTags;
            public uint cFilterTags;
            public IntPtr hicon;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szShortName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szLongName;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct ACMFORMATDETAILS
        {
            public uint cbStruct;
            public uint dwFormatIndex;
            public uint dwFormatTag;
            public uint fdwSupport;
            public IntPtr pwfx;
            public uint cbwfx;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szFormat;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct ACMSTREAMHEADER
        {
            public uint cbStruct;
            public uint fdwStatus;
            public IntPtr dwUser;
            public IntPtr pbSrc;
            public uint cbSrcLength;
            public uint cbSrcLengthUsed;
            public IntPtr dwSrcUser;
            public IntPtr pbDst;
            public uint cbDstLength;
            public uint cbDstLengthUsed;
            public IntPtr dwDstUser;
            public IntPtr dwReservedDriver0, dwReservedDriver1, dwReservedDriver2, dwReservedDriver3, dwReservedDriver4;
            public IntPtr dwReservedDriver5, dwReservedDriver6, dwReservedDriver7, dwReservedDriver8, dwReservedDriver9;
        }

        /// <summary>
        /// Calls the callback once per installed ACM driver: none here.
        /// </summary>
        public static int acmDriverEnum(DriverEnumDelegate fnCallback, IntPtr dwInstance, int fdwEnum)
        {
            return MMSYSERR_NOERROR;
        }

        public static int acmDriverDetails(IntPtr hadid, ref ACMDRIVERDETAILS padd, int fdwDetails) { return MMSYSERR_INVALHANDLE; }
        public static int acmDriverOpen(ref int phad, IntPtr hadid, int fdwOpen) { return MMSYSERR_INVALHANDLE; }
        public static int acmDriverClose(IntPtr had, int fdwClose) { return MMSYSERR_INVALHANDLE; }
        public static int acmDriverClose(int had, int fdwClose) { return MMSYSERR_INVALHANDLE; }
        /// <summary>
        /// This stub returns MMSYSERR_INVALHANDLE even for a zero hao and leaves pMetric unchanged.
        /// Windows ACM accepts a null object for ACM_METRIC_MAX_SIZE_FORMAT and writes the largest
        /// format size of all drivers.
        /// </summary>
        public static int acmMetrics(int hao, uint uMetric, ref uint pMetric) { return MMSYSERR_INVALHANDLE; }
        public static int acmMetrics(int hao, int uMetric, ref uint pMetric) { return MMSYSERR_INVALHANDLE; }
        public static int acmFormatEnum(int had, ref ACMFORMATDETAILS pafd, FormatEnumDelegate fnCallback, uint dwInstance, int fdwEnum) { return MMSYSERR_INVALHANDLE; }
        public static int acmStreamOpen(ref int phas, int had, IntPtr pwfxSrc, IntPtr pwfxDst, IntPtr pwfltr, IntPtr dwCallback, IntPtr dwInstance, int fdwOpen) { return MMSYSERR_INVALHANDLE; }
        public static int acmStreamPrepareHeader(int has, ref ACMSTREAMHEADER pash, int fdwPrepare) { return MMSYSERR_INVALHANDLE; }
        public static int acmStreamConvert(int has, ref ACMSTREAMHEADER pash, int fdwConvert) { return MMSYSERR_INVALHANDLE; }
        public static int acmStreamUnprepareHeader(int has, ref ACMSTREAMHEADER pash, int fdwUnprepare) { return MMSYSERR_INVALHANDLE; }
        public static int acmStreamClose(int has, int fdwClose) { return MMSYSERR_INVALHANDLE; }
    }
}
