/*
 * Reads a byte array through one cursor that readByte, readInt and readUTF8 all advance, so calls
 * must follow the data's field order; the getBytes overloads write the same big-endian layout.
 */
using System;
using System.Text;

/// <summary>
/// Reads the socket's frames and writes their parts: single bytes, and ints in network (big-endian)
/// byte order.
/// </summary>
public class StreamClass
{
    private byte[] mData;
    private int mPosition;

    public StreamClass(byte[] pData)
    {
        mData = pData;
        mPosition = 0;
    }

    public byte readByte()
    {
        return mData[mPosition++];
    }

    public int readInt()
    {
        // Bytes 00 00 01 02 give 258, and a first byte of 0x80 or more makes the result negative.
        int tValue = (mData[mPosition] << 24) | (mData[mPosition + 1] << 16) | (mData[mPosition + 2] << 8) | mData[mPosition + 3];
        mPosition += 4;
        return tValue;
    }

    public string readUTF8(int pLength)
    {
        // pLength counts bytes, not characters, and the cursor moves by that byte count.
        string tValue = Encoding.UTF8.GetString(mData, mPosition, pLength);
        mPosition += pLength;
        return tValue;
    }

    public static byte[] getBytes(byte pValue)
    {
        return new byte[] { pValue };
    }

    public static byte[] getBytes(int pValue)
    {
        return new byte[] { (byte)(pValue >> 24), (byte)(pValue >> 16), (byte)(pValue >> 8), (byte)pValue };
    }
}
