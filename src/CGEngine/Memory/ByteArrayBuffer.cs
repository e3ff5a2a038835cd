/*
 * Writes message fields into a growable byte array and reads them back in the same order. Writes
 * append at m_WritePos, and reads advance m_ReadPos through Take, which rejects any read past the
 * written data. Numbers go through BitConverter, so their byte order is the machine's. String
 * prefixes count UTF-8 bytes, not characters. Clear rewinds both positions without shrinking the
 * array.
 */
using System;
using System.Text;

namespace CGEngine.Memory
{
    /// <summary>
    /// 網路訊息的位元組緩衝區: 依序寫入, 依序讀出 (little-endian).
    /// 字串以 UTF-8 寫入, 前置 byte 或 ushort 長度; DateTime 以 8 bytes (ToBinary) 寫入.
    /// </summary>
    public class ByteArrayBuffer
    {
        /// <summary>
        /// Starts at 256 bytes; Reserve grows it on demand.
        /// </summary>
        byte[] m_Data = new byte[256];
        int m_ReadPos;
        int m_WritePos;

        public ByteArrayBuffer()
        {
        }

        /// <summary>尚未讀出的資料長度</summary>
        public int Available { get { return m_WritePos - m_ReadPos; } }

        public void Clear()
        {
            m_ReadPos = 0;
            m_WritePos = 0;
        }

        #region Write
        void Reserve(int count)
        {
            if (m_WritePos + count <= m_Data.Length) return;
            // The array doubles, or grows straight to the needed size: with 256 bytes full and a
            // 600-byte write, the new array is 856 bytes. Everything before m_WritePos is copied,
            // including bytes already read, because reads index the same array.
            byte[] tmp = new byte[Math.Max(m_Data.Length * 2, m_WritePos + count)];
            Buffer.BlockCopy(m_Data, 0, tmp, 0, m_WritePos);
            m_Data = tmp;
        }

        public void Write(byte[] data)
        {
            Write(data, 0, data.Length);
        }

        public void Write(byte[] data, int offset, int count)
        {
            Reserve(count);
            Buffer.BlockCopy(data, offset, m_Data, m_WritePos, count);
            m_WritePos += count;
        }

        public void WriteByteS(byte[] v)
        {
            Write(v);
        }

        public void WriteByte(byte v)
        {
            Reserve(1);
            m_Data[m_WritePos++] = v;
        }

        public void WriteBool(bool v)
        {
            WriteByte((byte)(v ? 1 : 0));
        }

        public void WriteUShort(ushort v)
        {
            Write(BitConverter.GetBytes(v));
        }

        public void WriteInt(int v)
        {
            Write(BitConverter.GetBytes(v));
        }

        public void WriteDateTime(DateTime v)
        {
            Write(BitConverter.GetBytes(v.ToBinary()));
        }

        public void WriteStringByByte(string v)
        {
            byte[] s = Encoding.UTF8.GetBytes(v ?? string.Empty);
            // The limit applies to the encoded bytes: 100 three-byte characters make 300 bytes and
            // are rejected.
            if (s.Length > byte.MaxValue) throw new ArgumentException("string longer than 255 bytes");
            WriteByte((byte)s.Length);
            Write(s);
        }

        public void WriteStringByUShort(string v)
        {
            byte[] s = Encoding.UTF8.GetBytes(v ?? string.Empty);
            if (s.Length > ushort.MaxValue) throw new ArgumentException("string longer than 65535 bytes");
            WriteUShort((ushort)s.Length);
            Write(s);
        }
        #endregion

        #region Read
        int Take(int count)
        {
            // A negative count, or one beyond the unread data, throws before the position moves.
            if (count < 0 || count > Available) throw new IndexOutOfRangeException("ByteArrayBuffer: read past the end");
            int pos = m_ReadPos;
            m_ReadPos += count;
            return pos;
        }

        public byte[] ReadByteS(int count)
        {
            byte[] v = new byte[count];
            Buffer.BlockCopy(m_Data, Take(count), v, 0, count);
            return v;
        }

        /// <summary>讀出其餘全部資料</summary>
        public byte[] ReadAllData()
        {
            return ReadByteS(Available);
        }

        /// <summary>複製其餘資料, 不移動讀取位置</summary>
        public byte[] CopyBuff()
        {
            // Unlike ReadAllData, this leaves m_ReadPos unchanged, so the same bytes can still be
            // read.
            byte[] v = new byte[Available];
            Buffer.BlockCopy(m_Data, m_ReadPos, v, 0, v.Length);
            return v;
        }

        public byte ReadByte()
        {
            return m_Data[Take(1)];
        }

        public bool ReadBool()
        {
            return ReadByte() != 0;
        }

        public ushort ReadUShort()
        {
            return BitConverter.ToUInt16(m_Data, Take(2));
        }

        public int ReadInt()
        {
            return BitConverter.ToInt32(m_Data, Take(4));
        }

        public DateTime ReadDateTime()
        {
            return DateTime.FromBinary(BitConverter.ToInt64(m_Data, Take(8)));
        }

        public string ReadStringByByte()
        {
            int len = ReadByte();
            // The length byte is already consumed if the body then fails the Take check.
            return Encoding.UTF8.GetString(m_Data, Take(len), len);
        }

        public string ReadStringByUShort()
        {
            int len = ReadUShort();
            return Encoding.UTF8.GetString(m_Data, Take(len), len);
        }
        #endregion
    }
}
