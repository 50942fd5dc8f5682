/*
 * Drives a Siemens S7-200 SMART PLC through the IoTClient library using five fixed M-area output
 * bits: a line-running level, a toggling heartbeat, and timed NG, OK and full-box pulses. Every
 * client call goes through ExecuteAsync, which holds one semaphore, runs the blocking call on the
 * thread pool and turns exceptions into a failed Result. Communication failures therefore come
 * back as Results and raise CommunicationError rather than throwing. ConnectAsync must succeed
 * before StartHeartbeat. After a successful connect, DisconnectAsync and Dispose stop the
 * heartbeat and clear all five bits before closing.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using IoTClient.Clients.PLC;
using IoTClient.Common.Enums;

namespace ICRSystem
{
    public sealed class SiemensPlcDevice : IDisposable
    {
        /// <summary>
        /// ResetOutputsAsync clears each of these five bits to false. The heartbeat loop toggles
        /// the M30.1 bit.
        /// </summary>
        public const string LineRunningAddress = "M30.0";
        public const string HeartbeatAddress = "M30.1";
        public const string NgPulseAddress = "M30.2";
        public const string OkPulseAddress = "M30.3";
        public const string FullBoxPulseAddress = "M30.4";

        private readonly SiemensClient client;
        /// <summary>
        /// Every client call made through ExecuteAsync waits on this, so heartbeat writes, pulses,
        /// connect and close never reach the client at the same time.
        /// </summary>
        private readonly SemaphoreSlim ioLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// NG and OK pulses share this lock, so one inspection pulse finishes, including its clear,
        /// before the other starts. The full-box pulse has its own lock and may overlap them.
        /// </summary>
        private readonly SemaphoreSlim inspectionPulseLock = new SemaphoreSlim(1, 1);
        private readonly SemaphoreSlim fullBoxPulseLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Guards heartbeatCancellation and heartbeatTask, which StartHeartbeat, StopHeartbeatAsync
        /// and HeartbeatRunning read or replace.
        /// </summary>
        private readonly object heartbeatLock = new object();
        private CancellationTokenSource heartbeatCancellation;
        private Task heartbeatTask;
        private bool disposed;
        /// <summary>
        /// Starts true and becomes false only after a successful ConnectAsync. It decides whether
        /// DisconnectAsync and Dispose run the full stop, reset and close sequence or only close
        /// the client.
        /// </summary>
        private bool disconnected = true;

        public SiemensPlcDevice(
            string ipAddress,
            int port = 102,
            int timeoutMilliseconds = 1500,
            int heartbeatIntervalMilliseconds = 3000,
            int pulseDurationMilliseconds = 300)
        {
            // All arguments are checked before anything is stored. No connection is opened here;
            // ConnectAsync does that.
            if (string.IsNullOrWhiteSpace(ipAddress))
                throw new ArgumentException("PLC IP 地址不能为空。", nameof(ipAddress));
            if (port < 1 || port > 65535)
                throw new ArgumentOutOfRangeException(nameof(port), "PLC 端口必须在 1 到 65535 之间。");
            if (timeoutMilliseconds <= 0)
                throw new ArgumentOutOfRangeException(nameof(timeoutMilliseconds), "通讯超时时间必须大于 0。");
            if (heartbeatIntervalMilliseconds <= 0)
                throw new ArgumentOutOfRangeException(nameof(heartbeatIntervalMilliseconds), "心跳间隔必须大于 0。");
            if (pulseDurationMilliseconds <= 0)
                throw new ArgumentOutOfRangeException(nameof(pulseDurationMilliseconds), "脉冲时间必须大于 0。");

            IpAddress = ipAddress;
            Port = port;
            TimeoutMilliseconds = timeoutMilliseconds;
            HeartbeatIntervalMilliseconds = heartbeatIntervalMilliseconds;
            PulseDurationMilliseconds = pulseDurationMilliseconds;
            // One client is built with the given timeout and reused for every connect, write and
            // close.
            client = new SiemensClient(SiemensVersion.S7_200Smart, ipAddress, port, 0, 0, timeoutMilliseconds);
        }

        public string IpAddress { get; }
        public int Port { get; }
        public int TimeoutMilliseconds { get; }
        public int HeartbeatIntervalMilliseconds { get; }
        public int PulseDurationMilliseconds { get; }
        /// <summary>
        /// Reports false after Dispose, whatever the client's own state is.
        /// </summary>
        public bool Connected => !disposed && client.Connected;
        public bool HeartbeatRunning
        {
            get
            {
                lock (heartbeatLock)
                {
                    // A heartbeat loop that ended by cancellation or by an exception counts as not
                    // running.
                    return heartbeatTask != null && !heartbeatTask.IsCompleted;
                }
            }
        }
        public string LastError { get; private set; }

        public event EventHandler<SiemensPlcCommunicationErrorEventArgs> CommunicationError;

        public async Task<IoTClient.Result> ConnectAsync(CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            // Open runs under ioLock like any write. A failure comes back as a failed Result and
            // raises CommunicationError; only cancellation while waiting for the lock throws.
            IoTClient.Result result = await ExecuteAsync("连接 PLC", null, () => client.Open(), cancellationToken).ConfigureAwait(false);
            disconnected = !result.IsSucceed;
            return result;
        }

        public async Task<IoTClient.Result> DisconnectAsync(CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            // Without a successful connection there is nothing to reset, so the client is only
            // closed, outside ioLock, and success is reported.
            if (disconnected)
            {
                client.Close();
                return new IoTClient.Result { IsSucceed = true };
            }

            // The heartbeat is stopped first so its writes cannot interleave with the reset or
            // land after the close. Any non-cancellation exception the loop ended with is rethrown
            // here, before the try.
            await StopHeartbeatAsync().ConfigureAwait(false);
            try
            {
                IoTClient.Result resetResult = await ResetOutputsAsync(cancellationToken).ConfigureAwait(false);
                IoTClient.Result disconnectResult = await ExecuteAsync("断开 PLC", null, () => client.Close(), cancellationToken).ConfigureAwait(false);
                // The close is attempted even if the reset failed, but the reset failure is what
                // gets returned. For example, a failed M30.2 write hides a successful close.
                return resetResult.IsSucceed ? disconnectResult : resetResult;
            }
            finally
            {
                // Runs even when the reset or close threw, so a later Dispose only closes the
                // client.
                disconnected = true;
            }
        }

        /// <summary>
        /// Writes a level that stays set until changed again or cleared by ResetOutputsAsync,
        /// unlike the pulse methods.
        /// </summary>
        public Task<IoTClient.Result> SetLineRunningAsync(bool running, CancellationToken cancellationToken = default)
        {
            return WriteBitAsync(LineRunningAddress, running, cancellationToken);
        }

        /// <summary>
        /// NG and OK pass the same lock, so calling both back to back yields two separate pulses.
        /// </summary>
        public Task<IoTClient.Result> PulseNgAsync(CancellationToken cancellationToken = default)
        {
            return PulseAsync(NgPulseAddress, inspectionPulseLock, PulseDurationMilliseconds, cancellationToken);
        }

        public Task<IoTClient.Result> PulseOkAsync(CancellationToken cancellationToken = default)
        {
            return PulseAsync(OkPulseAddress, inspectionPulseLock, PulseDurationMilliseconds, cancellationToken);
        }

        public Task<IoTClient.Result> PulseFullBoxAsync(CancellationToken cancellationToken = default)
        {
            return PulseAsync(FullBoxPulseAddress, fullBoxPulseLock, PulseDurationMilliseconds, cancellationToken);
        }

        /// <summary>
        /// This method is not async, so the disposed and address checks throw directly to the
        /// caller, while communication failures arrive as a failed Result in the task.
        /// </summary>
        public Task<IoTClient.Result> WriteBitAsync(string address, bool value, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            if (string.IsNullOrWhiteSpace(address))
                throw new ArgumentException("PLC 位地址不能为空。", nameof(address));

            return ExecuteAsync(
                "写入 PLC 位",
                address,
                () => client.Write(address, value),
                cancellationToken);
        }

        /// <summary>
        /// The static type of value picks the overload, and that decides whether a bit, a word or a
        /// double word is written.
        /// </summary>
        public Task<IoTClient.Result> WriteValueAsync(string address, bool value, CancellationToken cancellationToken = default)
        {
            return WriteBitAsync(address, value, cancellationToken);
        }

        /// <summary>
        /// Chosen only for a short argument. An integer literal such as 5 picks the int overload
        /// and writes a double word.
        /// </summary>
        public Task<IoTClient.Result> WriteValueAsync(string address, short value, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            if (string.IsNullOrWhiteSpace(address))
                throw new ArgumentException("PLC 字地址不能为空。", nameof(address));

            return ExecuteAsync(
                "写入 PLC 字",
                address,
                () => client.Write(address, value),
                cancellationToken);
        }

        public Task<IoTClient.Result> WriteValueAsync(string address, int value, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            if (string.IsNullOrWhiteSpace(address))
                throw new ArgumentException("PLC 双字地址不能为空。", nameof(address));

            return ExecuteAsync(
                "写入 PLC 双字",
                address,
                () => client.Write(address, value),
                cancellationToken);
        }

        /// <summary>
        /// Requires a successful connection. If a loop is still running, the call does nothing;
        /// otherwise the previous token source is disposed and a new loop starts with a fresh one.
        /// </summary>
        public void StartHeartbeat()
        {
            ThrowIfDisposed();
            if (!Connected)
                throw new InvalidOperationException("PLC 尚未连接，不能启动心跳。");

            lock (heartbeatLock)
            {
                if (heartbeatTask != null && !heartbeatTask.IsCompleted)
                    return;

                heartbeatCancellation?.Dispose();
                heartbeatCancellation = new CancellationTokenSource();
                heartbeatTask = RunHeartbeatAsync(heartbeatCancellation.Token);
            }
        }

        public async Task StopHeartbeatAsync()
        {
            CancellationTokenSource cancellation;
            Task task;
            // The fields are swapped out under the lock, but cancelling and awaiting happen
            // outside it, because a lock cannot span an await.
            lock (heartbeatLock)
            {
                cancellation = heartbeatCancellation;
                task = heartbeatTask;
                heartbeatCancellation = null;
                heartbeatTask = null;
            }

            // Returns at once when no loop was started or it was already stopped.
            if (cancellation == null || task == null)
                return;

            cancellation.Cancel();
            try
            {
                // Cancellation exceptions are swallowed, including the TaskCanceledException from
                // Task.Delay. Any other exception that the loop rethrows reaches the caller.
                await task.ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                cancellation.Dispose();
            }
        }

        public async Task<IoTClient.Result> ResetOutputsAsync(CancellationToken cancellationToken = default)
        {
            string[] outputAddresses =
            {
                LineRunningAddress,
                HeartbeatAddress,
                NgPulseAddress,
                OkPulseAddress,
                FullBoxPulseAddress
            };

            IoTClient.Result result = new IoTClient.Result();
            // Clears the bits in array order and stops at the first failure, returning that failed
            // Result. Bits after the failing one keep their previous state.
            foreach (string address in outputAddresses)
            {
                result = await WriteBitAsync(address, false, cancellationToken).ConfigureAwait(false);
                if (!result.IsSucceed)
                    return result;
            }

            return result;
        }

        /// <summary>
        /// Toggles the heartbeat bit starting with true. At the default 3000 ms it writes true,
        /// waits 3 s, writes false and waits 3 s, so one cycle takes 6 s. A failed write only
        /// raises CommunicationError and does not end the loop; the loop ends only by an exception,
        /// normally cancellation from StopHeartbeatAsync.
        /// </summary>
        private async Task<IoTClient.Result> RunHeartbeatAsync(CancellationToken cancellationToken)
        {
            bool heartbeatValue = false;
            Exception exception = null;

            try
            {
                while (true)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    heartbeatValue = !heartbeatValue;
                    await WriteBitAsync(HeartbeatAddress, heartbeatValue, cancellationToken).ConfigureAwait(false);
                    await Task.Delay(HeartbeatIntervalMilliseconds, cancellationToken).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            // Leaves the bit false after the loop, with no token so the write still runs after
            // cancellation. It is skipped once Dispose has set disposed, because WriteBitAsync
            // would then throw ObjectDisposedException.
            if (!disposed)
            {
                await WriteBitAsync(HeartbeatAddress, false, CancellationToken.None).ConfigureAwait(false);
            }

            if (exception != null)
                ExceptionDispatchInfo.Capture(exception).Throw();

            return null;
        }

        /// <summary>
        /// Holds the bit high for durationMilliseconds, 300 ms by default, then clears it, all
        /// under pulseLock. A failed set returns at once, with no wait and no clear.
        /// </summary>
        private async Task<IoTClient.Result> PulseAsync(
            string address,
            SemaphoreSlim pulseLock,
            int durationMilliseconds,
            CancellationToken cancellationToken)
        {
            ThrowIfDisposed();
            await pulseLock.WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                IoTClient.Result setResult = await WriteBitAsync(address, true, cancellationToken).ConfigureAwait(false);
                if (!setResult.IsSucceed)
                    return setResult;

                try
                {
                    await Task.Delay(durationMilliseconds, cancellationToken).ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {
                    // Cancellation during the wait must not leave the bit high, so it is cleared
                    // with no token before the cancellation is rethrown. The result of that clear
                    // is dropped.
                    await WriteBitAsync(address, false, CancellationToken.None).ConfigureAwait(false);
                    throw;
                }

                // Uses no token so a late cancellation cannot skip the clear. The clear's Result
                // is what the caller receives.
                return await WriteBitAsync(address, false, CancellationToken.None).ConfigureAwait(false);
            }
            finally
            {
                // Released on every path, including cancellation and failed writes.
                pulseLock.Release();
            }
        }

        /// <summary>
        /// Waits for ioLock (the wait can be cancelled), runs the blocking action on the thread
        /// pool, and turns the outcome into one Result. That Result also updates LastError and may
        /// raise CommunicationError.
        /// </summary>
        private async Task<IoTClient.Result> ExecuteAsync(
            string operation,
            string address,
            Func<IoTClient.Result> action,
            CancellationToken cancellationToken)
        {
            await ioLock.WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                IoTClient.Result result;
                try
                {
                    // The token only stops the action from starting. Once started, the blocking
                    // client call runs to completion.
                    result = await Task.Run(action, cancellationToken).ConfigureAwait(false);
                }
                catch (Exception ex) when (!(ex is OperationCanceledException))
                {
                    // Any exception other than cancellation becomes a failed Result that carries
                    // its message and the exception itself.
                    result = new IoTClient.Result
                    {
                        IsSucceed = false,
                        Err = ex.Message,
                        Exception = ex
                    };
                }

                // A null from the library counts as a failure, with the operation name plus a
                // fixed suffix as its error text.
                if (result == null)
                    result = new IoTClient.Result { IsSucceed = false, Err = operation + "未返回结果。" };
                if (!result.IsSucceed)
                {
                    // Raised synchronously, before ioLock is released and before the result is
                    // returned.
                    ReportCommunicationError(operation, address, result);
                }
                else
                {
                    // A success clears LastError, so it only reflects the outcome of the latest
                    // call.
                    LastError = null;
                }

                return result;
            }
            finally
            {
                ioLock.Release();
            }
        }

        private void ReportCommunicationError(string operation, string address, IoTClient.Result result)
        {
            // Address is null for connect and close, which pass no address.
            LastError = result.Err;
            CommunicationError?.Invoke(
                this,
                new SiemensPlcCommunicationErrorEventArgs(operation, address, result.Err, result.Exception));
        }

        private void ThrowIfDisposed()
        {
            if (disposed)
                throw new ObjectDisposedException(nameof(SiemensPlcDevice));
        }

        /// <summary>
        /// When connected, blocks on DisconnectAsync, which stops the heartbeat and clears the
        /// outputs before closing. The semaphores are disposed and disposed is set even if that
        /// sequence throws.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
                return;

            try
            {
                if (disconnected)
                {
                    client.Close();
                }
                else
                {
                    DisconnectAsync().GetAwaiter().GetResult();
                }
            }
            finally
            {
                disposed = true;
                ioLock.Dispose();
                inspectionPulseLock.Dispose();
                fullBoxPulseLock.Dispose();
            }
        }
    }

    /// <summary>
    /// Describes one failed PLC call. Exception is the one ExecuteAsync caught, or else whatever
    /// the library's failed Result carried.
    /// </summary>
    public sealed class SiemensPlcCommunicationErrorEventArgs : EventArgs
    {
        public SiemensPlcCommunicationErrorEventArgs(string operation, string address, string message, Exception exception)
        {
            Operation = operation;
            Address = address;
            Message = message;
            Exception = exception;
        }

        public string Operation { get; }
        public string Address { get; }
        public string Message { get; }
        public Exception Exception { get; }
    }
}
