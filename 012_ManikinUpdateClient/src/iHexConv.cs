namespace ManikinUpdateClient
{
    using System;
    using System.Collections;
    using System.IO;

    /// <summary>
    /// Reads a Microchip hex file and converts it to 4 bytes length per address line.
    /// </summary>
    public class iHexConv
    {

        // Constants
        private const uint PageHexLines = 128;
        private const uint RowHexLines = 16;
        private const uint noDataHexline = 16;
        /// <summary>
        /// RowSize is 4 header bytes plus 16 records of 16 bytes (260). PageSize is the same layout
        /// for 128 records (4 + 2048).
        /// </summary>
        private const uint PageSize = 2052;
        private const uint RowSize = 260;
        private const uint UserProgStartAddr = 0x4000;
        private const uint BootProgStartAddr = 0x800;
        private const uint UserProgEndAddrRow = 0x2AEFA;
        private const uint UserProgEndAddrPage = 0x2A7FA;
        private const uint RECTYPE_DATA = 0;
        private const uint RECTYPE_EOF = 1;
        private const uint RECTYPE_EXTSEGMADDR = 2;
        private const uint RECTYPE_STARTSEGMADDR = 3;
        private const uint RECTYPE_EXTLINADDR = 4;
        private const uint RECTYPE_EXTSTARTLINADDR = 5;

        // Variables
        private uint currLineNo = 0;
        private uint totLines = 0;
        private uint addH = 0;				// MSByte of addressLine, shift left by 16, and + Low address to represent the real address
        private bool err = false;
        private string[] fileData;
        private ushort Crc = 0;

        /// <param name="fullPath">full hex file</param>
        public iHexConv(string fullPath)
        {
            // Failure is kept in err, and makePIC24Hrows then returns an empty list.
            this.initVars();
            if (!this.hexFile(fullPath))
            {
                // error
                this.err = true;
            }
            // success

        }


        private void initVars()
        {
            this.currLineNo = 0;
            this.totLines = 0;
            this.fileData = new string[20000];
            this.err = false;
            this.Crc = 0;

        }


        /// <summary>
        /// Check the line is hex line or not 
        /// </summary>
        /// <param name="hexLine">One hex line</param>
        /// <returns>bool</returns>
        private bool IsHexLine(string hexLine)
        {
            // check the first byte
            if (hexLine.Substring(0, 1) != ":")
            {
                return false;
            }

            // calculate checksum
            if (!this.checkChkSum(hexLine))
            {
                return false;
            }

            return true;
        }
        private bool checkChkSum(string hexLine)
        {
            int chkSum = 0;
            int len = this.getLenFromHexLine(hexLine);
            len += 4;   // Len(1)+Addr(2)+RecordType(1)
            int linePos = 1;
            for (int i = 0; i < len; i++)
            {
                chkSum += Convert.ToByte(hexLine.Substring(linePos, 2), 16);
                linePos += 2;
            }
            // Intel hex checksum is the two's complement of the sum of the count, address, type
            // and data bytes. For example, bytes 02 00 00 04 00 01 sum to 0x07, so the line must
            // end in F9.
            chkSum = ((0x100 - chkSum) & 0xFF);
            chkSum = chkSum - Convert.ToByte(hexLine.Substring(linePos, 2), 16);

            if (chkSum != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// One Row have 16 hexline Converted to 260bytes length data
        /// 1 byte tag + 3 bytes address + (16 byte data)* 16
        /// so the format is address(4Bytes) + Data
        /// </summary>
        /// <returns>uint[]</returns>
        private byte[] makePIC24Hrow()
        {
            byte[] thisRow = new byte[RowSize];	// row length is 4(address)+(16*16)(data)
            uint baseAddress = 0;			// 1byte tag + 3bytes address
            uint currLine = this.currLineNo;
            byte[] tmpData = new byte[noDataHexline];

            // Skip the lines with address in the boot range
            do
            {
                // An extended linear address record sets the upper 16 bits for all following data
                // records. The row address then comes from the next line's offset. For example,
                // upper word 0x0001 and offset 0x2000 give 0x12000.
                if (RECTYPE_EXTLINADDR == this.getRecTypeFromHexLine(this.fileData[currLine]))
                {
                    // Extended linear address, this is the H address
                    baseAddress = Convert.ToUInt32(this.getAddrHFromHexLine(this.fileData[currLine])) << 16;
                    this.addH = baseAddress;
                    currLine++;
                    // Add the Hex line address into baseAddress
                    baseAddress += this.getAddrFromHexLine(this.fileData[currLine]);
                }
                else
                {
                    // It is useful address, just add the base
                    baseAddress = this.getAddrFromHexLine(this.fileData[currLine]) + this.addH;
                }

                // Lines from BootProgStartAddr (0x800) up to UserProgStartAddr (0x4000) are
                // skipped, so no row starts in the boot range. The first address outside that
                // range becomes the row address.
                if ((BootProgStartAddr <= baseAddress) && (baseAddress < UserProgStartAddr))
                {
                    currLine++;
                    continue;
                }

                break;
            } while (true);

            // address to upload
            baseAddress = baseAddress / 2; // Microchip use 2 bytes to descript one address 
            thisRow[0] = 0;
            thisRow[1] = Convert.ToByte((baseAddress & 0xFF0000) >> 16);
            thisRow[2] = Convert.ToByte((baseAddress & 0x00FF00) >> 8);
            thisRow[3] = Convert.ToByte((baseAddress & 0x0000FF));

            // Write data
            uint ptr = 4;
            // Each of the 16 lines fills 16 bytes. A missing line or a non-data record gives 0xFF.
            // A data record shorter than 16 bytes leaves zeros, because getDataFromHexLine returns
            // a zeroed 16-byte buffer. That gives 4 + 16 × 16 = 260 bytes.
            for (uint i = currLine; i < currLine + RowHexLines; i++)
            {
                // Check whether this is out of baseAddress 
                if ((this.fileData[i] != null) && RECTYPE_EXTLINADDR == this.getRecTypeFromHexLine(this.fileData[i]))
                {
                    // Hit the next address range
                    this.err = true;
                    break;
                }
                if ((this.fileData[i] != null) && (this.getRecTypeFromHexLine(this.fileData[i]) == iHexConv.RECTYPE_DATA))
                {
                    tmpData = this.getDataFromHexLine(this.fileData[i]);
                    baseAddress = this.addH;
                    baseAddress += this.getAddrFromHexLine(this.fileData[i]);
                    // Data above UserProgEndAddrRow is sent as 0xFF rather than as its file
                    // contents.
                    if (baseAddress > UserProgEndAddrRow)		// Check is out of programming range
                    {
                        for (uint j = 0; j < RowHexLines; j++)
                        {
                            thisRow[ptr] = 0xFF;
                            ptr++;
                        }

                    }
                    else		// Fill the data
                    {
                        for (uint j = 0; j < RowHexLines; j++)
                        {
                            thisRow[ptr] = tmpData[j];
                            ptr++;
                        }
                    }
                }
                else
                {
                    for (uint j = 0; j < RowHexLines; j++)
                    {
                        thisRow[ptr] = 0xFF;
                        ptr++;
                    }
                    continue;
                }


            }

            // Skips the 16 lines this row consumed, so the next call starts after them.
            this.currLineNo = Convert.ToUInt16(16 + currLine);

            return thisRow;
        }


        /// <summary>
        /// Make Hexrow list
        /// </summary>
        /// <returns>One list with many rows</returns>
        public ArrayList makePIC24Hrows()
        {
            ArrayList hexRows = new ArrayList();
            byte[] oneRow = new byte[RowSize];
            int i = 0;
            // Stops before the last stored line, which is expected to be the end-of-file record,
            // or as soon as a row sets err.
            while (this.currLineNo < (this.totLines - 1) && !this.err)
            {
                oneRow = this.makePIC24Hrow();
                // The header value is the halved start address, because byte 0 is always 0. Rows
                // at or above PageSize (2052) are inserted at the front in the order they were
                // built. Lower rows, such as one starting at address 0, are appended after all of
                // them.
                if (((Convert.ToUInt32(oneRow[0]) << 24) + (Convert.ToUInt32(oneRow[1]) << 16) + (Convert.ToUInt32(oneRow[2]) << 8) + Convert.ToUInt32(oneRow[3])) >= PageSize)
                {
                    hexRows.Insert(i++, oneRow);
                }
                else
                {
                    hexRows.Add(oneRow);
                }

            }

            // Error
            if (this.err)
            {
                // Any error discards every row, so the caller gets an empty list instead of a
                // partial image.
                hexRows.Clear();
            }
            //CalculateCRC 
            CalculateCRC myCRC = new CalculateCRC();
            ArrayList arrayCrc = new ArrayList();
            foreach (byte[] c in hexRows)
            {
                i = 0;
                while (i < RowSize)
                {
                    arrayCrc.Add(c[i]);
                    i++;
                }

            }
            byte[] Crcbyte = new byte[arrayCrc.Count];
            arrayCrc.CopyTo(Crcbyte);
            // The CRC covers all rows back to back, 260 bytes each, in final list order. After an
            // error the list is empty and the CRC is taken over zero bytes.
            Crc = myCRC.CalcCRC(Crcbyte); 
            return hexRows;
        }

        /// <summary>
        /// The 16-byte result holds the record's data bytes, with zeros beyond the record length.
        /// A longer record sets err and gives all zeros.
        /// </summary>
        private byte[] getDataFromHexLine(string hexLine)
        {
            int pos;
            int dataLen;
            string hexStr;
            byte[] outData = new byte[RowHexLines];

            dataLen = this.getLenFromHexLine(hexLine);
            if (outData.Length < dataLen)
            {
                this.err = true;
                return outData;
            }
            pos = 9;
            for (uint i = 0; i < dataLen; i++)
            {
                hexStr = hexLine.Substring(pos, 2);
                outData[i] = Convert.ToByte(hexStr, 16);
                pos += 2;
            }
            return outData;
        }

        /// <summary>
        /// Read Hex file and convert file to string list
        /// </summary>
        /// <param name="fullPath">I Hex path</param>
        /// <returns>bool</returns>
        public bool hexFile(string fullPath)
        {
            uint oneLine = 0;
            try
            {
                //read the file
                using (StreamReader sr = File.OpenText(fullPath))
                {
                    // fileData has 20000 slots, and the final null from ReadLine is stored too. A
                    // file of 20000 or more lines throws here, is caught below and rejected.
                    while ((this.fileData[oneLine] = sr.ReadLine()) != null)
                    {
                        // validate the hex file 
                        if (!this.IsHexLine(this.fileData[oneLine]))
                        {
                            // One bad line rejects the whole file. An empty line, or one shorter
                            // than its count byte claims, throws in IsHexLine and is rejected
                            // through the catch.
                            return false;
                        }
                        oneLine++;
                    }

                    this.totLines = oneLine;
                }

            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }
            return true;
        }


        /// <summary>
        /// RecType
        /// 
        /// 00 Data Record contains data and a 16-bit load offset per 8 bits.
        /// 01 End of File Record Must occur exactly once per file in the last line of the file. The data field is empty
        /// 						 (usually hex value 0x00) and the checksum field is hex value 0xFF.
        /// 02 Extended Segment Address Record The data field contains a 16-bit segment address (thus the byte count field
        /// 				contains the hex value 0x02) which is multiplied by 16 (hex value 10)and added to each subsequent data record
        /// 				address to form the starting address for that record.
        /// 03 Start Segment Address Record For 80x86 processors, specifies the initial content of the code segment register
        /// 			(CS) and thus must appear only once per file if needed. The byte count is hex value 0x04. The starting address
        /// 			sent in the last eight bytes is the 32-bit value loaded by the loader into the instruction pointer register (EIP).
        /// 			The CS and EIP registers contents provide the starting execution address on completion of loading the object file.
        /// 04 Extended LinearAddress Record The data field contains the upper 16 bits of the 32-bit absolute address for all following
        /// 			Type 00 records until the next extended address record is encountered. The absolute address for a type 00 record is formed
        /// 			by combining the 16-bit offset from the data record with the 32-bit base address established by the previous
        /// 			extended linear address record by adding the base to the offset.
        /// 05 Starting Address LinearRecord Specifies the 32-bit absolute value loaded into the instruction pointer register (EIP)
        /// 			This is the address of the instruction where execution begins on completion of loading the object file.
        /// </summary>
        /// <param name="hexLine">Type as below</param>
        /// <returns>byte</returns>
        private byte getRecTypeFromHexLine(string hexLine)
        {

            // Character layout: ':' at 0, count at 1–2, address at 3–6, type at 7–8, data from 9.
            return Convert.ToByte(hexLine.Substring(7, 2), 16);
        }

        private byte getLenFromHexLine(string hexLine)
        {
            return Convert.ToByte(hexLine.Substring(1, 2), 16);
        }

        private ushort getAddrFromHexLine(string hexLine)
        {
            return Convert.ToUInt16(hexLine.Substring(3, 4), 16);
        }

        private ushort getAddrHFromHexLine(string hexLine)
        {
            // Only a type 04 record carries an upper address word. Any other record sets err and
            // yields 0.
            if (this.getRecTypeFromHexLine(hexLine) != RECTYPE_EXTLINADDR)
            {
                this.err = true;
                return 0;
            }
            else
                return Convert.ToUInt16(hexLine.Substring(9, 4), 16);
        }

        public ushort getCRC()
        {
            return Crc;
        }

        /// <summary>
        /// Builds rows made of a 4-byte absolute address followed by up to dataLen bytes from
        /// consecutive data records. For example, dataLen 256 gives 260-byte buffers. A row is
        /// closed when the next record would not fit.
        /// </summary>
        public ArrayList makeSTM32rows(ushort dataLen)
        {
            byte[] forT1 = new byte[dataLen + 4];
            uint baseAddress = 0;							// executable baseAddress for hex line data	
            ushort fts = 0;				// first address of bin data
            bool newRow = true;
            uint ln = 0;
            ArrayList rows = new ArrayList();
            uint tag = 0xFF;			// init this tag is not equal all any definination mean error occurs
            byte[] tmpData = new byte[0x100];
            byte lenTmpData = 0;
            bool finishedT = false;

            forT1.Initialize();

            while (true)
            {
                if (newRow)
                {
                    tag = this.getRecTypeFromHexLine(this.fileData[ln]);
                    switch (tag)
                    {
                        case RECTYPE_DATA:
                            // Baseaddress = addr + 0xXX0000
                            baseAddress = this.getAddrFromHexLine(this.fileData[ln]) + this.addH;
                            break;

                        case RECTYPE_EOF:

                            // A fresh row holds only its header at this point, so returning loses
                            // no data.
                            Crc = calcRowsCRC(rows);
                            return rows;

                        case RECTYPE_EXTLINADDR:
                            // Extended linear address, like C000 or 8000 .....
                            baseAddress = Convert.ToUInt32(this.getAddrHFromHexLine(this.fileData[ln])) << 16;
                            this.addH = baseAddress;
                            ln++;
                            // Add the Hex line address into baseAddress							
                            baseAddress += this.getAddrFromHexLine(this.fileData[ln]);

                            break;
                        default:
                            // Record types 02 and 03, or any unknown type, abort with an empty
                            // list and err set.
                            rows.Clear();
                            this.err = true;
                            return rows;
                        // A start address record carries no data, and the header keeps the
                        // previous base address.
                        case RECTYPE_EXTSTARTLINADDR:
                            break;
                    }


                    fts = 0;
                    // Row header is the absolute address, most significant byte first.
                    forT1[fts++] = Convert.ToByte((baseAddress & 0xFF000000) >> 24);
                    forT1[fts++] = Convert.ToByte((baseAddress & 0x00FF0000) >> 16);
                    forT1[fts++] = Convert.ToByte((baseAddress & 0x0000FF00) >> 8);
                    forT1[fts++] = Convert.ToByte((baseAddress & 0x000000FF));
                    newRow = false;


                }

                tag = this.getRecTypeFromHexLine(this.fileData[ln]);

                switch (tag)
                {
                    case RECTYPE_DATA:
                        lenTmpData = this.getLenFromHexLine(this.fileData[ln]);

                        // This row is full
                        if ((fts + lenTmpData) > forT1.Length)
                        {
                            // Clean 
                            Array.Resize(ref forT1, fts);
                            // The record that did not fit is not copied. The row is cut to its
                            // used length, and ln is stepped back so the same record, after the
                            // ln++ below, starts the next row with its own address.
                            rows.Add(forT1);// Add byteSend to rows

                            forT1 = new byte[dataLen + 4];
                            forT1.Initialize();
                            newRow = true;

                            // ln is unsigned, so it is only stepped back when above 0.
                            if (ln > 0)
                            {
                                ln--;
                            }
                            break;
                        }

                        tmpData = this.getDataFromHexLine(this.fileData[ln]);
                        if (this.err)
                        {
                            // A record longer than 16 bytes aborts with an empty list, as an unknown type does.
                            rows.Clear();
                            return rows;
                        }
                        for (ushort i = 0; i < lenTmpData; i++)
                        {
                            forT1[fts++] = tmpData[i];
                        }

                        // This row is not full
                        if (fts < forT1.Length)
                        {
                            break;
                        }

                        // Add new row
                        rows.Add(forT1);							// Add byteSend to rows
                        forT1 = new byte[dataLen + 4];
                        forT1.Initialize();
                        newRow = true;
                        break;

                    case RECTYPE_EOF:
                        finishedT = true;
                        break;
                    case RECTYPE_EXTLINADDR:

                        // Only one row and this row is so small that need save a row
                        if (fts > 4)
                        {
                            // A row is kept only if it holds data beyond its 4-byte header. It is
                            // cut to its used length.
                            Array.Resize(ref forT1, fts);
                            rows.Add(forT1);
                        }
                        forT1 = new byte[dataLen + 4];
                        forT1.Initialize();
                        newRow = true;
                        ln--;       // the record is read again, after the ln++ below, to start the next row
                        break;

                    case RECTYPE_EXTSTARTLINADDR:
                        break;

                    default:
                        rows.Clear();
                        this.err = true;

                        return rows;
                }

                ln++;
                if (ln >= this.totLines)
                {
                    // The loop also ends after the last stored line when no end-of-file record was
                    // seen.
                    finishedT = true;
                }

                if (finishedT)
                {
                    break;
                }
            }
            // The last row is kept only if it has data, and it may be shorter than dataLen + 4.
            if (fts > 4)
            {
                Array.Resize(ref forT1, fts);
                rows.Add(forT1);							// Add byteSend to rows
            }

            Crc = calcRowsCRC(rows);
            return rows;
        }

        /// <summary>
        /// CRC over all rows back to back, as makePIC24Hrows takes it
        /// </summary>
        private ushort calcRowsCRC(ArrayList rows)
        {
            ArrayList arrayCrc = new ArrayList();
            foreach (byte[] row in rows)
            {
                arrayCrc.AddRange(row);
            }
            byte[] Crcbyte = new byte[arrayCrc.Count];
            arrayCrc.CopyTo(Crcbyte);
            return new CalculateCRC().CalcCRC(Crcbyte);
        }
    }
}
