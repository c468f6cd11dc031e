using System;
using System.Linq;

namespace VoiceConf
{
    /// <summary>
    /// A container for Recording Status Information, which keeps track of a number of boolean variables
    /// used during recording sessions
    /// </summary>
    public class RecordingStatus : ICloneable
    {

        #region "Constructors"

        /// <summary>
        /// A constructor to initialise a RecordingStatus object which keeps track of the sources
        /// that are being recorded
        /// </summary>
        /// <param name="fromMic">If true, recording of raw audio from Mic is enabled</param>
        /// <param name="fromWav">If true, recording of raw audio from a Wav File is enabled</param>
        /// <param name="fromRemote">If true, recording of raw audio from Remote party is enabled</param>
        public RecordingStatus(bool fromMic, bool fromWav, bool fromRemote)
        {
            // Each source is tracked on its own; IsRecording is true if any of them is enabled.
            IsRecordingFromMic = fromMic;
            IsRecordingFromWav = fromWav;
            IsRecordingFromRemote = fromRemote;
        }

        #endregion

        #region "Public Properties"

        /// <summary>
        /// If true, recording of raw audio from Mic is enabled
        /// </summary>
        public bool IsRecordingFromMic
        {
            get;
            private set;
        }

        /// <summary>
        /// If true, recording of raw audio from a Wav File is enabled
        /// </summary>
        public bool IsRecordingFromWav
        {
            get;
            private set;
        }

        /// <summary>
        /// If true, recording of raw audio from Remote party is enabled
        /// </summary>
        public bool IsRecordingFromRemote
        {
            get;
            private set;
        }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// If true, recording of any source is enabled
        /// </summary>
        public bool IsRecording
        {
            get
            {
                // All three flags false means no source is recording.
                return (IsRecordingFromMic || IsRecordingFromWav || IsRecordingFromRemote);
            }
        }

        /// <summary>
        /// Method to facilitate debugging, dumps the state of each variable into a string
        /// which can then be printed to debug
        /// </summary>
        /// <returns>a formatted string with the state of each source</returns>
        public override string ToString()
        {
            return "Mic: " + IsRecordingFromMic.ToString() +
                " Wav: " + IsRecordingFromWav.ToString() +
                " Remote: " + IsRecordingFromRemote.ToString();
        }

        /// <summary>
        /// Disables recording from the given sources
        /// </summary>
        /// <param name="mic">If true, disable recording audio from the Mic</param>
        /// <param name="wav">If true, disable recording audio from the Wav</param>
        /// <param name="remote">If true, disable recording audio from the Remote party</param>
        internal void Disable(bool mic, bool wav, bool remote)
        {
            // Passing false for a source leaves it unchanged, so one source can be turned off
            // without touching the others.
            if(mic && IsRecordingFromMic)
            {
                IsRecordingFromMic = false;
            }
            if(wav && IsRecordingFromWav)
            {
                IsRecordingFromWav = false;
            }
            if(remote && IsRecordingFromRemote)
            {
                IsRecordingFromRemote = false;
            }
        }

        /// <summary>
        /// Enables recording from the given sources
        /// </summary>
        /// <param name="mic">If true, enable recording audio from the Mic</param>
        /// <param name="wav">If true, enable recording audio from the Wav</param>
        /// <param name="remote">If true, enable recording audio from the Remote party</param>
        internal void Enable(bool mic, bool wav, bool remote)
        {
            // Enabling is additive: a false argument never turns off a source that is already
            // recording.
            if(mic)
            {
                IsRecordingFromMic = true;
            }
            if(wav)
            {
                IsRecordingFromWav = true;
            }
            if(remote)
            {
                IsRecordingFromRemote = true;
            }
        }

        #endregion


        #region ICloneable Members

        /// <summary>
        /// Clones a RecordingStatus
        /// </summary>
        public object Clone()
        {
            // A shallow copy is enough, because the type holds only bool values, so the clone does
            // not track later Enable or Disable calls on the original.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Clones a RecordingStatus
        /// </summary>
        public RecordingStatus GetClone()
        {
            // Typed wrapper around Clone, so callers do not need to cast the object result.
            return (RecordingStatus)Clone();
        }

        #endregion
    }
}
