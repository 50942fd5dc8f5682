using System;

namespace HandyModule
{
    /// <summary>
    /// One scanned item handed to the check; the handler sets Result before it returns.
    /// </summary>
    public class DataCheckEventArgs<T> : EventArgs
    {
        public DataCheckEventArgs(int index, T data, int channel)
        {
            Index = index;
            Data = data;
            Channel = channel;
        }

        /// <summary>Running number of the item, from 1.</summary>
        public int Index { get; }
        public T Data { get; }
        /// <summary>Line channel of the item, -1 when there is only one.</summary>
        public int Channel { get; }
        /// <summary>True when the item passed the check; false (the default) rejects it.</summary>
        public bool Result { get; set; }
    }

    /// <summary>
    /// One print finished: the running print count and the package size of the work order.
    /// </summary>
    public class DataPrintEventArgs : EventArgs
    {
        public DataPrintEventArgs(int counter, int packageNumbers)
        {
            Counter = counter;
            PackageNumbers = packageNumbers;
        }

        public int Counter { get; }
        public int PackageNumbers { get; }
    }
}
