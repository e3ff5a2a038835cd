/*
 * Holds a multi-player PVP signup state and its team members. Deserialize reads four ints and a
 * byte-counted member list, then reorders the members. Serialize writes the array in whatever
 * order it currently holds. Three read-only properties derive the state from SerialNo and TeamInd.
 */
using System;
using CGEngine.Memory;

public class RNet_MultiPvpInfo : IByteArraySerialize
{
    public int SerialNo;
    public int TeamInd;
    public int Leader;
    public int KickCount;

    public RNet_MultiPvpMember[] MemberS;


    #region IByteArraySerialize 成员

    public void Deserialize(ByteArrayBuffer iData)
    {
        SerialNo = iData.ReadInt();
        TeamInd = iData.ReadInt();
        Leader = iData.ReadInt();
        KickCount = iData.ReadInt();

        byte count = iData.ReadByte();

        MemberS = new RNet_MultiPvpMember[count];

        for (int i = 0; i < MemberS.Length; i++)
        {
            MemberS[i] = new RNet_MultiPvpMember();
            MemberS[i].Deserialize(iData);
        }

        // Puts the leader first, then sorts by ascending Power, breaking ties by ascending Lv. For
        // example, Leader 7 with IDs 3 (Power 500), 7 (900) and 5 (200) sorts to 7, 5, 3. A Leader
        // of 0 disables the pinning. Array.Sort is unstable, so members equal in Power and Lv may
        // end up in any order.
        Array.Sort(MemberS, (a, b) => 
                                {
                                    if (Leader != 0 &&a.ID == Leader)
                                        return b.ID == Leader ? 0 : -1;
                                    if (Leader != 0 && b.ID == Leader)
                                        return 1;
                                    int cmp = a.Power.CompareTo(b.Power);
                                    if (cmp == 0)
                                        cmp = a.Lv.CompareTo(b.Lv);
                                    return cmp; 
                                });
    }

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(SerialNo);
        iData.WriteInt(TeamInd);
        iData.WriteInt(Leader);
        iData.WriteInt(KickCount);

        iData.WriteByte((byte)MemberS.Length);
        for (int i = 0; i < MemberS.Length; i++)
            MemberS[i].Serialize(iData);
    }

    public bool IsSignUp
    {
        get { return SerialNo != 0; }
    }

    /// <summary>
    /// A nonzero SerialNo with TeamInd 0 counts as waiting; a nonzero TeamInd instead counts as
    /// HaveTeam.
    /// </summary>
    public bool IsInWaitArea
    {
        get { return SerialNo != 0 && TeamInd == 0; }
    }

    public bool HaveTeam
    {
        get { return SerialNo != 0 && TeamInd != 0; }
    }
    #endregion
}
