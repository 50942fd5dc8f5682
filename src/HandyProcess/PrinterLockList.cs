using System.Collections.Generic;

namespace HandyProcess
{
    /// <summary>
    /// Print jobs waiting for the coder, first in first out; safe to use from several threads.
    /// </summary>
    public class PrinterLockList
    {
        public class Param
        {
            public string Value { get; set; }
            /// <summary>How many times the job is printed.</summary>
            public int Count { get; set; }
            /// <summary>Coder field name to text.</summary>
            public Dictionary<string, string> KeyValues { get; set; }
        }

        private readonly List<Param> list = new List<Param>();

        public int Count()
        {
            lock (list) return list.Count;
        }

        public Param Get_Param(int index)
        {
            lock (list) return list[index];
        }

        public void RemoveAt(int index)
        {
            lock (list) list.RemoveAt(index);
        }

        public void Add(Param param)
        {
            lock (list) list.Add(param);
        }
    }
}
