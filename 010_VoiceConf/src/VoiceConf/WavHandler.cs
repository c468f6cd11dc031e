/*
 * Supplies a test or chosen sound as 16-bit mono PCM to be mixed into outgoing audio, and writes
 * received audio to WAV files. SetWavFile and PlayOnce load a file through loadWavFile, which
 * reads the RIFF header, widens 8-bit samples, merges channels and resamples to
 * WaveParameters.SAMPLESEC. That leaves waveFormat and wavBytes for MixNextBytes, which adds them
 * block by block to the caller's samples under threadLock. PlayOnce first passes the file through
 * GetConvertedVersion, which runs sox (with opusdec for .opus) in a cmd process and caches the
 * result in a per-user folder that StartClearingAudioConversionFolder empties.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using NetDataLib;
using SlimDX.Multimedia;

namespace VoiceConf
{
    /// <summary>
    /// One instance shares waveFormat, fileName and wavBytes between loading, mixing and saving, so
    /// calling SaveWaveFile replaces whatever sound is currently loaded for playback.
    /// </summary>
    public class WavHandler 
    {
       public delegate void PlayFinishedHandler(object sender);
       public event PlayFinishedHandler PlayFinished;
       /// <summary>
       /// Raises PlayFinished with this instance as sender, whatever sender argument is passed.
       /// MixNextBytes calls it while holding threadLock, so handlers run inside that lock.
       /// </summary>
       public void OnPlayFinished(object sender)
       {
           if (PlayFinished != null) PlayFinished(this);
       }

        WaveFormat waveFormat;
        /// <summary>
        /// When true, MixNextBytes restarts the sample from byte 0 when it reaches the end instead
        /// of stopping. SetWavFile sets it and PlayOnce clears it.
        /// </summary>
        bool repeat = true;
        string fileName;
        byte[] wavBytes;
        /// <summary>
        /// Read position in wavBytes for the next mix call, reset to 0 on every load.
        /// </summary>
        int byteCount;
        public bool isPlaying { get; set; }
        /// <summary>
        /// Guards byteCount, repeat, isPlaying and the mixing loop so a load and a mix running on
        /// different threads do not interleave.
        /// </summary>
        object threadLock = new object();

  
        [DllImport("Shell32.dll", CharSet=CharSet.Auto)]
        public static extern uint ShellExecute(int hwnd, string operation, string file, string parameters, string directory, uint showCmd);
 
        /// <summary>
        /// Picks a fixed test file by rate: 16000 selects Test16kHz.wav and 8000 selects
        /// Test8kHz.wav, while any other rate keeps the previous fileName. loadWavFile always
        /// resamples to WaveParameters.SAMPLESEC, so the rate check below succeeds only when
        /// sampleRate equals that constant, whichever file was read.
        /// </summary>
        public bool SetWavFile(int sampleRate)
        {
            FileStream fileStream = null;
            lock (threadLock)
                byteCount = 0;

            try
            {
                if (sampleRate == 16000)
                    fileName = "Test16kHz.wav";
                else if (sampleRate == 8000)
                    fileName = "Test8kHz.wav";

                // A bare relative name, so the file is resolved against the process's current
                // directory.
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                loadWavFile(fileStream, out waveFormat, out wavBytes);
                if (waveFormat.SamplesPerSecond == sampleRate)
                {
                    ClientWarningManager.get().reportTrace("Wav input file set to: " + fileName);
                    lock (threadLock)
                    {
                        repeat = true;
                    }
                    return true;
                }
                else
                {
                    ClientWarningManager.get().reportTrace("Samplerate mismatch for Wav input file: " + fileName);
                    return false;
                }
            } 
            catch(Exception e)
            {
                ClientWarningManager.get().reportTrace(String.Format("Could not open/read wav file {0}. Error {1}", fileName, e.Message));
                return false;
            }
            finally
            {
                // loadWavFile has already closed this stream, and closing and disposing a
                // FileStream a second time has no further effect.
                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Play audio file sample once. Converts the file to the standard format first if needed.
        /// Channels are merged to mono and the sample rate is adapted to our main sample rate.
        /// </summary>
        internal bool PlayOnce(string fileName, out long soundlength)
        {
            // Loads a cached or freshly converted copy, so playback reads the 16 kHz mono output
            // of sox when conversion works, or the source file itself when it fails.
            this.fileName = GetConvertedVersion(fileName);
            FileStream fileStream = null;

            // Unless ConfigManager.wavTxFromFile is set, this stops MixNextBytes from mixing while
            // wavBytes and waveFormat are being replaced below.
            lock (threadLock)
            {
                byteCount = 0;
                isPlaying = false;
                repeat = false;
            }
            try
            {
                fileStream = new FileStream(this.fileName, FileMode.Open, FileAccess.Read);
                loadWavFile(fileStream, out waveFormat, out wavBytes);

                //To enable play of short snippets, pad to 10000 bytes
                if (wavBytes.Length < 10000)
                {
                    // Zero bytes are silence in 16-bit PCM, so a short clip plays and is followed
                    // by silence up to 10000 bytes.
                    byte[] wavBytes10000 = new byte[10000];
                    System.Buffer.BlockCopy(wavBytes, 0, wavBytes10000, 0, wavBytes.Length);
                    wavBytes = wavBytes10000;
                }
                ClientWarningManager.get().reportTrace("Wav input file set to: " + this.fileName);
                // Length in ms is bytes × 1000 / bytes per second with integer division. For
                // example, 10000 padded bytes at an AverageBytesPerSecond of 32000 give 312 ms.
                lock (threadLock)
                {
                    byteCount = 0;
                    isPlaying = true;
                    repeat = false;
                    //Calculate sound length in milliseconds
                    soundlength = (long)wavBytes.Length*1000 / waveFormat.AverageBytesPerSecond;
                }
                return true;
            }
            catch (Exception e)
            {
                ClientWarningManager.get().reportTrace(String.Format("Could not open/read wav file {0}. Error {1}", this.fileName, e.Message));
                soundlength = 0;
                return false;
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream.Dispose();
                }
            }
        }
  
        /// <summary>
        /// Adds the loaded sample to one block of outgoing 16-bit little-endian audio and advances
        /// byteCount by the number of bytes mixed. It returns data untouched when nothing is
        /// active, when a one-shot sample has ended, or on any exception. Mixing runs while
        /// isPlaying, repeat or ConfigManager.wavTxFromFile is true.
        /// </summary>
        public byte[] MixNextBytes(byte[] data, WaveFormat VCAwaveFormat)
        {
            int dataLength = data.Length;
            byte[] returnData = new byte[dataLength];

            try
            {
                lock (threadLock)
                {
                    if (isPlaying || repeat || ConfigManager.wavTxFromFile)
                    {
                        // At the end, a repeating sample wraps to byte 0 within the same call. A
                        // one-shot sample instead clears isPlaying, raises PlayFinished and passes
                        // data through.
                        if (byteCount >= wavBytes.Length)
                        {
                            ClientWarningManager.get().reportTrace(string.Format("End of sample reached"));
                            if (repeat)
                                byteCount = 0;
                            else
                            {
                                isPlaying = false;
                                OnPlayFinished(this);
                                return data;
                            }
                        }
                        // Mixes only as many bytes as both buffers hold. For example, with a
                        // 640-byte block and 200 bytes of sample left, 200 bytes are mixed and the
                        // other 440 bytes of returnData stay zero.
                        int mixLength = Math.Min(dataLength, wavBytes.Length - byteCount);
                        // Steps two bytes at a time. Each pair is one sample from data and one
                        // from wavBytes at the same offset, summed as floats and rounded back to
                        // short.
                        for (int i = 0; i < mixLength; i+=2)
                        {
                            //Add TXwav data and TX input data that was converted to short and back to byte array
                            BitConverter.GetBytes(
                                (short)Math.Round(
                                (float)BitConverter.ToInt16(data, i) +
                                (float)BitConverter.ToInt16(wavBytes, byteCount + i)
                                )
                                ).CopyTo(returnData, i);
                        }

                        byteCount += mixLength;
                    }
                    else
                        return data;
                }
            }
            catch (Exception e)
            {
                ClientWarningManager.get().reportTrace(String.Format("Exception: " + e.ToString()));
                return data;
            }
            return returnData;
        }


        /// <summary>
        /// Stores the format, name and samples on the instance and writes them from a background
        /// thread, so the caller returns at once. The array is referenced rather than copied, so
        /// any change to it before the thread writes it ends up in the file.
        /// </summary>
        public  void SaveWaveFile(WaveFormat wf, byte[] wavBytes, string fileName)
        {
            this.waveFormat = wf;
            this.fileName = fileName;
            this.wavBytes = wavBytes;

            ParameterizedThreadStart threadStart = new ParameterizedThreadStart(saveWaveFileProc);
            Thread procThread = new Thread(threadStart);
            procThread.IsBackground = true;
            procThread.Name = "WavSave";
            procThread.Priority = ThreadPriority.BelowNormal;
            procThread.Start();
        }

        private void saveWaveFileProc(object state)
        {
            //Create wavehdr and write it to file first
            byte[] headerArray = new byte[44];
            // Header fields go into a fixed 44-byte array first, so the file receives one header
            // write followed by one data write.
            MemoryStream headerMS = new MemoryStream(headerArray, 0, 44, true);
            UTF8Encoding utf8enc = new UTF8Encoding();
            FileStream fileStream = null;
            short PCMformat = 1;

            try
            {
                // An existing file of the same name is deleted first, before FileMode.Create opens
                // a new one.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                fileStream = new FileStream(fileName, FileMode.Create);
                headerMS.Write(utf8enc.GetBytes("RIFF"), 0, 4);                       // Riff [4]
                // The RIFF size counts everything after this field, which is 36 header bytes plus
                // the data. For example, 32000 data bytes give 32036 here and a 32044-byte file.
                headerMS.Write(BitConverter.GetBytes(wavBytes.Length+36), 0, 4);    // ChunkSize [8]
                headerMS.Write(utf8enc.GetBytes("WAVE"), 0, 4);                       // Wave [12]
                headerMS.Write(utf8enc.GetBytes("fmt "), 0, 4);                       // Chunk [16]
                headerMS.Write(BitConverter.GetBytes(16), 0, 4);                      // FormatSize [20]
                // Format code 1 marks uncompressed PCM. The channel, rate, byte-rate, alignment
                // and bit-depth fields are copied from waveFormat as given.
                headerMS.Write(BitConverter.GetBytes(PCMformat), 0, 2);               // AudioFormat [22]
                headerMS.Write(BitConverter.GetBytes(waveFormat.Channels), 0, 2);   // Channels [24]
                headerMS.Write(BitConverter.GetBytes(waveFormat.SamplesPerSecond), 0, 4);    // Sample Rate [28]
                headerMS.Write(BitConverter.GetBytes(waveFormat.AverageBytesPerSecond), 0, 4);   // ByteRate [32]
                headerMS.Write(BitConverter.GetBytes(waveFormat.BlockAlignment), 0, 2); // BlockAlign [34]
                headerMS.Write(BitConverter.GetBytes(waveFormat.BitsPerSample), 0, 2);  // BitsPerSample [36]
                headerMS.Write(utf8enc.GetBytes("data"), 0, 4);                       // Data [40]
                headerMS.Write(BitConverter.GetBytes(wavBytes.Length), 0, 4);       // DataSize [44]
                fileStream.Write(headerArray, 0, headerArray.Length);
                fileStream.Write(wavBytes, 0, wavBytes.Length);
            }
            catch (Exception e)
            {
                ClientWarningManager.get().reportError(string.Format("Error saving file {0}. Error {1}", fileName, e.Message));
                return;
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream.Dispose();
                }
                headerMS.Close();
                headerMS.Dispose();
                ClientWarningManager.get().reportTrace("RX Rec Wav file saved to: " + fileName);
            }
        }

        /// <summary>
        /// Toggles isPlaying, so a second call resumes from the current byteCount.
        /// </summary>
        internal void Pause()
        {
            this.isPlaying = !this.isPlaying;
        }

        /// <summary>
        /// Reads a canonical RIFF/WAVE header and returns the samples as 16-bit mono PCM at
        /// WaveParameters.SAMPLESEC, with waveFormat describing that result rather than the file.
        /// On any error it reports the exception and returns a default WaveFormat with null data.
        /// It closes fs in every case.
        /// </summary>
        public static void loadWavFile(FileStream fs, out WaveFormat waveFormat, out byte[] fileWavData)
        {
            try
            {

                BinaryReader reader = new BinaryReader(fs);

                // RIFF header
                reader.ReadInt32(); //in specification ChunkID i.e. RIFFHEADER
                // Used below as the upper bound of the chunk search.
                int chunkSize = reader.ReadInt32();
                reader.ReadInt32(); //in specification Format, i.e. WAVE_ID
                reader.ReadInt32(); //in specification SubChunk1ID, i.e FMT_ID

                // WAVE header
                int subChunk1Size = reader.ReadInt32();
                reader.ReadInt16(); //in specification AudioFormat (PCM=1)
                short numChannels = reader.ReadInt16();
                int sampleRate = reader.ReadInt32();
                reader.ReadInt32(); //in specification ByteRate
                short blockAlign = reader.ReadInt16();
                short bitsPerSampleISO = reader.ReadInt16();
                short bitsPerSampleActual = bitsPerSampleISO;

                // Counts header bytes to bound the chunk search, starting from a 16-byte fmt
                // chunk. An 18-byte fmt chunk carries a cbSize field followed by that many extra
                // bytes, which are skipped.
                int wavChunkHeaderSize = 16;
                if (subChunk1Size == 18)
                {
                    int cbSize = reader.ReadInt16();
                    reader.ReadBytes(cbSize);
                    wavChunkHeaderSize += 2;
                }

                //Skip chunks until the 'data' chunk
                int factChunkSize = 0;
                int identifier = 0;
                // Skips other chunks until the 'data' identifier appears. When it is found, its
                // size stays in factChunkSize and the reader sits on the first sample byte.
                while (identifier != 0x61746164 && wavChunkHeaderSize < chunkSize) //ASCII for 'data'
                {
                    identifier = reader.ReadInt32();
                    factChunkSize = reader.ReadInt32();
                    if (identifier != 0x61746164)
                    {
                        reader.ReadBytes(factChunkSize);
                        wavChunkHeaderSize += 8 + factChunkSize;
                    }
                }
                int dataChunkSize = factChunkSize;

                waveFormat = new WaveFormat();

                //If input wav is 8 bits per sample (unsigned PCM), convert it to 16bit pcm
                if (bitsPerSampleActual == 8)
                {
                    // 8-bit WAV samples are unsigned with 128 as silence. Subtracting 128 and
                    // shifting left by 8 maps them to signed 16-bit: 255 becomes 32512, 128
                    // becomes 0 and 0 becomes -32768. wavChunkHeaderSize is reused here as the
                    // output byte index.
                    byte[] tempWavData = reader.ReadBytes(dataChunkSize);
                    fileWavData = new byte[tempWavData.Length * 2];
                    
                    wavChunkHeaderSize = 0;
                    foreach (byte b in tempWavData)
                    {
                        BitConverter.GetBytes((short)((b - 128) << 8)).CopyTo(fileWavData, wavChunkHeaderSize);
                        wavChunkHeaderSize += 2;
                    }
                    //Double the block alignment - converted from 8bit to 16bit
                    waveFormat.BlockAlignment = (short)(blockAlign*2);
                   }
                else
                {
                    fileWavData = reader.ReadBytes(dataChunkSize);
                    waveFormat.BlockAlignment = blockAlign;
                }
                waveFormat.BitsPerSample = 16;

                //Merge samples from multiple channels by addition
                if (numChannels > 1)
                {
                    // Adds up all channels of each frame into one sample without averaging. For
                    // stereo, mono byte offset i reads the left sample at 2*i and the right sample
                    // at 2*i+2.
                    byte[] fileWavDataMono = new byte[fileWavData.Length / numChannels];
                    for (int i = 0; i < fileWavDataMono.Length; i += 2)
                    {
                        int ch;
                        float sample = 0;
                        for (ch = 0; ch < numChannels; ch++)
                        {
                            sample += BitConverter.ToInt16(fileWavData, i * numChannels + ch * 2);
                        }
                        BitConverter.GetBytes((short)Math.Round(sample)).CopyTo(fileWavDataMono, i);
                    }
                    fileWavData = fileWavDataMono;
                }
                waveFormat.Channels = 1;

                // The output rate is always WaveParameters.SAMPLESEC, whatever rate the file had.
                waveFormat.SamplesPerSecond = WaveParameters.SAMPLESEC; 
                //Interpolate to desired sample rate
                if (sampleRate < waveFormat.SamplesPerSecond)
                {
                    // Upsamples by linear interpolation. With a ratio of 2, output sample 3 lies
                    // at source position 1.5 and becomes the average of source samples 1 and 2.
                    // The second index is clamped to the last sample so the final outputs do not
                    // read past the end.
                    float ratio = (float)waveFormat.SamplesPerSecond/(float)sampleRate;
                    // The length is scaled by the ratio and rounded down to an even byte count, so
                    // every output slot holds a whole sample.
                    byte[] fileWavplus = new byte[(int)(fileWavData.Length *ratio)/2*2];

                    for (wavChunkHeaderSize=0; wavChunkHeaderSize < fileWavplus.Length; wavChunkHeaderSize += 2)
                    {
                        //Interpolate - can not just divide with ratio and round, end when we reach end
                        float pos = (float)(wavChunkHeaderSize / 2.0 / ratio);
                        float posFrac;
                        int pos0 = (int)pos;
                        posFrac = pos - pos0;

                        BitConverter.GetBytes((short)Math.Round((float)BitConverter.ToInt16(fileWavData, pos0 * 2)*(1-posFrac) + (float)BitConverter.ToInt16(fileWavData, Math.Min(pos0 * 2+2,fileWavData.Length-2))*(posFrac))).CopyTo(fileWavplus, wavChunkHeaderSize);
                    }
                    fileWavData = fileWavplus;
                }
                else if (sampleRate > waveFormat.SamplesPerSecond)
                {
                    //Skip indices, keep amplitude
                    float ratio = (float)sampleRate / (float)waveFormat.SamplesPerSecond;
                    // Downsamples by taking the source sample at floor(k × ratio), with no
                    // filtering. With a ratio of 2, output samples 0, 1 and 2 take source samples
                    // 0, 2 and 4.
                    byte[] fileWavplus = new byte[(int)(fileWavData.Length / ratio) / 2*2];
                    for (wavChunkHeaderSize = 0; wavChunkHeaderSize < fileWavplus.Length; wavChunkHeaderSize += 2)
                    {
                        BitConverter.GetBytes((short)Math.Round((float)BitConverter.ToInt16(fileWavData, (int)(wavChunkHeaderSize / 2.0 * ratio) * 2))).CopyTo(fileWavplus, wavChunkHeaderSize);
                    }
                    fileWavData = fileWavplus;
                }
                // Two bytes per sample for 16-bit mono, so a rate of 16000 gives 32000 bytes per
                // second.
                waveFormat.AverageBytesPerSecond = waveFormat.SamplesPerSecond * 2; //samplesPerSecond x channels x bits/sample )/8
            }
            catch (Exception e)
            {
                ClientWarningManager.get().reportException(e, "Error opening/reading.");
                waveFormat = new WaveFormat();
                fileWavData = null;
                return;
            }
            finally
            {
                // The caller's stream is closed here even on success, so it cannot be reused after
                // this call.
                fs.Close();
                fs.Dispose();
            }
        }

        /// <summary>
        /// Returns the cached converted copy when one exists. Otherwise it runs ConvertAudio, which
        /// returns the source path itself when conversion fails.
        /// </summary>
        public static string GetConvertedVersion(string filename)
        {
            string convertedfolder = GetConvertedAudioFolderPath();
            string convertedfile = convertedfolder + Path.DirectorySeparatorChar + ConvertedFileName(filename);

            if (!File.Exists(convertedfile))
            {
                convertedfile = ConvertAudio(filename);
            }
            return convertedfile;
        }
        /// <summary>
        /// The converted copy's name keeps the base name and adds a code of the full source path, so
        /// a.mp3 and a.wav, or one name in two folders, get copies of their own.
        /// </summary>
        private static string ConvertedFileName(string filename)
        {
            // Lower-casing the full path means differently cased spellings of the same path share
            // one copy. The hash is printed as 8 hex digits, so a.mp3 becomes a_, then those
            // digits, then .wav.
            return Path.GetFileNameWithoutExtension(filename) + "_" + ((uint)Path.GetFullPath(filename).ToLowerInvariant().GetHashCode()).ToString("x8") + ".wav";
        }

        /// <summary>
        /// Converts audio file to 16 bit, 16 kSa/s. Conversion is made with sox and opusdec. Paths to these are determined in methods below
        /// </summary>
        public static string ConvertAudio(string filename)
        {
            // Returns the source path unchanged whenever conversion cannot be done, so callers
            // always get back a file name they can try to open.
            string AudioConverterPath = GetAudioConverterPath();
            string OpusDecoderPath = GetOpusDecoderPath();
            if (AudioConverterPath == null)
            {
                ClientWarningManager.get().reportTrace("File could not be converted to standard format. Audio conversion application not found");
                return filename;
            }
            string convertedPath = GetConvertedAudioFolderPath();
            string convertedFilename = Path.Combine(convertedPath, ConvertedFileName(filename));
            
            if (!System.IO.Directory.Exists(convertedPath))
            {
                System.IO.Directory.CreateDirectory(convertedPath);
            }

            // Paths with characters above 0xFF or a '%' are not put on the command line. Instead
            // the file is copied to fixed ASCII names in the conversion folder, converted there,
            // and moved to its real cached name afterwards.
            bool containsNonAsciiChars = ContainsUnicodeCharacters(filename) || filename.IndexOf('%') >= 0;
            string fromFilename = filename;
            string toFilename = convertedFilename;

            if (containsNonAsciiChars)
            {
                //Use temp directory with standard ASCII here instead
                fromFilename = Path.Combine(convertedPath, "SoundToConvert.wav");
                toFilename = Path.Combine(convertedPath, "SoundConverted.wav");
                try
                {
                    if (File.Exists(fromFilename))
                    {
                        File.Delete(fromFilename);
                    }
                    if (File.Exists(toFilename))
                    {
                        File.Delete(toFilename);
                    }
                    File.Copy(filename, fromFilename);
                }
                catch (Exception e)
                {
                    ClientWarningManager.get().reportTrace(String.Format("File could not be converted to standard format. Access denied.",e.ToString()));
                    return filename;
                }
            }

            ProcessStartInfo start = new ProcessStartInfo();
            start.CreateNoWindow = true;
            start.UseShellExecute = false;
            // Runs through cmd.exe so the opus case can pipe opusdec into sox. The whole /C
            // command is wrapped in an extra pair of quotes because cmd strips the outer pair when
            // the line starts with a quote, which keeps the inner quoted paths intact.
            start.FileName = "cmd.exe";               // Specify exe name.
            start.WorkingDirectory = Path.GetDirectoryName(fromFilename);
            start.WindowStyle = ProcessWindowStyle.Hidden;
            start.RedirectStandardOutput = true;
            
            // The extension comes from the source name and is compared case-sensitively, so only
            // an exact ".opus" takes the opusdec route.
            if (Path.GetExtension(filename) == ".opus")
            {
                //For opus files, decode with opusdec and pipe the result to sox
                start.Arguments = String.Format("/C \"\"{0}\" \"{1}\" --force-wav --rate 16000 --quiet - | \"{2}\" -t wav - --rate 16k -b 16 -c 1 \"{3}\"\"", OpusDecoderPath, fromFilename, AudioConverterPath, toFilename);
            }
            else
            {
                //For all other formats
                start.Arguments = String.Format("/C \"\"{0}\" \"{1}\" --rate 16k -b 16 -c 1 \"{2}\"\"", AudioConverterPath, fromFilename, toFilename);
            }

            try
            {
                using (Process exeProcess = new Process())
                {
                    DateTime Tstart = DateTime.Now;
                    TimeSpan stopwatch = (TimeSpan) (Tstart - Tstart);
                    exeProcess.StartInfo = start;
                    exeProcess.Start();
                    // Polls without sleeping until the process exits or 10 seconds pass. On
                    // timeout, the source path is returned.
                    while (!exeProcess.HasExited && (stopwatch.TotalMilliseconds < 10 * 1000))
                    {
                        stopwatch = (TimeSpan) (DateTime.Now - Tstart);
                    }
                    if (stopwatch.TotalMilliseconds >= 10 * 1000)
                    {
                        ClientWarningManager.get().reportTrace("File could not be converted to standard format. Timeout.");
                        return filename;
                    }
                }
			}
            catch
            {
                // Any failure to start or watch the process also returns the source path.
                return filename;
            }
            // In the copied-file case, the move from SoundConverted.wav to the hashed name fails
            // if no output was produced or the target already exists, and then the source path is
            // returned.
            if (containsNonAsciiChars)
            {
                // Move file back to correct folder, possibly with special characters
                if (!Move(toFilename, convertedFilename))
                {
                    ClientWarningManager.get().reportTrace("File could not be converted to standard format. Access denied");
                    return filename;
                }
            }
            GC.Collect();
            return convertedFilename;
        }


        private static bool Move(string from, string to)
        {
            try
            {
                System.IO.File.Move(from, to);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public static bool ContainsUnicodeCharacters(string input)
        {
            // Characters up to 0xFF, Latin-1 letters included, count as plain here; only higher
            // code points return true.
            return input.Any(c =>  c > 0xFF);
        }

         public static string GetAudioConverterPath()
        {
            // sox.exe is expected in a converters subfolder of the application directory. The path
            // is built whether or not the file exists, so it is never null.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "converters\\sox.exe");
        }

        public static string GetOpusDecoderPath()
        {
            string audioConverterPath = GetAudioConverterPath();
            if (audioConverterPath == null)
                return null;
            // opusdec.exe is looked up next to sox.exe.
            return Path.GetDirectoryName(audioConverterPath)+Path.DirectorySeparatorChar+"opusdec.exe";
        }

        public static string GetConvertedAudioFolderPath()
        {
            // A per-user folder under the roaming application data folder. The cache lookup,
            // ConvertAudio and the clearing thread all use this same path.
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "VCA" + Path.DirectorySeparatorChar + "AudioConversion";
        }

        /// <summary>
        /// Clears directory with converted audio on separate thread
        /// </summary>
        public static void StartClearingAudioConversionFolder()
        {
            // A background thread, so slow deletes neither block the caller nor keep the process
            // alive at exit.
            Thread thread = new Thread(ClearAudioConversionFolder);
            thread.IsBackground = true;
            thread.Name = "WavClear";
            thread.Start();
        }

        /// <summary>
        /// Clears all converted audio files from VCA
        /// </summary>
        private static void ClearAudioConversionFolder()
        {
            DirectoryInfo di = new DirectoryInfo(GetConvertedAudioFolderPath());
            if (di.Exists)
            {
                // Files that cannot be deleted, such as one still open, are skipped silently, and
                // subfolders are left in place.
                foreach (FileInfo file in di.GetFiles())
                {
                    try
                    {
                        file.Delete();
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }
    }
}
