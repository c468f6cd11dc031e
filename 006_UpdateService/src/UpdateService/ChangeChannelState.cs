/*
 * Drives Wi-Fi channel changes through a small state machine in which every request and every
 * timer tick goes through channelEvent under one lock. SetChannel, CycleChannels and Cancel each
 * arm the same 2-second changeChannelTimer, and its tick (SetChannelTimer) does the actual work
 * for whichever delayed state is current. A plain change can arm fallbackTimer, which returns to a
 * fallback channel unless ConfirmChannelChange arrives first. Cycling walks a queue of channels,
 * advancing on a confirmation of the channel just reached or on cycleChannelsTimer ticks spaced at
 * least 10 seconds apart. Each switch runs on its own thread, and CurrentChannel stays null until
 * the switch reports back through OnChangeChannelDone.
 */
using System;
using System.Timers;
using System.Collections.Generic;
using System.Threading;
using Timer = System.Timers.Timer;

namespace UpdateService
{
    class ChangeChannelState
    {
        /// <summary>
        /// The three timer events are raised only by the Elapsed handlers below, which call
        /// channelEvent the same way external callers do.
        /// </summary>
        public enum ChannelEvent { SetChannel, SetChannelTimer, FallbackTimer, ConfirmChannelChange, CycleChannels, CycleChannelsTimer, Cancel };
        enum ChannelState { Idle, DelayedSetChannel, DelayedFallback, DelayedCycleChannels, DelayedCancel, CycleChannels}
        
        ChannelState? state;

        Timer changeChannelTimer;
        /// <summary>
        /// Arguments saved by SetChannel and used when changeChannelTimer fires 2 seconds later;
        /// CycleChannels also reuses changeChannelFallbackChannel.
        /// </summary>
        uint changeChannel;
        uint changeChannelFallbackChannel;
        double changeChannelFallbackTimeout;

        Timer fallbackTimer;
        /// <summary>
        /// Channel to return to on a fallback timeout or a Cancel; 0 means there is none, and every
        /// use is guarded by a check for a value above 0.
        /// </summary>
        uint fallbackChannel;

        Timer cycleChannelsTimer;
        Queue<uint> cycleChannels;
        /// <summary>
        /// Set on every cycling step and compared by the CycleChannelsTimer branch to keep steps at
        /// least 10000 ms apart.
        /// </summary>
        DateTime cycleChannelsLastChange = DateTime.MinValue;

        object changeChannelSync = new object();
        /// <summary>
        /// Null from the moment a switch starts until OnChangeChannelDone reports the channel, so a
        /// confirmation that arrives in between is ignored while cycling.
        /// </summary>
        uint? currentChannel;
        public uint? CurrentChannel
        {
            get 
            {
                lock (changeChannelSync)
                {
                    return currentChannel;
                }
            }
        }

        public ChangeChannelState()
        {
            state = ChannelState.Idle;

            changeChannelTimer = new Timer();
            changeChannelTimer.AutoReset = false;
            // Single-shot 2000 ms delay shared by SetChannel, CycleChannels and Cancel; whichever
            // event started it last decides what its tick does.
            changeChannelTimer.Interval = 2000.0;
            changeChannelTimer.Enabled = false;
            changeChannelTimer.Elapsed += new ElapsedEventHandler(changeChannelTimer_Elapsed);

            fallbackTimer = new Timer();
            fallbackTimer.AutoReset = false;
            fallbackTimer.Enabled = false;
            fallbackTimer.Elapsed += new ElapsedEventHandler(fallbackTimer_Elapsed);

            cycleChannelsTimer = new Timer();
            // Repeats at the interval given by the CycleChannels event until the queue drains or
            // another event stops it.
            cycleChannelsTimer.AutoReset = true;
            cycleChannelsTimer.Enabled = false;
            cycleChannelsTimer.Elapsed += new ElapsedEventHandler(cycleChannelsTimer_Elapsed);
        }

        /// <summary>
        /// Expected arguments: SetChannel takes (uint channel, uint fallback channel, double
        /// fallback timeout in ms), ConfirmChannelChange takes (uint channel), and CycleChannels
        /// takes (uint[] channels, double interval in ms); unboxing a different type, such as an
        /// int, throws InvalidCastException.
        /// </summary>
        public void channelEvent(ChannelEvent channelEvent, params object[] list)
        {
            // Timer ticks arrive on thread-pool threads, so the lock keeps them from interleaving
            // with callers; a tick already queued before a Stop still gets here and is filtered by
            // the state checks.
            lock (changeChannelSync)
            {
                switch (channelEvent)
                {
                    case ChannelEvent.SetChannel:
                        // A new request discards any pending delay, fallback or cycle, so only the
                        // latest SetChannel takes effect.
                        changeChannelTimer.Stop();
                        fallbackTimer.Stop();
                        cycleChannels = null;
                        cycleChannelsTimer.Stop();
                        
                        changeChannel = (uint)list[0];
                        changeChannelFallbackChannel = (uint)list[1];
                        changeChannelFallbackTimeout = (double)list[2];

                        // Restarting the timer resets the full 2 seconds, so repeated SetChannel
                        // calls within that time switch only once, to the last channel given.
                        changeChannelTimer.Start();
                        
                        state = ChannelState.DelayedSetChannel;
                        break;

                    case ChannelEvent.SetChannelTimer:
                        if (state == ChannelState.DelayedSetChannel)
                        {
                            // For example, SetChannel(6, 1, 30000.0) switches to 6 after 2 s and
                            // then back to 1 after another 30 s unless ConfirmChannelChange comes
                            // first; a fallback of 0 just switches and goes Idle.
                            if (changeChannelFallbackChannel > 0)
                            {
                                fallbackChannel = changeChannelFallbackChannel;
                                fallbackTimer.Interval = changeChannelFallbackTimeout;
                                fallbackTimer.Start();

                                InternalChangeChannel(changeChannel);

                                state = ChannelState.DelayedFallback;
                            }
                            else
                            {
                                InternalChangeChannel(changeChannel);
                                
                                state = ChannelState.Idle;
                            }
                        }
                        else if (state == ChannelState.DelayedCycleChannels)
                        {
                            // After CycleChannels the queue holds at least one channel; if it has
                            // been cleared, the state simply goes Idle.
                            if (cycleChannels != null)
                            {
                                // The last channel in the list becomes the target for a later
                                // Cancel; CycleChannels has already zeroed fallbackChannel, so
                                // with a 0 there is no return channel.
                                if (changeChannelFallbackChannel > 0)
                                {
                                    fallbackChannel = changeChannelFallbackChannel;
                                }

                                state = ChannelState.CycleChannels;
                                // The first channel is switched to at once, and the repeating
                                // timer drives the rest.
                                cycleChannelsTimer.Start();
                                CycleChannelsNext();
                            }
                            else
                            {
                                state = ChannelState.Idle;
                            }
                        }
                        else if (state == ChannelState.DelayedCancel)
                        {
                            // Cancel ends here: the radio goes back to the remembered fallback
                            // channel, if any, and the fallback is then forgotten.
                            if (fallbackChannel > 0)
                            {
                                InternalChangeChannel(fallbackChannel);
                            }
                            fallbackChannel = 0;
                            state = ChannelState.Idle;
                        }
                        break;

                    // Confirming during the fallback window keeps the new channel by stopping the
                    // pending return.
                    case ChannelEvent.ConfirmChannelChange:
                        if (state == ChannelState.DelayedFallback)
                        {
                            fallbackTimer.Stop();
                            state = ChannelState.Idle;
                        }
                        else if (state == ChannelState.CycleChannels)
                        {
                            if (cycleChannels != null)
                            {
                                // Advances early only when the confirmed channel matches the one
                                // last reached; restarting the timer after the step gives the next
                                // channel a full interval.
                                if (currentChannel.HasValue)
                                {
                                    uint confirmedChannel = (uint)list[0];
                                    if (confirmedChannel == currentChannel.Value)
                                    {
                                        cycleChannelsTimer.Stop();
                                        CycleChannelsNext();
                                        cycleChannelsTimer.Start();
                                    }
                                }
                            }
                            else
                            {
                                state = ChannelState.Idle;
                            }
                        }
                        break;

                    // A fallback tick that arrives after another event has changed the state does
                    // nothing.
                    case ChannelEvent.FallbackTimer:
                        if (state != ChannelState.DelayedFallback)
                        {
                            break;
                        }

                        if (fallbackChannel > 0)
                        {
                            InternalChangeChannel(fallbackChannel);
                        }
                        state = ChannelState.Idle;
                        break;

                    case ChannelEvent.CycleChannels:
                        // Clears any SetChannel target and any earlier fallback before the new
                        // cycle starts.
                        changeChannel = 0;
                        fallbackChannel = 0;
                        changeChannelTimer.Stop();
                        fallbackTimer.Stop();
                        cycleChannelsTimer.Stop();
                        cycleChannelsTimer.Interval = (double)list[1];

                        uint[] channels = (uint[])list[0];
                        // An empty list leaves every timer stopped and goes straight to Idle.
                        if (channels.Length == 0)
                        {
                            state = ChannelState.Idle;
                        }
                        else
                        {
                            // For example, channels {1, 6, 11} store 11 as the channel to return
                            // to on Cancel.
                            changeChannelFallbackChannel = channels[channels.Length - 1];

                            cycleChannels = new Queue<uint>(channels.Length);
                            foreach (uint channel in channels)
                            {
                                cycleChannels.Enqueue(channel);
                            }

                            changeChannelTimer.Start();
                            state = ChannelState.DelayedCycleChannels;
                        }
                        break;

                    case ChannelEvent.CycleChannelsTimer:
                        if (state != ChannelState.CycleChannels)
                        {
                            break;
                        }

                        if (cycleChannels != null)
                        {
                            // For example, with a 5000 ms interval, a tick 5 s after a switch is
                            // skipped and the tick at 10 s advances, so the real step time is at
                            // least 10 s whatever the interval.
                            double diffTime = (DateTime.Now - cycleChannelsLastChange).TotalMilliseconds;
                            if (diffTime < 10000)
                            {
                                // Give manikin at least 10 seconds to switch channel.
                                break;
                            }
                            else
                            {
                                CycleChannelsNext();
                            }
                        }
                        else
                        {
                            state = ChannelState.Idle;
                        }
                        break;

                    case ChannelEvent.Cancel:
                        // Cancel also waits the 2-second delay; the DelayedCancel branch of
                        // SetChannelTimer then switches to fallbackChannel.
                        changeChannel = 0;
                        changeChannelTimer.Stop();
                        fallbackTimer.Stop();
                        cycleChannels = null;
                        cycleChannelsTimer.Stop();

                        changeChannelTimer.Start();

                        state = ChannelState.DelayedCancel;
                        break;
                };
            }
        }

        /// <summary>
        /// Clearing currentChannel marks a switch as in progress; WifiControl.ChangeChannel runs on
        /// a new thread, so channelEvent returns at once and does not hold the lock while the
        /// switch runs.
        /// </summary>
        void InternalChangeChannel(uint channel)
        {
            currentChannel = null;

            Thread changeChannelThread = new Thread(() => 
            {
                Wifi.Library.WifiControl.ChangeChannel(channel, OnChangeChannelDone); 
            });
            changeChannelThread.Start();
        }

        /// <summary>
        /// Called from the switching thread, so it takes the same lock before publishing the
        /// channel.
        /// </summary>
        private void OnChangeChannelDone(uint channel)
        {
            lock (changeChannelSync)
            {
                currentChannel = channel;
            }
        }

        void changeChannelTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            channelEvent(ChannelEvent.SetChannelTimer);
        }

        void fallbackTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            channelEvent(ChannelEvent.FallbackTimer);
        }

        private void cycleChannelsTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            channelEvent(ChannelEvent.CycleChannelsTimer);
        }

        /// <summary>
        /// Requires a non-empty queue and the lock held. When the last channel has been dequeued,
        /// cycling ends and the state goes Idle, but fallbackChannel stays set for a later Cancel.
        /// </summary>
        void CycleChannelsNext()
        {
            uint channel = cycleChannels.Dequeue();
            InternalChangeChannel(channel);
            cycleChannelsLastChange = DateTime.Now;
            
            if (cycleChannels.Count <= 0)
            {
                cycleChannelsTimer.Stop();
                cycleChannels = null;
                state = ChannelState.Idle;
            }
        }
    }
}
