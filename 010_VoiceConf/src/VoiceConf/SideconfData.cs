/*
 * Two plain data holders pair a SoundData with an IP string and a last-alive-packet time;
 * ClientInfo also carries a connection status and an isLinkBox flag.
 */
using System;
using NetDataLib;

namespace VoiceConf
{
    public class AliveInfo
    {
        public SoundData clientInfo;
        public string ipAddress;
		public Int64 timeForLastAlivePacket;
    }

    public class ClientInfo
    {
        public SoundData clientSoundInfo;
        public string ipAddress;
        public ConnectionStatus connectionStatus;
		public Int64 timeForLastAlivePacket;
        public bool isLinkBox;
    }
}
