/*
 * Reads the account's XBTUSD position into GlobalConst.g_Position and places stop orders, each
 * through a fresh signed BitMaxApi request.
 */
using System;
using System.Collections.Generic;
using marketApi;

namespace GardaVan
{
    /// <summary>
    /// 거래소 포지션 조회 및 역지정가 주문
    /// </summary>
    class OrderClass
    {
        /// <summary>
        /// 거래소의 내 포지션(XBTUSD)을 GlobalConst.g_Position 에 읽는다. 1: 성공, 0: 구할수 없음
        /// </summary>
        public int GetMyPosition()
        {
            Dictionary<string, string> obj = new Dictionary<string, string>();
            // The filter is JSON text sent in the escaped query string of the GET request.
            obj["filter"] = "{\"symbol\":\"XBTUSD\"}";
            string results = new BitMaxApi(GlobalConst.g_IsTestNet).Query(GlobalConst.g_IsTestNet, "GET", "/position", obj, true, false);
            // Quotes are stripped because GetJsonValue searches for key:value without them. A
            // reply without currentQty, such as an error, returns 0 and leaves g_Position
            // unchanged. If the reply holds several positions, only the first one's fields are
            // read.
            results = results.Replace("\"", "");
            if (CommonFunc.GetJsonValue(results, "currentQty") == "") return 0;

            GlobalConst.g_Position.currentQty = CommonFunc.ToDouble(CommonFunc.GetJsonValue(results, "currentQty"));
            GlobalConst.g_Position.avgEntryPrice = CommonFunc.ToDouble(CommonFunc.GetJsonValue(results, "avgEntryPrice"));
            GlobalConst.g_Position.leverage = CommonFunc.ToDouble(CommonFunc.GetJsonValue(results, "leverage"));
            GlobalConst.g_Position.marginCallPrice = CommonFunc.ToDouble(CommonFunc.GetJsonValue(results, "marginCallPrice"));
            GlobalConst.g_Position.EnterMargin = CommonFunc.GetJsonValue(results, "isOpen") == "true";
            return 1;
        }

        /// <summary>
        /// 역지정가(Stop) 주문 : "역공매도" 매도스탑, "역공매수" 매수스탑. 거래소 응답을 반환
        /// </summary>
        public string InputOrderBitMaxStopLoss(string side, string price, string qty, string text)
        {
            Dictionary<string, string> obj = new Dictionary<string, string>();
            obj["symbol"] = "XBTUSD";
            // Only the exact text 역공매도 gives Sell; any other side, including an empty one, gives
            // Buy.
            obj["side"] = (side == "역공매도") ? "Sell" : "Buy";
            obj["orderQty"] = qty;
            obj["stopPx"] = price;
            obj["ordType"] = "Stop";
            obj["text"] = text;
            // The raw reply is returned, so the caller decides whether the order succeeded, for
            // example by looking for orderID.
            return new BitMaxApi(GlobalConst.g_IsTestNet).Query(GlobalConst.g_IsTestNet, "POST", "/order", obj, true, false);
        }
    }
}
