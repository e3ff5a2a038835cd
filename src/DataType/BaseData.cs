using System.Collections.Generic;

namespace DataType
{
    /// <summary>Excel 匯出的資料表: 每筆資料依序由 streamCutter 讀出</summary>
    public interface IStreamDeserializer
    {
        void Deserialize(streamCutter sc);
    }

    /// <summary>資料表的基底; bundle_loader 以 Deserialize(byte[]) 載入</summary>
    public abstract class BaseData
    {
        public abstract void Deserialize(byte[] datas);

        /// <summary>讀 count 筆資料; count 為 null 時先讀一個 int 筆數</summary>
        public static List<T> Deserialize<T>(streamCutter sc, long? count = null) where T : ExcelData, new()
        {
            long n = count ?? sc.getInt();
            List<T> list = new List<T>();
            for (long i = 0; i < n; i++)
            {
                T row = new T();
                row.Deserialize(sc);
                list.Add(row);
            }
            return list;
        }

        /// <summary>去掉固定長度字串尾端的空白與 '\0'</summary>
        public static string TirmTrailingSpace(string s)
        {
            return s == null ? string.Empty : s.TrimEnd(' ', '\0');
        }
    }

    /// <summary>裝備屬性種類, 與 CGEngine.Role.E_MAIN_ATTR 同序</summary>
    public enum EQAttr_kind
    {
        MAX_HP,
        MAX_SP,
        Max_DMG,
        Mini_DMG,
        Armo,
        Shell_Proof,
        Explo_Proof,
        Criticle,
        Hitablity,
        Dodg,
        Tou,
    }

    /// <summary>黑市交易種類 (SendMsg_100_001)</summary>
    public enum BUYING_SELLED_ITEM
    {
        BUY_EXCHANGE_GAMEGOLD_ITEM = 13,   // 與 PlayerData.UseCashBuyGameGold 同
    }
}
