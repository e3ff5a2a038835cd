/*
 * Wraps one server activity as a byte ID plus an RActiveEvent_Item. It exposes the activity's
 * dates, discount, title, text and gift number by testing the runtime type of Event.Item. Event
 * must be assigned, as Deserialize does, before any of these properties is read, since each one
 * dereferences it. Properties return 0 or an empty string when Item is none of the types they
 * check.
 */
using System;
using CGEngine.Memory;

public class RNet_ServerActive : IByteArraySerialize
{
    public byte ID;
    public RActiveEvent_Item Event;
    /// <summary>
    /// Both dates read straight through Event with no fallback.
    /// </summary>
    public System.DateTime StartDate { get { return Event.StartDate; } }
    public System.DateTime EndDate { get { return Event.EndDate; } }

    public double Discount
    {
        get
        {
            // Only TAE_Add supplies a discount here. Any other item type, or a null Item (for
            // which is returns false), gives 0.
            if (Event.Item is TAE_Add)
                return ((TAE_Add)Event.Item).Discount;
            return 0;
        }
    }

    public string Title
    {
        get
        {
            // Nine TAE_ types are tested in turn and the first match wins; Text below tests the
            // same nine in the same order.
            if (Event.Item is TAE_FristAddCash)
                return ((TAE_FristAddCash)Event.Item).Title;
            else if (Event.Item is TAE_Vip)
                return ((TAE_Vip)Event.Item).Title;
            else if (Event.Item is TAE_MonthCard)
                return ((TAE_MonthCard)Event.Item).Title;
            else if (Event.Item is TAE_LvUpGo)
                return ((TAE_LvUpGo)Event.Item).Title;
            else if (Event.Item is TAE_FullCash)
                return ((TAE_FullCash)Event.Item).Title;
            else if (Event.Item is TAE_CashDay)
                return ((TAE_CashDay)Event.Item).Title;
            else if (Event.Item is TAE_LvUpFund)
                return ((TAE_LvUpFund)Event.Item).Title;
            else if (Event.Item is TAE_BuyElit)
                return ((TAE_BuyElit)Event.Item).Title;
            else if (Event.Item is TAE_FristBuyCash)
                return ((TAE_FristBuyCash)Event.Item).Title;
            return string.Empty;
        }
    }

    public string Text
    {
        get
        {
            if (Event.Item is TAE_FristAddCash)
                return ((TAE_FristAddCash)Event.Item).Text;
            else if (Event.Item is TAE_Vip)
                return ((TAE_Vip)Event.Item).Text;
            else if (Event.Item is TAE_MonthCard)
                return ((TAE_MonthCard)Event.Item).Text;
            else if (Event.Item is TAE_LvUpGo)
                return ((TAE_LvUpGo)Event.Item).Text;
            else if (Event.Item is TAE_FullCash)
                return ((TAE_FullCash)Event.Item).Text;
            else if (Event.Item is TAE_CashDay)
                return ((TAE_CashDay)Event.Item).Text;
            else if (Event.Item is TAE_LvUpFund)
                return ((TAE_LvUpFund)Event.Item).Text;
            else if (Event.Item is TAE_BuyElit)
                return ((TAE_BuyElit)Event.Item).Text;
            else if (Event.Item is TAE_FristBuyCash)
                return ((TAE_FristBuyCash)Event.Item).Text;
            return string.Empty;
        }
    }

    public int GiftNo
    {
        get
        {
            // Only TAE_FristAddCash and TAE_MonthCard supply a gift number; every other type gives
            // 0.
            if (Event.Item is TAE_FristAddCash)
                return ((TAE_FristAddCash)Event.Item).GiftNo;
            else if (Event.Item is TAE_MonthCard)
                return ((TAE_MonthCard)Event.Item).GiftNo;
            return 0;
        }
    }

    #region IByteArraySerialize 成员

    public void Deserialize(ByteArrayBuffer iData)
    {
        ID = iData.ReadByte();
        // A new RActiveEvent_Item is created on each read, replacing any previous Event.
        Event = new RActiveEvent_Item();
        Event.Deserialize(iData);
    }

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteByte(ID);
        Event.Serialize(iData);
    }

    #endregion
}
