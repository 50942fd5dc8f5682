using System.Collections.Generic;

namespace HandyProcess
{
    /// <summary>
    /// Codes already in use, kept in memory for the duplicate check: a code is taken by inserting
    /// it and released by deleting it. Safe to use from several threads.
    /// </summary>
    public class ProcessingBuffer
    {
        private readonly HashSet<string> codes = new HashSet<string>();

        /// <summary>Takes the code; false when it is already held.</summary>
        public bool InsertData(string code, out string message)
        {
            lock (codes)
            {
                bool added = codes.Add(code);
                message = added ? "" : $"{code}重码";
                return added;
            }
        }

        /// <summary>
        /// Takes a scanned code. With lengthCheck a code not codeLength long is refused; with
        /// repeatCheck a code already held is refused, without it a held code passes.
        /// </summary>
        public bool InsertCode(string code, bool repeatCheck, bool lengthCheck, int codeLength, out string message)
        {
            if (lengthCheck && code.Length != codeLength)
            {
                message = $"{code}长度错误,应为{codeLength}位";
                return false;
            }
            if (InsertData(code, out message) || !repeatCheck)
            {
                message = "";
                return true;
            }
            return false;
        }

        /// <summary>Releases the code; false when it was not held.</summary>
        public bool DeleteData(string code, out string message)
        {
            lock (codes)
            {
                bool removed = codes.Remove(code);
                message = removed ? "" : $"{code}不存在";
                return removed;
            }
        }

        /// <summary>Releases the codes; returns how many were held.</summary>
        public int DeleteCode(string[] codes)
        {
            int count = 0;
            foreach (string code in codes)
            {
                if (DeleteData(code, out _)) count++;
            }
            return count;
        }
    }
}
