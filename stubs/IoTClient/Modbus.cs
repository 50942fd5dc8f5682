// Stands in for the IoTClient library: Modbus TCP (MBAP header) and Modbus RTU (CRC16) masters
// reading and writing holding/input registers at the decimal addresses the callers give.
using IoTClient.Enums;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;

namespace IoTClient.Clients.Modbus
{
    public interface IModbusClient
    {
        bool Connected { get; }
        Result Open();
        Result Close();
        Result<short> ReadInt16(string address, byte stationNumber = 1, byte functionCode = 3);
        Result<int> ReadInt32(string address, byte stationNumber = 1, byte functionCode = 3);
        Result Write(string address, short value, byte stationNumber = 1);
        Result Write(string address, byte[] values, byte stationNumber = 1, byte functionCode = 16, bool isReverse = false);
    }

    /// <summary>
    /// The protocol data units (function code and data); the transports wrap and send them.
    /// </summary>
    public abstract class ModbusClientBase : IModbusClient
    {
        protected ModbusClientBase(int timeout, EndianFormat format)
        {
            Timeout = timeout;
            Format = format;
        }

        public int Timeout { get; }
        public EndianFormat Format { get; }
        public abstract bool Connected { get; }
        public abstract Result Open();
        public abstract Result Close();

        /// <summary>Sends a request and returns the answer's PDU, answerLength bytes unless it is an exception.</summary>
        protected abstract byte[] Exchange(byte station, byte[] pdu, int answerLength);

        public Result<short> ReadInt16(string address, byte stationNumber = 1, byte functionCode = 3)
        {
            return Run(() =>
            {
                byte[] b = Read(address, 1, stationNumber, functionCode);
                return (short)(b[0] << 8 | b[1]);
            });
        }

        public Result<int> ReadInt32(string address, byte stationNumber = 1, byte functionCode = 3)
        {
            return Run(() =>
            {
                byte[] r = Read(address, 2, stationNumber, functionCode);
                byte[] b;
                switch (Format)
                {
                    case EndianFormat.BADC: b = new[] { r[1], r[0], r[3], r[2] }; break;
                    case EndianFormat.CDAB: b = new[] { r[2], r[3], r[0], r[1] }; break;
                    case EndianFormat.DCBA: b = new[] { r[3], r[2], r[1], r[0] }; break;
                    default: b = r; break;
                }
                return b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3];
            });
        }

        public Result Write(string address, short value, byte stationNumber = 1)
        {
            return Write(address, new[] { (byte)(value >> 8), (byte)value }, stationNumber, 16, true);
        }

        /// <summary>
        /// Writes the bytes to consecutive registers (function 16), padded to whole registers. With
        /// isReverse the bytes are already in register order, high byte first; without it each
        /// pair is given low byte first and is swapped.
        /// </summary>
        public Result Write(string address, byte[] values, byte stationNumber = 1, byte functionCode = 16, bool isReverse = false)
        {
            return Run(() =>
            {
                ushort start = ushort.Parse(address);
                int count = (values.Length + 1) / 2;
                var pdu = new byte[6 + count * 2];
                pdu[0] = functionCode;
                pdu[1] = (byte)(start >> 8);
                pdu[2] = (byte)start;
                pdu[3] = (byte)(count >> 8);
                pdu[4] = (byte)count;
                pdu[5] = (byte)(count * 2);
                values.CopyTo(pdu, 6);
                if (!isReverse)
                {
                    for (int i = 6; i < pdu.Length; i += 2)
                    {
                        byte low = pdu[i];
                        pdu[i] = pdu[i + 1];
                        pdu[i + 1] = low;
                    }
                }
                Check(Exchange(stationNumber, pdu, 5), functionCode);
                return true;
            });
        }

        private byte[] Read(string address, int count, byte station, byte functionCode)
        {
            ushort start = ushort.Parse(address);
            byte[] pdu = { functionCode, (byte)(start >> 8), (byte)start, 0, (byte)count };
            byte[] answer = Check(Exchange(station, pdu, 2 + count * 2), functionCode);
            if (answer.Length != 2 + count * 2 || answer[1] != count * 2)
                throw new IOException("应答数据长度错误");
            var data = new byte[count * 2];
            Array.Copy(answer, 2, data, 0, data.Length);
            return data;
        }

        private static byte[] Check(byte[] answer, byte functionCode)
        {
            if (answer[0] == (functionCode | 0x80))
                throw new IOException($"设备返回异常码{answer[1]}");
            if (answer[0] != functionCode)
                throw new IOException($"应答功能码{answer[0]}错误");
            return answer;
        }

        private static Result<T> Run<T>(Func<T> action)
        {
            var watch = Stopwatch.StartNew();
            var result = new Result<T>();
            try
            {
                result.Value = action();
                result.IsSucceed = true;
            }
            catch (Exception ex)
            {
                result.Err = ex.Message;
                result.Exception = ex;
            }
            result.TimeConsuming = watch.Elapsed.TotalMilliseconds;
            return result;
        }

        protected static Result Done(Action action)
        {
            return Run(() =>
            {
                action();
                return true;
            });
        }

        protected static byte[] ReadExactly(Func<byte[], int, int, int> read, int count)
        {
            var buffer = new byte[count];
            for (int offset = 0; offset < count;)
            {
                int n = read(buffer, offset, count - offset);
                if (n <= 0) throw new IOException("连接已断开");
                offset += n;
            }
            return buffer;
        }
    }

    /// <summary>Modbus TCP: each PDU behind a 7-byte MBAP header (transaction, protocol 0, length, unit).</summary>
    public class ModbusTcpClient : ModbusClientBase
    {
        private readonly string ip;
        private readonly int port;
        private TcpClient tcp;
        private NetworkStream stream;
        private ushort transaction;

        public ModbusTcpClient(string ip, int port = 502, int timeout = 1500, EndianFormat format = EndianFormat.ABCD)
            : base(timeout, format)
        {
            this.ip = ip;
            this.port = port;
        }

        public override bool Connected => tcp != null && tcp.Connected;

        public override Result Open()
        {
            return Done(() =>
            {
                tcp = new TcpClient { ReceiveTimeout = Timeout, SendTimeout = Timeout };
                if (!tcp.ConnectAsync(ip, port).Wait(Timeout))
                    throw new TimeoutException($"连接{ip}:{port}超时");
                stream = tcp.GetStream();
            });
        }

        public override Result Close()
        {
            return Done(() => tcp?.Close());
        }

        protected override byte[] Exchange(byte station, byte[] pdu, int answerLength)
        {
            lock (this)
            {
                ushort id = ++transaction;
                var frame = new byte[7 + pdu.Length];
                frame[0] = (byte)(id >> 8);
                frame[1] = (byte)id;
                frame[4] = (byte)((pdu.Length + 1) >> 8);
                frame[5] = (byte)(pdu.Length + 1);
                frame[6] = station;
                pdu.CopyTo(frame, 7);
                stream.Write(frame, 0, frame.Length);
                while (true)
                {
                    // An answer left over from a request that timed out carries an older number
                    // and is skipped.
                    byte[] head = ReadExactly(stream.Read, 7);
                    byte[] answer = ReadExactly(stream.Read, (head[4] << 8 | head[5]) - 1);
                    if (head[0] == frame[0] && head[1] == frame[1]) return answer;
                }
            }
        }
    }

    /// <summary>Modbus RTU: station, PDU, CRC16 (low byte first) on a serial line.</summary>
    public class ModbusRtuClient : ModbusClientBase
    {
        private readonly SerialPort serial;

        public ModbusRtuClient(string portName, int baudRate, int dataBits, StopBits stopBits, Parity parity, int timeout = 1500, EndianFormat format = EndianFormat.ABCD)
            : base(timeout, format)
        {
            serial = new SerialPort(portName, baudRate, parity, dataBits, stopBits) { ReadTimeout = timeout, WriteTimeout = timeout };
        }

        public override bool Connected => serial.IsOpen;

        public override Result Open()
        {
            return Done(serial.Open);
        }

        public override Result Close()
        {
            return Done(serial.Close);
        }

        protected override byte[] Exchange(byte station, byte[] pdu, int answerLength)
        {
            lock (this)
            {
                var frame = new byte[pdu.Length + 3];
                frame[0] = station;
                pdu.CopyTo(frame, 1);
                ushort crc = Crc16(frame, frame.Length - 2);
                frame[frame.Length - 2] = (byte)crc;
                frame[frame.Length - 1] = (byte)(crc >> 8);
                serial.DiscardInBuffer();
                serial.Write(frame, 0, frame.Length);

                byte[] head = ReadExactly(serial.Read, 3);
                int length = (head[1] & 0x80) != 0 ? 5 : answerLength + 3;
                var answer = new byte[length];
                head.CopyTo(answer, 0);
                ReadExactly(serial.Read, length - 3).CopyTo(answer, 3);
                crc = Crc16(answer, length - 2);
                if (answer[0] != station || answer[length - 2] != (byte)crc || answer[length - 1] != (byte)(crc >> 8))
                    throw new IOException("应答校验错误");
                var result = new byte[length - 3];
                Array.Copy(answer, 1, result, 0, result.Length);
                return result;
            }
        }

        private static ushort Crc16(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            return crc;
        }
    }
}
