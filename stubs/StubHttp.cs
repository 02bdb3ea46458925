// Shared by the stand-ins in stubs/ (for the exchange's REST API and for the service site):
// a loopback HTTP listener that answers one request at a time, and form-body parsing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace Stubs
{
    static class StubHttp
    {
        /// <summary>
        /// 요청 하나의 응답 본문을 만든다 (status 기본값 200)
        /// </summary>
        public delegate string Answer(HttpListenerRequest req, string body, ref int status);

        /// <summary>
        /// 127.0.0.1:port 에서 요청을 받아 answer 의 응답을 보낸다
        /// </summary>
        public static void Serve(int port, string contentType, Answer answer)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        HttpListenerContext ctx = listener.GetContext();
                        string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                        int status = 200;
                        byte[] data = Encoding.UTF8.GetBytes(answer(ctx.Request, body, ref status));
                        ctx.Response.StatusCode = status;
                        if (contentType != null) ctx.Response.ContentType = contentType;
                        ctx.Response.OutputStream.Write(data, 0, data.Length);
                        ctx.Response.Close();
                    }
                    catch (Exception ex) { Console.WriteLine(ex.Message); }
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// application/x-www-form-urlencoded 본문
        /// </summary>
        public static Dictionary<string, string> Form(string body)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string pair in body.Split('&').Where(p => p.Contains("=")))
                form[Uri.UnescapeDataString(pair.Substring(0, pair.IndexOf('=')))] = Uri.UnescapeDataString(pair.Substring(pair.IndexOf('=') + 1).Replace('+', ' '));
            return form;
        }
    }
}
