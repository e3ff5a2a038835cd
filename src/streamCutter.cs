/*
 * Reads primitive values sequentially from a byte array, advancing a private cursor by each
 * value's size. Numbers go through BitConverter, so they follow the machine's byte order. Strings
 * are UTF-16 via Encoding.Unicode. Reading past the end throws, so callers can check the remaining
 * bytes with isEnd first.
 */
using System.Text;
using System;


public class streamCutter
{
    private Byte[] source;
    private int count;

    public streamCutter(byte[] bytes)
    {
        source = bytes;
        count = 0;
    }

    public Boolean isEnd()
    {
        return source.Length <= count;
    }

    /// <summary>
    /// Returns true when fewer than minSize bytes remain. For example, length 10, cursor 8 and
    /// minSize 4 gives 2 &lt; 4, which is true.
    /// </summary>
    public Boolean isEnd(int minSize)
    {
        return (source.Length - count) < minSize;
    }

    public Byte getByte()
    {
        Byte re = source[count];
        count += 1;
        return re;
    }

    public ushort getuShort()
    {
        ushort re = System.BitConverter.ToUInt16(source, count);
        count += 2;
        return re;
    }

    public int getInt()
    {
        int re = System.BitConverter.ToInt32(source, count);
        count += 4;
        return re;
    }
    public UInt32 getuInt()
    {
        UInt32 re = System.BitConverter.ToUInt32(source, count);
        count += 4;
        return re;
    }


    /// <summary>
    /// length counts characters, so a length of 5 consumes 10 bytes.
    /// </summary>
    public String getString(int length)
    {
        String re = System.Text.Encoding.Unicode.GetString(source, count, length * 2);
        count += length * 2;
        return re;
    }

    /// <summary>
    /// Reads a ushort character count, then that many UTF-16 characters. A count of 3 advances the
    /// cursor 2 + 6 = 8 bytes.
    /// </summary>
    public String getDString()
    {
        ushort length = System.BitConverter.ToUInt16(source, count);
        count += 2;
        String re = System.Text.Encoding.Unicode.GetString(source, count, length * 2);
        count += length * 2;
        return re;
    }


    public Double getDouble()
    {
        Double re = System.BitConverter.ToDouble(source, count);
        count += 8;
        return re;
    }

    /// <summary>
    /// A static helper that ignores the cursor; it copies length bytes starting at index into a new
    /// array.
    /// </summary>
    public static Byte[] SubArray(Byte[] data, int index, int length)
    {
        Byte[] result = new Byte[length];
        Array.Copy(data, index, result, 0, length);
        return result;
    }


};
