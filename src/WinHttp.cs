/*
 * Talks to the service site by posting UTF-8 form data through the private post helper and reading
 * back a trimmed text reply. Sign-in stores the id, session packet and TradingView key in
 * GlobalConst. The later session check and sign-out send that same id and packet back.
 */
using System;
using System.Net;
using System.Text;

namespace GardaVan
{
    /// <summary>
    /// 서비스 사이트 통신 (로그인, 로그인 유효성체크, 로그아웃, 폼 전송)
    /// </summary>
    class WinHttp
    {
        /// <summary>
        /// 폼 데이터 POST (isReply = true 이면 응답을 반환, 실패시 "")
        /// </summary>
        public string WinHttp_getPost(string url, string param, bool isReply)
        {
            try
            {
                string reply = post(url, param);
                return isReply ? reply : "";
            }
            catch (WebException)
            {
                return "";
            }
        }

        /// <summary>
        /// 로그인 : 1 성공(아이디, 패킷, 트뷰키 설정), 0 거부, -1 응답없음
        /// </summary>
        public int webLogin(string id, string password)
        {
            string[] reply;
            try
            {
                // WebClient throws WebException for HTTP error statuses as well as for a failed
                // connection, so both count as -1.
                reply = post(GlobalConst.g_SiteUrl + "/html/tv/login.asp", "id=" + Uri.EscapeDataString(id) + "&pw=" + Uri.EscapeDataString(password)).Split(',');
            }
            catch (WebException)
            {
                return -1;
            }
            // Success needs a reply of the form 1,packet,key. Fewer than three comma-separated
            // parts, or a first part other than 1, gives 0 and leaves GlobalConst untouched.
            if (reply.Length < 3 || reply[0] != "1") return 0;

            GlobalConst.g_ProgramLoginId = id;
            GlobalConst.g_LoginPacket = reply[1];
            GlobalConst.g_TvKey = reply[2];
            return 1;
        }

        /// <summary>
        /// 로그인 유효성체크 : 1 유효, 0 무효(다른곳에서 로그인 등), -1 응답없음
        /// </summary>
        public int webLoginValid(string id, string packet)
        {
            try
            {
                // The session is valid only when the reply is exactly 1 after trimming.
                return post(GlobalConst.g_SiteUrl + "/html/tv/loginchk.asp", "id=" + Uri.EscapeDataString(id) + "&packet=" + Uri.EscapeDataString(packet)) == "1" ? 1 : 0;
            }
            catch (WebException)
            {
                return -1;
            }
        }

        public void webLogout(string id, string packet)
        {
            // The reply is discarded and failures are swallowed.
            WinHttp_getPost(GlobalConst.g_SiteUrl + "/html/tv/logout.asp", "id=" + Uri.EscapeDataString(id) + "&packet=" + Uri.EscapeDataString(packet), false);
        }

        private string post(string url, string param)
        {
            using (WebClient wc = new WebClient())
            {
                wc.Encoding = Encoding.UTF8;
                wc.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                return wc.UploadString(url, param).Trim();
            }
        }
    }
}
