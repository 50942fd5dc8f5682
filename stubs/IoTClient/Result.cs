// Stands in for the IoTClient library: the result of a device call.
using System;

namespace IoTClient
{
    public class Result
    {
        public bool IsSucceed { get; set; }
        public string Err { get; set; }
        public Exception Exception { get; set; }
        /// <summary>Time the call took, in ms.</summary>
        public double TimeConsuming { get; set; }
    }

    public class Result<T> : Result
    {
        public T Value { get; set; }
    }
}

namespace IoTClient.Enums
{
    /// <summary>Byte order of a 32-bit value over two registers; ABCD is high word, high byte first.</summary>
    public enum EndianFormat
    {
        ABCD,
        BADC,
        CDAB,
        DCBA,
    }
}
