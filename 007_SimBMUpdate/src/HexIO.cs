/*
 * Reads and builds text records laid out as a ':' followed by hex byte pairs, with the length at
 * characters 2–3, the record type at 8–9 and data from character 10 (1-based, as Strings.Mid
 * counts). HexToByte decodes every pair the other methods read. getLenFromHexLine supplies the
 * loop bounds for the checksum and data readers, and NumberToHex formats the checksum. Each line
 * reader first checks for the leading ':' and, without it, returns a sentinel or does nothing.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.Compatibility.VB6;

namespace SimBMUpdate
{
    internal static class HexIO
    {
        /// <summary>
        /// Returns 0xff when the line lacks ':'; otherwise decodes characters 8–9, so ":10010000"
        /// gives 0.
        /// </summary>
        public static byte getRecTypeFromHexLine(string hexLine)
        {
            byte recType;
            if (Operators.CompareString(Strings.Left(hexLine, 1), ":", false) != 0)
            {
                recType = 0xff;
            }
            else
            {
                string text = Strings.Mid(hexLine, 8, 2);
                recType = HexIO.HexToByte(text);
            }
            return recType;
        }

        public static string NumberToHex(int num, int numDigits)
        {
            string hex;
            string text;
            // Pads the Hex result with leading zeros but never shortens it: NumberToHex(10, 2) is
            // "0A" and NumberToHex(300, 2) is "12C".
            for (text = Microsoft.VisualBasic.Conversion.Hex(num); Strings.Len(text) < numDigits; text = "0" + text)
            {
            }
            hex = text;
            return hex;
        }

        public static string calcChecksumFromHexLine(string hexLine)
        {
            string checksum;
            if (Operators.CompareString(Strings.Left(hexLine, 1), ":", false) != 0)
            {
                // A line without ':' yields the text "-1" instead of two hex digits.
                checksum = Conversions.ToString(-1);
            }
            else
            {
                short sum;
                byte len = HexIO.getLenFromHexLine(hexLine);
                // The last data byte starts at 10 + 2*(len-1), which is 2*len + 8. With len=2 the
                // loop stops at 12 and reads 10 and 12.
                sum = 0;
                // Starts with the header bytes at characters 2, 4, 6 and 8; the line's own
                // checksum pair is never read.
                short pos = 2;
                string text;
                do
                {
                    text = Strings.Mid(hexLine, (int)pos, 2);
                    sum = checked((short)(sum + HexIO.HexToByte(text)));
                    pos = checked((short)(pos + 2));
                }
                while (pos <= 8);
                short last = checked((short)(2 * len + 8));
                for (pos = 10; pos <= last; pos = checked((short)(pos + 2)))
                {
                    text = Strings.Mid(hexLine, (int)pos, 2);
                    sum = checked((short)(sum + HexIO.HexToByte(text)));
                }
                // Takes the two's complement of the low byte, and the second mask turns a low byte
                // of 0 into 0 rather than 256. Example: ":0100000041" sums 1 + 0 + 0 + 0 + 0x41 =
                // 66, and 256 − 66 = 190 gives "BE".
                sum = (short)((int)sum & 0xff);
                sum = (short)((256 - (int)sum) & 0xff);
                checksum = HexIO.NumberToHex(checked((byte)sum), 2);
            }
            return checksum;
        }

        private static byte getLenFromHexLine(string hexLine)
        {
            byte len;
            if (Operators.CompareString(Strings.Left(hexLine, 1), ":", false) != 0)
            {
                len = 0xff;
            }
            else
            {
                string text = Strings.Mid(hexLine, 2, 2);
                len = HexIO.HexToByte(text);
            }
            return len;
        }

        public static byte[] HexStringToBinary(ref string HexString)
        {
            // Entry 0 is the character code of the first character (':' gives 58), followed by one
            // decoded byte per pair from character 2, then 218. Example: ":0102" has length 5, so
            // the array gets Round(3) + 1 = 4 entries: 58, 1, 2, 218.
            short index = 1;
            short length = checked((short)Strings.Len(HexString));
            byte[] array = new byte[checked((byte)System.Math.Round((length + 1) / 2.0, MidpointRounding.AwayFromZero) + 1)];
            array[0] = checked((byte)Strings.Asc(Strings.Left(HexString, 1)));
            checked
            {
                for (short pos = 2; pos <= length; pos = (short)(pos + 2))
                {
                    array[(int)index] = HexIO.HexToByte(Strings.Mid(HexString, (int)pos, 2));
                    index = (short)(index + 1);
                }
                array[(int)index] = 218;
                byte[] result = (byte[])Support.CopyArray(array);
                return result;
            }
        }

        /// <summary>
        /// Walks from the last digit, weighting each by 16 to the power of its distance from the
        /// end, so "1F" gives 15 + 1·16 = 31. Input longer than two characters, any non-hex
        /// character and an empty string all give 0, so 0 doubles as the failure value.
        /// </summary>
        public static byte HexToByte(string hexVal)
        {
            byte result;
            if (Strings.Len(hexVal) > 2)
            {
                result = 0;
            }
            else
            {
                byte value = 0;
                for (short pos = checked((short)Strings.Len(hexVal)); pos >= 1; pos = checked((short)(pos - 1)))
                {
                    string str = Strings.Mid(hexVal, (int)pos, 1);
                    if (Operators.CompareString(str, "0", false) >= 0 && Operators.CompareString(str, "9", false) <= 0)
                    {
                        value = checked((byte)Math.Round(value + (Strings.Asc(str) - 48) * Math.Pow(2.0, (double)((Strings.Len(hexVal) - pos) * 4))));
                    }
                    else if (Operators.CompareString(str, "a", false) >= 0 && Operators.CompareString(str, "f", false) <= 0)
                    {
                        value = checked((byte)Math.Round(value + (Strings.Asc(str) - 97 + 10) * Math.Pow(2.0, (double)((Strings.Len(hexVal) - pos) * 4))));
                    }
                    else if (Operators.CompareString(str, "A", false) >= 0 && Operators.CompareString(str, "F", false) <= 0)
                    {
                        value = checked((byte)Math.Round(value + (Strings.Asc(str) - 65 + 10) * Math.Pow(2.0, (double)((Strings.Len(hexVal) - pos) * 4))));
                    }
                    else
                    {
                        return 0;
                    }
                }
                result = value;
            }
            return result;
        }

        /// <summary>
        /// Fills buffer[0..len−1] from the pairs starting at character 10. The buffer stays
        /// untouched when ':' is missing, when the length is 0 or when buffer has fewer than len
        /// elements, and entries past len−1 keep their values.
        /// </summary>
        public static void getDataFromHexLine(string hexLine, ref byte[] buffer)
        {
            if (Operators.CompareString(Strings.Left(hexLine, 1), ":", false) != 0)
            {
            }
            else
            {
                byte len = HexIO.getLenFromHexLine(hexLine);
                if (len > 0 && Microsoft.VisualBasic.Information.UBound(buffer, 1) >= len - 1)
                {
                    byte pos = 10;
                    checked
                    {
                        byte last = (byte)(len - 1);
                        for (byte i = 0; (int)i <= (int)last; i = (byte)((int)i + 1))
                        {
                            string text = Strings.Mid(hexLine, (int)pos, 2);
                            buffer[(int)i] = HexIO.HexToByte(text);
                            pos = (byte)((int)pos + 2);
                        }
                    }
                }
            }
        }
    }
}
