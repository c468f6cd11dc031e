using System;
using System.IO;


namespace VoiceConf
{
    public class AudioPlayer
    {
        private PlaySnd       player;
        private FileStream    audioFile;
        private byte[]        fileData;
        private byte[]        buffer;
        private int           BUFFERSIZE;
        private int           bytesRead;
        private int           srcIndex;
        private String        filename;
        private long          packetId;
        private bool          paused;       // flag indicating if playback has been paused
        private bool          lastBufferWasSilence;
        private bool          isStopping;

        public AudioPlayerChannel Channel { get; set; }

        /// <summary>
        /// Constructing an instance of a AudioPlayer object 
        /// You have to specify the filename of the inputfile to play.
        /// The output will be the player channel where the sound will be sendt to
        /// </summary>
        /// <param name="playerObj">Player the sound is added to</param>
        /// <param name="channel">Channel the sound should be sendt to</param>
        /// <param name="filename">Inputfile to play</param>
        /// <param name="soundlength">Length of the sound in ms</param>
        public AudioPlayer(PlaySnd playerObj, AudioPlayerChannel channel, String filename, out long soundlength)
        {
            player = playerObj;
            this.BUFFERSIZE = playerObj.PlaybackBufferSize;
            this.buffer = new byte[BUFFERSIZE];
            this.packetId = 0;
            this.filename = filename;
            this.Channel = channel; 

            soundlength = 0;
            
            #region "Set up input-file"
            try
            {
                audioFile = new FileStream(WavHandler.GetConvertedVersion(filename), FileMode.Open, FileAccess.Read);

                byte[] audioFileData;
                SlimDX.Multimedia.WaveFormat audioFileWaveFormat;

                WavHandler.loadWavFile(audioFile, out audioFileWaveFormat, out audioFileData);

                // The file data goes after 1280 zero bytes (new arrays are zeroed), so every
                // playback starts with that stretch of silence.
                fileData = new byte[audioFileData.Length + 1280];

                Array.Copy(audioFileData, 0, fileData, 1280, audioFileData.Length);

                // The length includes the leading silence, e.g. 17280 bytes at 16000 bytes/s gives
                // 1080 ms. The long cast keeps the product from overflowing int.
                soundlength = ((long)fileData.Length * 1000) / audioFileWaveFormat.AverageBytesPerSecond;

                bytesRead = fileData.Length;

            }
            catch (System.Exception)
            {
                // Any failure while opening or parsing ends up here, not only a missing file, and
                // the inner exception is dropped.
                throw new Exception("ERROR in VCA AudioPlayer: Audio inputfile " + filename + " not found!!");
            }
            finally
            {
                // The stream is closed, but audioFile stays non-null: addAudioData treats that as
                // "file loaded" until playback finishes.
                if (audioFile != null)
                    audioFile.Close();
            }
            #endregion
        }
        /// <summary>
        /// Delete player instance
        /// </summary>
        ~AudioPlayer()
        {
            
        }   
        /// <summary>
        /// Method called whenever a packet with media should be sendt to the stack. 
        /// Use to read a datapacket from a file, given in the constructor
        /// </summary>
        /// <returns>the status of the player after adding the data</returns>
        public AudioPlayerStatus addAudioData()
        {
            AudioPlayerStatus audioPlayerStatus = AudioPlayerStatus.OK;
            if (audioFile == null)
            {
                return AudioPlayerStatus.NO_FILE_SPECIFIED;
            }
            // The channel name is both the sender id and the key RemoveFromList uses.
            string senderid = Channel.ToString();
            if (!paused && !isStopping)
            {
                // The last chunk is zero-padded to a full buffer. Once the data is used up, one
                // all-silent buffer is still sent, and FINISHED comes on the call after that.
                int bytesToCopy = Math.Min(BUFFERSIZE, fileData.Length - srcIndex);

                                   Array.Copy(fileData, srcIndex, buffer, 0, bytesToCopy);
                if( bytesToCopy < BUFFERSIZE )
                {
                       for (int i = bytesToCopy; i < BUFFERSIZE; i++)
                       {
                           buffer[i] = 0;
                       }
                }
               srcIndex += bytesToCopy;

               player.AddData(buffer, senderid, packetId++, senderid, NetDataLib.FormatterType.PCM_UNCOMPRESSED, false);
               this.lastBufferWasSilence = false;

               if (bytesToCopy == 0)
               {
                   isStopping = true;
               }
            }
            else if (paused && !lastBufferWasSilence) 
            {
                    player.RemoveFromList(senderid);
                    lastBufferWasSilence = true;
            }
            else if (isStopping)
            {
                player.RemoveFromList(senderid);
                // Clearing audioFile makes later calls return NO_FILE_SPECIFIED.
                audioFile = null;
                srcIndex = 0;
                audioPlayerStatus = AudioPlayerStatus.FINISHED;
 
            }
                    return audioPlayerStatus;
                
        }

        internal void Pause()
        {
                // Each call toggles, so calling it twice resumes playback.
                paused = !paused;
        }

        public void Stop()
        {
                this.isStopping = true;
        }
    }
}
