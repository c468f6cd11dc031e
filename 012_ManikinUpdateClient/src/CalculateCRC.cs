/*
 * Computes a 16-bit checksum over a byte array by passing each byte, in order, through a
 * shift-and-XOR update of one running value.
 */
using System;

namespace ManikinUpdateClient
{
    public class CalculateCRC
    {
        private const UInt16 CRC_INIT = 0xffff;

        private UInt16 m_CRC;

        private void UpdateCRC(byte val)
        {
            m_CRC = (UInt16)(((byte)(m_CRC >> 8)) | (m_CRC << 8));
            m_CRC ^= val;
            m_CRC ^= (UInt16)((m_CRC & 0xff) >> 4);
            m_CRC ^= (UInt16)((m_CRC << 8) << 4);
            m_CRC ^= (UInt16)(((m_CRC & 0xff) << 4) << 1);
        }


        public UInt16 CalcCRC(byte[] data)
        {
            // The running value is reset on every call, so one instance gives independent results.
            // An empty array returns 0xFFFF.
            m_CRC = CRC_INIT;

            for (int i = 0; i < data.Length; i++)
            {
                UpdateCRC(data[i]);
            }
            return m_CRC;
        }
    }
}
