namespace UnityEngine.Purchasing.Security
{
    // 商店憑證（專案不公開，這裡沒有）：回傳空陣列，不解碼任何東西
    public class AppleTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }
}
