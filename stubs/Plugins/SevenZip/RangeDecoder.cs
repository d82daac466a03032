// Replaces the 7-Zip SDK's range decoder: the LZMA range-coding Decoder and its adaptive BitDecoder probability
// model, as BitTreeDecoder calls them.
using System.IO;

namespace SevenZip.Compression.RangeCoder
{
    /// <summary>Reads bits from an LZMA range-coded stream: a 32-bit range and code, renormalised a byte at a time.</summary>
    public class Decoder
    {
        public const uint kTopValue = 1u << 24;
        public uint Range;
        public uint Code;
        public Stream Stream;

        /// <summary>Starts on the stream: the coder's first 5 bytes fill the code.</summary>
        public void Init(Stream stream)
        {
            Stream = stream;
            Code = 0;
            Range = 0xFFFFFFFF;
            for (int i = 0; i < 5; i++) Code = (Code << 8) | NextByte();
        }

        public void ReleaseStream() { Stream = null; }

        /// <summary>Keeps the range above kTopValue by shifting in the next byte of the stream.</summary>
        public void Normalize()
        {
            while (Range < kTopValue)
            {
                Code = (Code << 8) | NextByte();
                Range <<= 8;
            }
        }

        /// <summary>Bits coded with fixed probability one half, most significant first.</summary>
        public uint DecodeDirectBits(int numTotalBits)
        {
            uint result = 0;
            for (int i = 0; i < numTotalBits; i++)
            {
                Range >>= 1;
                uint bit = 0;
                if (Code >= Range) { Code -= Range; bit = 1; }
                result = (result << 1) | bit;
                Normalize();
            }
            return result;
        }

        uint NextByte()
        {
            int b = Stream.ReadByte();
            if (b < 0) throw new EndOfStreamException("The range-coded stream ended early.");
            return (uint)b;
        }
    }

    /// <summary>One adaptive binary probability: 11-bit chance of a 0, moved 1/32 of the way after each bit.</summary>
    public struct BitDecoder
    {
        public const int kNumBitModelTotalBits = 11;
        public const uint kBitModelTotal = 1u << kNumBitModelTotalBits;
        const int kNumMoveBits = 5;

        uint Prob;

        public void Init() { Prob = kBitModelTotal >> 1; }

        public uint Decode(Decoder rangeDecoder)
        {
            uint bound = (rangeDecoder.Range >> kNumBitModelTotalBits) * Prob;
            uint bit;
            if (rangeDecoder.Code < bound)
            {
                rangeDecoder.Range = bound;
                Prob += (kBitModelTotal - Prob) >> kNumMoveBits;
                bit = 0;
            }
            else
            {
                rangeDecoder.Code -= bound;
                rangeDecoder.Range -= bound;
                Prob -= Prob >> kNumMoveBits;
                bit = 1;
            }
            rangeDecoder.Normalize();
            return bit;
        }
    }
}
