namespace Unity.IO.Compression
{
    // The bytes still to be encoded: Count bytes of Buffer from StartIndex on.
    internal class DeflateInput
    {
        public byte[] Buffer { get; set; }

        public int StartIndex { get; set; }

        public int Count { get; set; }

        // Moves past bytes that were written out.
        public void ConsumeBytes(int n)
        {
            StartIndex += n;
            Count -= n;
        }
    }
}
