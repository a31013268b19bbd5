/*
 * Checks that CopyEncoder writes stored deflate blocks through OutputBuffer which the framework's
 * DeflateStream inflates back to the input, for one short final block and for an input too long
 * for a single block.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using Unity.IO.Compression;
using Xunit;

public class CopyEncoderTests
{
    private static byte[] Inflate(byte[] deflated, int length)
    {
        // Only the first length bytes are read, since the rest of the output array holds zeros
        // that are not part of the stream.
        using (DeflateStream stream = new DeflateStream(new MemoryStream(deflated, 0, length), CompressionMode.Decompress))
        using (MemoryStream inflated = new MemoryStream())
        {
            stream.CopyTo(inflated);
            return inflated.ToArray();
        }
    }

    [Fact]
    public void AFinalStoredBlockInflatesToItsBytes()
    {
        byte[] data = { 1, 2, 3, 250, 251 };
        byte[] output = new byte[64];
        OutputBuffer buffer = new OutputBuffer(output);

        new CopyEncoder().GetBlock(new DeflateInput { Buffer = data, Count = data.Length }, buffer, true);

        Assert.Equal(data, Inflate(output, buffer.BytesWritten));
    }

    [Fact]
    public void ALongInputIsWrittenAsSeveralBlocksClosedByAnEmptyFinalOne()
    {
        byte[] data = Enumerable.Range(0, 150000).Select(i => (byte)(i * 7)).ToArray();
        byte[] output = new byte[160000];
        OutputBuffer buffer = new OutputBuffer(output);
        DeflateInput input = new DeflateInput { Buffer = data, Count = data.Length };
        CopyEncoder encoder = new CopyEncoder();

        // A stored block's length field is 16 bits, so 150000 bytes need at least three blocks;
        // the loop relies on each call consuming bytes from input.
        int blocks = 0;
        while (input.Count > 0)
        {
            encoder.GetBlock(input, buffer, false);
            blocks++;
        }
        encoder.GetBlock(null, buffer, true);

        Assert.Equal(3, blocks);
        // The closing empty final block is byte 1 (final bit set, stored type, padded), LEN 0 and
        // NLEN 0xFFFF, both little-endian.
        Assert.Equal(new byte[] { 1, 0, 0, 0xFF, 0xFF }, output.Skip(buffer.BytesWritten - 5).Take(5));
        Assert.Equal(data, Inflate(output, buffer.BytesWritten));
    }
}
