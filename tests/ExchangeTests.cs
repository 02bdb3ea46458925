/*
 * Drives Form1 and the exchange client classes against the local ExchangeServer and checks the
 * account state that results. Each test first calls FormHost.Fresh to zero the named account's
 * position and orders and load its key, then may seed a position or order on the returned Account
 * before acting. Alerts go in through the form's private getMessageSplit. Results arrive
 * asynchronously, so tests wait for a log line with WaitLog before they inspect the Account, and
 * button tests read the message box text through FormHost.MessageBoxOf.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ExchangeStub;
using marketApi;
using Xunit;

namespace GardaVan.Tests
{
    /// <summary>
    /// 잔고, 포지션, 주문: 거래소 스탠드인을 통해
    /// </summary>
    public class ExchangeTests
    {
        [Fact]
        public void BalanceButtonShowsWalletAndPosition()
        {
            Account a = FormHost.Fresh("testkey");
            // The seeded short of 200000 at 40000 must come back in the balance row as 공매도 with
            // the quantity still negative.
            a.CurrentQty = -200000;
            a.AvgEntryPrice = 40000;
            using (FormHost host = new FormHost())
            {
                host.SetKey("testkey", "testsecret");
                host.Click("button4");
                // The row is read on the UI thread because the ListView belongs to it. SubItems[0]
                // is the item text, so the expected array starts with the row number.
                string[] row = host.Ui(() =>
                {
                    ListViewItem item = host.Ctl<ListView>("listView2").Items[0];
                    string[] texts = new string[item.SubItems.Count];
                    for (int i = 0; i < texts.Length; i++) texts[i] = item.SubItems[i].Text;
                    return texts;
                });
                Assert.Equal(new[] { "1", "진입", "공매도", "-200000", "5", "40000", "50000" }, row);

                // An empty key is refused with a message box before any request. The right key
                // with a wrong secret fails at the exchange, and the form reports that it could
                // not get the position.
                host.SetKey("", "testsecret");
                Assert.Equal("API키값을 입력하세요!", FormHost.MessageBoxOf(() => host.Click("button4")));
                host.SetKey("testkey", "wrong");
                Assert.Equal("내포지션 정보를 구할수 없습니다.!", FormHost.MessageBoxOf(() => host.Click("button4")));
            }
        }

        [Fact]
        public void BuyAlertOpensLongAndRestsStopBelowEntry()
        {
            Account a = FormHost.Fresh("testkey");
            using (FormHost host = new FormHost())
            {
                // stoploss:3 means 3 percent: the buy fills at 40000, so the stop rests at 40000 ×
                // (1 − 3/100) = 38800 on the Sell side for the full 100.
                host.Call("getMessageSplit", "type:alert,{userkey:K,symbol:btc,side:buy,stoploss:3,qty:100,msg:t}");
                // The test waits only for the stop line and then expects the entry line to be
                // present already.
                Assert.True(host.WaitLog("역지정가 등록완료"));
                Assert.Contains("진입완료", host.Log());
                Assert.Equal(100, a.CurrentQty);
                Assert.Equal(40000, a.AvgEntryPrice);
                Dictionary<string, string> stop = Assert.Single(a.Orders);
                Assert.Equal("Sell", stop["side"]);
                Assert.Equal("38800", stop["stopPx"]);
                Assert.Equal("100", stop["orderQty"]);
            }
        }

        [Fact]
        public void PositionClearClosesAndCancelsBeforeTheNewOrder()
        {
            Account a = FormHost.Fresh("testkey");
            // This is a short of 50 with a resting Stop order. orderposition:yes must close the
            // short and cancel the order first, so the final quantity is 100 rather than 100 − 50
            // = 50.
            a.CurrentQty = -50;
            a.AvgEntryPrice = 40000;
            a.Orders.Add(new Dictionary<string, string> { { "orderID", "old" }, { "ordType", "Stop" } });
            using (FormHost host = new FormHost())
            {
                host.Call("getMessageSplit", "type:alert,{userkey:K,symbol:btc,side:buy,stoploss:,qty:100,orderposition:yes,msg:t}");
                Assert.True(host.WaitLog("진입완료"));
                Assert.Equal(100, a.CurrentQty);
                // An empty stoploss places no new stop, so after the cancel no orders remain.
                Assert.Empty(a.Orders);
            }
        }

        [Fact]
        public void SecondAlertWithin15SecondsIsDropped()
        {
            Account a = FormHost.Fresh("testkey");
            // Five seconds since the last alert falls inside the 15-second window, so the alert is
            // logged as 중복메세지 and no order is sent.
            GlobalConst.g_LastAlertTime = DateTime.Now.AddSeconds(-5);
            using (FormHost host = new FormHost())
            {
                host.Call("getMessageSplit", "type:alert,{userkey:K,symbol:btc,side:buy,qty:100,msg:t}");
                Assert.True(host.WaitLog("중복메세지"));
                Assert.Equal(0, a.CurrentQty);

                // An hour back clears the window, so the first alert trades. The immediate second
                // alert is then dropped, which makes two 중복메세지 lines in total, and the position
                // and the single stop stay as the first alert left them.
                GlobalConst.g_LastAlertTime = DateTime.Now.AddHours(-1);
                host.Call("getMessageSplit", "type:alert,{userkey:K,symbol:btc,side:buy,stoploss:3,qty:100,msg:t}");
                Assert.True(host.WaitLog("진입완료"));
                host.Call("getMessageSplit", "type:alert,{userkey:K,symbol:btc,side:buy,stoploss:3,qty:100,msg:t}");
                Assert.True(host.WaitLog("역지정가 등록완료"));
                Assert.Equal(2, host.Log().Count(s => s == "중복메세지"));
                Assert.Equal(100, a.CurrentQty);
                Assert.Single(a.Orders);
            }
        }

        [Fact]
        public void RefusedOrderIsLoggedWithTheReply()
        {
            // The readkey account refuses orders, and the form logs the failure with the exchange
            // reply after 진입실패-.
            FormHost.Fresh("readkey");
            using (FormHost host = new FormHost())
            {
                host.Call("getMessageSplit", "type:alert,{userkey:K,symbol:btc,side:sell,qty:100,msg:t}");
                Assert.True(host.WaitLog("진입실패-"));
                Assert.Contains(host.Log(), s => s.StartsWith("진입실패-") && s.Contains("Access Denied"));
            }
        }

        [Fact]
        public void StartRefusesKeyWithoutOrderPermissionAndLiveWithoutReferral()
        {
            FormHost.Fresh("readkey");
            using (FormHost host = new FormHost())
            {
                host.SetKey("readkey", "readsecret");
                Assert.Contains("API키에 주문넣을수 있는 권한이 없습니다", FormHost.MessageBoxOf(() => host.Click("button9")));

                // refkey passes the permission check, but with testnet unchecked a live start also
                // needs a valid referral. After the refusal the start button stays enabled.
                host.SetKey("refkey", "refsecret");
                host.Ui(() => host.Ctl<CheckBox>("chkIsTestNet").Checked = false);
                Assert.Equal("추천인 코드가 올바르지 않습니다.", FormHost.MessageBoxOf(() => host.Click("button9")));
                Assert.True(host.Ui(() => host.Ctl<Button>("button9").Enabled));
            }
        }

        [Fact]
        public void ExchangeAcceptsTheSignatureAndRefusesAWrongOne()
        {
            FormHost.Fresh("testkey");
            // Query signs the request with the credentials Fresh loaded through BitMEXApiSet on
            // another BitMaxApi(1) instance, so the test relies on that instance seeing them.
            Dictionary<string, string> obj = new Dictionary<string, string> { { "currency", "XBt" }, { "count", "1" } };
            Assert.Contains("\"walletBalance\":100000000", new BitMaxApi(1).Query(1, "GET", "/user/walletHistory", obj, true, false));
            // A wrong secret makes the exchange reject the signature, and Query returns the error
            // body as its result.
            FormHost.Fresh("testkey", "wrong");
            Assert.Contains("Signature not valid", new BitMaxApi(1).Query(1, "GET", "/user/walletHistory", obj, true, false));
        }

        [Fact]
        public void StopLossPriceFollowsTheSideAndRefusesFlat()
        {
            Account a = FormHost.Fresh("testkey");
            string err = "";
            // SetStopLoss reads GlobalConst.g_Position. For a short of 20 at 40000 and 3 percent,
            // the stop is 40000 × 1.03 = 41200 on the Buy side, and it returns 1.
            GlobalConst.g_Position = new PositionInfo { currentQty = -20, avgEntryPrice = 40000 };
            Assert.Equal(1, new stopLossBM().SetStopLoss(3, ref err));
            Assert.Equal("41200", a.Orders[0]["stopPx"]);
            Assert.Equal("Buy", a.Orders[0]["side"]);

            // A flat position returns 0, leaves err untouched and sends no order, so the list
            // still holds only the first stop.
            GlobalConst.g_Position = new PositionInfo { currentQty = 0, avgEntryPrice = 40000 };
            err = "unchanged";
            Assert.Equal(0, new stopLossBM().SetStopLoss(3, ref err));
            Assert.Equal("unchanged", err);
            Assert.Single(a.Orders);
        }
    }
}
