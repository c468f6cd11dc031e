/*
 * Bit flags for message kinds, where the combined members set several bits at once.
 */
using System;

namespace ObbeNor
{
    [Flags]
    public enum MessageEnum
    {
        MessageOnly = 1,
        DetailOnly = 2,
        ErrorOnly = 4,
        /// <summary>
        /// Message is 1|2 = 3 and Error is 1|2|4 = 7, so Error contains every bit of Message.
        /// </summary>
        Message
            = MessageOnly | DetailOnly,
        Error
            = MessageOnly | DetailOnly | ErrorOnly,

        // For backwards compability
        Detail = 2,
    }
}
