// Stands in for the inkjet coder that Inkjet_Drucker drives: a Modbus TCP slave (functions 3, 4
// and 16) whose registers are 520 print on (1) / off (0), 525-526 the Int32 print counter, 531
// the number of data fields, the data fields at their own addresses (two characters a register,
// low byte first) and 600 the print trigger: writing 1 there while printing is on prints the data
// at once, so the counter goes up by one and 600 goes back to 0.
using System;
using System.Net.Sockets;
using System.Text;

namespace LinePeers
{
    public class CoderPeer : TcpPeer
    {
        private readonly ushort[] registers = new ushort[65536];

        public CoderPeer(string address, short fields = 2) : base(address)
        {
            registers[531] = (ushort)fields;
        }

        public bool Printing
        {
            get { lock (registers) return registers[520] == 1; }
        }

        public int Counter
        {
            get { lock (registers) return registers[525] << 16 | registers[526]; }
        }

        /// <summary>Text of the data field starting at the register, up to the first zero byte.</summary>
        public string Field(int address)
        {
            var text = new StringBuilder();
            lock (registers)
            {
                for (int i = address; i < address + 60; i++)
                {
                    foreach (int b in new[] { registers[i] & 0xFF, registers[i] >> 8 })
                    {
                        if (b == 0) return text.ToString();
                        text.Append((char)b);
                    }
                }
            }
            return text.ToString();
        }

        protected override void Serve(NetworkStream stream)
        {
            while (true)
            {
                byte[] head = ReadExactly(stream, 7);
                byte[] pdu = ReadExactly(stream, (head[4] << 8 | head[5]) - 1);
                byte[] answer;
                lock (registers) answer = Answer(pdu);
                var reply = new byte[7 + answer.Length];
                Array.Copy(head, reply, 4);
                reply[4] = (byte)((answer.Length + 1) >> 8);
                reply[5] = (byte)(answer.Length + 1);
                reply[6] = head[6];
                answer.CopyTo(reply, 7);
                stream.Write(reply, 0, reply.Length);
            }
        }

        private byte[] Answer(byte[] pdu)
        {
            int start = pdu[1] << 8 | pdu[2];
            int count = pdu[3] << 8 | pdu[4];
            switch (pdu[0])
            {
                case 3:
                case 4:
                    var answer = new byte[2 + count * 2];
                    answer[0] = pdu[0];
                    answer[1] = (byte)(count * 2);
                    for (int i = 0; i < count; i++)
                    {
                        answer[2 + i * 2] = (byte)(registers[start + i] >> 8);
                        answer[3 + i * 2] = (byte)registers[start + i];
                    }
                    return answer;
                case 16:
                    for (int i = 0; i < count; i++)
                    {
                        registers[start + i] = (ushort)(pdu[6 + i * 2] << 8 | pdu[7 + i * 2]);
                    }
                    if (registers[600] == 1 && registers[520] == 1)
                    {
                        registers[600] = 0;
                        int counter = (registers[525] << 16 | registers[526]) + 1;
                        registers[525] = (ushort)(counter >> 16);
                        registers[526] = (ushort)counter;
                    }
                    return new byte[] { 16, pdu[1], pdu[2], pdu[3], pdu[4] };
                default:
                    return new byte[] { (byte)(pdu[0] | 0x80), 1 };
            }
        }
    }
}
