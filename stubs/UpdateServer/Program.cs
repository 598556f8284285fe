// Stand-in for GI's update server, which cannot be had: a small HTTP server on 127.0.0.1 that answers
// the editor's upgrade check (SelfUpdateManager: GET <address>?a=<application>&v=<version>&os=<system>).
// It was started with the latest version and its download address; a version older than the latest
// is told to upgrade, with a download task, and any other to do nothing.
//     mono UpdateServer.exe <port> <latest version> <download address>
using System;
using System.Net;
using System.Security;
using System.Text;

namespace UpdateServer
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("Usage: UpdateServer.exe <port> <latest version> <download address>");
                return;
            }

            Version latest = new Version(args[1]);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", args[0]));
            listener.Start();
            Console.WriteLine("Update server on http://127.0.0.1:{0}/, latest version {1}", args[0], latest);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                Version asking;
                bool upgrade = Version.TryParse(context.Request.QueryString["v"], out asking) && asking < latest;
                string response = upgrade
                    ? "<GIUpdateResponse><ActionCode>upgrade</ActionCode><Tasks><Task type=\"download\">"
                        + SecurityElement.Escape(args[2]) + "</Task></Tasks></GIUpdateResponse>"
                    : "<GIUpdateResponse><ActionCode>none</ActionCode><Tasks /></GIUpdateResponse>";
                Console.WriteLine("{0}: {1}", context.Request.Url.Query, upgrade ? "upgrade" : "none");

                byte[] body = Encoding.UTF8.GetBytes(response);
                context.Response.ContentType = "text/xml";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
