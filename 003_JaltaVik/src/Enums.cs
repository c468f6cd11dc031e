/*
 * Declares the delegate that reports a message with a flag-combined severity, plus plain enums for
 * auto or manual detection and for the setup menu's choices.
 */
using System;

namespace JaltaVik {

    internal delegate void SetMessageDelegate (MessageEnum type, string message);

    [Flags]
    internal enum MessageEnum {
        MessageOnly = 1 << 0,   //   1
        DetailOnly = 1 << 1,   //   2
        ErrorOnly = 1 << 2,    //   4
        /// <summary>
        /// Composite levels: Message is bits 1|2 (3) and Error adds bit 4 (7), so Message, Error
        /// and Detail all include the DetailOnly bit.
        /// </summary>
        Message = MessageOnly | DetailOnly,  //   3
        Error = MessageOnly | DetailOnly | ErrorOnly,   //   7
        Detail = DetailOnly    //   2
    }

    internal enum DetectionModeEnum {
        Auto,
        Manual
    }

    internal enum SetupChoicesEnum {
        ConfigureNetwork,
        ManikinOptions,
        ApplyConfiguration,
        SaveConfiguration,
        ResetConfiguration,
        UpdateFirmware
    }
}
