/*
 * Rewrites a stream so that each counted run of raw bytes after a marker becomes two characters
 * per byte, while all other bytes are copied as they are. ConvertBinaryToHex rewinds the input and
 * lets FindBinaryBlocks scan it as text, recording each block's offsets in the static blocks list.
 * It then rewinds again and either copies the input verbatim or passes it to WriteBlocksAsHex,
 * which writes plain spans in between the converted data. The blocks list is shared static state
 * rebuilt by every conversion, so FindBinaryBlocks must run before WriteBlocksAsHex.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK;

namespace BraveRex.Reporting
{
    class RtfBinaryConverter
    {
        #region Fields

        /// <summary>
        /// Blocks found by the latest scan, in ascending offset order; it is cleared at the start
        /// of each conversion.
        /// </summary>
        private static List<BinaryBlock> blocks = new List<BinaryBlock>();
        private static readonly String GroupMarker = BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(20106);
        private static readonly String BinaryMarker = BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(20120);

        #endregion

        #region Methods

        /// <summary>
        /// Returns true only when at least one block was found and rewritten. With a null stream it
        /// returns false and touches neither stream; with no blocks it copies the input byte for
        /// byte and still returns false.
        /// </summary>
        public static Boolean ConvertBinaryToHex(Stream input, Stream output)
        {
            Boolean result = false;

            if (input == null || output == null)
            {
                return result;
            }

            input.Seek(0L, SeekOrigin.Begin);
            blocks.Clear();
            FindBinaryBlocks(input);
            // The scan read the input to its end, so it is rewound before it is copied or
            // rewritten.
            input.Seek(0L, SeekOrigin.Begin);

            if (blocks.Count <= 0)
            {
                Int64 length = input.Length;
                Byte[] buffer = new Byte[length];
                input.Read(buffer, 0, (Int32)length);
                output.Write(buffer, 0, (Int32)length);
            }
            else
            {
                result = WriteBlocksAsHex(input, output);
            }

            return result;
        }

        /// <summary>
        /// Character indices in the decoded text are added to byte offsets, so recorded positions
        /// match the bytes only where each decoded character came from one byte.
        /// </summary>
        private static void FindBinaryBlocks(Stream input)
        {
            Int64 length = input.Length;
            Byte[] buffer = new Byte[length];
            input.Read(buffer, 0, (Int32)length);

            MemoryStream memoryStream = new MemoryStream(buffer);
            StreamReader reader = new StreamReader(memoryStream);
            String text = reader.ReadToEnd();
            Int64 offset = 0L;
            Int32 groupIndex = text.IndexOf(GroupMarker, 0);

            while (groupIndex != -1)
            {
                Int32 binaryIndex = text.IndexOf(BinaryMarker, groupIndex);

                if (binaryIndex == -1)
                {
                    return;
                }

                // Digits are read starting four characters past the start of the binary marker.
                Int32 position = 4;

                if (binaryIndex + position >= text.Length)
                {
                    return;
                }

                StringBuilder digits = new StringBuilder(10);

                // Collects characters until a space, which is consumed so that position ends one
                // past it, or until the text runs out.
                while (true)
                {
                    Char character = text[binaryIndex + position];
                    position++;

                    if (character == ' ')
                    {
                        break;
                    }

                    digits.Append(character);

                    if (binaryIndex + position >= text.Length)
                    {
                        break;
                    }
                }

                Int32 dataLength;

                // Scanning stops when the count is not a valid non-negative Int32 or the data
                // would run past the input's end; blocks found earlier are kept. Example: marker
                // at 10 followed by "3 " gives position 6, so DataStart is 16 and DataEnd is 19.
                if (!Int32.TryParse(digits.ToString(), out dataLength) || dataLength < 0
                    || offset + binaryIndex + position + (Int64)dataLength > length)
                {
                    return;
                }

                BinaryBlock block = new BinaryBlock();
                block.GroupStart = offset + groupIndex - 1L;
                block.DataEnd = offset + binaryIndex + position + dataLength;
                block.KeywordStart = offset + binaryIndex;
                block.DataStart = offset + binaryIndex + position;
                block.DataLength = dataLength;
                blocks.Add(block);
                reader.Dispose();

                // The next search covers only the bytes after this block's data, so binary content
                // is never searched for markers; offset holds that slice's start so that recorded
                // positions stay absolute.
                memoryStream = new MemoryStream(buffer, (Int32)block.DataEnd, (Int32)(length - block.DataEnd));
                reader = new StreamReader(memoryStream);
                text = reader.ReadToEnd();
                offset = block.DataEnd;
                groupIndex = text.IndexOf(GroupMarker, 0);
            }
        }

        /// <summary>
        /// Writes the input to the output, replacing each span from keyword start to data end with
        /// the data as characters, so the keyword and its count text are dropped; the output is
        /// then cut to the number of bytes written.
        /// </summary>
        private static Boolean WriteBlocksAsHex(Stream input, Stream output)
        {
            Int64 written = 0L;

            // With nothing to rewrite, the output is truncated to empty.
            if (blocks == null || !(blocks.Count > 0))
            {
                output.SetLength(written);
                return true;
            }

            Int64 length = input.Length;
            Byte[] buffer = new Byte[length];
            input.Read(buffer, 0, (Int32)length);
            MemoryStream memoryStream = new MemoryStream(buffer, 0, (Int32)length);
            Int64 count;
            Byte[] chunk;

            for (Int32 index = 0; index < blocks.Count; index++)
            {
                BinaryBlock block = blocks[index];

                if (index == 0)
                {
                    count = block.KeywordStart;
                }
                else
                {
                    // Later plain spans start at the previous block's data end, where the read
                    // position sits after that data was read.
                    count = block.KeywordStart - blocks[index - 1].DataEnd;
                }

                chunk = new Byte[count];
                memoryStream.Read(chunk, 0, (Int32)count);
                output.Write(chunk, 0, (Int32)count);
                written += count;

                // Skips the keyword and its count text without writing them.
                memoryStream.Seek(block.DataStart - block.KeywordStart, SeekOrigin.Current);
                Byte[] data = new Byte[block.DataLength];
                memoryStream.Read(data, 0, (Int32)block.DataLength);

                for (Int32 position = 0; position < (Int32)block.DataLength; position++)
                {
                    // Only the first two characters of each formatted byte are written, each as a
                    // single byte.
                    String hex = data[position].ToString(BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(20098));
                    output.WriteByte(Convert.ToByte(hex[0]));
                    output.WriteByte(Convert.ToByte(hex[1]));
                }

                written += block.DataLength * 2L;

                // After the last block, the rest of the input from its data end is copied.
                if (index == blocks.Count - 1)
                {
                    count = memoryStream.Length - block.DataEnd;
                    chunk = new Byte[count];
                    memoryStream.Read(chunk, 0, (Int32)count);
                    output.Write(chunk, 0, (Int32)count);
                    written += count;
                }
            }

            // Truncating drops any older bytes left beyond what was written in an output that was
            // longer.
            output.SetLength(written);
            return true;
        }

        #endregion

        /// <summary>
        /// Absolute byte offsets of one block: where its keyword starts, and where its counted data
        /// starts and ends, plus that data's length.
        /// </summary>
        private class BinaryBlock
        {
            public Int64 GroupStart { get; set; }
            public Int64 DataEnd { get; set; }
            public Int64 DataStart { get; set; }
            public Int64 DataLength { get; set; }
            public Int64 KeywordStart { get; set; }
        }
    }
}
