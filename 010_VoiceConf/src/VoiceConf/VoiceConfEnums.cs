/*
 * Declares the enums and delegate types that the voice conference engine and its callers share. A
 * second namespace holds the result codes of the mixer calls. Members without explicit values are
 * numbered from 0 in declaration order.
 */
using System;

namespace VoiceConf
{
    // Product enums and delegates the engine and its callers use; members as the code names them.

    public enum ChannelType
    {
        /// <summary>
        /// Values follow declaration order, so inserting a member in the middle shifts the number
        /// of every later one.
        /// </summary>
        INSTRUCTOR,
        MANIKIN,
        LINKBOX,
        AUDIO_ROUTING,
        ALWAYS_OPEN,
        IN_CONFIDENCE,
        LINK_BOX_1,
        LINK_BOX_2,
        MANIKIN_INTERNODE,
        MANIKIN_LINK_BOX_G2,
        MANIKIN_SPEAKER,
        MANIKIN_VIRTUAL,
        MANIKIN_VIRTUAL_AND_REMOTE,
        VIRTUAL,
        VIRTUAL_REMOTE
    }

    public enum ConnectionStatus
    {
        DISCONNECTED,
        CONNECTING,
        CONNECTED
    }

    /// <summary>
    /// Attendee status values: Attendee.isOnline counts 1 as online.
    /// </summary>
    public enum MemberStatus
    {
        /// <summary>
        /// Explicit values keep these numbers fixed whatever the order of the members.
        /// </summary>
        DISCONNECTED = 0,
        CONNECTED = 1
    }

    /// <summary>
    /// Serializable lets formatters that require the attribute serialize values of this enum and
    /// the two that follow.
    /// </summary>
    [Serializable]
    public enum CommInfoType
    {
        /// <summary>
        /// Numbered 0, 1 and 2 in order; stored or serialized numbers depend on that order staying
        /// the same.
        /// </summary>
        newEchoCancellerOp,
        manikinVolume,
        VOLUMEOP_INFO
    }

    [Serializable]
    public enum VolumeOperations
    {
        manikinMicVolumeAdjust,
        manikinSpeakerVolumeAdjust,
        manikinMuteMic,
        manikinUnMuteMic,
        manikinMuteSpeaker,
        manikinUnMuteSpeaker,
        manikinCurrentMicVolume,
        manikinCurrentSpeakerVolume,
        manikinCutOffFreqeuncy,
        manikinEchoSuppressionLevel,
        manikinNoiseReduction,
        DIALOGVOLUME
    }

    [Serializable]
    public enum EchoCancellerOperation
    {
        ECHO_CANCELLING_ENABLE,
        ECHO_CANCELLING_DISABLE,
        ENABLE_TWO_WAY_COMMUNICATION,
        DISABLE_TWO_WAY_COMMUNICATION,
        REPORT_ENABLE_ECHO_CANCELLATION_FAILED
    }

    public enum AudioPlayerChannel
    {
        Local,
        AudioRoute
    }

    public enum AudioPlayerStatus
    {
        OK,
        NO_FILE_SPECIFIED,
        FINISHED
    }

    /// <summary>
    /// Handler signature that takes the AudioDevice concerned.
    /// </summary>
    public delegate void DeviceChangedHandler(AudioDevice dev);
    public delegate void AudioRouteEnabledChangedHandler(bool enabled);
    public delegate void VirtualManikinEnabledChangedHandler(bool enabled);
}

namespace VoiceConfTypes
{
    /// <summary>
    /// Result codes of the multimedia (mixer) calls; 0 is success.
    /// </summary>
    public enum MMResult
    {
        /// <summary>
        /// Only the success value is declared; other result numbers can still be held as casts and
        /// compared against it.
        /// </summary>
        MMSYSERR_NOERROR = 0
    }
}
