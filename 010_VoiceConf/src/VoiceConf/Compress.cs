/*
 * Compresses a raw PCM buffer into the MS-ADPCM format through the Windows Audio Compression
 * Manager (ACM). Each compressSound call first finds the ACM driver whose short name equals
 * codecname. It then asks that driver for a format with tag wFormatTagID, written into unmanaged
 * memory at waveFormatPtr. Finally it opens a conversion stream from the caller's source format to
 * that format and copies out the bytes produced. The object passes itself to the native driver
 * enumeration through a GCHandle, and the static callback uses it to store hdriverID. Dispose
 * releases the handle and the format memory.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using CompressLib;
using WaveLib;

namespace VoiceConf
{
    class Compress : IDisposable
    {
        /// <summary>
        /// Driver ID chosen by DriverEnumProcCallback; IntPtr.Zero when no enumerated driver
        /// matched codecname.
        /// </summary>
        private IntPtr hdriverID = IntPtr.Zero;
        protected String codecname = "MS-ADPCM";
        private IntPtr myInstance;
        /// <summary>
        /// Unmanaged WAVEFORMATEX buffer that the driver fills during format enumeration. It
        /// becomes the destination format of the stream and is reallocated by each GetDriverFormat
        /// call.
        /// </summary>
        private IntPtr waveFormatPtr;
        protected UInt16 wFormatTagID = WaveLib.WAVE_FORMATmp.WAVE_FORMAT_ADPCM;
        private WaveFormatEx wfSrc = new WaveFormatEx();
        private Byte[] srcDataToCompress = null;
        private Byte[] dstData;
        private AudioManagerNative.ACMSTREAMHEADER strhdr;
        public NetDataLib.FormatterType formaterType = NetDataLib.FormatterType.MS_ADPCM;

        /// <summary>
        /// Keeping the delegates in fields keeps the callbacks handed to native enumeration
        /// reachable for as long as this object lives.
        /// </summary>
        private AudioManagerNative.DriverEnumDelegate dEnumDel;
        private AudioManagerNative.FormatEnumDelegate dFormatDel;

        public Compress()
        {
            // A normal handle to this object. Its IntPtr form is passed as the enumeration's
            // instance value so the static callbacks can reach the object.
            myInstance = (IntPtr) GCHandle.Alloc(this);
            waveFormatPtr = IntPtr.Zero;

            dEnumDel = new AudioManagerNative.DriverEnumDelegate(DriverEnumProcCallback);
            dFormatDel = new AudioManagerNative.FormatEnumDelegate(FormatEnumProcCallback);
        }

        ~Compress()
        {
            Dispose();
        }

        #region IDisposable Members
        // Method Dispose.
        public void Dispose()
        {
            // Each resource is reset to IntPtr.Zero after release, so a second Dispose call, such
            // as from the finalizer, releases nothing again.
            if (myInstance != IntPtr.Zero && ((GCHandle)myInstance).IsAllocated)
            {
                ((GCHandle)myInstance).Free();
                myInstance = IntPtr.Zero;
            }
            if (waveFormatPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(waveFormatPtr);
                waveFormatPtr = IntPtr.Zero;
            }
        }
        #endregion

        private void GetCodec()
        {
            find_driver();
        }

        private void find_driver()
        {
            // acmDriverEnum calls DriverEnumProcCallback once per driver until the callback
            // returns false.
            if (AudioManagerNative.acmDriverEnum(dEnumDel, (IntPtr)myInstance, 0) != AudioManagerNative.MMSYSERR_NOERROR)
            {
                throw (new ApplicationException("Compress::find_driver() : Failed to find driver"));
            }
        }

        //this is the first call made from the above	Driver Enum function
        private static bool DriverEnumProcCallback(IntPtr hadid, IntPtr dwInstance, Int32 fdwSupport)
        {
            AudioManagerNative.ACMDRIVERDETAILS drvDetails = new AudioManagerNative.ACMDRIVERDETAILS();
            drvDetails.cbStruct = (uint)Marshal.SizeOf(typeof(AudioManagerNative.ACMDRIVERDETAILS));

            if (AudioManagerNative.acmDriverDetails(hadid, ref drvDetails, 0) != AudioManagerNative.MMSYSERR_NOERROR)
            {
                throw (new ApplicationException("Compress::DriverEnumProcCallback :  Failed to do DriverEnumProc"));
            }

            // get the instance and match the name
            GCHandle gch = (GCHandle)dwInstance;
            // Recovers the Compress instance from the handle that find_driver passed to
            // acmDriverEnum.
            Compress compressor = (Compress)gch.Target;

            //check if the enumerated driver is equal to that is specified
            if (compressor.codecname == drvDetails.szShortName)
            {
                compressor.hdriverID = hadid;
                return false;  //no need to enumerate further
            }
            // A non-matching driver clears hdriverID, so a full enumeration without a match leaves
            // it at IntPtr.Zero.
            compressor.hdriverID = IntPtr.Zero;

            return true;
        }

        private void GetFormatDetails()
        {
            // Get the specified compressor format.

            //  Driver needs to be found in advance.
            GetDriverFormat(hdriverID, wFormatTagID);

            if (waveFormatPtr == IntPtr.Zero)
            {
                throw (new ApplicationException("Compress::GetFormatDetails : ERROR getting format info"));
            }
        }

        private unsafe void GetDriverFormat(IntPtr pId, UInt16 fTag)
        {
            UInt32 dwSize = 0;
            Int32 has = 0;

            // The driver must be opened to find the formats. Afterwards driver must be closed
            if (AudioManagerNative.acmDriverOpen(ref has, pId, 0) != AudioManagerNative.MMSYSERR_NOERROR)
            {
                throw (new ApplicationException("Compress::GetDriverFormat : Error open Driver"));
            }
            // get size of memory required and allocate for struct
            if (AudioManagerNative.acmMetrics(has, AudioManagerNative.ACM_METRIC_MAX_SIZE_FORMAT, ref dwSize) != AudioManagerNative.MMSYSERR_NOERROR)
            {
                throw (new ApplicationException("Compress::GetDriverFormat : Could not perform acmMetric"));
            }

            // The size must be atleast as big as WAVEFORMATEX
            if ((long)dwSize < sizeof(WaveFormatEx))
                dwSize = (uint)sizeof(WaveFormatEx);

            //get memory for desired wave format
            if (waveFormatPtr != IntPtr.Zero)
            {
                // Frees the buffer from a previous compressSound call before allocating a new one.
                Marshal.FreeHGlobal(waveFormatPtr);
                waveFormatPtr = IntPtr.Zero;
            }
            waveFormatPtr = Marshal.AllocHGlobal((int)dwSize);

            // Required information in WAVEFORMATEX struct 
            Marshal.WriteInt16(waveFormatPtr, 0, (Int16)fTag);
            // Offset 8 * 2 = 16 bytes is the cbSize field of WAVEFORMATEX, after six fields
            // totalling 16 bytes. It is set to the bytes beyond the base struct: a reported
            // maximum of 50 with an 18-byte struct gives 32.
            Marshal.WriteInt16(waveFormatPtr, 8 * Marshal.SizeOf(typeof(Int16)), (short)((long)dwSize - sizeof(WaveFormatEx)));

            AudioManagerNative.ACMFORMATDETAILS formatdetails = new AudioManagerNative.ACMFORMATDETAILS();
            formatdetails.cbStruct = (uint)Marshal.SizeOf(typeof(AudioManagerNative.ACMFORMATDETAILS));
            formatdetails.pwfx = waveFormatPtr;
            formatdetails.cbwfx = dwSize;
            // Together with the ACM_FORMATENUMF_WFORMATTAG flag, this limits enumeration to
            // formats whose tag is fTag.
            formatdetails.dwFormatTag = fTag;

            // Call to the driver with this preconfigured structure (enumerate by format tag)
            if (AudioManagerNative.acmFormatEnum(has, ref formatdetails, dFormatDel, 0, (int)VoiceConfTypes.acmFormatEnumFlags.ACM_FORMATENUMF_WFORMATTAG) != AudioManagerNative.MMSYSERR_NOERROR)
            {
                throw (new ApplicationException("Compress::GetDriverFormat : could not perform acmFormatEnum"));
            }
            // The driver handle opened for the enumeration is closed here; ConvertSound opens its
            // own.
            if (AudioManagerNative.acmDriverClose((IntPtr)has, 0) != AudioManagerNative.MMSYSERR_NOERROR)
            {
                throw (new ApplicationException("Compress::GetDriverFormat : could not perform acmDriverClose"));
            }
        }

        //the following is made only one time if format could not be found. For a particular driver, the 
        //enumeration finds only one format
        private static bool FormatEnumProcCallback(IntPtr hadid, IntPtr pafd, uint dwInstance, UInt32 fdwSupport)
        {
            // Returning false stops after the first enumerated format, which the driver has
            // already written into waveFormatPtr.
            return false;
        }

        /// <summary>
        /// size must not exceed sourceData.Length, because it becomes the source length of the
        /// conversion. The returned array is the dstData field, replaced on each call.
        /// </summary>
        public Byte[] compressSound(WaveFormatEx wfSrcIn, Byte[] sourceData, int size)
        {
            wfSrc = wfSrcIn;
            srcDataToCompress = sourceData;

            // The driver search and format lookup are repeated on every call, and waveFormatPtr is
            // reallocated each time.
            GetCodec();
            GetFormatDetails();
            ConvertSound(size);

            return dstData;
        }

        //This function compress the sound
        private unsafe void ConvertSound(int sz)
        {
            int has = 0;
            int stream = 0;
            // The destination buffer is as large as the source; only the part the driver reports
            // as used is copied out afterwards.
            byte[] wBuff = new byte[sz];

            //Open the driver
            if (AudioManagerNative.acmDriverOpen(ref has, hdriverID, 0) != AudioManagerNative.MMSYSERR_NOERROR)
            {
                throw (new ApplicationException("Compress::ConvertSound : Failed to open driver"));
            }

            // Pins the source format so its address can be passed to acmStreamOpen.
            GCHandle srchandler = GCHandle.Alloc(wfSrc, GCHandleType.Pinned);
            GCHandle desthandler = new GCHandle();
            GCHandle sourcehandler = new GCHandle();
            try
            {

            // Opens a stream from the caller's source format to the driver format at
            // waveFormatPtr, with the non-realtime flag set.
            AudioManagerNative.acmStreamOpen(ref stream, has, srchandler.AddrOfPinnedObject(), waveFormatPtr,
                 IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, AudioManagerNative.ACM_STREAMOPENF_NONREALTIME);

            desthandler = GCHandle.Alloc(wBuff, GCHandleType.Pinned);
            sourcehandler = GCHandle.Alloc(srcDataToCompress, GCHandleType.Pinned);

            strhdr = new AudioManagerNative.ACMSTREAMHEADER();
            strhdr.cbStruct = (uint) sizeof(AudioManagerNative.ACMSTREAMHEADER);
            strhdr.pbSrc = sourcehandler.AddrOfPinnedObject();
            strhdr.cbSrcLength = (uint)sz;
            strhdr.pbDst = desthandler.AddrOfPinnedObject();
            strhdr.cbDstLength = (uint)sz;

            // A header has to be prepared on the stream before acmStreamConvert and unprepared
            // before the stream is closed.
            if (AudioManagerNative.acmStreamPrepareHeader(stream, ref strhdr, 0) != AudioManagerNative.MMSYSERR_NOERROR)
            {
                throw (new ApplicationException("Compress::ConvertSound : Failed to do PrepareHeader"));
            }
            if (AudioManagerNative.acmStreamConvert(stream, ref strhdr, 0) != AudioManagerNative.MMSYSERR_NOERROR)
            {
                throw (new ApplicationException("Compress::ConvertSound : Failed to do compression"));
            }

            // cbDstLengthUsed, set by acmStreamConvert, is the compressed size. For example,
            // turning 1000 source bytes into 260 output bytes yields a 260-byte result.
            dstData = new byte[strhdr.cbDstLengthUsed];
            Marshal.Copy(strhdr.pbDst, dstData, 0, (int)strhdr.cbDstLengthUsed);

            if (AudioManagerNative.acmStreamUnprepareHeader(stream, ref strhdr, 0) != AudioManagerNative.MMSYSERR_NOERROR)
            {
                throw (new ApplicationException("Compress::ConvertSound :ailed to do acmStreamUnprepareHeader compression"));
            }
            if (AudioManagerNative.acmStreamClose(stream, 0) != AudioManagerNative.MMSYSERR_NOERROR)
            {
                throw (new ApplicationException("Compress::ConvertSound : Failed to do close stream"));
            }
            if (AudioManagerNative.acmDriverClose(has, 0) != AudioManagerNative.MMSYSERR_NOERROR)
            {
                throw (new ApplicationException("Compress::ConvertSound : Failed to do close driver"));
            }
            }
            finally
            {
            // Needs to explicitly free GCHandle objects since the objects are pinned
            if (srchandler.IsAllocated)
            {
                // Runs even when a step above threw. The IsAllocated checks cover handles still in
                // their default state because the throw came before their Alloc.
                srchandler.Free();
            }
            if (desthandler.IsAllocated)
            {
                desthandler.Free();
            }
            if (sourcehandler.IsAllocated)
            {
                sourcehandler.Free();
            }
            }
        }
    }
}
