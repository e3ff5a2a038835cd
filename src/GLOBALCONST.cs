// 全域常數
public static class GLOBALCONST
{
    // Google Play 授權金鑰 (上架時填入)
    public const string GOOGLE_PUBLIC_KEY = "YOUR_GOOGLE_PUBLIC_KEY";
}
