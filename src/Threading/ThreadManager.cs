using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace AltaRio.Core.Threading
{
    /// <summary>
    /// Limits the number of actions running at once. DoWork blocks the caller until a slot is free,
    /// so queued work waits on the calling thread.
    /// </summary>
    public class ThreadManager
    {
        /// <summary>
        /// Starts signalled, so the first callers pass straight through. It is reset when the slots
        /// fill or a pause is active, and set again when a slot frees up.
        /// </summary>
        protected ManualResetEvent _resetEvent = new ManualResetEvent(true);
        protected object _locker = new object();
        protected bool _abortAllCalled = false;
        protected int _numberOfRunningThreads = 0;
        private readonly List<Thread> _threads = new List<Thread>();
        private bool _isPaused;

        /// <summary>
        /// Valid from 1 to 100 through the constructor. With a value of 1, DoWork runs each action
        /// inline on the caller's thread and never touches the running count.
        /// </summary>
        public int MaxThreads { get; set; }

        /// <summary>
        /// Initializes a ThreadManager which will restrict (i.e. queue) calls to a maximum number of threads
        /// </summary>
        /// <param name="maxThreads">The default number of threads to use</param>
        public ThreadManager(int maxThreads)
        {
            if (maxThreads > 100 || maxThreads < 1)
            {
                throw new ArgumentException("MaxThreads must be from 1 to 100");
            }

            _abortAllCalled = false;
            MaxThreads = maxThreads;
        }

        /// <summary>
        /// Resets the threadmanager with a new maximum number of threads
        /// </summary>
        /// <param name="maxThreads">The new maximum number of threads to be used</param>
        public void ResetMaxThreads(int maxThreads)
        {
            lock (_locker)
            {
                MaxThreads = maxThreads;
                // The running count is kept. Threads already running still decrement it when
                // they finish.
                if (!_isPaused && _numberOfRunningThreads < MaxThreads)
                {
                    _resetEvent.Set();
                }
                else
                {
                    _resetEvent.Reset();
                }
            }
        }

        /// <summary>
        /// Temporarily pauses the running threadmanager.
        /// </summary>
        public void Pause()
        {
            lock (_locker)
            {
                _isPaused = true;
            }
        }

        /// <summary>
        /// Resumes the running threadmanager
        /// </summary>
        public void Resume()
        {
            lock (_locker)
            {
                // Setting the event releases callers waiting in DoWork.
                _resetEvent.Set();
                _isPaused = false;
            }
        }

        /// <summary>
        /// Adds an Action to the threadmanager to run, when an unused thread becomes available, or threadLimit is reached
        /// </summary>
        /// <param name="action">The Action to be invoked</param>
        public virtual void DoWork(System.Action action)
        {
            if (action == null) return;
            if (_abortAllCalled) return;

            if (MaxThreads > 1)
            {
                while (true)
                {
                    //Wait a thread to be available before starting
                    _resetEvent.WaitOne();

                    lock (_locker)
                    {
                        // Another waiter released by the same signal may already hold the free slot.
                        if (_numberOfRunningThreads >= MaxThreads)
                        {
                            _resetEvent.Reset();
                            continue;
                        }

                        _numberOfRunningThreads++;

                        // When this call takes the last slot, later callers block in WaitOne. For
                        // example, with MaxThreads 5 the fifth call resets the event, so the sixth
                        // caller waits.
                        if (_isPaused || _numberOfRunningThreads >= MaxThreads)
                        {
                            _resetEvent.Reset();
                        }

                        // Checked again under the lock, because AbortAll may run while this caller
                        // waits on the event. The slot counted just above is not returned in that
                        // case.
                        if (_abortAllCalled) return;
                        RunActionOnDedicatedThread(action);
                        return;
                    }
                }
            }
            else
            {
                RunAction(action, false);
            }
        }

        /// <summary>
        /// Cancels all threads
        /// </summary>
        public virtual void AbortAll()
        {
            if (_threads == null) return;
            if (_abortAllCalled) return;

            _abortAllCalled = true;

            for (var i = 0; i < _threads.Count; i++)
            {
                try
                {
                    var thread = _threads[i];

                    if (thread == null || !thread.IsAlive) continue;
                    thread.Abort();
                }
                catch (ThreadAbortException)
                {
                    // Cancels an abort raised on the calling thread so the loop can go on to the
                    // remaining threads.
                    Thread.ResetAbort();
                }
                catch { } //squelch thread abort errors
            }

            _numberOfRunningThreads = 0;
        }

        /// <summary>
        /// Aborts every thread.
        /// </summary>
        public virtual void Dispose()
        {
            AbortAll();
        }

        /// <summary>
        /// Reads the count without taking the lock.
        /// </summary>
        public virtual bool HasRunningThreads()
        {
            return _numberOfRunningThreads > 0;
        }

        /// <summary>
        /// Returns the number of allocated threads currently being used
        /// </summary>
        /// <returns></returns>
        public virtual int RunningThreads()
        {
            lock (_locker)
            {
                return _numberOfRunningThreads;
            }
        }

        /// <summary>
        /// Returns the number of available work threads (active threads that are stil alive)
        /// </summary>
        /// <returns></returns>
        public virtual int ActiveThreads()
        {
            lock (_locker)
            {
                var active = 0;
                for (var i = 0; i < _threads.Count; i++)
                {
                    if (_threads[i].IsAlive) active++;
                }
                return active;
            }
        }

        /// <summary>
        /// This method simply runs the action specified and catches any odd thrown error.  
        /// </summary>
        /// <param name="action"></param>
        /// <param name="decrementRunningThreadCountOnCompletion"></param>
        protected virtual void RunAction(System.Action action, bool decrementRunningThreadCountOnCompletion = true)
        {
            try
            {
                action();
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (OperationCanceledException)
            {
            }
            catch { }//squelch odd exceptions...
            finally
            {
                // This is false for inline runs, because DoWork did not count them.
                if (decrementRunningThreadCountOnCompletion)
                {
                    lock (_locker)
                    {
                        _numberOfRunningThreads--;

                        // While paused, a freed slot does not reopen the event. Resume does that
                        // instead.
                        if (!_isPaused && _numberOfRunningThreads < MaxThreads)
                        {
                            _resetEvent.Set();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// NOTE: This method creates a new thread to do the work; when it finishes, the running thread count is decremented, which allows the calling code to continue.
        /// </summary>
        /// <param name="action"></param>
        protected void RunActionOnDedicatedThread(System.Action action)
        {
            var thread = new Thread(delegate()
            {
                this.RunAction(action);
            });

            var threadSet = false;

            // Finished threads are replaced in place, so the list grows only to the highest number
            // of threads ever alive at once.
            for (int i = 0; i < _threads.Count; i++)
            {
                if (!_threads[i].IsAlive)
                {
                    _threads[i] = thread;
                    threadSet = true;
                    break;
                }
            }

            if (!threadSet)
            {
                _threads.Add(thread);
            }

            thread.Start();
        }
    }
}
