using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using LorlaDor;
using Xunit;

// The tests share AppModel's static state, so none run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorlaDor.Tests
{
    /// <summary>
    /// A loopback HTTP server in place of the vendor's: serves `pages` by path, records each request
    /// as "path body".
    /// </summary>
    public class TestServer : IDisposable
    {
        public HttpListener listener = new HttpListener();
        public Dictionary<string, byte[]> pages = new Dictionary<string, byte[]>();
        public List<string> requests = new List<string>();
        public string url;

        public TestServer()
        {
            url = "http://127.0.0.1:" + FreePort() + "/";
            listener.Prefixes.Add(url);
            listener.Start();
            Task.Run(Serve);
        }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }

                string path = context.Request.Url.AbsolutePath;
                lock (requests) requests.Add(path + " " + new StreamReader(context.Request.InputStream).ReadToEnd());

                if (pages.TryGetValue(path, out byte[] body))
                    context.Response.OutputStream.Write(body);
                else
                    context.Response.StatusCode = 404;
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    /// <summary>
    /// Points the options file at a fresh temp folder before AppModel is first touched, and resets
    /// the shared State and Options between tests.
    /// </summary>
    public class AppModelTest : IDisposable
    {
        public string temp = Path.Combine(Path.GetTempPath(), "lorladortest-" + Guid.NewGuid().ToString("N"));

        public AppModelTest()
        {
            Directory.CreateDirectory(temp);
            OptionsModel.folder = temp;
            AppModel.Options = new OptionsModel();
            AppModel.State = new StateModel();
        }

        public virtual void Dispose()
        {
            Directory.Delete(temp, true);
        }
    }
}
