using System;
using System.Collections;
using System.IO;
using System.Linq;
using Xunit;

namespace ManikinUpdateClient.Tests
{
    public class HexConversionTests
    {
        private static string Line(int type, int address, params byte[] data)
        {
            byte[] record = new byte[] { (byte)data.Length, (byte)(address >> 8), (byte)address, (byte)type }.Concat(data).ToArray();
            byte checksum = (byte)(0x100 - record.Sum(b => b) & 0xFF);
            return ":" + string.Concat(record.Concat(new[] { checksum }).Select(b => b.ToString("X2")));
        }

        private static string HexFile(params string[] lines)
        {
            string path = Path.Combine(Path.GetTempPath(), "hexconv-" + Guid.NewGuid().ToString("N") + ".hex");
            File.WriteAllLines(path, lines);
            return path;
        }

        private static byte[] Fill(byte value)
        {
            return Enumerable.Repeat(value, 16).ToArray();
        }

        [Fact]
        public void Pic24Row_TakesEachLinesOwnAddress()
        {
            // upper word 0x0002: the first line (0x2AEF0) is in the program range, the second (0x2AF00) above its end
            string path = HexFile(Line(4, 0, 0x00, 0x02), Line(0, 0xAEF0, Fill(0x11)), Line(0, 0xAF00, Fill(0x22)), Line(1, 0));
            try
            {
                ArrayList rows = new iHexConv(path).makePIC24Hrows();
                byte[] row = (byte[])Assert.Single(rows);
                Assert.Equal(Fill(0x11), row.Skip(4).Take(16).ToArray());
                Assert.Equal(Fill(0xFF), row.Skip(20).Take(16).ToArray());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Stm32Rows_CarryTheCrcOfTheirBytes()
        {
            string path = HexFile(Line(4, 0, 0x08, 0x00), Line(0, 0x0000, Fill(0x11)), Line(0, 0x0010, Fill(0x22)), Line(1, 0));
            try
            {
                iHexConv hex = new iHexConv(path);
                ArrayList rows = hex.makeSTM32rows(128);
                byte[] row = (byte[])Assert.Single(rows);
                Assert.Equal(new CalculateCRC().CalcCRC(row), hex.getCRC());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Stm32Rows_TakeTheUpperWordOfALaterExtendedAddressRecord()
        {
            string path = HexFile(Line(4, 0, 0x08, 0x00), Line(0, 0x0000, Fill(0x11)), Line(4, 0, 0x08, 0x01), Line(0, 0x0000, Fill(0x22)), Line(1, 0));
            try
            {
                ArrayList rows = new iHexConv(path).makeSTM32rows(128);
                Assert.Equal(2, rows.Count);
                Assert.Equal(new byte[] { 0x08, 0x01, 0x00, 0x00 }, ((byte[])rows[1]).Take(4).ToArray());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Rows_TakeAnUpperAddressWordFrom0x8000()
        {
            string path = HexFile(Line(4, 0, 0x90, 0x00), Line(0, 0x0000, Fill(0x11)), Line(1, 0));
            try
            {
                byte[] row = (byte[])Assert.Single(new iHexConv(path).makeSTM32rows(128));
                Assert.Equal(new byte[] { 0x90, 0x00, 0x00, 0x00 }, row.Take(4).ToArray());
                Assert.Single(new iHexConv(path).makePIC24Hrows());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Rows_RejectADataRecordLongerThan16Bytes()
        {
            string path = HexFile(Line(4, 0, 0x08, 0x00), Line(0, 0x0000, Fill(0x11).Concat(Fill(0x22)).ToArray()), Line(1, 0));
            try
            {
                Assert.Empty(new iHexConv(path).makePIC24Hrows());
                Assert.Empty(new iHexConv(path).makeSTM32rows(128));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
