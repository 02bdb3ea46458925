using System;
using System.Text;

namespace GardaVan
{
    /// <summary>
    /// 서버로 보내는 키값 인코딩
    /// </summary>
    static class EnDecrypt
    {
        /// <summary>
        /// Base64 인코딩 (isUrl = true 이면 폼 필드용으로 이스케이프)
        /// </summary>
        public static string KM_EncodeStrS(string text, bool isUrl)
        {
            string strTemp = Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
            return isUrl ? Uri.EscapeDataString(strTemp) : strTemp;
        }
    }
}
