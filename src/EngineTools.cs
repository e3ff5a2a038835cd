/*
 * Round-trips byte arrays through zlib-format streams. The compressing stream is disposed before
 * ToArray, so its final block and checksum are already in the MemoryStream.
 */
using System.IO;
using System.IO.Compression;

// zlib 壓縮 / 解壓 (戰鬥 JSON)
public static class EngineTools
{
    public static byte[] CompressBytes(byte[] data)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            using (ZLibStream z = new ZLibStream(ms, CompressionLevel.Optimal))
            {
                z.Write(data, 0, data.Length);
            }
            return ms.ToArray();
        }
    }

    public static byte[] DeCompressBytes(byte[] data)
    {
        using (ZLibStream z = new ZLibStream(new MemoryStream(data), CompressionMode.Decompress))
        using (MemoryStream ms = new MemoryStream())
        {
            z.CopyTo(ms);
            return ms.ToArray();
        }
    }
}
