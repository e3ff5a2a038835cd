namespace Ace.GameSocket
{
    /// <summary>
    /// 收包的除錯計數 (NetManage 在 010_020 時寫進 log).
    /// 封包不加密也不壓縮, 所以 debug_Decryption 與 debug_compree 一直是 0.
    /// </summary>
    public static class SocketHandler
    {
        public static int debug_EndReceive;   // 讀完的長度頭數
        public static int debug_EndRead;      // 讀完的封包數
        public static int debug_datalen;      // 最後一個封包的長度 (不含長度頭)
        public static int debug_Decryption;   // 解密次數
        public static int debug_compree;      // 解壓次數
    }
}
