/*
 * Bounded, thread-safe buffer of timestamped log entries: any thread may enqueue, and a consumer
 * drains them in arrival order in batches, with all queue access under one lock.
 */
using System;
using System.Collections.Generic;

namespace ICRSystem
{
    internal sealed class UiLogQueue
    {
        /// <summary>
        /// When the queue is full, the oldest entry is dropped: with 200 entries queued, a 201st
        /// Enqueue discards the first.
        /// </summary>
        private const int Capacity = 200;
        private readonly object gate = new object();
        private readonly Queue<Entry> pending = new Queue<Entry>();

        public void Enqueue(string description, int level)
        {
            // The local-time stamp is taken before the lock, so concurrent callers may queue
            // entries slightly out of timestamp order.
            Entry entry = new Entry
            {
                Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                Description = description,
                Level = level
            };

            lock (gate)
            {
                if (pending.Count >= Capacity)
                    pending.Dequeue();
                pending.Enqueue(entry);
            }
        }

        public Entry[] Drain(int maxCount)
        {
            lock (gate)
            {
                // The count is clamped to [0, pending.Count]: Drain(-5) returns an empty array,
                // and Drain(50) with 12 queued returns all 12.
                Entry[] entries = new Entry[Math.Min(Math.Max(maxCount, 0), pending.Count)];
                for (int i = 0; i < entries.Length; i++)
                    entries[i] = pending.Dequeue();
                return entries;
            }
        }

        internal sealed class Entry
        {
            public string Time { get; set; }
            public string Description { get; set; }
            public int Level { get; set; }
        }
    }
}
