/*
 * Covers sign-in, start and stop, messages pushed over the relay and the periodic login check, all
 * against the local ServiceServer. Start clicks the start button and waits for the start log line
 * and for exactly one relay session under g_TvKey; later steps need that session before alerts are
 * posted. Post sends a body to the service over HTTP, either as a webhook alert or as an operator
 * message forwarded to the client.
 */
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ExchangeStub;
using Xunit;

namespace GardaVan.Tests
{
    /// <summary>
    /// 로그인, 시작/중지, 중계서버 메세지, 로그인 유효성체크: 서비스 스탠드인을 통해
    /// </summary>
    public class ServiceTests
    {
        static void Start(FormHost host)
        {
            host.SetKey("testkey", "testsecret");
            host.Click("button9");
            Assert.True(host.WaitLog("프로그램 시작"));
            // The relay session registers asynchronously, so it is polled for.
            Assert.True(FormHost.WaitFor(() => FormHost.Service.Sessions(GlobalConst.g_TvKey).Count == 1));
        }

        static string Post(string path, string body)
        {
            using (WebClient wc = new WebClient()) return wc.UploadString("http://127.0.0.1:8090" + path, body);
        }

        [Fact]
        public void StartSignsInAndGreetsOrRefusesAnEmptyPassword()
        {
            FormHost.Fresh("testkey");
            MethodInfo main = typeof(Form1).Assembly.EntryPoint;
            // The entry point runs on the UI thread with an empty password, shows the refusal box
            // and returns.
            Assert.Equal("아이디 또는 비밀번호가 올바르지 않습니다.", FormHost.MessageBoxOf(() => main.Invoke(null, new object[] { new[] { "tester", "" } })));

            // With a valid password the entry point runs its own message loop, so it gets its own
            // STA thread.
            Thread thread = new Thread(() => main.Invoke(null, new object[] { new[] { "tester", "pw" } }));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Form1 started = null;
            Func<string> greeting = () => (string)started.Invoke((Func<string>)(() => FormHost.Ctl<Label>(started, "lblUser").Text));
            // The greeting is read only after the handle exists, because Invoke on the form needs
            // one. Closing the form ends its loop, so Join returns.
            Assert.True(FormHost.WaitFor(() => (started = Application.OpenForms.OfType<Form1>().FirstOrDefault()) != null && started.IsHandleCreated && greeting() == "tester님 반갑습니다."));
            started.Invoke((Action)(() => started.Close()));
            thread.Join();
        }

        [Fact]
        public void StartButtonConnectsAndGreysTheSettings()
        {
            FormHost.Fresh("testkey");
            using (FormHost host = new FormHost())
            {
                host.SetKey("", "testsecret");
                // An empty ID is refused before any connection, so no relay session appears.
                Assert.Equal("거래소 API ID를 입력하세요!", FormHost.MessageBoxOf(() => host.Click("button9")));
                Assert.Empty(FormHost.Service.Sessions(GlobalConst.g_TvKey));

                Start(host);
                Assert.Single(FormHost.Service.Sessions(GlobalConst.g_TvKey));
                Assert.False(host.Ui(() => host.Ctl<GroupBox>("groupBox1").Enabled || host.Ctl<GroupBox>("groupBox2").Enabled || host.Ctl<Button>("button9").Enabled));
            }
        }

        [Fact]
        public void WebhookAlertIsTradedAndRelayMessagesArrive()
        {
            Account a = FormHost.Fresh("testkey");
            using (FormHost host = new FormHost())
            {
                Start(host);
                // The webhook replies "1", and the alert has no stoploss, so it simply sells 30
                // and leaves a short of 30.
                Assert.Equal("1", Post("/html/tv/", "{userkey:" + GlobalConst.g_TvKey + ",symbol:btc,side:sell,qty:30,msg:t}"));
                Assert.True(host.WaitLog("진입완료"));
                Assert.Equal(-30, a.CurrentQty);

                // A type:msg message is shown in the log as its text.
                Post("/operator", "userkey=" + GlobalConst.g_TvKey + "&msg=type:msg,notice-1");
                Assert.True(host.WaitLog("notice-1"));

                // With MinValue set, the wait passes only once the client records a new ping time.
                GlobalConst.g_LastPingTime = DateTime.MinValue;
                Assert.True(FormHost.WaitFor(() => GlobalConst.g_LastPingTime > DateTime.Now.AddMinutes(-1)));
            }
        }

        [Fact]
        public void ReconnectMovesTheClientToTheOtherPort()
        {
            Account a = FormHost.Fresh("testkey");
            using (FormHost host = new FormHost())
            {
                Start(host);
                // The service relays listen on 4649 and 4650, so 4650 is Relays[1]. The move must
                // keep the program running and trading.
                Post("/operator", "userkey=" + GlobalConst.g_TvKey + "&msg=type:reconnect,port:4650");
                Assert.True(FormHost.WaitFor(() => FormHost.Service.Relays[1].WebSocketServices["/Echo"].Sessions.Count == 1));

                Post("/html/tv/", "{userkey:" + GlobalConst.g_TvKey + ",symbol:btc,side:buy,qty:20,msg:t}");
                Assert.True(host.WaitLog("진입완료"));
                Assert.Equal(20, a.CurrentQty);
                Assert.DoesNotContain("서버연결 중지", host.Log());
                Assert.False(host.Ui(() => host.Ctl<Button>("button9").Enabled));

                // No relay listens on 4651, so the reconnect fails, the program stops and the
                // start button is enabled again.
                Post("/operator", "userkey=" + GlobalConst.g_TvKey + "&msg=type:reconnect,port:4651");
                Assert.True(host.WaitLog("서버연결 중지"));
                Assert.True(host.Ui(() => host.Ctl<Button>("button9").Enabled));
            }
        }

        [Fact]
        public void StopButtonAndRelayCloseStopTheProgram()
        {
            FormHost.Fresh("testkey");
            using (FormHost host = new FormHost())
            {
                Start(host);
                // The stop log line is written during the click, so it is checked without waiting.
                // The session closes asynchronously.
                host.Click("button10");
                Assert.Contains("프로그램 중지", host.Log());
                Assert.True(FormHost.WaitFor(() => FormHost.Service.Sessions(GlobalConst.g_TvKey).Count == 0));

                Start(host);
                // A close from the server side must stop the program the same way and enable the
                // settings again.
                FormHost.Service.Sessions(GlobalConst.g_TvKey)[0].Context.WebSocket.Close();
                Assert.True(host.WaitLog("서버연결 중지"));
                Assert.True(host.Ui(() => host.Ctl<Button>("button9").Enabled && host.Ctl<GroupBox>("groupBox1").Enabled));
            }
        }

        [Fact]
        public void SessionCheckKeepsAValidSessionAndCountsFailures()
        {
            using (FormHost host = new FormHost())
            {
                // With a valid session, the check resets a nonzero failure count to 0.
                GlobalConst.g_loginFailCnt = 3;
                host.Call("timer2_Tick", null, EventArgs.Empty);
                Assert.Equal(0, GlobalConst.g_loginFailCnt);

                WinHttp winHttp = new WinHttp();
                Assert.Equal(1, winHttp.webLogin("elsewhere", "pw"));
                string packet = GlobalConst.g_LoginPacket;
                Assert.Equal(1, winHttp.webLogin("elsewhere", "pw"));
                // After a second sign-in as the same user, the packet from the first one is no
                // longer valid, so the check returns 0.
                Assert.Equal(0, winHttp.webLoginValid("elsewhere", packet));

                // Port 1 makes the check fail and raises the count to 1. The URL is restored
                // before the assert, so a failing assert does not leave later tests pointed at a
                // dead address.
                CommonFunc.SetIniValue("Server", "SiteUrl", "http://127.0.0.1:1", FormHost.IniPath);
                host.Call("timer2_Tick", null, EventArgs.Empty);
                CommonFunc.SetIniValue("Server", "SiteUrl", "http://127.0.0.1:8090", FormHost.IniPath);
                Assert.Equal(1, GlobalConst.g_loginFailCnt);
            }
        }
    }
}
