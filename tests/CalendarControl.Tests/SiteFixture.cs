/*
 * Gives every test in CalendarTests one running site through IClassFixture. The constructor picks
 * a free port, runs start.sh with that port, and blocks until the tester page answers. Dispose
 * kills the whole process tree.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;

namespace CalendarControl.Tests
{
    // Starts the site with the README's start command on a free port, and ends both of its servers at the end.
    public sealed class SiteFixture : IDisposable
    {
        #region Defaults

        private readonly Process _Server;
        private readonly HttpClient _Client;

        #endregion

        public SiteFixture()
        {
            // Binding to port 0 lets the system pick a free port. The listener is stopped at once
            // so the site can bind that port itself.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            string root = AppContext.BaseDirectory;
            // Walks up from the test binaries' folder to the first folder that holds start.sh.
            while (!File.Exists(Path.Combine(root, "start.sh")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));

            ProcessStartInfo start = new ProcessStartInfo("bash", Path.Combine(root, "start.sh"));
            start.Environment["CALENDAR_PORT"] = port.ToString();
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            this._Server = Process.Start(start);
            // Both streams are redirected, then read asynchronously by handlers that drop the
            // lines, so a full pipe cannot stall the server.
            this._Server.OutputDataReceived += delegate { };
            this._Server.ErrorDataReceived += delegate { };
            this._Server.BeginOutputReadLine();
            this._Server.BeginErrorReadLine();

            this._Client = new HttpClient();
            this._Client.BaseAddress = new Uri("http://127.0.0.1:" + port + "/Tester/");
            // Polls once a second for up to five minutes. A refused connection surfaces as an
            // AggregateException from .Result and just means the site is not ready yet. An early
            // server exit ends the wait at once.
            for (DateTime until = DateTime.Now.AddMinutes(5); ; Thread.Sleep(1000))
            {
                try
                {
                    if (this._Client.GetAsync("CalendarTester.aspx").Result.StatusCode == HttpStatusCode.OK)
                        break;
                }
                catch (AggregateException)
                {
                }
                if (this._Server.HasExited || DateTime.Now > until)
                    throw new InvalidOperationException("The site did not answer.");
            }
        }

        public HttpClient Client { get { return _Client; } }

        public void Dispose()
        {
            // Kill(true) ends the whole process tree, so the processes started by the script stop
            // too.
            this._Server.Kill(true);
            this._Server.WaitForExit();
        }
    }
}
