/*
 * Computes an Adler-32 checksum that can be carried across calls. The previous value is split into
 * its low sum s1 and high sum s2, the bytes are added in, and the two sums are joined again.
 * ChecksumStream calls it with each chunk it reads or writes; a count of 0 returns the previous
 * value unchanged.
 */
namespace Xceed.Utils.Streams
{
    internal class Adler32ChecksumAlgorithm : IChecksumAlgorithm
    {
        private const uint AdlerBase = 65521;
        /// <summary>
        /// 5552 is the largest byte count whose sums cannot overflow 32 bits before the modulo, so
        /// each block is reduced only once, at its end.
        /// </summary>
        private const uint AdlerMaxBlock = 5552;

        public uint CalculateChecksum(uint adler,byte[] buf,int startindex,int count)
        {
            uint s1 = (adler & 0xFFFFU);
            uint s2 = ((adler >> 16) & 0xFFFFU);

            // A null buffer yields 1, the Adler-32 starting value, whatever previous checksum was
            // passed.
            if (buf == null)
                return 1;

            uint k;
            uint remaining = (uint)count;
            while (remaining > 0)
            {
                k = (remaining < AdlerMaxBlock) ? remaining : AdlerMaxBlock;
                remaining -= k;
                // Sixteen bytes per pass, unrolled; the loop after it handles the fewer than 16
                // bytes left in the block.
                while (k >= 16)
                {
                    s1 += buf[startindex++]; s2 += s1;
                    s1 += buf[startindex++]; s2 += s1;
                    s1 += buf[startindex++]; s2 += s1;
                    s1 += buf[startindex++]; s2 += s1;
                    s1 += buf[startindex++]; s2 += s1;
                    s1 += buf[startindex++]; s2 += s1;
                    s1 += buf[startindex++]; s2 += s1;
                    s1 += buf[startindex++]; s2 += s1;
                    s1 += buf[startindex++]; s2 += s1;
                    s1 += buf[startindex++]; s2 += s1;
                    s1 += buf[startindex++]; s2 += s1;
                    s1 += buf[startindex++]; s2 += s1;
                    s1 += buf[startindex++]; s2 += s1;
                    s1 += buf[startindex++]; s2 += s1;
                    s1 += buf[startindex++]; s2 += s1;
                    s1 += buf[startindex++]; s2 += s1;
                    k -= 16;
                }
                if (k != 0)
                    do
                    {
                        s1 += buf[startindex++];
                        s2 += s1;
                    } while (--k != 0);
                s1 %= AdlerBase;
                s2 %= AdlerBase;
            }
            // For bytes 1 and 2 from a start of 1, s1 goes 1, 2, 4 and s2 goes 0, 2, 6, giving
            // 0x00060004.
            return (s2 << 16) | s1;
        }
    }
}
