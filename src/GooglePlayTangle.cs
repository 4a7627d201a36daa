namespace UnityEngine.Purchasing.Security
{
    // 商店金鑰（專案不公開，這裡沒有）：回傳空陣列，不解碼任何東西
    public class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }
}
