/*
 * Processes float audio buffers and hands out zero-filled byte buffers for silence. A fade in or
 * out is spread as one linear ramp over several consecutive buffers. Call initFadeSound first to
 * reset the position, then call fadeSound once per buffer. Each call scales its buffer by the next
 * slice of the ramp cached in fFadeBuffer, and fadingSound is cleared once the requested number of
 * buffers has been faded.
 */
namespace VoiceConf
{
    public class SoundFilter
    {
        private string channelID;

        public enum FadeDirection { In, Out }

        /// <summary>
        /// Starts at 100 bytes and is replaced by getSilentBuffer whenever a buffer of another
        /// length is asked for.
        /// </summary>
        private byte[] silentBuffer = new byte[100];

        public bool lastBufferWasSilent;
        public bool fadingSound;

        private int numFadedBuffers;
        
        private float[] fFadeBuffer;
        private FadeDirection fFadeDirection;

        public SoundFilter(string channelID_)
        {
            channelID = channelID_;
        }

        /// <summary>
        /// Callers asking for the same length get the same array instance back.
        /// </summary>
        public byte[] getSilentBuffer(byte[] playBuffer)
        {
            if (playBuffer.Length != silentBuffer.Length)
            {
                silentBuffer = new byte[playBuffer.Length];
            }
            return silentBuffer;
        }

        /// <summary>
        /// Without this reset, fadeSound would keep reading the ramp from where the previous fade
        /// stopped.
        /// </summary>
        public void initFadeSound()
        {
            numFadedBuffers = 0;
            fadingSound = true;
        }
        
        private float[] getFadeBuffer(float[] playBuffer, int numBuffersToFade, FadeDirection direction)
        {
            // The ramp is rebuilt only when the total length or the direction changes; it spans
            // every buffer of the fade, e.g. 160 samples over 5
            // buffers gives 800 steps.
            if (fFadeBuffer == null || fFadeBuffer.Length != playBuffer.Length * numBuffersToFade || fFadeDirection != direction)
            {
                fFadeBuffer = new float[playBuffer.Length * numBuffersToFade];
                fFadeDirection = direction;

                // With 800 steps, the step is 0.00125.
                float amountToIncrease = 1.0f / (float)fFadeBuffer.Length;

                if (direction == FadeDirection.In)
                {
                    for (int i = 0; i < fFadeBuffer.Length; i++)
                    {
                        // The fade-in runs from one step up to exactly 1.0: 0.00125 at i=0 and 1.0
                        // at i=799.
                        float fadeAmount = ((float)i * amountToIncrease) + amountToIncrease;
                        
                        fFadeBuffer[i] = fadeAmount;
                    }
                }

                if (direction == FadeDirection.Out)
                {
                    for (int i = 0; i < fFadeBuffer.Length; i++)
                    {
                        float fadeAmount = ((float)i * amountToIncrease) + amountToIncrease;
                        
                        // The fade-out runs from 1 minus one step down to 0.
                        fFadeBuffer[i] = 1.0f - fadeAmount;
                    }
                }
            }
            
            return fFadeBuffer;
        }
        
        public float[] fadeSound(float[] playBuffer, int numBuffersToFade, FadeDirection direction)
        {
            getFadeBuffer(playBuffer, numBuffersToFade, direction);

            for(int i=0; i<playBuffer.Length; i++) 
            {
                float processedPCM = 0;
                // Buffer n reads ramp slice n*len onward; the third 160-sample buffer starts at
                // index 320.
                int fadeBufferIndex = (numFadedBuffers*playBuffer.Length) + i;
                // Samples past the end of the ramp become 0, so calls made after the fade has
                // finished output silence.
                if (fadeBufferIndex < fFadeBuffer.Length)
                {
                    processedPCM = (float)(playBuffer[i] * fFadeBuffer[fadeBufferIndex]);
                }
                playBuffer[i] = processedPCM;
            }

            numFadedBuffers++;

            if (numFadedBuffers == numBuffersToFade)
            {
                fadingSound = false;
            }

            // The input array is scaled in place and returned.
            return playBuffer;
        }

        public float[] reverseBuffer(float[] playBuffer)
        {
            float[] reverseBuffer = new float[playBuffer.Length];
            for (int i = 0; i < playBuffer.Length; i++)
            {
                // Builds a new array, leaving playBuffer unchanged.
                reverseBuffer[i] = playBuffer[playBuffer.Length - 1 - i];
            }
            return reverseBuffer;
        }
    }
}
