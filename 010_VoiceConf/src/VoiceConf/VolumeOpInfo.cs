using System;

namespace VoiceConf
{
    /// <summary>
    /// For transferring volume operations info to master speakers
    /// </summary>

    [Serializable]
    public class VolumeOpInfo
    {
        public VolumeOperations volumeSetting;

        public UInt32 volumeLevel;
    }

    /// <summary>
    /// For transferring sound quality information to master speakers
    /// </summary>
    [Serializable]
    public class SoundQualityInfo
    {
        public UInt32 sampleRate;

        public UInt32 bufferSize;
    }

    [Serializable]
    public class ClientServerCommInfo
    {
        public ClientServerCommInfo(CommInfoType InfoType)
        {
            infoType = InfoType;
            // Only volumeOpInfo is created here; soundQualityInfo stays null until the sender sets
            // it, so receivers must check it before use.
            volumeOpInfo = new VolumeOpInfo();
        }
        public CommInfoType infoType;

        public EchoCancellerOperation echoCancellerOperation;

        public VolumeOpInfo volumeOpInfo;

        public SoundQualityInfo soundQualityInfo;
    }
}
