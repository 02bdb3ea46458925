// Stand-in for the service site and its alert relay (not the service): sign-in, session check and
// sign-out; startchk.asp; getKeyBM.asp, a licence check that always refuses; the TradingView webhook;
// the WebSocket relay at ws://127.0.0.1:RELAY/Echo; and an operator's call that sends one user a message.
// Start: Service.exe [SITE PORT] [RELAY PORT] [SECOND RELAY PORT]; it listens on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Stubs;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace ServiceStub
{
    /// <summary>
    /// 중계서버 접속 하나: userkey 로 구분, type:ping 에 type:ping 으로 답한다
    /// </summary>
    public class Relay : WebSocketBehavior
    {
        public string UserKey { get { return Context.QueryString["userkey"] ?? ""; } }   //세션 등록 때부터 (OnOpen 보다 먼저) 읽힌다

        protected override void OnMessage(MessageEventArgs e)
        {
            if (e.Data == "type:ping") Send("type:ping");
        }
    }

    public class ServiceServer
    {
        public Dictionary<string, string> Packets = new Dictionary<string, string>();     //아이디 -> 마지막 로그인 패킷
        public Dictionary<string, string> Keys = new Dictionary<string, string>();        //아이디 -> 사용자키
        public List<WebSocketServer> Relays = new List<WebSocketServer>();

        static void Main(string[] args)
        {
            int[] ports = args.Select(int.Parse).Concat(new[] { 8090, 4649, 4650 }.Skip(args.Length)).ToArray();
            Start(ports[0], ports[1], ports[2]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static ServiceServer Start(int port, params int[] relayPorts)
        {
            ServiceServer server = new ServiceServer();
            foreach (int relayPort in relayPorts)
            {
                WebSocketServer relay = new WebSocketServer(IPAddress.Loopback, relayPort);
                relay.AddWebSocketService<Relay>("/Echo");
                relay.Start();
                server.Relays.Add(relay);
            }
            StubHttp.Serve(port, null, server.Answer);
            Console.WriteLine("service stand-in on http://127.0.0.1:" + port + "/, relay on ports " + string.Join(", ", relayPorts));
            return server;
        }

        /// <summary>
        /// 이 사용자키로 접속한 중계 세션들
        /// </summary>
        public List<IWebSocketSession> Sessions(string userKey)
        {
            return Relays.SelectMany(r => r.WebSocketServices["/Echo"].Sessions.Sessions)
                .Where(s => ((Relay)s).UserKey == userKey && s.State == WebSocketState.Open).ToList();
        }

        private string Answer(HttpListenerRequest req, string body, ref int status)
        {
            Dictionary<string, string> form = StubHttp.Form(body);
            Func<string, string> field = name => form.ContainsKey(name) ? form[name] : "";
            string id = field("id");
            switch (req.Url.AbsolutePath.ToLower())
            {
                case "/html/tv/login.asp":
                    if (id == "" || field("pw") == "") return "0";
                    Packets[id] = Guid.NewGuid().ToString("N");
                    if (!Keys.ContainsKey(id)) Keys[id] = Guid.NewGuid().ToString("N").Substring(0, 12);
                    return "1," + Packets[id] + "," + Keys[id];
                case "/html/tv/loginchk.asp":
                    return (Packets.ContainsKey(id) && Packets[id] == field("packet")) ? "1" : "0";
                case "/html/tv/logout.asp":
                    if (Packets.ContainsKey(id) && Packets[id] == field("packet")) Packets.Remove(id);
                    return "1";
                case "/html/tv/startchk.asp":
                    return Keys.ContainsValue(field("userkey")) ? "1" : "0";
                case "/html/jalsavanbot/getkeybm.asp":
                    return "";      //라이선스(추천인) 체크: 스탠드인은 언제나 거부한다
                case "/html/tv/":   //트레이딩뷰 웹훅: 본문 메세지를 그 userkey 로 접속한 중계 세션에 보낸다
                    return Send(Regex.Match(body, "userkey:([^,}]*)").Groups[1].Value.Trim(), "type:alert," + body.Trim()).ToString();
                case "/operator":   //운영자: userkey 의 세션에 msg(type:msg,... 또는 type:reconnect,port:N)를 보낸다
                    return Send(field("userkey"), field("msg")).ToString();
            }
            status = 404;
            return "Not Found";
        }

        private int Send(string userKey, string text)
        {
            List<IWebSocketSession> sessions = Sessions(userKey);
            foreach (IWebSocketSession session in sessions) session.Context.WebSocket.Send(text);
            return sessions.Count;
        }
    }
}
