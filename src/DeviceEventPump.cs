/*
 * Runs queued actions one at a time, in order, on a single background thread that drains a
 * blocking queue until adding is completed. Post queues without waiting, Invoke blocks until its
 * action has run there, and Dispose stops intake and waits for queued work.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace ICRSystem
{
    /// <summary>
    /// 双盘设备事件的有序事件线程
    /// </summary>
    public sealed class DeviceEventPump : IDisposable
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private readonly Thread worker;

        /// <summary>
        /// 工作线程未处理异常
        /// </summary>
        public event Action<Exception> Faulted;

        /// <summary>
        /// 创建事件线程
        /// </summary>
        public DeviceEventPump()
        {
            worker = new Thread(() =>
            {
                foreach (var action in queue.GetConsumingEnumerable())
                {
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        // An exception from a posted action is reported here and the loop
                        // continues; Invoke's wrapper catches its own exceptions, so they never
                        // reach this.
                        Faulted?.Invoke(ex);
                    }
                }
            })
            { IsBackground = true, Name = "DualPalletEvents" };
            worker.Start();
        }

        /// <summary>
        /// 异步加入事件处理动作
        /// </summary>
        public void Post(Action action)
        {
            if (queue.IsAddingCompleted) return;
            try
            {
                queue.Add(action);
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// 加入事件线程并等待执行完成
        /// </summary>
        public void Invoke(Action action)
        {
            // On the worker the action runs inline, because queuing it and waiting would block the
            // only thread able to run it.
            if (Thread.CurrentThread == worker)
            {
                action();
                return;
            }
            var completion = new TaskCompletionSource<Boolean>();
            queue.Add(() =>
            {
                try
                {
                    action();
                    completion.SetResult(true);
                }
                catch (Exception ex)
                {
                    completion.SetException(ex);
                }
            });
            // GetResult rethrows the action's own exception rather than an AggregateException.
            completion.Task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// 释放事件线程
        /// </summary>
        public void Dispose()
        {
            queue.CompleteAdding();
            // Join lets already queued actions finish; it is skipped on the worker, which would
            // otherwise wait on itself.
            if (Thread.CurrentThread != worker) worker.Join();
        }
    }
}
