/*
 * Brings up a local FTP server and a ServiceStandIn once for the xUnit collection named service,
 * and tears both down after its last test. The FTP server must be listening before ServiceStandIn
 * is built with its URL. Dispose stops them in reverse order and then removes the upload folder.
 * The ports are fixed, and xUnit runs the tests of one collection one after another.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace SELVARIA.WZ.Recorder.Tests
{
    /// <summary>
    /// Starts the service stand-in on the address the proxies' settings name, and Debian's
    /// pyftpdlib as its FTP server, for the tests of one collection.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        public const int FTP_PORT = 2121;
        public readonly string FtpFolder = Path.Combine(Path.GetTempPath(), "standin-ftp-" + Guid.NewGuid().ToString("N"));
        public readonly ServiceStandIn.ServiceStandIn StandIn;
        private readonly Process ftpServer;

        public ServiceFixture()
        {
            Directory.CreateDirectory(FtpFolder);
            // -w allows uploads and -d roots the server at FtpFolder, where the tests look for
            // uploaded files.
            ftpServer = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p " + FTP_PORT + " -w -d " + FtpFolder)
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true
            });
            // Reading both redirected streams asynchronously keeps the pipes drained, so the
            // server does not stall on a full output buffer.
            ftpServer.BeginErrorReadLine();
            ftpServer.BeginOutputReadLine();
            WaitForPort(FTP_PORT);
            StandIn = new ServiceStandIn.ServiceStandIn("http://127.0.0.1:8731/",
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "standin-data.xml"), "ftp://127.0.0.1:" + FTP_PORT + "/");
        }

        private static void WaitForPort(int port)
        {
            // Makes up to 100 attempts 100 ms apart, about ten seconds in all. A refused
            // connection raises SocketException and leads to the next attempt.
            for (int attempt = 0; attempt < 100; attempt++)
            {
                try
                {
                    using (TcpClient client = new TcpClient("127.0.0.1", port))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("The FTP server did not start on port " + port);
        }

        public void Dispose()
        {
            StandIn.Dispose();
            // Only a server that is still running is killed.
            if (!ftpServer.HasExited)
                ftpServer.Kill();
            Directory.Delete(FtpFolder, true);
        }
    }

    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
