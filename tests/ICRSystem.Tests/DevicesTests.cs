using HandyModule;
using HandyProcess;
using LinePeers;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Xunit;

namespace ICRSystem.Tests
{
    public class DevicesTests
    {
        [Fact]
        public void CoderTakesFieldsOverModbusTcpAndItsCounterSignalsPrintDone()
        {
            using (var coder = new CoderPeer("127.0.0.1:0"))
            {
                var inkjet = new Inkjet_Drucker(true);
                var done = new ManualResetEventSlim();
                inkjet.OnReceivedEvent += (s, e) => { if (e.Data == DeviceSignal.Done) done.Set(); };

                // No job can start before a connection exists.
                Assert.False(inkjet.StartJob(1));
                Assert.True(inkjet.OpenConnect("127.0.0.1", coder.Port));
                Assert.True(inkjet.StartJob(1));
                Assert.True(inkjet.StartPrint());
                Assert.True(coder.Printing);
                // A set holding only field 700 with a one-letter value is refused.
                Assert.False(inkjet.SendPrintData(new Dictionary<string, string> { { "700", "A" } }));
                // Field names are the coder's field numbers; each value appears under its number
                // on the peer.
                Assert.True(inkjet.SendPrintData(new Dictionary<string, string> { { "700", "ABC-12345" }, { "800", "X9" } }));

                Assert.Equal("ABC-12345", coder.Field(700));
                Assert.Equal("X9", coder.Field(800));
                // One accepted send moves the coder's counter by one, and that change is what
                // raises DeviceSignal.Done.
                Assert.Equal(1, coder.Counter);
                Assert.True(done.Wait(3000));
                inkjet.StopJob();
                inkjet.CloseConnect();
            }
        }

        [Fact]
        public void ScannerRaisesOneCodePerLineWhileRunning()
        {
            using (var peer = new ScannerPeer("127.0.0.1:0"))
            {
                var scanner = new Scanner();
                var codes = new BlockingCollection<string>();
                scanner.OnReceivedEvent += (s, e) => codes.Add(e.Data);

                Assert.True(scanner.OpenConnect("127.0.0.1", peer.Port));
                // Codes arriving before StartJob are dropped; the pause lets this one reach the
                // scanner while it is still idle.
                peer.Send("dropped before the job");
                Thread.Sleep(200);
                scanner.StartJob();
                // The peer adds CR LF at the end, and LF, CR and CR LF each end one code, giving
                // three.
                peer.Send("C001\nC002\rC003");

                Assert.True(codes.TryTake(out var first, 3000));
                Assert.True(codes.TryTake(out var second, 3000));
                Assert.True(codes.TryTake(out var third, 3000));
                Assert.Equal(new[] { "C001", "C002", "C003" }, new[] { first, second, third });
                scanner.CloseConnect();
            }
        }

        [Fact]
        public void BufferRefusesDuplicatesAndWrongLengthsUntilDeleted()
        {
            var buffer = new ProcessingBuffer();
            // With both flags on and length 5 the first insert is taken.
            Assert.True(buffer.InsertCode("A1234", true, true, 5, out _));
            Assert.False(buffer.InsertCode("A1234", true, true, 5, out var message));
            Assert.Contains("重码", message);
            // With both flags off the same code is accepted again.
            Assert.True(buffer.InsertCode("A1234", false, false, 5, out _));
            // A 4-character code fails the length of 5.
            Assert.False(buffer.InsertCode("A123", true, true, 5, out _));

            // Only codes held in the buffer count; B0000 was never inserted, so 1 is removed.
            Assert.Equal(1, buffer.DeleteCode(new[] { "A1234", "B0000" }));
            // Once deleted, the code can be inserted again.
            Assert.True(buffer.InsertCode("A1234", true, true, 5, out _));
        }
    }
}
