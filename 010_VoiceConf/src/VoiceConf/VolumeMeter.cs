/*
 * Keeps a rolling window of recent level values for each channel name, ignoring case, and turns
 * their mean into a log-scaled meter reading. A Windows Forms timer pushes a zero into every
 * channel every 20 ms, so a channel that stops getting values decays toward zero. All access goes
 * through TimedLock on the dictionary. Its ticks are raised through the message loop of the thread
 * that created the meter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Aldetra.Threading;
using System.Threading;

namespace VoiceConf
{
    public class VolumeMeter
    {
       Dictionary<string, Queue<float>> meterCollection;
        System.Windows.Forms.Timer zeroTimer;

        public VolumeMeter()
        {
            meterCollection = new Dictionary<string, Queue<float>>(StringComparer.OrdinalIgnoreCase);

            zeroTimer = new System.Windows.Forms.Timer();
            zeroTimer.Tick += new EventHandler(zeroTimer_Tick);
            zeroTimer.Interval = 20;
            zeroTimer.Start();
        }

        void zeroTimer_Tick(object sender, EventArgs e)
        {
            using (TimedLock.Lock(meterCollection))
            {
                foreach (KeyValuePair<string, Queue<float>> entry in meterCollection)
                {
                    AddValue(entry.Key, 0);
                }
            }


        }

        public void AddValue(string channel, float value)
        {
            Queue<float> queue;
            using (TimedLock.Lock(meterCollection))
            {
                if (!meterCollection.ContainsKey(channel))
                {
                    queue = new Queue<float>(50);
                    meterCollection.Add(channel, queue);
                }
                else
                {
                    queue = meterCollection[channel];
                }

                // Values are capped at 32767 before being stored.
                queue.Enqueue(value < 32767 ? value : 32767); //prevent overflow        

                // Dequeuing once the count reaches 50 keeps at most 49 values, and a queue never
                // drops below one value, so GetVolume never divides by zero.
                if (queue.Count >= 50)
                {
                    queue.Dequeue();
                }
            }
        }

        /// <summary>
        /// Returns 0 for an unknown channel or a mean of 1 or less, which also keeps Log10 away
        /// from values of zero or below. Otherwise it returns log10(mean) / 3 * 100: a mean of 100
        /// gives about 66.7, 1000 gives 100, and the cap of 32767 gives about 150.5, so results
        /// above 100 are possible.
        /// </summary>
        public float GetVolume(string channel)
        {
            Queue<float> queue;

            double val = 0;

            using (TimedLock.Lock(meterCollection))
            {
                if (!meterCollection.ContainsKey(channel))
                {
                    return 0;
                }

                queue = meterCollection[channel];

                foreach (float peak in queue)
                {
                    val += (peak);
                }

                val /= queue.Count;
            }
			
			if (val <= 1)
			{
				return 0;
			}

            // override to increase volume
            return (float)(Math.Log10(val) / 3.0) * 100;
        }
    }
}
