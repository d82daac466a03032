/*
 * Compresses a byte array to GZip in memory and expands it back with SharpZipLib; each call
 * returns a new array and keeps no state.
 */
using System.IO;
using ICSharpCode.SharpZipLib.GZip;

/// <summary>
/// GZip of the socket's request bodies.
/// </summary>
public static class CompressionHelper
{
    public static byte[] Compress(byte[] pData)
    {
        using (MemoryStream tOut = new MemoryStream())
        {
            using (GZipOutputStream tZip = new GZipOutputStream(tOut))
            {
                tZip.Write(pData, 0, pData.Length);
            }
            // Read only after the inner using ends: disposing the GZip stream writes its trailer,
            // and MemoryStream.ToArray still works after that closes tOut.
            return tOut.ToArray();
        }
    }

    public static byte[] Decompress(byte[] pData)
    {
        using (GZipInputStream tZip = new GZipInputStream(new MemoryStream(pData)))
        using (MemoryStream tOut = new MemoryStream())
        {
            tZip.CopyTo(tOut);
            return tOut.ToArray();
        }
    }
}
