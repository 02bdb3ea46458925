/*
 * Parses a message of the form {tag:value,...} into a tag dictionary that the typed getters read,
 * and rewrites one tag of such a message as text.
 */
using System;
using System.Collections.Generic;

namespace GardaVan
{
    /// <summary>
    /// 트레이딩뷰 메세지 {tag:value,tag:value,...} 파싱 및 편집
    /// </summary>
    class clientDataParse
    {
        private Dictionary<string, string> _tags = new Dictionary<string, string>();

        public clientDataParse()
        {
        }

        /// <summary>
        /// 수신메세지 파싱 (예: userkey:K,symbol:btc,side:buy,stoploss:5,qty:500,orderposition:yes,msg:땡스봇)
        /// </summary>
        public clientDataParse(string inMsg)
        {
            foreach (string item in inMsg.Replace("{", "").Replace("}", "").Split(','))
            {
                int idx = item.IndexOf(':');
                // The first colon splits tag from value, so values may contain colons but not
                // commas. Items with no tag are skipped, and a repeated tag keeps its last value.
                if (idx > 0) _tags[item.Substring(0, idx).Trim()] = item.Substring(idx + 1).Trim();
            }
        }

        public string getMarket() { return getValue("market"); }
        public string getSide() { return getValue("side"); }
        public string getCoinname() { return getValue("symbol"); }
        public string getPositionClear() { return getValue("orderposition"); }
        /// <summary>
        /// A missing or non-numeric value gives 0.
        /// </summary>
        public double getStopLoss() { return CommonFunc.ToDouble(getValue("stoploss")); }
        public double getQty() { return CommonFunc.ToDouble(getValue("qty")); }

        private string getValue(string tag)
        {
            string value;
            return _tags.TryGetValue(tag, out value) ? value : "";
        }

        /// <summary>
        /// 메세지의 tag 값을 value 로 바꾼다 (tag 가 없으면 끝에 추가)
        /// </summary>
        public string getTagValueChange(string inMsg, string tag, string value)
        {
            List<string> items = new List<string>(inMsg.Replace("{", "").Replace("}", "").Split(','));
            // Matching is case-sensitive and untrimmed, so an item written with a space before its
            // tag is not found, and the tag is appended instead.
            int idx = items.FindIndex(item => item.StartsWith(tag + ":"));
            if (idx == -1)
            {
                items.Add(tag + ":" + value);
            }
            else
            {
                items[idx] = tag + ":" + value;
            }
            // An empty message yields {,tag:value}.
            return "{" + string.Join(",", items) + "}";
        }
    }
}
