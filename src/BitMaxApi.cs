/*
 * Signs and sends REST calls to the exchange and returns the reply body as text, error replies
 * included. The host comes from the ApiUrl entry of Setting.INI, or else the testnet or live
 * default. Key, secret and timeout are static, so calling BitMEXApiSet on any instance changes
 * every later request from every instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using GardaVan;

namespace marketApi
{
    /// <summary>
    /// 비트맥스 REST API 호출
    /// </summary>
    class BitMaxApi
    {
        private static string _apiKey = "";
        private static string _apiSecret = "";
        /// <summary>
        /// Applied as the HTTP timeout of each request, in milliseconds.
        /// </summary>
        private static int _rateLimit = 5000;   //요청 제한시간(ms)

        public BitMaxApi(int isTestNet)
        {
        }

        /// <summary>
        /// API 키 설정 (이후 생성되는 모든 인스턴스가 사용)
        /// </summary>
        public void BitMEXApiSet(string apiKey, string apiSecret, int rateLimit)
        {
            _apiKey = apiKey;
            _apiSecret = apiSecret;
            _rateLimit = rateLimit;
        }

        /// <summary>
        /// API 호출 : 응답(오류응답 포함)을 반환, 응답이 없으면 오류메세지
        /// </summary>
        public string Query(int isTestNet, string method, string function, Dictionary<string, string> param, bool auth, bool json)
        {
            string domain = GlobalConst.getServer("ApiUrl", isTestNet == 1 ? "https://testnet.bitmex.com" : "https://www.bitmex.com");
            List<string> items = new List<string>();
            List<string> jsonItems = new List<string>();
            foreach (KeyValuePair<string, string> item in param)
            {
                items.Add(item.Key + "=" + Uri.EscapeDataString(item.Value));
                jsonItems.Add("\"" + item.Key + "\":\"" + item.Value.Replace("\"", "\\\"") + "\"");
            }
            string paramData = string.Join("&", items);

            //GET, DELETE 는 쿼리스트링으로, POST 는 본문으로 (json = true 이면 JSON 본문)
            string url = "/api/v1" + function + ((method == "POST" || paramData == "") ? "" : "?" + paramData);
            string postData = (method != "POST") ? "" : (json ? "{" + string.Join(",", jsonItems) + "}" : paramData);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(domain + url);
            request.Method = method;
            request.Timeout = _rateLimit;
            if (auth)
            {
                // The signature covers the method, the path with its escaped query string, the
                // expiry and the body, which is exactly what the server sees. The expiry is now
                // plus 60 seconds, so a request sent later than that is rejected.
                string expires = (DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 60).ToString();
                request.Headers.Add("api-expires", expires);
                request.Headers.Add("api-key", _apiKey);
                request.Headers.Add("api-signature", getSignature(_apiSecret, method + url + expires + postData));
            }
            try
            {
                if (postData != "")
                {
                    request.ContentType = json ? "application/json" : "application/x-www-form-urlencoded";
                    byte[] data = Encoding.UTF8.GetBytes(postData);
                    using (Stream stream = request.GetRequestStream()) stream.Write(data, 0, data.Length);
                }
                using (WebResponse response = request.GetResponse())
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    return sr.ReadToEnd();
                }
            }
            catch (WebException ex)
            {
                // An HTTP error status still carries the exchange's error JSON, which is returned
                // so callers can show it. With no response at all, such as after a timeout, the
                // exception text is returned instead. Other exception types are not caught.
                if (ex.Response == null) return ex.Message;
                using (StreamReader sr = new StreamReader(ex.Response.GetResponseStream()))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// HMAC-SHA256 서명 (16진수 소문자)
        /// </summary>
        private string getSignature(string secret, string message)
        {
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret)))
            {
                // BitConverter gives pairs such as AB-01, so removing the dashes and lowering the
                // case turns the bytes 0xAB, 0x01 into ab01.
                return BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(message))).Replace("-", "").ToLower();
            }
        }
    }
}
