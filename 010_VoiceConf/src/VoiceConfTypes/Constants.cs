using System;

namespace VoiceConfTypes
{
    #region Audio Compression Manager Constants

    /// <summary>
    /// These must keep their exact values to match the native multimedia and Audio Compression
    /// Manager API.
    /// </summary>
    internal class BaseValuesConstants
    {
        /// <summary>
        /// Each error family is numbered upward from its base, so WAVERR_BADFORMAT is 32 + 0 and
        /// mixer errors start at 1024.
        /// </summary>
        public const int MMSYSERR_BASE = 0;
        public const int WAVERR_BASE = 32;
        public const int MIXERR_BASE = 1024;
        /// <summary>
        /// Lengths of the fixed character arrays in ACMDRIVERDETAILS, counting the terminating
        /// null. A marshalled copy of that structure must use these as SizeConst or every later
        /// field shifts; in the Unicode layout 32 characters take 64 bytes.
        /// </summary>
        public const int ACMDRIVERDETAILS_SHORTNAME_CHARS = 32;
        public const int ACMDRIVERDETAILS_LONGNAME_CHARS = 128;
        public const int ACMDRIVERDETAILS_COPYRIGHT_CHARS = 80;
        public const int ACMDRIVERDETAILS_LICENSING_CHARS = 128;
        public const int ACMDRIVERDETAILS_FEATURES_CHARS = 512;
    }

    /// <summary>
    /// Tags go into the 16-bit wFormatTag field of WAVEFORMATEX, so each must fit in 0 to 0xFFFF
    /// and be cast down when stored. Values are hex: 0x0010 is 16 and WAVE_FORMAT_MPEGLAYER3,
    /// 0x0055, is 85.
    /// </summary>
    internal class wFormatTagID
    {
        public const int WAVE_FORMAT_UNKNOWN = (0x0000);
        public const int WAVE_FORMAT_ADPCM = (0x0002);    /*  Microsoft Corporation  */
        public const int WAVE_FORMAT_IEEE_FLOAT = (0x0003);    /*  Microsoft Corporation  */
        public const int WAVE_FORMAT_VSELP = (0x0004);    /*  Compaq Computer Corp.  */
        public const int WAVE_FORMAT_IBM_CVSD = (0x0005);    /*  IBM Corporation  */
        public const int WAVE_FORMAT_ALAW = (0x0006);    /*  Microsoft Corporation  */
        public const int WAVE_FORMAT_MULAW = (0x0007);    /*  Microsoft Corporation  */
        public const int WAVE_FORMAT_DTS = (0x0008);    /*  Microsoft Corporation  */
        public const int WAVE_FORMAT_DRM = (0x0009);    /*  Microsoft Corporation  */
        public const int WAVE_FORMAT_OKI_ADPCM = (0x0010);    /*  OKI  */
        public const int WAVE_FORMAT_DVI_ADPCM = (0x0011);    /*  Intel Corporation  */
        /// <summary>
        /// This is an alias of WAVE_FORMAT_DVI_ADPCM (0x0011), so the two cannot both be case
        /// labels in one switch.
        /// </summary>
        public const int WAVE_FORMAT_IMA_ADPCM = (WAVE_FORMAT_DVI_ADPCM); /*  Intel Corporation  */
        public const int WAVE_FORMAT_MEDIASPACE_ADPCM = (0x0012);    /*  Videologic  */
        public const int WAVE_FORMAT_SIERRA_ADPCM = (0x0013);    /*  Sierra Semiconductor Corp  */
        public const int WAVE_FORMAT_G723_ADPCM = (0x0014);    /*  Antex Electronics Corporation  */
        public const int WAVE_FORMAT_DIGISTD = (0x0015);    /*  DSP Solutions, Inc.  */
        public const int WAVE_FORMAT_DIGIFIX = (0x0016);    /*  DSP Solutions, Inc.  */
        public const int WAVE_FORMAT_DIALOGIC_OKI_ADPCM = (0x0017);    /*  Dialogic Corporation  */
        public const int WAVE_FORMAT_MEDIAVISION_ADPCM = (0x0018);    /*  Media Vision, Inc.  */
        public const int WAVE_FORMAT_CU_CODEC = (0x0019);    /*  Hewlett-Packard Company  */
        public const int WAVE_FORMAT_YAMAHA_ADPCM = (0x0020);    /*  Yamaha Corporation of America  */
        public const int WAVE_FORMAT_SONARC = (0x0021);    /*  Speech Compression  */
        public const int WAVE_FORMAT_DSPGROUP_TRUESPEECH = (0x0022);    /*  DSP Group, Inc  */
        public const int WAVE_FORMAT_ECHOSC1 = (0x0023);    /*  Echo Speech Corporation  */
        public const int WAVE_FORMAT_AUDIOFILE_AF36 = (0x0024);
        public const int WAVE_FORMAT_APTX = (0x0025);    /*  Audio Processing Technology  */
        public const int WAVE_FORMAT_AUDIOFILE_AF10 = (0x0026);
        public const int WAVE_FORMAT_PROSODY_1612 = (0x0027);    /*  Ensoniq Corporation  */
        public const int WAVE_FORMAT_LRC = (0x0028);    /*  Ensoniq Corporation  */
        public const int WAVE_FORMAT_DOLBY_AC2 = (0x0030);    /*  Dolby Laboratories  */
        public const int WAVE_FORMAT_GSM610 = (0x0031);    /*  Microsoft Corporation  */
        public const int WAVE_FORMAT_MSNAUDIO = (0x0032);    /*  Microsoft Corporation  */
        public const int WAVE_FORMAT_ANTEX_ADPCME = (0x0033);    /*  Antex Electronics Corporation  */
        public const int WAVE_FORMAT_CONTROL_RES_VQLPC = (0x0034);    /*  Control Resources Limited  */
        public const int WAVE_FORMAT_DIGIREAL = (0x0035);    /*  DSP Solutions, Inc.  */
        public const int WAVE_FORMAT_DIGIADPCM = (0x0036);    /*  DSP Solutions, Inc.  */
        public const int WAVE_FORMAT_CONTROL_RES_CR10 = (0x0037);    /*  Control Resources Limited  */
        public const int WAVE_FORMAT_NMS_VBXADPCM = (0x0038);    /*  Natural MicroSystems  */
        public const int WAVE_FORMAT_CS_IMAADPCM = (0x0039);    /*  Crystal Semiconductor IMA ADPCM  */
        public const int WAVE_FORMAT_ECHOSC3 = (0x003A);    /*  Echo Speech Corporation  */
        public const int WAVE_FORMAT_ROCKWELL_ADPCM = (0x003B);    /*  Rockwell International  */
        public const int WAVE_FORMAT_ROCKWELL_DIGITALK = (0x003C);    /*  Rockwell International  */
        public const int WAVE_FORMAT_XEBEC = (0x003D);    /*  Xebec Multimedia Solutions Limited  */
        public const int WAVE_FORMAT_G721_ADPCM = (0x0040);    /* Antex Electronics Corporation  */
        public const int WAVE_FORMAT_G728_CELP = (0x0041);    /* Antex Electronics Corporation  */
        public const int WAVE_FORMAT_MSG723 = (0x0042);    /*  Microsoft Corporation  */
        public const int WAVE_FORMAT_MPEG = (0x0050);    /*  Microsoft Corporation  */
        public const int WAVE_FORMAT_RT24 = (0x0052);    /* InSoft, Inc.  */
        public const int WAVE_FORMAT_PAC = (0x0053);    /* InSoft, Inc.  */
        public const int WAVE_FORMAT_MPEGLAYER3 = (0x0055);    /* ISO/MPEG Layer3 Format Tag  */
        public const int WAVE_FORMAT_LUCENT_G723 = (0x0059);    /* Lucent Technologies  */
        public const int WAVE_FORMAT_CIRRUS = (0x0060);    /* Cirrus Logic  */
        public const int WAVE_FORMAT_ESPCM = (0x0061);    /* ESS Technology  */
        public const int WAVE_FORMAT_VOXWARE = (0x0062);    /* Voxware Inc  */
        public const int WAVE_FORMAT_CANOPUS_ATRAC = (0x0063);    /* Canopus, co., Ltd.  */
        public const int WAVE_FORMAT_G726_ADPCM = (0x0064);    /* APICOM  */
        public const int WAVE_FORMAT_G722_ADPCM = (0x0065);    /* APICOM  */
        public const int WAVE_FORMAT_DSAT_DISPLAY = (0x0067);    /* Microsoft Corporation  */
        public const int WAVE_FORMAT_VOXWARE_BYTE_ALIGNED = (0x0069);    /* Voxware Inc  */
        public const int WAVE_FORMAT_VOXWARE_AC8 = (0x0070);    /* Voxware Inc  */
        public const int WAVE_FORMAT_VOXWARE_AC10 = (0x0071);    /* Voxware Inc  */
        public const int WAVE_FORMAT_VOXWARE_AC16 = (0x0072);    /* Voxware Inc  */
        public const int WAVE_FORMAT_VOXWARE_AC20 = (0x0073);    /* Voxware Inc  */
        public const int WAVE_FORMAT_VOXWARE_RT24 = (0x0074);    /* Voxware Inc  */
        public const int WAVE_FORMAT_VOXWARE_RT29 = (0x0075);    /* Voxware Inc  */
        public const int WAVE_FORMAT_VOXWARE_RT29HW = (0x0076);    /* Voxware Inc  */
        public const int WAVE_FORMAT_VOXWARE_VR12 = (0x0077);    /* Voxware Inc  */
        public const int WAVE_FORMAT_VOXWARE_VR18 = (0x0078);    /* Voxware Inc  */
        public const int WAVE_FORMAT_VOXWARE_TQ40 = (0x0079);    /* Voxware Inc  */
        public const int WAVE_FORMAT_SOFTSOUND = (0x0080);    /* Softsound, Ltd.  */
        public const int WAVE_FORMAT_VOXWARE_TQ60 = (0x0081);    /* Voxware Inc  */
        public const int WAVE_FORMAT_MSRT24 = (0x0082);    /* Microsoft Corporation  */
        public const int WAVE_FORMAT_G729A = (0x0083);    /* AT&T Labs, Inc.  */
        public const int WAVE_FORMAT_MVI_MVI2 = (0x0084);    /* Motion Pixels  */
        public const int WAVE_FORMAT_DF_G726 = (0x0085);    /* DataFusion Systems (Pty) (Ltd)  */
        public const int WAVE_FORMAT_DF_GSM610 = (0x0086);    /* DataFusion Systems (Pty) (Ltd)  */
        public const int WAVE_FORMAT_ISIAUDIO = (0x0088);    /* Iterated Systems, Inc.  */
        public const int WAVE_FORMAT_ONLIVE = (0x0089);    /* OnLive! Technologies, Inc.  */
        public const int WAVE_FORMAT_SBC24 = (0x0091);    /* Siemens Business Communications Sys  */
        public const int WAVE_FORMAT_DOLBY_AC3_SPDIF = (0x0092);    /* Sonic Foundry  */
        public const int WAVE_FORMAT_MEDIASONIC_G723 = (0x0093);    /* MediaSonic  */
        public const int WAVE_FORMAT_PROSODY_8KBPS = (0x0094);    /* Aculab plc  */
        public const int WAVE_FORMAT_ZYXEL_ADPCM = (0x0097);    /* ZyXEL Communications, Inc.  */
        public const int WAVE_FORMAT_PHILIPS_LPCBB = (0x0098);    /* Philips Speech Processing  */
        public const int WAVE_FORMAT_PACKED = (0x0099);    /* Studer Professional Audio AG  */
        public const int WAVE_FORMAT_MALDEN_PHONYTALK = (0x00A0);    /* Malden Electronics Ltd.  */
        public const int WAVE_FORMAT_RHETOREX_ADPCM = (0x0100);    /* Rhetorex Inc.  */
        public const int WAVE_FORMAT_IRAT = (0x0101);    /* BeCubed Software Inc.  */
        public const int WAVE_FORMAT_VIVO_G723 = (0x0111);    /* Vivo Software  */
        public const int WAVE_FORMAT_VIVO_SIREN = (0x0112);    /* Vivo Software  */
        public const int WAVE_FORMAT_DIGITAL_G723 = (0x0123);    /* Digital Equipment Corporation  */
        public const int WAVE_FORMAT_SANYO_LD_ADPCM = (0x0125);    /* Sanyo Electric Co., Ltd.  */
        public const int WAVE_FORMAT_SIPROLAB_ACEPLNET = (0x0130);    /* Sipro Lab Telecom Inc.  */
        public const int WAVE_FORMAT_SIPROLAB_ACELP4800 = (0x0131);    /* Sipro Lab Telecom Inc.  */
        public const int WAVE_FORMAT_SIPROLAB_ACELP8V3 = (0x0132);    /* Sipro Lab Telecom Inc.  */
        public const int WAVE_FORMAT_SIPROLAB_G729 = (0x0133);    /* Sipro Lab Telecom Inc.  */
        public const int WAVE_FORMAT_SIPROLAB_G729A = (0x0134);    /* Sipro Lab Telecom Inc.  */
        public const int WAVE_FORMAT_SIPROLAB_KELVIN = (0x0135);    /* Sipro Lab Telecom Inc.  */
        public const int WAVE_FORMAT_G726ADPCM = (0x0140);    /* Dictaphone Corporation  */
        public const int WAVE_FORMAT_QUALCOMM_PUREVOICE = (0x0150);    /* Qualcomm, Inc.  */
        public const int WAVE_FORMAT_QUALCOMM_HALFRATE = (0x0151);    /* Qualcomm, Inc.  */
        public const int WAVE_FORMAT_TUBGSM = (0x0155);    /* Ring Zero Systems, Inc.  */
        public const int WAVE_FORMAT_MSAUDIO1 = (0x0160);    /* Microsoft Corporation  */
        public const int WAVE_FORMAT_UNISYS_NAP_ADPCM = (0x0170);    /* Unisys Corp.  */
        public const int WAVE_FORMAT_UNISYS_NAP_ULAW = (0x0171);    /* Unisys Corp.  */
        public const int WAVE_FORMAT_UNISYS_NAP_ALAW = (0x0172);    /* Unisys Corp.  */
        public const int WAVE_FORMAT_UNISYS_NAP_16K = (0x0173);    /* Unisys Corp.  */
        public const int WAVE_FORMAT_CREATIVE_ADPCM = (0x0200);    /* Creative Labs, Inc  */
        public const int WAVE_FORMAT_CREATIVE_FASTSPEECH8 = (0x0202);    /* Creative Labs, Inc  */
        public const int WAVE_FORMAT_CREATIVE_FASTSPEECH10 = (0x0203);    /* Creative Labs, Inc  */
        public const int WAVE_FORMAT_UHER_ADPCM = (0x0210);    /* UHER informatic GmbH  */
        public const int WAVE_FORMAT_QUARTERDECK = (0x0220);    /* Quarterdeck Corporation  */
        public const int WAVE_FORMAT_ILINK_VC = (0x0230);    /* I-link Worldwide  */
        public const int WAVE_FORMAT_RAW_SPORT = (0x0240);    /* Aureal Semiconductor  */
        public const int WAVE_FORMAT_ESST_AC3 = (0x0241);    /* ESS Technology, Inc.  */
        public const int WAVE_FORMAT_IPI_HSX = (0x0250);    /* Interactive Products, Inc.  */
        public const int WAVE_FORMAT_IPI_RPELP = (0x0251);    /* Interactive Products, Inc.  */
        public const int WAVE_FORMAT_CS2 = (0x0260);    /* Consistent Software  */
        public const int WAVE_FORMAT_SONY_SCX = (0x0270);    /* Sony Corp.  */
        public const int WAVE_FORMAT_FM_TOWNS_SND = (0x0300);    /* Fujitsu Corp.  */
        public const int WAVE_FORMAT_BTV_DIGITAL = (0x0400);    /* Brooktree Corporation  */
        public const int WAVE_FORMAT_QDESIGN_MUSIC = (0x0450);    /* QDesign Corporation  */
        public const int WAVE_FORMAT_VME_VMPCM = (0x0680);    /* AT&T Labs, Inc.  */
        public const int WAVE_FORMAT_TPC = (0x0681);    /* AT&T Labs, Inc.  */
        public const int WAVE_FORMAT_OLIGSM = (0x1000);    /* Ing C. Olivetti & C., S.p.A.  */
        public const int WAVE_FORMAT_OLIADPCM = (0x1001);    /* Ing C. Olivetti & C., S.p.A.  */
        public const int WAVE_FORMAT_OLICELP = (0x1002);    /* Ing C. Olivetti & C., S.p.A.  */
        public const int WAVE_FORMAT_OLISBC = (0x1003);    /* Ing C. Olivetti & C., S.p.A.  */
        public const int WAVE_FORMAT_OLIOPR = (0x1004);    /* Ing C. Olivetti & C., S.p.A.  */
        public const int WAVE_FORMAT_LH_CODEC = (0x1100);    /* Lernout & Hauspie  */
        public const int WAVE_FORMAT_NORRIS = (0x1400);    /* Norris Communications, Inc.  */
        public const int WAVE_FORMAT_SOUNDSPACE_MUSICOMPRESS = (0x1500);    /* AT&T Labs, Inc.  */
        public const int WAVE_FORMAT_DVM = (0x2000);    /* FAST Multimedia AG  */
    }

    internal class uMetricValues
    {
        /// <summary>
        /// These are values for the uMetric argument of acmMetrics. The COUNT metrics write a DWORD
        /// count. ACM_METRIC_MAX_SIZE_FORMAT writes the byte size of the largest format structure,
        /// which is the size a buffer for format enumeration needs.
        /// </summary>
        public const int ACM_METRIC_COUNT_DRIVERS = (1);
        public const int ACM_METRIC_COUNT_CODECS = (2);
        public const int ACM_METRIC_COUNT_CONVERTERS = (3);
        public const int ACM_METRIC_COUNT_FILTERS = (4);
        public const int ACM_METRIC_COUNT_DISABLED = (5);
        public const int ACM_METRIC_COUNT_HARDWARE = (6);
        public const int ACM_METRIC_COUNT_LOCAL_DRIVERS = (20);
        public const int ACM_METRIC_COUNT_LOCAL_CODECS = (21);
        public const int ACM_METRIC_COUNT_LOCAL_CONVERTERS = (22);
        public const int ACM_METRIC_COUNT_LOCAL_FILTERS = (23);
        public const int ACM_METRIC_COUNT_LOCAL_DISABLED = (24);
        public const int ACM_METRIC_HARDWARE_WAVE_INPUT = (30);
        public const int ACM_METRIC_HARDWARE_WAVE_OUTPUT = (31);
        public const int ACM_METRIC_MAX_SIZE_FORMAT = (50);
        public const int ACM_METRIC_MAX_SIZE_FILTER = (51);
        /// <summary>
        /// These two query a single driver, so they need a driver handle rather than a null handle.
        /// </summary>
        public const int ACM_METRIC_DRIVER_SUPPORT = (100);
        public const int ACM_METRIC_DRIVER_PRIORITY = (101);
    }

    internal class acmFormatEnumFlags
    {
        /// <summary>
        /// Each flag is a single bit, so they combine with OR; WFORMATTAG | NCHANNELS is
        /// 0x00030000. The first four limit enumeration to formats whose matching WAVEFORMATEX
        /// field equals the one passed in. UInt32 matches the DWORD fdwEnum parameter.
        /// </summary>
        public const UInt32 ACM_FORMATENUMF_WFORMATTAG = 0x00010000;
        public const UInt32 ACM_FORMATENUMF_NCHANNELS = 0x00020000;
        public const UInt32 ACM_FORMATENUMF_NSAMPLESPERSEC = 0x00040000;
        public const UInt32 ACM_FORMATENUMF_WBITSPERSAMPLE = 0x00080000;
        /// <summary>
        /// CONVERT and SUGGEST list formats the passed-in format can be converted to or suggested
        /// for, rather than filtering on its fields.
        /// </summary>
        public const UInt32 ACM_FORMATENUMF_CONVERT = 0x00100000;
        public const UInt32 ACM_FORMATENUMF_SUGGEST = 0x00200000;
        /// <summary>
        /// HARDWARE limits enumeration to formats the wave devices support directly; INPUT and
        /// OUTPUT narrow that to recording or playback.
        /// </summary>
        public const UInt32 ACM_FORMATENUMF_HARDWARE = 0x00400000;
        public const UInt32 ACM_FORMATENUMF_INPUT = 0x00800000;
        public const UInt32 ACM_FORMATENUMF_OUTPUT = 0x01000000;
    }
    #endregion
}
