/*
 * Checks the byte buffers behind the game's network traffic. A player record goes through a
 * ByteArrayBuffer and back field by field. A buffer's copy is compared with what draining it
 * returns. A RingMemoryStream gets a length-prefixed frame in two parts: its length is peeked, and
 * the frame is taken only once it is complete.
 */
using System;
using CGEngine.Memory;
using Xunit;

public class NetBufferTests
{
    [Fact]
    public void PlayerRecordRoundTripsWithStringsDatesAndNestedRecords()
    {
        // 8192 zero bytes are read into info first, so the nested records and arrays indexed below
        // have elements before a few fields are set.
        var zeros = new ByteArrayBuffer();
        zeros.Write(new byte[8192]);
        var info = new RNet_PlayerBaseInfo();
        info.Deserialize(zeros);
        info.Nick = "坦克王";
        info.Signature = new string('x', 200);
        info.Lv = 12;
        info.NextFightTime = new DateTime(2026, 12, 11, 8, 30, 0, DateTimeKind.Utc);
        info.EqSkillS[2].Ind[5] = 7;
        info.FashionStar[299] = 3;
        var player = new RNet_Player { GUID = 42, Account = "guest", CreateTime = new DateTime(2026, 1, 2), VirtualCash = -5, Data = info };

        var buf = new ByteArrayBuffer();
        player.Serialize(buf);
        var back = new RNet_Player();
        back.Deserialize(buf);

        // Nothing left over shows Deserialize reads exactly the bytes Serialize wrote.
        Assert.Equal(0, buf.Available);
        Assert.Equal(42, back.GUID);
        Assert.Equal("guest", back.Account);
        Assert.Equal(new DateTime(2026, 1, 2), back.CreateTime);
        Assert.Equal(-5, back.VirtualCash);
        Assert.Equal("坦克王", back.Data.Nick);
        Assert.Equal(info.Signature, back.Data.Signature);
        Assert.Equal(12, back.Data.Lv);
        Assert.Equal(info.NextFightTime, back.Data.NextFightTime);
        Assert.Equal(7, back.Data.EqSkillS[2].Ind[5]);
        Assert.Equal(3, back.Data.FashionStar[299]);
    }

    [Fact]
    public void CopyBuffKeepsTheDataThatReadAllDataTakes()
    {
        // NetManage keeps a copy of a request for the resend (CopyBuff), then sends it (ReadAllData)
        var buf = new ByteArrayBuffer();
        buf.WriteUShort(513);
        buf.WriteStringByUShort("abc");
        byte[] copy = buf.CopyBuff();
        // 2 bytes for the ushort and 5 for the string make 7, and CopyBuff leaves them all unread.
        Assert.Equal(7, buf.Available);
        Assert.Equal(copy, buf.ReadAllData());
        Assert.Equal(0, buf.Available);
        // Once the buffer is drained, a further read throws.
        Assert.Throws<IndexOutOfRangeException>(() => buf.ReadByte());
    }

    [Fact]
    public void RingStreamPeeksTheLengthAndTakesAFrameOnlyOnceComplete()
    {
        // as NetManage.Update_ProtocolAnalyzer: peek [int len], take it when len bytes follow
        var ring = new RingMemoryStream();
        // On a little-endian machine the first four bytes read as length 6, then 1 and 100 are
        // read singly and the last 4 as a block.
        byte[] frame = { 6, 0, 0, 0, 1, 100, 9, 8, 7, 6 };
        // 700 ten-byte frames push 7000 bytes through the ring.
        for (int round = 0; round < 700; round++) // wraps around the ring many times
        {
            ring.Write(frame, 0, 7);
            byte[] head = new byte[4];
            // false peeks the header without taking it.
            ring.ReadData(head, 0, 4, false);
            int len = BitConverter.ToInt32(head, 0);
            // Only 3 of the 6 payload bytes have arrived, so the frame must wait.
            Assert.True(len > ring.Length - 4);
            ring.Write(frame, 7, 3);
            Assert.Equal(10, ring.Length);
            ring.ReadData(head, 0, 4, true);
            Assert.Equal(1, ring.ReadByte());
            Assert.Equal(100, ring.ReadByte());
            byte[] data = new byte[len - 2];
            ring.ReadData(data, 0, data.Length, true);
            Assert.Equal(new byte[] { 9, 8, 7, 6 }, data);
            Assert.Equal(0, ring.Length);
        }
        // An empty ring gives -1.
        Assert.Equal(-1, ring.ReadByte());
    }
}
