/*
 * Compresses and decompresses whole files with the LZMA encoder and decoder. Both use one layout:
 * the coder property bytes, then the uncompressed length as eight BitConverter bytes, then the
 * compressed stream.
 */
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using UnityEngine;

public class LzmaHelper
{
	public LzmaHelper() 
	{ 
	
	}

	public static void CompressFileLZMA(string inFile, string outFile)
	{
		var lzmaEndcoder = new SevenZip.Compression.LZMA.Encoder();

		FileStream input = new FileStream(inFile, FileMode.Open);
		FileStream output = new FileStream(outFile, FileMode.Create);

		// Write the encoder properties
		lzmaEndcoder.WriteCoderProperties(output);

		// Write the decompressed file size.
		output.Write(System.BitConverter.GetBytes(input.Length), 0, 8);

		// Encode the file.
		lzmaEndcoder.Code(input, output, input.Length, -1, null);

		output.Flush();
		output.Close();
		input.Close();
	}

	public static void DecompressFileLZMA(string inFile, string outFile)
	{
		var lzmaDecoder = new SevenZip.Compression.LZMA.Decoder();

		FileStream input = new FileStream(inFile, FileMode.Open);
		FileStream output = new FileStream(outFile, FileMode.Create);

		// Read the decoder properties
		byte[] properties = new byte[5];
		// These five property bytes must be given to the decoder through SetDecoderProperties
		// before Code runs.
		input.Read(properties, 0, 5);

		// Read in the decompress file size.
		byte[] fileLengthBytes = new byte[8];
		input.Read(fileLengthBytes, 0, 8);
		long fileLength = System.BitConverter.ToInt64(fileLengthBytes, 0);

		lzmaDecoder.SetDecoderProperties(properties);
		// fileLength, read from the header, sets how many bytes the decoder writes to the output.
		lzmaDecoder.Code(input, output, input.Length, fileLength, null);

		output.Flush();
		output.Close();
		input.Close();
	}
}
