/*
 * Acts as a base for wizard steps that report progress as a headline Message plus an accumulating
 * Details text. MessageEnum flags choose which parts SetMessage updates, and every call is also
 * logged.
 */
using System;

namespace JaltaVik
{
    abstract class WizardStepWithMessage : WizardStep
    {
        private string message;
        private string details;

        public string Message
        {
            get { return message; }
            set
            {
                if (message == value)
                    return;
                message = value;
                NotifyPropertyChanged(() => Message);
            }
        }
        public string Details
        {
            get { return details; }
            set
            {
                if (details == value)
                    return;
                details = value;
                NotifyPropertyChanged(() => Details);
            }
        }
        public void SetMessage(MessageEnum messageType, string message)
        {
            lock (detailLock)
            {
                // Flags are tested bitwise, so a value carrying several bits updates each matching
                // part in one call.
                if ((messageType & MessageEnum.MessageOnly) == MessageEnum.MessageOnly)
                    Message = message;
                if ((messageType & MessageEnum.DetailOnly) == MessageEnum.DetailOnly)
                {
                    // A blank message resets Details; any other message is appended on a new line.
                    // For example, Details "A" plus message "B" gives "A", a newline, then "B".
                    if (string.IsNullOrEmpty(Details) || string.IsNullOrWhiteSpace(message))
                        Details = message;
                    else
                        Details += Environment.NewLine + message;
                }
                // Logs as an error when the ErrorOnly bit is set, otherwise as info, whatever else
                // was updated.
                if ((messageType & MessageEnum.ErrorOnly) == MessageEnum.ErrorOnly)
                    Log.Error(message);
                else
                    Log.Info(message);
            }
        }
        /// <summary>
        /// Static, so SetMessage calls on all step instances are serialized by the same lock.
        /// </summary>
        static object detailLock = new object();
    }
}
