/*
 * Decodes fixed-width symbols bit by bit with an LZMA range decoder. It uses a binary tree of
 * adaptive bit models indexed from 1, where node m has children 2m and 2m+1.
 */
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

namespace SevenZip.Compression.RangeCoder
{
	struct BitTreeDecoder
	{
		BitDecoder[] Models;
		int NumBitLevels;

		public BitTreeDecoder(int numBitLevels)
		{
			NumBitLevels = numBitLevels;
			// Index 0 is never used, so 1 << numBitLevels entries hold the nodes 1 to 2^n - 1.
			Models = new BitDecoder[1 << numBitLevels];
		}

		public void Init()
		{
			for (uint i = 1; i < (1 << NumBitLevels); i++)
				Models[i].Init();
		}

		public uint Decode(Decoder rangeDecoder)
		{
			uint m = 1;
			for (int bitIndex = NumBitLevels; bitIndex > 0; bitIndex--)
				m = (m << 1) + Models[m].Decode(rangeDecoder);
			// m ends between 2^n and 2^(n+1), so subtracting 2^n leaves the symbol. With n=3 and
			// bits 1,0,1, m goes 1, 3, 6, 13 and the result is 5.
			return m - ((uint)1 << NumBitLevels);
		}

		public uint ReverseDecode(Decoder rangeDecoder)
		{
			uint m = 1;
			uint symbol = 0;
			for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++)
			{
				uint bit = Models[m].Decode(rangeDecoder);
				m <<= 1;
				m += bit;
				// The first decoded bit lands in the lowest position, so bits 1,0,0 give 1.
				symbol |= (bit << bitIndex);
			}
			return symbol;
		}

		/// <summary>
		/// Works like ReverseDecode but over a caller-owned array, where node 1 sits at startIndex
		/// + 1, so several trees can share one array.
		/// </summary>
		public static uint ReverseDecode(BitDecoder[] Models, uint startIndex,
				Decoder rangeDecoder, int NumBitLevels)
		{
			uint m = 1;
			uint symbol = 0;
			for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++)
			{
				uint bit = Models[startIndex + m].Decode(rangeDecoder);
				m <<= 1;
				m += bit;
				symbol |= (bit << bitIndex);
			}
			return symbol;
		}
	}
}
