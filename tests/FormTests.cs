/*
 * Checks the main form's own behaviour without trading: how the alert message is built from the
 * editors, the input checks on quantity and stop loss, saving settings to Setting.INI on close,
 * exporting the log to CSV, and the copy buttons. Settings are written to the shared
 * FormHost.IniPath before a FormHost is created because the form reads them when it opens.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GardaVan.Tests
{
    /// <summary>
    /// 메인화면의 메세지 편집, 설정 저장, 로그 저장, 복사 버튼
    /// </summary>
    public class FormTests
    {
        [Fact]
        public void EditorsComposeTheTradingViewMessage()
        {
            // The stored settings are eth as the coin with both checkboxes off. The first composed
            // message still has an empty symbol.
            CommonFunc.SetIniValue("UserInfo", "comCoinname", "eth", FormHost.IniPath);
            CommonFunc.SetIniValue("UserInfo", "chkStoploss", "0", FormHost.IniPath);
            CommonFunc.SetIniValue("UserInfo", "chkPositionClear", "0", FormHost.IniPath);
            using (FormHost host = new FormHost())
            {
                Func<string> msg = () => host.Ui(() => host.Ctl<TextBox>("txtTvMsg").Text);
                Assert.Contains("symbol:,", msg());
                // Editor changes happen on the UI thread, and each change rebuilds txtTvMsg with
                // its tags in the fixed order userkey, symbol, side, stoploss, qty, msg,
                // orderposition.
                host.Ui(() =>
                {
                    host.Ctl<ComboBox>("comCoinname").SelectedIndex = 0;
                    host.Ctl<ComboBox>("comSide").SelectedItem = "sell";
                    host.Ctl<TextBox>("txtQty").Text = "250";
                    host.Ctl<CheckBox>("chkStoploss").Checked = true;
                    host.Ctl<TextBox>("txtStopLoss").Text = "7";
                    host.Ctl<CheckBox>("chkPositionClear").Checked = true;
                });
                Assert.Equal("{userkey:" + GlobalConst.g_TvKey + ",symbol:btc,side:sell,stoploss:7,qty:250,msg:땡스봇,orderposition:yes}", msg());

                // Unchecking keeps the stoploss and orderposition tags but empties their values.
                host.Ui(() =>
                {
                    host.Ctl<CheckBox>("chkStoploss").Checked = false;
                    host.Ctl<CheckBox>("chkPositionClear").Checked = false;
                });
                Assert.Equal("{userkey:" + GlobalConst.g_TvKey + ",symbol:btc,side:sell,stoploss:,qty:250,msg:땡스봇,orderposition:}", msg());
            }
        }

        [Fact]
        public void QtyAndStopLossRefuseBadInput()
        {
            using (FormHost host = new FormHost())
            {
                // Setting Text fires the check on the UI thread. A non-integer quantity shows a
                // box and the text goes back to 10.
                Assert.Equal("정수로만 입력하세요!", FormHost.MessageBoxOf(() => host.Ctl<TextBox>("txtQty").Text = "abc"));
                Assert.Equal("10", host.Ui(() => host.Ctl<TextBox>("txtQty").Text));

                // The stop loss is capped at 99, so 100 is refused and 5 comes back. The message
                // keeps qty:10, which shows the refused values never reached it.
                Assert.Equal("최대 99 까지만 가능합니다.", FormHost.MessageBoxOf(() => host.Ctl<TextBox>("txtStopLoss").Text = "100"));
                Assert.Equal("5", host.Ui(() => host.Ctl<TextBox>("txtStopLoss").Text));
                Assert.Contains("qty:10,", host.Ui(() => host.Ctl<TextBox>("txtTvMsg").Text));
            }
        }

        [Fact]
        public void SettingsAreSavedOnCloseAndReadBack()
        {
            using (FormHost host = new FormHost())
            {
                // Closing the form in Dispose is what writes these values to Setting.INI.
                host.Ui(() =>
                {
                    host.Ctl<TextBox>("txtApiId").Text = "ID9";
                    host.Ctl<TextBox>("txtApiKey").Text = "SECRET9";
                    host.Ctl<CheckBox>("chkIsTestNet").Checked = true;
                    host.Ctl<TextBox>("txtQty").Text = "321";
                    host.Ctl<CheckBox>("chkStoploss").Checked = true;
                    host.Ctl<TextBox>("txtStopLoss").Text = "6";
                });
            }
            // Zeroing the global first proves that the second form sets g_IsTestNet back to 1 from
            // the saved checkbox.
            GlobalConst.g_IsTestNet = 0;
            using (FormHost host = new FormHost())
            {
                Assert.Equal("ID9", host.Ui(() => host.Ctl<TextBox>("txtApiId").Text));
                Assert.Equal("SECRET9", host.Ui(() => host.Ctl<TextBox>("txtApiKey").Text));
                Assert.True(host.Ui(() => host.Ctl<CheckBox>("chkIsTestNet").Checked));
                Assert.Equal(1, GlobalConst.g_IsTestNet);
                Assert.Contains("stoploss:6,qty:321,", host.Ui(() => host.Ctl<TextBox>("txtTvMsg").Text));
            }
        }

        [Fact]
        public void LogIsSavedAsCsvAndCleared()
        {
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            using (FormHost host = new FormHost())
            {
                // SetlblListview adds one log row whose text holds quotes, so CSV escaping gets
                // exercised.
                host.Call("SetlblListview", "side:buy,qty:\"100\"");
                // Going one second back allows for file times coarser than DateTime.Now, so the
                // new CSV can be found by write time among other desktop files.
                DateTime before = DateTime.Now.AddSeconds(-1);
                Assert.Equal("바탕화면에 저장되었습니다.", FormHost.MessageBoxOf(() => host.Click("button1")));

                string file = new DirectoryInfo(desktop).GetFiles("*.csv").Where(f => f.LastWriteTime >= before).Single().FullName;
                string[] lines = File.ReadAllLines(file);
                Assert.Equal("\"Log\",\"inputTime\"", lines[0]);
                // A quote inside a field is doubled and the field is wrapped in quotes, so "100"
                // becomes ""100"".
                Assert.StartsWith("\"side:buy,qty:\"\"100\"\"\",\"", lines[2]);
                File.Delete(file);

                // button7 empties the log list.
                host.Click("button7");
                Assert.Empty(host.Log());
            }
        }

        [Fact]
        public void CopyButtonsPutMessageAndWebhookOnClipboard()
        {
            using (FormHost host = new FormHost())
            {
                host.Click("button5");
                // The clipboard is read on the STA UI thread, which Windows Forms requires for
                // clipboard access.
                Assert.Equal(host.Ui(() => host.Ctl<TextBox>("txtTvMsg").Text), host.Ui(() => Clipboard.GetText()));
                host.Click("button2");
                Assert.Equal("http://www.service.example/html/tv/", host.Ui(() => Clipboard.GetText()));
            }
        }
    }
}
