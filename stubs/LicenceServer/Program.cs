// Stand-in for the licence server's web API (what LicenseSpotServer calls), on loopback.
// A licence server stand-in always refuses: every request gets the failure envelope.
using System;
using System.Net;
using System.Text;
using System.Threading;

namespace LicenceServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]));
            Console.WriteLine("Licence server stand-in on http://127.0.0.1:" + args[0] + "/, refusing every request");
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(int port)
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
                        HttpListenerContext context = listener.GetContext();
                        byte[] body = Encoding.UTF8.GetBytes("<rsp stat=\"fail\"><err code=\"403\" msg=\"The licence server refused " + System.Security.SecurityElement.Escape(context.Request.Url.AbsolutePath) + "\"/></rsp>");
                        context.Response.ContentType = "text/xml";
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                    catch (Exception)
                    {
                        // The listener was stopped.
                    }
                }
            }) { IsBackground = true }.Start();
            return listener;
        }
    }
}
