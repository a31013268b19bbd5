using System;
using System.Runtime.CompilerServices;

namespace Unity.IO.Compression
{
    // Using this encoder is equivalent to not using GZipStream or DeflateStream at all.
    // The uncompressed data is formatted using the deflate spec.
    // Useful for debugging overhead due to the compression algorithms and states
    internal class CopyEncoder
    {
        #region Public methods

        /// <summary>
        /// Keeps no state; each GetBlock call writes one complete stored block.
        /// </summary>
        public CopyEncoder() { }
            #endregion Public methods

        #region Private procedures

        // 3 bits: BFINAL = 1L (last block) , BTYPE = 00  (uncompressed)
        // + upto 7 bits padding
        // + 4 bytes (len & ~len)
        // = 14 bytes
        private const int PaddingSize = 5;  // For possible extra partially written bits and alignment padding

        // Spec says the size has to be a 16 bits value. We are subtracting
        // PaddingSize to get a maximum of 2^16 - 5 (Padding). 
        private const int MaxUncompressedBlockSize = 1 << 16;

        /// <summary>
        /// Writes one stored (uncompressed) deflate block and consumes only the bytes written, so a
        /// caller repeats the call until input is empty. A null input gives an empty block, for
        /// example a closing final block.
        /// </summary>
        public void GetBlock(DeflateInput input, OutputBuffer output, bool isFinal)
        {
            int bytesAllowed = 0;
            if (input != null)
            {
                //
                // Other compression algorithms might compress the data to less than the original
                // size. However, uncompressed encoding functions similarly to deflate where it
                // might split the data into several parts because deflate has size limitations.
                //
                bytesAllowed = Math.Min(input.Count, output.FreeBytes - PaddingSize - output.BitsInBuffer);
                // LEN is 16 bits, so the block is capped at 65536 - 5 = 65531 bytes.
                if (bytesAllowed > MaxUncompressedBlockSize - PaddingSize)
                {
                    bytesAllowed = MaxUncompressedBlockSize - PaddingSize;
                }
            }

            if (isFinal)
            {
                // The 3 bits hold BFINAL in the low bit and BTYPE 00 above it, so 1 marks the last
                // block and 0 marks a block that is not last.
                output.WriteBits(3, 1);
            }
            else
            {
                output.WriteBits(3, 0);
            }
            // Stored-block lengths must start on a byte boundary, so the header bits are padded
            // out before LEN.
            output.FlushBits();

            WriteLenNLen((ushort)bytesAllowed, output);

            if (input != null && bytesAllowed > 0)
            {
                output.WriteBytes(input.Buffer, input.StartIndex, bytesAllowed);
                input.ConsumeBytes(bytesAllowed);
            }
        }

        private void WriteLenNLen(ushort len, OutputBuffer output)
        {
            // LEN is followed by its ones' complement NLEN, which a decoder checks. For example,
            // LEN 0x0005 gives NLEN 0xFFFA.
            output.WriteUInt16(len);
            ushort nlen = (ushort)(~len);
            output.WriteUInt16(nlen);
        }
        #endregion Private procedures
    }
}
