/*
 * Queues bytes in a circular array. m_Head marks the oldest byte and m_Count the number held, so
 * the write position is (m_Head + m_Count) modulo the capacity. A write that would overflow first
 * copies the held bytes, in order, into a larger array starting at index 0.
 */
using System;

namespace CGEngine.Memory
{
    /// <summary>
    /// Socket 收送用的環狀緩衝區: Write 寫到尾端, Read/ReadByte 從前端讀出並移除,
    /// ReadData 可只看不移除 (remove = false).
    /// </summary>
    public class RingMemoryStream
    {
        byte[] m_Data = new byte[4096];
        int m_Head;
        int m_Count;

        public long Length { get { return m_Count; } }

        public void Clear()
        {
            m_Head = 0;
            m_Count = 0;
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (m_Count + count > m_Data.Length)
            {
                byte[] tmp = new byte[Math.Max(m_Data.Length * 2, m_Count + count)];
                Copy(tmp, 0, m_Count);
                m_Data = tmp;
                m_Head = 0;
            }
            // Example: with capacity 4096, head 4000 and count 90, tail is 4090, so a 10-byte
            // write puts 6 bytes at the end and the other 4 at index 0.
            int tail = (m_Head + m_Count) % m_Data.Length;
            int first = Math.Min(count, m_Data.Length - tail);
            Buffer.BlockCopy(buffer, offset, m_Data, tail, first);
            Buffer.BlockCopy(buffer, offset + first, m_Data, 0, count - first);
            m_Count += count;
        }

        void Copy(byte[] buffer, int offset, int count)
        {
            int first = Math.Min(count, m_Data.Length - m_Head);
            Buffer.BlockCopy(m_Data, m_Head, buffer, offset, first);
            Buffer.BlockCopy(m_Data, 0, buffer, offset + first, count - first);
        }

        public void ReadData(byte[] buffer, int offset, int count, bool remove)
        {
            if (count > m_Count) throw new IndexOutOfRangeException("RingMemoryStream: read past the end");
            Copy(buffer, offset, count);
            if (!remove) return;
            m_Head = (m_Head + count) % m_Data.Length;
            m_Count -= count;
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            // Read clamps the count to what is held and returns it, while ReadData throws when
            // asked for more.
            count = Math.Min(count, m_Count);
            ReadData(buffer, offset, count, true);
            return count;
        }

        public int ReadByte()
        {
            if (m_Count == 0) return -1;
            byte[] b = new byte[1];
            ReadData(b, 0, 1, true);
            return b[0];
        }
    }
}
