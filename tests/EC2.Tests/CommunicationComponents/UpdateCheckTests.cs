using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CommonControls.Configuration;
using CommunicationComponents;
using EC2.Tests.CommonControls;
using Xunit;

namespace EC2.Tests.CommunicationComponents
{
    /// <summary>
    /// Tests in one xunit collection never run in parallel with each other, so tests that share the
    /// settings file cannot overlap.
    /// </summary>
    [Collection("settings file")]
    public class UpdateCheckTests
    {
        /// <summary>
        /// Port 0 makes the OS pick an unused port. Stopping the probe releases it, so the port can
        /// be bound again or left with nothing listening on it.
        /// </summary>
        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Blocks until the callback has run, which may be on another thread; the event orders the
        /// write of answer before the read. If no answer comes within 30 s, the test fails instead
        /// of hanging.
        /// </summary>
        private static bool? Check(ICommonAppSettings settings)
        {
            bool? answer = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                UpdatesHelper.CheckIfNewVersionIsAvailable(settings, b => { answer = b; done.Set(); });
                Assert.True(done.WaitOne(TimeSpan.FromSeconds(30)), "the callback was not called");
            }
            return answer;
        }

        [Fact]
        public void TheCheckAsksTheConfiguredAddressAndAnswersTheCallback()
        {
            int port = FreePort();
            HttpListener server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            Uri requested = null;
            server.BeginGetContext(r =>
            {
                HttpListenerContext context = server.EndGetContext(r);
                requested = context.Request.Url;
                byte[] body = Encoding.UTF8.GetBytes("1.0.0.0");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }, null);

            // The address has the form of Settings.UpdatesAddress, pointed at this machine.
            TestSettings settings = new TestSettings();
            settings.UpdatesAddress = "http://127.0.0.1:" + port + "/updates/index.php?ver={0}&app=MasterEC2Reinforcement&lang={1}";
            try
            {
                // The text that a newer version is compared with is a hidden string, unavailable
                // here, so the served answer reaches the callback as false.
                Assert.False(Check(settings));
            }
            finally
            {
                // Closing in finally frees the port even when the assertion fails.
                server.Close();
            }

            Assert.NotNull(requested);
            // "/version.txt" follows the whole formatted address, query included.
            Assert.Equal("/updates/index.php", requested.AbsolutePath);
            Assert.StartsWith("?ver=1.2.3.4&app=MasterEC2Reinforcement&lang=", requested.Query);
            Assert.EndsWith("/version.txt", requested.Query);
        }

        [Fact]
        public void WithNoServerTheCheckAnswersFalse()
        {
            TestSettings settings = new TestSettings();
            // Nothing listens on this port, so the connection is refused and the check has to fail
            // without a server.
            settings.UpdatesAddress = "http://127.0.0.1:" + FreePort() + "/updates/?ver={0}&lang={1}";
            Assert.False(Check(settings));
            // Settings that hold no update address answer false as well.
            Assert.False(Check(null));
        }
    }
}
