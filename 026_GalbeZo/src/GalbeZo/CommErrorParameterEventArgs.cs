/*
 * Carries a short error heading and the failing operation's message to CommErrorException
 * handlers.
 */
using System;

namespace GalbeZo
{
    public class CommErrorParameterEventArgs : EventArgs
    {
        public string header;
        public string message;

        public CommErrorParameterEventArgs(string header, string message)
        {
            this.header = header;
            this.message = message;
        }
    }
}
