// Stand-in for the BitMEX exchange's REST API (not the exchange): only the calls the program makes,
// for the contract XBTUSD. Start: Exchange.exe PRICE [ACCOUNTS FILE] [PORT]; it listens on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Stubs;

namespace ExchangeStub
{
    public class Account
    {
        public int Id;
        public string Key, Secret, Referrer;
        public string[] Permissions;
        public long WalletBalance;              //satoshi
        public double CurrentQty, AvgEntryPrice;
        public List<Dictionary<string, string>> Orders = new List<Dictionary<string, string>>();   //쉬고있는 Stop 주문
    }

    public class ExchangeServer
    {
        public Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        private double _price;

        static void Main(string[] args)
        {
            string accounts = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.txt");
            Start(double.Parse(args[0], CultureInfo.InvariantCulture), accounts, args.Length > 2 ? int.Parse(args[2]) : 8091);
            Thread.Sleep(Timeout.Infinite);
        }

        public static ExchangeServer Start(double price, string accountsPath, int port)
        {
            ExchangeServer server = new ExchangeServer();
            server._price = price;
            foreach (string line in File.ReadAllLines(accountsPath).Where(l => l.Trim() != "" && !l.StartsWith("#")))
            {
                string[] f = line.Split(',');
                server.Accounts[f[0]] = new Account
                {
                    Id = server.Accounts.Count + 1, Key = f[0], Secret = f[1],
                    Permissions = f[2].Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries),
                    WalletBalance = long.Parse(f[3]), Referrer = f[4]
                };
            }
            StubHttp.Serve(port, "application/json", server.Answer);
            Console.WriteLine("exchange stand-in on http://127.0.0.1:" + port + "/ at price " + price);
            return server;
        }

        private static string Error(ref int status, int code, string message)
        {
            status = code;
            return "{\"error\":{\"message\":\"" + message + "\",\"name\":\"HTTPError\"}}";
        }

        private string Answer(HttpListenerRequest req, string body, ref int status)
        {
            Account a;
            if (!Accounts.TryGetValue(req.Headers["api-key"] ?? "", out a)) return Error(ref status, 401, "Invalid API Key.");
            string expires = req.Headers["api-expires"] ?? "";
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(a.Secret)))
            {
                string sign = BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(req.HttpMethod + req.RawUrl + expires + body))).Replace("-", "").ToLower();
                if (sign != req.Headers["api-signature"]) return Error(ref status, 401, "Signature not valid.");
            }
            long exp;
            if (!long.TryParse(expires, out exp) || exp < DateTimeOffset.UtcNow.ToUnixTimeSeconds()) return Error(ref status, 401, "This request has expired.");

            string route = req.HttpMethod + " " + req.Url.AbsolutePath;
            switch (route)
            {
                case "GET /api/v1/user/walletHistory":
                    return "[{\"account\":" + a.Id + ",\"currency\":\"XBt\",\"walletBalance\":" + a.WalletBalance + ",\"transactType\":\"Total\"}]";
                case "GET /api/v1/apiKey":
                    return "[{\"id\":\"" + a.Key + "\",\"permissions\":[" + string.Join(",", a.Permissions.Select(p => "\"" + p + "\"")) + "],\"enabled\":true}]";
                case "GET /api/v1/user":
                    return "{\"id\":" + a.Id + ",\"referrerAccount\":" + (a.Referrer == "" ? "null" : a.Referrer) + "}";
                case "GET /api/v1/position":
                    // The filter parameter is ignored here, whereas BitMEX applies it; this stub
                    // holds only the single XBTUSD position.
                    return "[" + Position(a) + "]";
            }
            if (!a.Permissions.Contains("order")) return Error(ref status, 403, "Access Denied");
            if (route == "DELETE /api/v1/order/all")
            {
                string cancelled = string.Join(",", a.Orders.Select(o => { o["ordStatus"] = "Canceled"; return Json(o); }));
                a.Orders.Clear();
                return "[" + cancelled + "]";
            }
            if (route != "POST /api/v1/order") return Error(ref status, 404, "Not Found");
            return Order(a, StubHttp.Form(body), ref status);
        }

        private string Order(Account a, Dictionary<string, string> o, ref int status)
        {
            double qty;
            double.TryParse(o.ContainsKey("orderQty") ? o["orderQty"] : "", NumberStyles.Float, CultureInfo.InvariantCulture, out qty);
            bool close = o.ContainsKey("execInst") && o["execInst"] == "Close";
            if (close)
            {
                if (a.CurrentQty == 0) return Error(ref status, 400, "Invalid orderQty: no position to close");
                o["side"] = a.CurrentQty > 0 ? "Sell" : "Buy";
                qty = Math.Abs(a.CurrentQty);
            }
            if (qty <= 0) return Error(ref status, 400, "Invalid orderQty");
            if (!o.ContainsKey("side") || (o["side"] != "Buy" && o["side"] != "Sell")) return Error(ref status, 400, "Invalid side");

            o["orderID"] = Guid.NewGuid().ToString();
            o["orderQty"] = qty.ToString(CultureInfo.InvariantCulture);
            string ordType = o.ContainsKey("ordType") ? o["ordType"] : "";
            if (ordType == "Stop")
            {
                double stopPx;
                if (!double.TryParse(o.ContainsKey("stopPx") ? o["stopPx"] : "", NumberStyles.Float, CultureInfo.InvariantCulture, out stopPx) || stopPx <= 0)
                    return Error(ref status, 400, "Invalid stopPx");
                // Stop orders only rest in the account here and never trigger, because the price
                // never moves; on BitMEX a stop order becomes a market order once the price
                // reaches stopPx.
                o["ordStatus"] = "New";
                a.Orders.Add(o);
                return Json(o);
            }
            if (ordType != "Market") return Error(ref status, 400, "Invalid ordType");

            // Market orders fill in full at the single price given at start, with no order book
            // and no fee. On BitMEX they trade against resting orders and pay a taker fee.
            Fill(a, o["side"] == "Buy" ? qty : -qty, _price);
            o["ordStatus"] = "Filled";
            o["avgPx"] = _price.ToString(CultureInfo.InvariantCulture);
            return Json(o);
        }

        /// <summary>
        /// 인버스 계약(XBTUSD) 체결: 평단은 가격의 조화평균, 줄어드는 수량은 실현손익으로 지갑에 더한다
        /// </summary>
        private static void Fill(Account a, double qty, double price)
        {
            if (a.CurrentQty == 0 || Math.Sign(a.CurrentQty) == Math.Sign(qty))
            {
                double cost = (a.CurrentQty == 0) ? 0 : a.CurrentQty / a.AvgEntryPrice;
                a.AvgEntryPrice = (a.CurrentQty + qty) / (cost + qty / price);
                a.CurrentQty += qty;
                return;
            }
            double closed = Math.Min(Math.Abs(qty), Math.Abs(a.CurrentQty)) * Math.Sign(a.CurrentQty);
            a.WalletBalance += (long)Math.Round(closed * (1 / a.AvgEntryPrice - 1 / price) * 1e8);
            a.CurrentQty += qty;
            if (a.CurrentQty == 0) a.AvgEntryPrice = 0;
            else if (Math.Sign(a.CurrentQty) == Math.Sign(qty)) a.AvgEntryPrice = price;
        }

        /// <summary>
        /// 포지션: 레버리지 = 포지션가치 / 지갑잔고, 마진콜 가격 = 손실이 지갑잔고 전부가 되는 가격
        /// </summary>
        private static string Position(Account a)
        {
            double q = a.CurrentQty, avg = a.AvgEntryPrice, wallet = a.WalletBalance / 1e8;
            double leverage = (q == 0) ? 0 : Math.Round(Math.Abs(q) / avg / wallet, 2);
            double inverse = (q == 0) ? 0 : 1 / avg + wallet / q;
            double marginCall = (q == 0) ? 0 : (inverse <= 0 ? 100000000 : Math.Round(2 / inverse) / 2);
            return string.Format(CultureInfo.InvariantCulture,
                "{{\"account\":{0},\"symbol\":\"XBTUSD\",\"currentQty\":{1},\"avgEntryPrice\":{2},\"leverage\":{3},\"marginCallPrice\":{4},\"isOpen\":{5}}}",
                a.Id, q, avg, leverage, marginCall, q != 0 ? "true" : "false");
        }

        private static string Json(Dictionary<string, string> o)
        {
            // Every value, numbers included, is written as a JSON string, whereas BitMEX returns
            // quantities and prices such as orderQty as JSON numbers.
            return "{" + string.Join(",", o.Select(kv => "\"" + kv.Key + "\":\"" + kv.Value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"")) + "}";
        }
    }
}
