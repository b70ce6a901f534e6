using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace AltaRio.Core.Threading
{
    /// <summary>
    /// Same queuing as ThreadManager, but each action runs under a time limit, given in
    /// milliseconds and 60000, or 60 seconds, by default. Unlike ThreadManager, AbortAll leaves the
    /// manager usable afterwards.
    /// </summary>
    public class ThreadManagerWithTimeout
    {
        protected ManualResetEvent _resetEvent = new ManualResetEvent(true);
        protected object _locker = new object();
        protected bool _abortAllCalled = false;
        protected int _numberOfRunningThreads = 0;
        private readonly List<Thread> _threads = new List<Thread>();
        private bool _isPaused;

        public int MaxThreads { get; set; }
        
        /// <summary>
        /// Initializes a ThreadManager which will restrict (i.e. queue) calls to a maximum number of threads
        /// </summary>
        /// <param name="maxThreads">The default number of threads to use</param>
        public ThreadManagerWithTimeout(int maxThreads)
        {
            if (maxThreads > 100 || maxThreads < 1)
            {
                throw new ArgumentException("MaxThreads must be from 1 to 100");
            }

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

                if (!_isPaused && _numberOfRunningThreads < MaxThreads)
                {
                    _resetEvent.Set();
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
                _resetEvent.Set();
                _isPaused = false;
            }
        }

        /// <summary>
        /// Adds an Action to the threadmanager to run, when an unused thread becomes available (if threadLimit is reached)
        /// </summary>
        /// <param name="action">The Action to be invoked</param>
        public virtual void DoWork(System.Action action, int timeout = 60000)
        {
            if (action == null) return;
            if (_abortAllCalled) return;

            if (MaxThreads > 1)
            {
                while (true)
                {
                    //Wait a thread to be available before starting
                    _resetEvent.WaitOne();

                    // Only the counting happens inside the lock. The thread is started after the lock
                    // is released.
                    lock (_locker)
                    {
                        if (_numberOfRunningThreads >= MaxThreads)
                        {
                            _resetEvent.Reset();
                            continue;
                        }

                        _numberOfRunningThreads++;

                        if (_isPaused || _numberOfRunningThreads >= MaxThreads)
                        {
                            _resetEvent.Reset();
                        }
                    }
                    break;
                }
                RunActionOnDedicatedThread(action, timeout);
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
            // A second call while an abort is in progress does nothing. Each aborted thread
            // returns its own slot in WithTimeout, so the count is not zeroed here.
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
                    Thread.ResetAbort();
                }
                catch { } //squelch thread abort errors
            }

            // The flag is cleared so that DoWork accepts new work again after the abort.
            _abortAllCalled = false;
        }

        /// <summary>
        /// Aborts every thread.
        /// </summary>
        public virtual void Dispose()
        {
            AbortAll();
        }

        public virtual bool HasRunningThreads()
        {
            lock (_locker)
            {
                return _numberOfRunningThreads > 0;
            }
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
            catch (OperationCanceledException)
            {
                // A cancellation is rethrown to the caller, but the finally block still returns
                // the slot first.
                throw;
            }
            catch { }//squelch odd exceptions...
            finally
            {
                if (decrementRunningThreadCountOnCompletion)
                {
                    lock (_locker)
                    {
                        _numberOfRunningThreads--;

                        if (!_isPaused && _numberOfRunningThreads < MaxThreads)
                        {
                            _resetEvent.Set();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// NOTE: This method creates a new background thread that runs the action with a timeout; when it finishes, the running thread count is decremented, which allows the calling code to continue.
        /// </summary>
        /// <param name="action"></param>
        /// <param name="timeout"></param>
        protected void RunActionOnDedicatedThread(System.Action action, int timeout = 60000)
        {
            // The outer thread enforces the time limit, and WithTimeout runs the action on a
            // second thread.
            var thread = new Thread(delegate() 
            {
                this.WithTimeout(action, timeout);
            }); 
            
            // Background threads do not keep the process alive when the application closes.
            thread.IsBackground = true;

            lock (_locker)
            {
                var threadSet = false;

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
            }

            thread.Start();
        }

        /// <summary>
        /// Runs the action on its own thread and waits up to the given number of milliseconds. If
        /// the action has not finished by then, that thread is aborted. The finally block returns
        /// exactly one slot whether the action finished, timed out or failed.
        /// </summary>
        public void WithTimeout(System.Action action, int duration)
        {
            Thread thread = null;
            try
            {
                AutoResetEvent actionDone = new AutoResetEvent(false);
                thread = new Thread(delegate() 
                {
                    try
                    {
                        action();
                    }
                    catch (ThreadAbortException)
                    {
                    }
                    catch { } //squelch exceptions...
                    // Not reached when the action is aborted, so the wait ends only by timing out.
                    actionDone.Set(); 
                }); 
                thread.Start();

                // A duration of 60000 waits 60 seconds before aborting the inner thread.
                if (!actionDone.WaitOne(duration))
                {
                    try
                    {
                        thread.Abort();
                    }
                    catch (ThreadAbortException)
                    {
                    }
                    catch { } //squelch exceptions...
                }
            }
            catch (ThreadAbortException)
            {
                try
                {
                    if (thread != null && thread.IsAlive) thread.Abort();
                }
                catch { } //squelch exceptions...
            }
            catch (OperationCanceledException)
            {
            }
            catch { }
            finally
            {
                lock (_locker)
                {
                    _numberOfRunningThreads--;

                    if (!_isPaused && _numberOfRunningThreads < MaxThreads)
                    {
                        _resetEvent.Set();
                    }
                }
            }
        }
    }
}
