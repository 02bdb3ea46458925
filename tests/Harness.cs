/*
 * Runs one Form1 at a time on a single background STA thread with its own message loop, and lets
 * test code on the xUnit thread reach into it. The static constructor starts the local exchange
 * and service servers, points the Server section of Setting.INI at them and signs in once. Fresh
 * resets an exchange account between tests. Every control read, private call and click is
 * marshalled through the hidden s_ui control with Invoke and located by reflection. Parallel runs
 * are off because tests share GlobalConst, Setting.INI, the accounts and this thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ExchangeStub;
using ServiceStub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GardaVan.Tests
{
    /// <summary>
    /// 화면 스레드(STA) 하나에서 Form1 을 띄우고 테스트 스레드에서 조작한다.
    /// </summary>
    class FormHost : IDisposable
    {
        /// <summary>
        /// These flags let reflection reach the form's private fields and handlers as well as its
        /// public ones.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// Created once on the UI thread and reused by every FormHost. Invoke on it runs code on
        /// that thread.
        /// </summary>
        static Control s_ui;

        public static readonly string IniPath = Path.Combine(Application.StartupPath, "Setting.INI");

        public static readonly ExchangeServer Exchange;
        public static readonly ServiceServer Service;

        public Form1 Form;

        /// <summary>
        /// 스탠드인들을 띄우고 Setting.INI 가 이 컴퓨터를 가리키게 한 뒤 로그인한다
        /// </summary>
        static FormHost()
        {
            Exchange = ExchangeServer.Start(40000, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.txt"), 8091);
            Service = ServiceServer.Start(8090, 4649, 4650);
            CommonFunc.SetIniValue("Server", "ApiUrl", "http://127.0.0.1:8091", IniPath);
            CommonFunc.SetIniValue("Server", "SiteUrl", "http://127.0.0.1:8090", IniPath);
            CommonFunc.SetIniValue("Server", "RelayHost", "127.0.0.1", IniPath);
            // A failed sign-in here fails the type initializer, and every test that uses FormHost
            // fails with it.
            Assert.Equal(1, new WinHttp().webLogin("tester", "pw"));
        }

        /// <summary>
        /// 거래소 계정을 포지션과 주문이 없는 상태로 하고 API 키를 설정
        /// </summary>
        public static Account Fresh(string key, string secret = null)
        {
            Account a = Exchange.Accounts[key];
            a.CurrentQty = 0;
            a.AvgEntryPrice = 0;
            a.Orders.Clear();
            // A null secret falls back to the account's own secret, while Fresh("testkey",
            // "wrong") loads a mismatching one.
            new marketApi.BitMaxApi(1).BitMEXApiSet(key, secret ?? a.Secret, 5000);
            GlobalConst.g_IsTestNet = 1;
            // Setting the time an hour back keeps the next alert outside the duplicate window.
            GlobalConst.g_LastAlertTime = DateTime.Now.AddHours(-1);
            return a;
        }

        public FormHost()
        {
            if (s_ui == null)
            {
                ManualResetEventSlim ready = new ManualResetEventSlim();
                // Application.Run without a form keeps the loop alive after forms close. The event
                // makes the constructor wait until s_ui has a handle before anything is invoked on
                // it.
                Thread thread = new Thread(() => { s_ui = new Control(); s_ui.CreateControl(); ready.Set(); Application.Run(); });
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
                ready.Wait();
            }
            // The form is built on the UI thread so its handle and controls belong to that thread.
            Form = (Form1)s_ui.Invoke((Func<Form1>)(() => { Form1 f = new Form1(); f.Show(); return f; }));
        }

        public void SetKey(string key, string secret)
        {
            Ui(() => { Ctl<TextBox>("txtApiId").Text = key; Ctl<TextBox>("txtApiKey").Text = secret; Ctl<CheckBox>("chkIsTestNet").Checked = true; });
        }

        public T Ui<T>(Func<T> f) { return (T)s_ui.Invoke(f); }
        public void Ui(Action a) { s_ui.Invoke(a); }

        public T Ctl<T>(string name) { return Ctl<T>(Form, name); }
        /// <summary>
        /// Throws if no field has this name, since GetField then returns null.
        /// </summary>
        public static T Ctl<T>(Form1 form, string name) { return (T)typeof(Form1).GetField(name, Any).GetValue(form); }
        /// <summary>
        /// GetMethod by name alone throws if Form1 has overloads of that name.
        /// </summary>
        public void Call(string method, params object[] args) { Ui(() => typeof(Form1).GetMethod(method, Any).Invoke(Form, args)); }
        public void Click(string button) { Ui(() => Ctl<Button>(button).PerformClick()); }

        public List<string> Log()
        {
            return Ui(() =>
            {
                List<string> list = new List<string>();
                foreach (ListViewItem item in Ctl<ListView>("listView1").Items) list.Add(item.Text);
                return list;
            });
        }

        /// <summary>
        /// The condition is checked first and then polled every 100 ms. The method returns false
        /// once ms milliseconds pass, and callers assert on that result.
        /// </summary>
        public static bool WaitFor(Func<bool> cond, int ms = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!cond())
            {
                if (DateTime.Now > end) return false;
                Thread.Sleep(100);
            }
            return true;
        }

        public bool WaitLog(string text, int ms = 20000) { return WaitFor(() => Log().Exists(s => s.Contains(text)), ms); }

        /// <summary>
        /// 화면 스레드에서 action 을 실행하고 뜬 메세지박스의 글을 읽은 뒤 닫고, action 이 끝나기를 기다린다.
        /// </summary>
        public static string MessageBoxOf(Action action, int ms = 20000)
        {
            // BeginInvoke lets the action block inside the modal box while this thread polls. Any
            // open form with a msgbox_text field counts as the box, and it is closed before its
            // text is returned. EndInvoke then waits for the action to finish. If no box appears
            // in time, null is returned.
            IAsyncResult done = s_ui.BeginInvoke(action);
            string text = null;
            WaitFor(() => (text = (string)s_ui.Invoke((Func<string>)(() =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    FieldInfo field = f.GetType().GetField("msgbox_text", Any);
                    if (field == null) continue;
                    f.Close();
                    return (string)field.GetValue(f);
                }
                return null;
            }))) != null, ms);
            s_ui.EndInvoke(done);
            return text;
        }

        /// <summary>
        /// Closing the form also saves its settings to Setting.INI, which FormTests depends on.
        /// </summary>
        public void Dispose() { Ui(() => Form.Close()); }
    }
}
