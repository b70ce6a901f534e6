/*
 * Runs caller-supplied actions on their own threads while capping how many run at once, and aborts
 * jobs that outlive a per-job timeout. DoWork waits on a manual reset event that closes when the
 * running count reaches MaxThreads and reopens in RunAction's finally block once a job ends and
 * the count drops below the cap. Each job is wrapped in an NThread that records its start time,
 * and a five-second timer aborts listed jobs past their timeout; the calling thread also joins its
 * own job and aborts it after the timeout. AbortAll aborts the listed threads and sets a flag that
 * makes later DoWork calls return without running anything.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Timers;

namespace AltaRio.Core.Threading
{
    public class ManualThreadManagerOld
    {
        /// <summary>
        /// Starts signalled so the first callers pass at once; DoWork resets it when the count
        /// reaches MaxThreads, and RunAction sets it again.
        /// </summary>
        protected ManualResetEvent _resetEvent = new ManualResetEvent(true);
        protected bool _abortAllCalled;
        protected object _locker = new object();
        /// <summary>
        /// Jobs admitted but not yet finished; it drives the gate and the timer's early return.
        /// </summary>
        protected int _numberOfRunningThreads = 0;
        protected object _maxThreadlocker = new object();
        /// <summary>
        /// Wrappers of every dedicated job started since construction or the last ResetMaxThreads;
        /// finished jobs stay listed, so the timer and AbortAll skip them through IsAlive.
        /// </summary>
        private List<NThread> _threads = new List<NThread>();
        private readonly CancellationTokenSource _cancellationTokenSource;
        private readonly System.Timers.Timer _timer;
        private int _maxThreads;

        public ManualThreadManagerOld(int maxThreads)
        {
            // The accepted range is 1 to 100 inclusive, so 0 or 101 throws.
            if (maxThreads > 100 || maxThreads < 1)
            {
                throw new ArgumentException("MaxThreads must be from 1 to 100");
            }

            MaxThreads = maxThreads;

            _threads = new List<NThread>(maxThreads);

            // Fires every 5000 ms on a pool thread.
            _timer = new System.Timers.Timer(5000);
            _timer.Enabled = true;
            _timer.Elapsed += TimerOnElapsed;
            _timer.Start();
            
            _cancellationTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(60));
        }

        private void GcTimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            try
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Watchdog for each listed job that is still alive and older than its own timeout: the job
        /// is aborted and the running count lowered.
        /// </summary>
        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            if (_numberOfRunningThreads == 0)
            {
                return;
            }

            for (int i = 0; i < _threads.Count; i++)
            {
                try
                {
                    var t = _threads[i];
                    if (!t.IsAlive)
                    {
                        continue;
                    }
                    if (t.HasTimedOut())
                    {
                        t.Abort();
                        _numberOfRunningThreads--;
                    }
                }
                catch
                {
                }
            }
        }

        public int MaxThreads
        {
            get
            {
                lock (_maxThreadlocker)
                {
                    return _maxThreads;
                }

            }

            private set
            {
                lock (_maxThreadlocker)
                {
                    _maxThreads = value;
                }
            }
        }

        /// <summary>
        /// With MaxThreads 2, the first call raises the count to 1 and leaves the gate open, and
        /// the second raises it to 2 and resets it, so a third call blocks at WaitOne until a job
        /// ends. Null actions and calls after AbortAll are dropped silently. The inline branch is
        /// taken only when the cap is 0 or less, which ResetMaxThreads can set, and it leaves the
        /// count untouched.
        /// </summary>
        public virtual void DoWork(System.Action action, int timeout = 2000)
        {
            if (action == null)
            {
                return;
            }

            if (_abortAllCalled)
            {
                return;
            }

            if (MaxThreads > 0)
            {
                // One Set can release several waiting callers together, because a manual reset
                // event stays open until it is reset.
                _resetEvent.WaitOne();

                lock (_locker)
                {
                    _numberOfRunningThreads++;
                    if (_numberOfRunningThreads >= MaxThreads)
                    {
                        _resetEvent.Reset();
                    }
                }

                // The dedicated thread is joined outside the lock, as the job takes the lock when
                // it finishes; each caller waits up to the timeout for its own job.
                RunActionOnDedicatedThread(action, timeout);
            }
            else
            {
                RunAction(action, false);
            }
        }

        public virtual bool HasRunningThreads()
        {
            return (_numberOfRunningThreads > 0);
        }

        /// <summary>
        /// Exceptions are swallowed so a failing job cannot end its thread with an unhandled
        /// exception. The decrement sits in finally so the slot is freed whether the job returns or
        /// throws, and the gate reopens as soon as the count is below the cap.
        /// </summary>
        protected virtual void RunAction(System.Action action, bool decrementRunningThreadCountOnCompletion = true)
        {
            try
            {
                action();
            }

            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
            }

            finally
            {
                if (decrementRunningThreadCountOnCompletion)
                {
                    lock (_locker)
                    {

                        _numberOfRunningThreads--;
                        if (_numberOfRunningThreads < MaxThreads)
                        {
                            _resetEvent.Set();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does not check the 1 to 100 range. It starts a fresh list, so jobs that are already
        /// running can no longer be reached by AbortAll or the timer.
        /// </summary>
        public void ResetMaxThreads(int maxThreads)
        {
            MaxThreads = maxThreads;
            _numberOfRunningThreads = 0;
            _threads = new List<NThread>(maxThreads);
        }

        /// <summary>
        /// Runs only once; after it, the flag turns every later call and every DoWork call into a
        /// no-op.
        /// </summary>
        public void AbortAll()
        {
            if (_threads is null)
            {
                return;
            }

            if (_abortAllCalled)
            {
                return;
            }

            _abortAllCalled = true;

            for (int i = 0; i < _threads.Count; i++)
            {
                try
                {
                    var t = _threads[i];
                    if (t is null || !t.IsAlive)
                    {
                        continue;
                    }
                    t.Abort();
                }
                catch
                {
                }
            }

            _numberOfRunningThreads = 0;
        }

        public void Dispose()
        {
            AbortAll();

            if (_timer != null)
            {
                _timer.Dispose();
            }
        }

        /// <summary>
        /// The thread's RunAction uses the default argument, so it lowers the count when the job
        /// ends. The caller blocks for up to timeout ms and aborts the job if it is still running.
        /// </summary>
        protected void RunActionOnDedicatedThread(System.Action action, int timeout = (5 * 60 * 1000))
        {
            var t = new Thread(() => RunAction(action));
            // Listed so that AbortAll and the timeout timer can reach the job.
            var tracked = new NThread(t, timeout);
            // Other callers may add jobs concurrently, and the timer reads the same list.
            lock (_locker)
                _threads.Add(tracked);
            tracked.Start();

            if (!t.Join(timeout))
            {
                t.Abort();
            }
        }

    }


    /// <summary>
    /// Pairs a thread with its start time and a timeout in milliseconds so the manager can find and
    /// abort overdue jobs.
    /// </summary>
    class NThread
    {
        private DateTime Started { get; set; }
        private int Timeout { get; set; }
        internal Thread Thread { get; set; }
        internal bool IsAlive
        {
            get
            {
                if (Thread == null) return false;
                return Thread.IsAlive;
            }
        }
        internal int ManagedThreadId
        {
            get
            {
                if (Thread == null) return 0;
                return Thread.ManagedThreadId;
            }
        }

        internal ThreadState ThreadState
        {
            get
            {
                // A wrapper without a thread is reported as aborted.
                if (Thread == null) return ThreadState.Aborted;
                return Thread.ThreadState;
            }
        }

        internal NThread()
        {
            Thread = new Thread((ThreadStart)null);
        }

        internal NThread(Thread thread, int timeout)
        {
            Thread = thread;
            Timeout = timeout;
        }

        /// <summary>
        /// A Timeout of 0 means no limit. With a Timeout of 2000 and a start 2500 ms ago, 2500
        /// &gt;= 2000 gives true. Before Start, Started holds DateTime.MinValue, so any non-zero
        /// timeout already reports true.
        /// </summary>
        internal bool HasTimedOut()
        {
            if (Timeout == 0)
                return false;
            if ((DateTime.UtcNow - Started).TotalMilliseconds >= Timeout)
                return true;
            return false;
        }

        internal void Start()
        {
            try
            {
                // Recorded before the thread starts so that the elapsed time covers the whole run.
                Started = DateTime.UtcNow;
                Thread.Start();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Waits for the aborted thread to end so that callers see it as finished.
        /// </summary>
        internal void Abort()
        {
            try
            {
                if (Thread != null && Thread.IsAlive)
                {
                    Thread.Abort();
                    Thread.Join();
                }
            }
            catch
            {   // Thread died before abort was called - ignore
            }
        }

        internal static void Sleep(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }
    }
}
