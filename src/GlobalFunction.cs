// 共用小工具
public static class GlobalFunction
{
    // bits 的第 pos 位 (0 = 最低位)
    public static bool GetBitsBoolean(byte bits, byte pos)
    {
        return ((bits >> pos) & 1) != 0;
    }

    // 這個版本只出 Android (StreamingAssets/Android, taldeRio SDK)
    public static string GetNowBuildTarget()
    {
        return "Android";
    }

    // 上架的市場: Google Play
    public static string GetMarket()
    {
        return "Google";
    }

    public static string GetClientVer()
    {
        return bundle_loader._VER;
    }
}
