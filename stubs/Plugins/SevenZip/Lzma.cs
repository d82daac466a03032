// Replaces the 7-Zip SDK's LZMA Encoder and Decoder, as LzmaHelper calls them: the work is handed on to
// SharpCompress's LZMA coder. A stream is 5 property bytes (written and read by the caller) and the raw
// LZMA data. The progress argument is never used by the callers (they pass null).
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
    public class Encoder
    {
        static readonly LzmaEncoderProperties settings = new LzmaEncoderProperties();

        public void WriteCoderProperties(Stream outStream)
        {
            using (LzmaStream probe = LzmaStream.Create(settings, false, new MemoryStream()))
            {
                byte[] props = probe.Properties;
                outStream.Write(props, 0, props.Length);
            }
        }

        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, object progress)
        {
            MemoryStream packed = new MemoryStream();
            using (LzmaStream lzma = LzmaStream.Create(settings, false, packed))
            {
                if (inSize < 0) inStream.CopyTo(lzma);
                else CopyBytes(inStream, lzma, inSize);
            }
            byte[] data = packed.ToArray();
            outStream.Write(data, 0, data.Length);
        }

        internal static void CopyBytes(Stream from, Stream to, long count)
        {
            byte[] buffer = new byte[81920];
            while (count > 0)
            {
                int n = from.Read(buffer, 0, (int)System.Math.Min(buffer.Length, count));
                if (n <= 0) break;
                to.Write(buffer, 0, n);
                count -= n;
            }
        }
    }

    public class Decoder
    {
        byte[] properties;

        public void SetDecoderProperties(byte[] properties) { this.properties = properties; }

        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, object progress)
        {
            // like the SDK's decoder, the output size alone bounds the data (callers pass the whole file's length as inSize)
            using (LzmaStream lzma = LzmaStream.Create(properties, inStream, -1, outSize, true))
                Encoder.CopyBytes(lzma, outStream, outSize);
        }
    }
}
