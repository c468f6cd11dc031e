/*
 * Copies a file to the base board through a remote client that calls setFileName, setSize,
 * Transfer and then SendCRC, in that order. Every call goes through Send, which connects on demand
 * through the shared BaseboardClient, writes one C_FILE_TRANSFER packet and blocks until the
 * matching response arrives. Any failure returns false and leaves its reason in lastError for
 * getLastError. fileSize, packetCounter and lastError are static, so every instance and every
 * caller shares them. The version strings are kept in the local machine's registry and are never
 * read from the board.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Text;
using Microsoft.Win32;

namespace UpdateService
{
    /// <summary>
    /// The remoting object at tcp://host:RemotingTCPChannelPort/TransferFileToFS: copies files to the base board's
    /// file system (C_FILE_TRANSFER: start with the name, size, data blocks, end with the CRC; each answered by
    /// M_FT_FILE_TO_BASE_B_RESP) and keeps the file system's version.
    /// </summary>
    public class TransferFileToFS : MarshalByRefObject
    {
        /// <summary>
        /// Data goes in chunks of at most this many bytes, each with its own packet and
        /// acknowledgement; a 1300-byte file goes as 512, 512 and 276.
        /// </summary>
        private const int BlockSize = 512;
        /// <summary>
        /// Milliseconds passed to ReadFromStream while waiting for each response.
        /// </summary>
        private const int ResponseTimeout = 5000;
        private static string lastError = "";
        /// <summary>
        /// Set by setSize; Transfer rejects data of any other length, so setSize must be called
        /// before it.
        /// </summary>
        private static uint fileSize;
        /// <summary>
        /// Sequence number of outgoing packets; as a byte it wraps from 255 back to 0.
        /// </summary>
        private static byte packetCounter;

        /// <summary>
        /// Returning null gives the remoting object an infinite lease, so it is not collected
        /// between client calls.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public string getLastError
        {
            get { return lastError; }
        }

        private static bool Connect()
        {
            BaseboardClient baseboard = BaseboardClient.Instance;
            if (baseboard.isConnected)
            {
                return true;
            }
            // Address and port come from the application settings; a missing or malformed value
            // throws, and Send's catch turns that into lastError.
            if (baseboard.MakeConnection(IPAddress.Parse(ConfigurationManager.AppSettings.Get("BaseboardIP")), int.Parse(ConfigurationManager.AppSettings.Get("BaseboardPort"))))
            {
                return true;
            }
            lastError = "Base board not connected";
            return false;
        }

        /// <summary>
        /// Sends one file transfer message and waits for the base board's response; its first data byte 0 means ok
        /// </summary>
        private static bool Send(T_FILESYS message, byte[] data)
        {
            try
            {
                if (!Connect())
                {
                    return false;
                }
                // The counter is post-incremented, so the first packet carries 0.
                BaseboardClient.Instance.WriteToStream(new DataPacket(packetCounter++, 0, (byte)T_SIGNAL.C_FILE_TRANSFER, (byte)message, data));
                // Starts as null so that a read which fills nothing is reported as no response
                // below.
                DataPacket response = null;
                BaseboardClient.Instance.ReadFromStream(ResponseTimeout, ref response);
                if (response == null || response.getClassId != (byte)T_SIGNAL.C_FILE_TRANSFER || response.getMsgId != (byte)T_FILESYS.M_FT_FILE_TO_BASE_B_RESP)
                {
                    lastError = "No response from the base board to " + message;
                    return false;
                }
                // An empty data field counts as success; only a non-zero first byte is a refusal,
                // and that byte goes into the message.
                if (response.getData.Length > 0 && response.getData[0] != 0)
                {
                    lastError = "Base board refused " + message + " (" + response.getData[0] + ")";
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                lastError = ex.Message;
                return false;
            }
        }

        public bool setFileName(string fileName)
        {
            // The name is sent as ASCII bytes with no terminator or length prefix.
            return Send(T_FILESYS.M_FT_FILE_TO_BASE_B_START, Encoding.ASCII.GetBytes(fileName));
        }

        public bool setSize(uint size)
        {
            fileSize = size;
            // Big-endian: 1300 (0x00000514) is sent as 00 00 05 14.
            return Send(T_FILESYS.M_FT_FILE_TO_BASE_B_SIZE, new byte[] { (byte)(size >> 24), (byte)(size >> 16), (byte)(size >> 8), (byte)size });
        }

        public bool Transfer(byte[] data)
        {
            // A length mismatch is rejected before anything is sent.
            if (data.Length != fileSize)
            {
                lastError = "File is " + data.Length + " bytes, announced " + fileSize;
                return false;
            }
            for (int offset = 0; offset < data.Length; offset += BlockSize)
            {
                // Checked before each block, so an abort stops between blocks after the board has
                // received the earlier ones.
                if (ServerObject.abortedOperations)
                {
                    lastError = "Aborted";
                    return false;
                }
                // The last block is shorter when the size is not a multiple of BlockSize; a
                // zero-length file sends no DATA packet at all.
                byte[] block = new byte[Math.Min(BlockSize, data.Length - offset)];
                Array.Copy(data, offset, block, 0, block.Length);
                // The first failed block ends the transfer, with lastError already set by Send.
                if (!Send(T_FILESYS.M_FT_FILE_TO_BASE_B_DATA, block))
                {
                    return false;
                }
            }
            return true;
        }

        public bool SendCRC(ushort crc)
        {
            // High byte first, so 0xABCD is sent as AB CD.
            return Send(T_FILESYS.M_FT_FILE_TO_BASE_B_END, new byte[] { (byte)(crc >> 8), (byte)crc });
        }

        public void Disconnect()
        {
            BaseboardClient.Instance.Disconnect();
        }

        /// <summary>
        /// The file system version as installed (a.b.c.d, value FileSystemVersion), null when none is known
        /// </summary>
        public string Get_FS_VER()
        {
            string version = ReadVersion("FileSystemVersion");
            // A missing key, a missing value and an empty string all end up here.
            if (string.IsNullOrEmpty(version))
            {
                lastError = "File system version unknown";
                return null;
            }
            return version;
        }

        /// <summary>
        /// Keeps the file system version as the client shows it for getVerQuick, apart from the installed one
        /// </summary>
        public void setVer(string version)
        {
            // CreateSubKey opens the key, or creates it when it is missing, so this write does not
            // need the key to exist already.
            RegistryKey regKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Zalrevel Medical\\SimMan3G");
            regKey.SetValue("FileSystemVersionText", version);
            regKey.Close();
        }

        public string getVerQuick()
        {
            return ReadVersion("FileSystemVersionText");
        }

        private static string ReadVersion(string name)
        {
            // OpenSubKey returns null for a missing key, which gives a null result here and no
            // exception.
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Zalrevel Medical\\SimMan3G");
            if (regKey == null)
            {
                return null;
            }
            object version = regKey.GetValue(name);
            regKey.Close();
            // A value of any stored type is turned into text with ToString.
            return version == null ? null : version.ToString();
        }
    }
}
