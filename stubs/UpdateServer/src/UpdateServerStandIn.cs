// Stand-in for the product's update server (outside this repository): a plain HTTP server on
// 127.0.0.1 that serves the files of one folder (version files such as
// <channel>/<Product>/version.txt). Used by the UpdaterHelper example and tests.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace UpdateServer
{
    public class UpdateServerStandIn : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string root;
        private readonly Thread thread;

        public int Port { get; }
        public string BaseURL => $"http://127.0.0.1:{Port}/";
        public Action<string> Log { get; set; }

        /// <param name="root">Folder whose files are served.</param>
        /// <param name="port">0: a free port.</param>
        public UpdateServerStandIn(string root, int port = 0)
        {
            this.root = Path.GetFullPath(root);
            Port = port != 0 ? port : FreePort();
            listener.Prefixes.Add(BaseURL);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                string relative = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
                string file = Path.GetFullPath(Path.Combine(root, relative));
                bool found = file.StartsWith(root) && File.Exists(file);
                Log?.Invoke($"update server: GET /{relative} -> {(found ? 200 : 404)}");
                context.Response.StatusCode = found ? 200 : 404;
                if (found)
                {
                    byte[] data = File.ReadAllBytes(file);
                    context.Response.ContentLength64 = data.Length;
                    context.Response.OutputStream.Write(data, 0, data.Length);
                }
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
