/*
 * Wizard step base that adds a one-line Message and an accumulating Details text, both
 * change-notified for the view. SetMessage is the shared entry point. It decides by flag which of
 * the two to update, logs each message, and serializes callers with a lock shared by every
 * instance.
 */
using System;

namespace ObbeNor
{
    abstract internal class WizardStepWithMessage : WizardStep
    {
        /// <summary>
        /// Static, so one lock covers all steps.
        /// </summary>
        private static Object detailLock = new Object();

        private string message;
        private string details;

        public string Message
        {
            get
            {
                return this.message;
            }
            set
            {
                if (this.message == value) { return; }
                this.message = value;
                NotifyPropertyChanged(() => Message);
            }
        }

        public string Details
        {
            get
            {
                return this.details;
            }
            set
            {
                if (this.details == value) { return; }
                this.details = value;
                NotifyPropertyChanged(() => Details);
            }
        }

        /// <summary>
        /// The message type is treated as flags, so a combined value updates both Message and
        /// Details.
        /// </summary>
        public void SetMessage(MessageEnum messageType, string message)
        {
            lock (detailLock)
            {
                if ((messageType & MessageEnum.MessageOnly) == MessageEnum.MessageOnly)
                {
                    Message = message;
                }
                if ((messageType & MessageEnum.DetailOnly) == MessageEnum.DetailOnly)
                {
                    // A null or empty message clears Details. Otherwise the message is appended on
                    // a new line, so "A" followed by "B" becomes "A", a newline, then "B".
                    if (string.IsNullOrEmpty(Details) || string.IsNullOrEmpty(message))
                    {
                        Details = message;
                    }
                    else
                    {
                        Details += Environment.NewLine + message;
                    }
                }
                // Messages with the error flag are logged as errors and all others as info,
                // whichever of the other flags are set.
                if ((messageType & MessageEnum.ErrorOnly) == MessageEnum.ErrorOnly)
                {
                    Log.Error(message);
                }
                else
                {
                    Log.Info(message);
                }
            }
        }
    }
}
