/*
 * Exercises the translate classes against a unique temp folder and a loopback TCP listener. The
 * first test checks that CodeCache keeps each subDir apart, including a value added after
 * StopCache and flushed by _ManualFinished. It then runs CodeCacheUploader and
 * FileConvertTxtToSqliteDB over an empty file and a one-line file and expects both folders to
 * drain. The second test checks that TCPIP_Client splits a stream at each carriage return.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ICRSystem.Translate;
using Xunit;

namespace ICRSystem.Tests
{
    public class TranslateTests : IDisposable
    {
        /// <summary>
        /// The trailing slash matters because subfolders are built by plain concatenation, e.g.
        /// folder + "a".
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ICRSystemTests", Guid.NewGuid().ToString("N")) + "/";

        public void Dispose()
        {
            // Only IOException is ignored, e.g. a file still held open, so other cleanup errors
            // still fail the run.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        private static bool Within5s(Func<bool> done)
        {
            // Polls at most 50 times, 100 ms apart, about 5 s. The last done() check counts a
            // condition met during the final sleep.
            for (int i = 0; i < 50 && !done(); i++) Thread.Sleep(100);
            return done();
        }

        [Fact]
        public void CacheKeepsEachSubfolderApartAndEmptyFilesDoNotStallUploadOrConversion()
        {
            var cache = new CodeCache();
            cache._Open(new CodeCache.IniPara { Fields = 1, RootDir = folder, SubRootDir = "a" });
            cache.Add(new CodeCache.info { subDir = "a", value = new[] { "A1" } });
            cache.Add(new CodeCache.info { subDir = "b", value = new[] { "B1" } });
            cache.StopCache();
            cache.Add(new CodeCache.info { subDir = "b", value = new[] { "B2" } });
            cache._ManualFinished();
            Assert.Equal(new[] { "A1" }, File.ReadAllLines(Directory.GetFiles(folder + "a").Single()));
            // Folder b must hold one .txt per value, with names that sort B1 before B2.
            Assert.Equal(new[] { "B1", "B2" }, Directory.GetFiles(folder + "b", "*.txt").OrderBy(f => f).Select(f => File.ReadAllText(f).Trim()));

            string up = folder + "up/", conv = folder + "conv/";
            Directory.CreateDirectory(up);
            Directory.CreateDirectory(conv);
            File.WriteAllText(up + "empty.txt", "");
            File.WriteAllText(conv + "1.txt", "");
            // Backdating makes the empty file clearly older than 2.txt.
            File.SetLastWriteTime(conv + "1.txt", DateTime.Now.AddMinutes(-1));
            File.WriteAllText(conv + "2.txt", "C1\r\n");
            // Port 0 lets the OS choose a free port, which is then read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var upload = new CodeCacheUploader { _MonitorDirectory = up };
            var converter = new FileConvertTxtToSqliteDB { _ConvertDirectory = conv };
            var rows = new List<string>();
            converter.SQliteExeEvent += data => { rows.AddRange(data); return true; };
            upload._Open("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            converter._Open();
            try
            {
                // Both folders must empty out, so the empty files must be consumed rather than
                // left to block the rest.
                Assert.True(Within5s(() => Directory.GetFiles(up).Length == 0 && Directory.GetFiles(conv).Length == 0));
            }
            finally
            {
                upload._Close();
                converter._Close();
                listener.Stop();
            }
            // The empty file adds no rows, and the trailing CRLF of 2.txt adds no blank row.
            Assert.Equal(new[] { "C1" }, rows);
        }

        [Fact]
        public void ClientTakesEachFrameUpToItsCarriageReturn()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var client = new TCPIP_Client();
            try
            {
                Assert.True(client._open("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
                using (var peer = listener.AcceptSocket())
                {
                    // The leading \r yields an empty frame first, then "A1" and "B2" without their
                    // terminators.
                    peer.Send(Encoding.ASCII.GetBytes("\rA1\rB2\r"));
                    // This gives the client time to receive all three frames before they are read.
                    Thread.Sleep(300);
                    Assert.Empty(client.Get_A_Data(2000));
                    Assert.Equal("A1", Encoding.ASCII.GetString(client.Get_A_Data(2000)));
                    Assert.Equal("B2", Encoding.ASCII.GetString(client.Get_A_Data(2000)));
                }
            }
            finally
            {
                client._Close();
                listener.Stop();
            }
        }
    }
}
