/*
 * Sends market entries, position closes and bulk cancels for XBTUSD through BatingBM, which builds
 * one parameter dictionary per call and passes it to query. Every call sends a fresh signed
 * BitMaxApi request to testnet or live, chosen by GlobalConst.g_IsTestNet. It yields 1 when the
 * reply contains orderID, otherwise 0 with the raw reply in msg.
 */
using System;
using System.Collections.Generic;
using marketApi;

namespace GardaVan
{
    /// <summary>
    /// 거래소별 주문(배팅)
    /// </summary>
    abstract class Bating
    {
        /// <summary>
        /// 시장가 진입 : 1 접수(orderID 있음), 0 실패(msg 에 응답)
        /// </summary>
        public abstract int SetBating(int qty, int tries, ref string msg);

        /// <summary>
        /// 현재 포지션 청산
        /// </summary>
        public abstract int SetClearBating(ref string msg);

        /// <summary>
        /// 미체결 주문 전부 취소
        /// </summary>
        public abstract int SetClearOrders(ref string msg);
    }

    /// <summary>
    /// 비트맥스 주문 (sign 1: 매수, -1: 매도)
    /// </summary>
    class BatingBM : Bating
    {
        /// <summary>
        /// Fixed at construction: 1 makes every entry a Buy, and any other value makes it a Sell.
        /// </summary>
        private int _sign;

        public BatingBM(int sign)
        {
            _sign = sign;
        }

        public override int SetBating(int qty, int tries, ref string msg)
        {
            Dictionary<string, string> obj = new Dictionary<string, string>();
            obj["symbol"] = "XBTUSD";
            obj["side"] = (_sign == 1) ? "Buy" : "Sell";
            obj["orderQty"] = qty.ToString();
            obj["ordType"] = "Market";
            // Retries up to tries times with a one-second pause between attempts and stops at the
            // first accepted order; a tries value of 0 or less sends nothing and returns 0.
            for (int i = 0; i < tries; i++)
            {
                if (i > 0) CommonFunc.Delay(1000);
                if (query("POST", "/order", obj, ref msg) == 1) return 1;
            }
            return 0;
        }

        public override int SetClearBating(ref string msg)
        {
            Dictionary<string, string> obj = new Dictionary<string, string>();
            obj["symbol"] = "XBTUSD";
            obj["ordType"] = "Market";
            obj["execInst"] = "Close";
            return query("POST", "/order", obj, ref msg);
        }

        public override int SetClearOrders(ref string msg)
        {
            Dictionary<string, string> obj = new Dictionary<string, string>();
            obj["symbol"] = "XBTUSD";
            // Success is judged by orderID appearing in the reply, so a reply that lists no
            // cancelled orders returns 0.
            return query("DELETE", "/order/all", obj, ref msg);
        }

        private int query(string method, string function, Dictionary<string, string> obj, ref string msg)
        {
            string results = new BitMaxApi(GlobalConst.g_IsTestNet).Query(GlobalConst.g_IsTestNet, method, function, obj, true, false);
            if (results.IndexOf("orderID") > -1) return 1;
            msg = results;
            return 0;
        }
    }
}
