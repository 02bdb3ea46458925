/*
 * Asks the exchange for the signed-in account's user record and returns its referrerAccount value;
 * a JSON null and a missing field both give an empty string.
 */
using System;
using System.Collections.Generic;
using marketApi;

namespace GardaVan
{
    /// <summary>
    /// 거래소 계정정보
    /// </summary>
    class ProcessInfo
    {
        /// <summary>
        /// 내 계정의 추천인 계정번호 (없으면 "")
        /// </summary>
        public string getReferrerAccountBM()
        {
            string results = new BitMaxApi(GlobalConst.g_IsTestNet).Query(GlobalConst.g_IsTestNet, "GET", "/user", new Dictionary<string, string>(), true, false);
            string strTemp = CommonFunc.GetJsonValue(results.Replace("\"", ""), "referrerAccount");
            return (strTemp == "null") ? "" : strTemp;
        }
    }
}
