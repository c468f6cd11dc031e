/*
 * Decompresses audio through the Windows Audio Compression Manager (ACM). MS-ADPCM is the default
 * codec, and subclasses change the codec name, format tag and formatter type in their
 * constructors. Each DeCompSound call first enumerates ACM drivers for one whose short name equals
 * codecname. It then asks that driver for a format with the tag, written into an unmanaged
 * WAVEFORMATEX buffer, and converts one block from that format to the caller's output format. A
 * GCHandle to the instance is the enumeration context, so the static callback can store the found
 * driver id; Dispose frees it and the format buffer.
 */
using SlimDX.Multimedia;
using System;
using System.Runtime.InteropServices;
using CompressLib;
using WaveLib;
using VoiceConf;
using VoiceConfTypes;


namespace VoiceConf
{
    public class DeCompress : IDisposable
    {
        /// <summary>
        /// Driver id set by DriverEnumProcCallback; it is zero when no installed driver matched
        /// codecname.
        /// </summary>
        IntPtr hdriverID;
        protected string codecname;
        /// <summary>
        /// GCHandle to this instance, held as an IntPtr, passed as the callback context to
        /// acmDriverEnum and freed in Dispose.
        /// </summary>
        IntPtr myInstance;
        /// <summary>
        /// Unmanaged WAVEFORMATEX buffer filled by GetDriverFormat and used as the source format in
        /// acmStreamOpen; it is freed and reallocated on every format query.
        /// </summary>
        IntPtr waveFormatPtr;
        protected ushort wFormatTagID;
        CompressLib.AudioManagerNative.ACMSTREAMHEADER strhdr;
        byte[] dstData;
        public NetDataLib.FormatterType formaterType;
        ConfigManager CM;
       
        /// <summary>
        /// Delegates are kept in fields so they stay reachable for as long as native code may call
        /// them.
        /// </summary>
        AudioManagerNative.DriverEnumDelegate dEnumDel;
        AudioManagerNative.FormatEnumDelegate dFormatDel;


        public DeCompress()
        {
            this.CM = ConfigManager.sGet();
            hdriverID = System.IntPtr.Zero;
            codecname = "MS-ADPCM";
            // Allocating the handle here lets the static enumeration callback recover this object
            // from the instance pointer.
            myInstance = ((IntPtr)GCHandle.Alloc(this));
            waveFormatPtr = IntPtr.Zero;
            wFormatTagID = WaveLib.WAVE_FORMATmp.WAVE_FORMAT_ADPCM;
            formaterType = NetDataLib.FormatterType.MS_ADPCM;
            dEnumDel = new AudioManagerNative.DriverEnumDelegate(DriverEnumProcCallback);
            dFormatDel = new AudioManagerNative.FormatEnumDelegate(FormatEnumProcCallback);
        }
        ~DeCompress()
        {
            Dispose();
        }

        #region IDisposable interface
        /// <summary>
        /// Frees both unmanaged resources and zeroes their fields, so a second call, such as from
        /// the finalizer after an explicit Dispose, does nothing.
        /// </summary>
        public void Dispose()
        {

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

         /// <summary>
         /// A missing driver is only reported on the console here; the zero id is then passed on to
         /// GetFormatDetails.
         /// </summary>
         void GetCodec()
        {
            find_driver();
            if (hdriverID == System.IntPtr.Zero) 
            Console.WriteLine("DEBUG::GetCodec:Driver not found");


        }


        private void find_driver()
        {
            
                // Enumeration stops early when the callback returns false, which it does on a name
                // match.
                int stat = AudioManagerNative.acmDriverEnum(this.dEnumDel, myInstance, 0);
            
              
            if (stat != AudioManagerNative.MMSYSERR_NOERROR)
            {
                throw new ApplicationException("DeCompress::find_driver() : Failed to find driver");
            }
        }

        /// <summary>
        /// Called once per installed ACM driver. It reads the driver details and compares the short
        /// name with the instance's codecname. On a match it stores the id and returns false to end
        /// enumeration. Otherwise it clears the id and returns true to continue, so after a full
        /// pass without a match the id is zero.
        /// </summary>
        private static bool DriverEnumProcCallback(IntPtr hadid, IntPtr dwInstance, Int32 fdwSupport)
        {

            CompressLib.AudioManagerNative.ACMDRIVERDETAILS ss = new CompressLib.AudioManagerNative.ACMDRIVERDETAILS();
            ss.cbStruct = (uint)Marshal.SizeOf(typeof(CompressLib.AudioManagerNative.ACMDRIVERDETAILS));
            int iret = AudioManagerNative.acmDriverDetails(hadid, ref ss, 0);
            if (iret != AudioManagerNative.MMSYSERR_NOERROR)
            {
                throw new ApplicationException("DeCompress::DriverEnumProcCallback :  Failed to do DriverEnumProc");
            }

            // dwInstance is the handle allocated in the constructor, so this cast recovers the
            // calling DeCompress.
            GCHandle g = (GCHandle)dwInstance;
            DeCompress h = (DeCompress)g.Target;
            if (h.codecname == ss.szShortName)
            {
                h.hdriverID = hadid;
                return false;
            }
            else
            {
                h.hdriverID = IntPtr.Zero;
                return true;
            }
        }	

        void GetFormatDetails()
        {
            GetDriverFormat(hdriverID, wFormatTagID);
            if (waveFormatPtr == System.IntPtr.Zero)
            {
                throw new ApplicationException("DeCompress::GetFormatDetails : ERROR getting format info");
            }

        }

        /// <summary>
        /// Opens the driver only to size and fill the format buffer; each failing ACM call here
        /// throws ApplicationException.
        /// </summary>
        private void GetDriverFormat(IntPtr pId, ushort fTag)
            {
                UInt32 cbwfx = 0;
                Int32 drIdTemp = 0;
                
                    if (AudioManagerNative.acmDriverOpen(ref drIdTemp, pId, 0) != AudioManagerNative.MMSYSERR_NOERROR)
                {
                    throw new ApplicationException("DeCompress::GetDriverFormat : Error open Driver");

                }

                // ACM_METRIC_MAX_SIZE_FORMAT gives the largest format structure this driver uses,
                // including codec-specific bytes after the common header.
                if (AudioManagerNative.acmMetrics(drIdTemp, (uint)AudioManagerNative.ACMMETRIC.ACM_METRIC_MAX_SIZE_FORMAT, ref cbwfx) != AudioManagerNative.MMSYSERR_NOERROR)
                {
                    throw new ApplicationException("DeCompress::GetDriverFormat : Could not perform acmMetric");
				}
				
				// The buffer is never smaller than WaveFormatEx, so the header fields written
				// below always fit.
				if ((ulong)cbwfx < (uint)Marshal.SizeOf(typeof(WaveFormatEx)))
					cbwfx = (uint)Marshal.SizeOf(typeof(WaveFormatEx));

                // Releases the buffer from an earlier call, since every DeCompSound call queries
                // the format again.
                if (waveFormatPtr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(waveFormatPtr);
                    waveFormatPtr = IntPtr.Zero;
                }

                //Allocate memory for the WAVEFORMATEX structure including Format-Tags
                waveFormatPtr = Marshal.AllocHGlobal((int)cbwfx);
                //Write the FormatTag to the structure
                Marshal.WriteInt16(waveFormatPtr, 0, (Int16)fTag);

                //Write the size to the structure
				Marshal.WriteInt16(waveFormatPtr, 8*Marshal.SizeOf(typeof(Int16)), (short)((ulong)cbwfx - (uint)Marshal.SizeOf(typeof(WaveFormatEx))));

                //Prepare the structure for the acmFormatEnum-Call
                AudioManagerNative.ACMFORMATDETAILS fd = new AudioManagerNative.ACMFORMATDETAILS();
                // The size word written above sits at byte offset 16 (eight 16-bit fields) and
                // holds the extra bytes beyond WaveFormatEx; for example, a metric of 50 against a
                // structure size of 18 gives 32.
                fd.cbStruct = (uint)Marshal.SizeOf(typeof(AudioManagerNative.ACMFORMATDETAILS));
                fd.pwfx = waveFormatPtr;
                fd.cbwfx = cbwfx;
                // The tag, together with the WFORMATTAG flag below, limits the enumeration to
                // formats of this codec.
                fd.dwFormatTag = fTag;

                
                // FormatEnumProcCallback returns false on its first call, which ends the
                // enumeration after the first format written into waveFormatPtr.
                if (AudioManagerNative.acmFormatEnum(drIdTemp, ref fd, this.dFormatDel, 0, (int)acmFormatEnumFlags.ACM_FORMATENUMF_WFORMATTAG) != AudioManagerNative.MMSYSERR_NOERROR)
                {
                    throw new ApplicationException("DeCompress::GetDriverFormat : could not perform acmFormatEnum");
                }
                // This driver handle serves only the format query; waveFormatPtr outlives it and is used
                // later to open the stream.
                if (AudioManagerNative.acmDriverClose((IntPtr)drIdTemp, 0) != AudioManagerNative.MMSYSERR_NOERROR)
                {
                    throw new ApplicationException("DeCompress::GetDriverFormat : could not perform acmDriverClose");
                }
            }

        
        private static bool FormatEnumProcCallback(IntPtr hadid, IntPtr pafd, UInt32 dwInstance, UInt32 fdwSupport)
        {
            return false;
        }
        



        //method to Decompress sound
        public byte[] DeCompSound(WaveFormatEx wfDstOut, byte[] srcData, int srcDataSize)
        {
            Int32 tmpDecompressidId = 0;
            Int32 has = 0;
            UInt32 bufferSize = 0;
            byte[] buff = null;
            // Output format and source bytes are pinned so their addresses stay fixed while ACM
            // reads them; the finally block unpins them, and the destination buffer too if it got
            // pinned.
            GCHandle handle_wfDstOut = GCHandle.Alloc(wfDstOut, GCHandleType.Pinned);
            GCHandle handle_srcData = GCHandle.Alloc(srcData, GCHandleType.Pinned);
            GCHandle handle_dataDest = new GCHandle();
            try
            {

            // Driver lookup and format query run again on every call before the driver is opened
            // for this conversion.
            GetCodec();
            GetFormatDetails();
            
            if (AudioManagerNative.acmDriverOpen(ref tmpDecompressidId, hdriverID, 0) != AudioManagerNative.MMSYSERR_NOERROR)
            {
                throw new ApplicationException("DeCompress::ConvertSound : Failed to open driver");

            }

            // Opens a non-realtime stream converting from the codec format in waveFormatPtr to
            // wfDstOut.
            AudioManagerNative.acmStreamOpen(ref has, tmpDecompressidId, waveFormatPtr, handle_wfDstOut.AddrOfPinnedObject(), IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, AudioManagerNative.ACM_STREAMOPENF_NONREALTIME);
           
            // The destination holds twice ConfigManager.BufferSize bytes, e.g. 1280 bytes for a
            // BufferSize of 640.
            bufferSize = (uint)(ConfigManager.BufferSize * 2);
            
             
             //Allocate the destination buffer
             if(buff == null)
                buff = new byte[bufferSize];

             handle_dataDest = GCHandle.Alloc(buff, GCHandleType.Pinned);
            

              //Prepare the ACMSTREAMHDR structure for converting
             strhdr = new AudioManagerNative.ACMSTREAMHEADER();
            // The header describes the whole source block and the pinned destination; ACM reports
            // the bytes it actually produced in cbDstLengthUsed.
            strhdr.cbStruct = (uint)Marshal.SizeOf(typeof(AudioManagerNative.ACMSTREAMHEADER));
            strhdr.pbSrc = handle_srcData.AddrOfPinnedObject();
            strhdr.cbSrcLength = (UInt32)srcDataSize;
            strhdr.pbDst = handle_dataDest.AddrOfPinnedObject();
	strhdr.cbDstLength = bufferSize;
            
            //Prepare the stream headers
            if (AudioManagerNative.acmStreamPrepareHeader(has, ref strhdr, 0) != AudioManagerNative.MMSYSERR_NOERROR)
            {
                throw new ApplicationException("DeCompress::ConvertSound : Failed to do PrepareHeader");

            }
            //Do the decompression

            if (AudioManagerNative.acmStreamConvert(has, ref strhdr, 0) != AudioManagerNative.MMSYSERR_NOERROR)
            {
                throw new ApplicationException("DeCompress::ConvertSound : Failed to do compression");

            }

             // Only the produced bytes are copied out, so the returned array can be shorter than
             // the destination buffer.
             dstData = new byte[strhdr.cbDstLengthUsed];
            Marshal.Copy(strhdr.pbDst, dstData, 0, (int)strhdr.cbDstLengthUsed);
            
            if (AudioManagerNative.acmStreamUnprepareHeader(has, ref strhdr, 0) != AudioManagerNative.MMSYSERR_NOERROR)
            {
                throw new ApplicationException("DeCompress::ConvertSound :ailed to do acmStreamUnprepareHeader compression");

            }

            // Stream and driver are closed after each conversion; no ACM handle is kept between
            // calls.
            if (AudioManagerNative.acmStreamClose(has, 0) != AudioManagerNative.MMSYSERR_NOERROR)
            {
                throw new ApplicationException("DeCompress::ConvertSound : Failed to do close stream");

            }

            if (AudioManagerNative.acmDriverClose(tmpDecompressidId, 0) != AudioManagerNative.MMSYSERR_NOERROR)
            {
                throw new ApplicationException("DeCompress::ConvertSound : Failed to do close driver");

            }

            }
            finally
            {
            //dealloc pinned objects
            if (handle_wfDstOut.IsAllocated) handle_wfDstOut.Free();
            if (handle_srcData.IsAllocated) handle_srcData.Free();
            if (handle_dataDest.IsAllocated) handle_dataDest.Free();
            }

             // Returns the array allocated in this call; if any step throws, the exception leaves
             // the method after the finally block instead.
             return dstData;
        
        }
   }
}
