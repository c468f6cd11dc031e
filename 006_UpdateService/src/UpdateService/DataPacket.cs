/*
 * Encodes and decodes the packet format used with the device: a 2-byte big-endian data length,
 * then counter, revision, message type, class ID and message ID, then the data bytes. One
 * constructor builds a packet to send, and the two byte-array constructors parse received bytes,
 * the second also reporting how many bytes the packet used so a buffer holding several packets can
 * be walked. The revision is a static field, so parsing any packet changes the revision that every
 * later SerializePacket writes.
 */
using System;
using System.Collections.Generic;

namespace UpdateService
{
	/// <summary>
	/// Used to determin does the packet contain the requested data
	/// </summary>
	public class DataPacket
	{
		private byte m_Ctr;
		/// <summary>
		/// Shared by all instances; the parsing constructors overwrite it, and the sending
		/// constructor never sets it.
		/// </summary>
		private static byte m_Revision; // static set in Driver and "taken from" Driver
		private byte m_TypeOfMessage;
		private byte m_ClassID;
		private byte m_MsgID;
		private byte[] m_Data;

		/// <summary>
		/// Create a DataPacket for transmission
		/// </summary>
		/// <param name="pckCtr">A number, count of sent packets</param>
		/// <param name="messageType">Type of message: Command, Request or Response</param>
		/// <param name="ClassID">The simulator can have several device, HW or software</param>
		/// <param name="messageID">Contains the ID of the action, timeData vs. G-time Data vs Netw.. changeChannel</param>
		/// <param name="dataToSend">Data, max length 65535</param>
		public DataPacket( byte pckCtr, byte messageType, byte ClassID, byte messageID, byte[] dataToSend )
		{
			m_Ctr = pckCtr;
			m_TypeOfMessage = messageType;
			m_ClassID = ClassID;
			m_MsgID = messageID;
			m_Data = dataToSend;
		}

		/// <summary>
		/// Deserialize a DataPacket
		/// </summary>
		/// <param name="serializedString">The raw serialized data</param>
		public DataPacket( byte[] serializedString )
		{
			// A packet needs the 7 header bytes plus the declared data; anything shorter throws,
			// and extra trailing bytes are ignored.
			if( serializedString.Length >= 7 )
			{
				// Big-endian length: bytes 0x01, 0x02 give 258, so the whole packet must be at
				// least 265 bytes.
				ushort dataLength = (ushort)(serializedString[ 0 ] << 8);
				dataLength += serializedString[ 1 ];
				if( serializedString.Length - 7 < dataLength )
				{
					throw new Exception( "Incomplete DataPacket received" );
				}
				m_Ctr = serializedString[ 2 ];
				m_Revision = serializedString[ 3 ];
				m_TypeOfMessage = serializedString[ 4 ];
				m_ClassID = serializedString[ 5 ];
				m_MsgID = serializedString[ 6 ];
				m_Data = new byte[ dataLength ];
				for( int i = 0 ; i < dataLength ; i++ )
				{
					m_Data[ i ] = serializedString[ 7 + i ];
				}
			}
			else
			{
				throw new Exception( "Incomplete DataPacket received" );
			}
		}

		/// <summary>
		/// Deserialize a DataPacket, and set number of bytes read, if byte array is longer.
		/// </summary>
		/// <param name="serializedString">The raw serialized data</param>
		/// <param name="bytesUsed">Number of bytes used by this packet.Data may consist of 
		///                         more than one packet.
		/// </param>
		public DataPacket( byte[] serializedString, ref int bytesUsed )
		{
			// Same parsing as above, also returning in bytesUsed the size this packet used, so the
			// caller can move on to the next packet in the buffer.
			if( serializedString.Length >= 7 )
			{
				ushort dataLength = (ushort)(serializedString[ 0 ] << 8);
				dataLength += serializedString[ 1 ];
				if( serializedString.Length - 7 < dataLength )
				{
					throw new Exception( "Incomplete DataPacket received" );
				}
				m_Ctr = serializedString[ 2 ];
				m_Revision = serializedString[ 3 ];
				m_TypeOfMessage = serializedString[ 4 ];
				m_ClassID = serializedString[ 5 ];
				m_MsgID = serializedString[ 6 ];
				m_Data = new byte[ dataLength ];
				for( int i = 0 ; i < dataLength ; i++ )
				{
					m_Data[ i ] = serializedString[ 7 + i ];
				}
				// For example, a declared length of 5 gives bytesUsed = 12 even when the buffer
				// holds 20 bytes.
				bytesUsed = 7 + dataLength;
			}
			else
			{
				throw new Exception( "Incomplete DataPacket received" );
			}
		}

		/// <summary>
		/// Serialize a DataPacket iself to a byte-stream.
		/// </summary>
		/// <returns>Serialized data packet</returns>
		public byte[] SerializePacket()
		{
			// The length has to fit the 16-bit header field.
			if( m_Data.Length > 65535 )
			{
				throw new Exception( "DataPacket m_Data field to long" );
			}
			byte[] serializedPacket = new byte[ m_Data.Length + 7 ];
			// For example, 300 data bytes are written as 0x01, 0x2C.
			serializedPacket[ 0 ] = (byte)(( m_Data.Length & 0xFF00 ) >> 8);
			serializedPacket[ 1 ] = (byte)(m_Data.Length & 0x00FF);
			serializedPacket[ 2 ] = m_Ctr;
			serializedPacket[ 3 ] = m_Revision;
			serializedPacket[ 4 ] = m_TypeOfMessage;
			serializedPacket[ 5 ] = m_ClassID;
			serializedPacket[ 6 ] = m_MsgID;
			m_Data.CopyTo( serializedPacket, 7 );
			return serializedPacket;
		}

		/// <summary>
		/// <c>get</c> method for getClassId, (which device the packet is adressed to)
		/// </summary>
		public byte getClassId
		{
			get
			{
				return m_ClassID;
			}
		}

		/// <summary>
		/// <c>get</c> method for getMsgId (what HW to address, request, data part etc)
		/// </summary>
		public byte getMsgId
		{
			get
			{
				return m_MsgID;
			}
		}

		/// <summary>
		/// Get data as byte[]
		/// </summary>
		public byte[] getData
		{
			get
			{
				// Returns the internal array itself, and the sending constructor keeps the
				// caller's array, so changes on either side show up in the packet.
				return m_Data;
			}
		}
	}
}
