/*
 * Exercises the core helpers one at a time: suffix extraction, address-to-country lookup, the
 * bundled country list, three thread managers and the proxy list store. The thread tests queue
 * actions and then poll WaitUntil until the manager reports no running threads. A manager that
 * never drains therefore fails with a TimeoutException after twenty seconds instead of hanging the
 * run. The proxy test saves, reads back, loads and rotates one list in that order, and each
 * assertion relies on the step before it.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using AltaRio.Core.CountryCodes;
using AltaRio.Core.Lookups;
using AltaRio.Core.Proxies;
using AltaRio.Core.Threading;
using Xunit;

namespace AltaRio.Core.Tests
{
    public class FoundationTests
    {
        [Fact]
        public void TldExtractorFindsPlainAndMultiLevelSuffixes()
        {
            var extractor = new TldExtractor();
            Assert.Equal(".com", extractor.Check("www.example.com"));
            // A two-label suffix such as co.uk must come back whole, not as its last label alone.
            Assert.Equal(".co.uk", extractor.Check("shop.example.co.uk"));
            // A host with no recognisable suffix gives an empty string rather than null.
            Assert.Equal(string.Empty, extractor.Check("intranet-host"));
        }

        [Fact]
        public void IpAddressToCountryFindsTheRange()
        {
            Assert.Equal("AU", IpAddressToCountry.Country("1.0.0.1"));
            // Input that is not an address gives an empty string instead of throwing.
            Assert.Equal(string.Empty, IpAddressToCountry.Country("not an address"));
        }

        [Fact]
        public void CountryCodesLoadNamesAndAlpha3Codes()
        {
            var codes = CountryCodes.CountryCodes.Fetch();
            Assert.True(codes.Count > 200);
            Assert.Contains(codes, c => c.Name == "Argentina" && c.Code == "ARG");
            // A country name containing a comma must still pair with its own code, so loading
            // cannot break a record at that comma.
            Assert.Contains(codes, c => c.Name.Contains(",") && c.Code == "BOL");
            // A header row must not be loaded as if it were a country.
            Assert.DoesNotContain(codes, c => c.Code == "Code");
        }

        [Fact]
        public void ThreadManagerRunsEveryQueuedAction()
        {
            var manager = new ThreadManager(3);
            var done = new ConcurrentBag<int>();
            for (var i = 0; i < 20; i++)
            {
                // Copying i gives each closure its own value; a for-loop variable is shared across
                // iterations, so capturing i directly would let late actions see a later number.
                var n = i;
                manager.DoWork(() => { Thread.Sleep(5); done.Add(n); });
            }
            // Waiting on both conditions avoids asserting while the manager still counts a thread
            // whose action has already added its value.
            WaitUntil(() => !manager.HasRunningThreads() && done.Count == 20);
            // Sorting removes any dependence on completion order, and the exact range proves no
            // action was lost or run twice.
            Assert.Equal(Enumerable.Range(0, 20), done.OrderBy(n => n));
        }

        [Fact]
        public void ThreadManagerWithTimeoutRunsActionsAndEndsAStuckOne()
        {
            var manager = new ThreadManagerWithTimeout(2);
            var done = new ConcurrentBag<int>();
            var stuckFinished = false;
            // The first action sleeps far past its 500 ms limit, so stuckFinished stays false only
            // if the manager ends it before it reaches the assignment.
            manager.DoWork(() => { Thread.Sleep(30000); stuckFinished = true; }, 500);
            for (var i = 0; i < 10; i++)
            {
                var n = i;
                manager.DoWork(() => done.Add(n), 5000);
            }
            // With two slots and one held by the stuck action, the ten short actions can only all
            // finish if work keeps flowing through the free slot.
            WaitUntil(() => !manager.HasRunningThreads() && done.Count == 10);
            Assert.Equal(10, done.Count);
            Assert.False(stuckFinished);
        }

        [Fact]
        public void ThreadManagerWithTimeoutKeepsItsLimitWhenResetWhileActionsRun()
        {
            var manager = new ThreadManagerWithTimeout(2);
            var gate = new ManualResetEvent(false);
            var started = 0;
            System.Action hold = () => { Interlocked.Increment(ref started); gate.WaitOne(); };
            manager.DoWork(hold);
            manager.DoWork(hold);
            // Both slots are occupied when the limit is reset to the same value, which is the case
            // under test.
            manager.ResetMaxThreads(2);
            gate.Set();
            WaitUntil(() => manager.ActiveThreads() == 0);

            gate.Reset();
            started = 0;
            // DoWork runs on a separate thread because it may wait for a free slot, and the test
            // thread must stay free to sample started and open the gate.
            var queue = new Thread(() => { for (var i = 0; i < 4; i++) manager.DoWork(hold); });
            queue.Start();
            Thread.Sleep(500);
            // Half a second later only two actions have started, so the reset did not add slots
            // beyond the limit of two.
            Assert.Equal(2, started);
            gate.Set();
            queue.Join();
            WaitUntil(() => !manager.HasRunningThreads());
            // Once the gate opens, the two queued actions that were waiting also get to start.
            Assert.Equal(4, started);
        }

        [Fact]
        public void ManualThreadManagerOldRunsAJobAndAbortsARunningOne()
        {
            var manager = new ManualThreadManagerOld(2);
            var ran = false;
            // DoWork is called on its own background thread so that Join with a timeout can show
            // the call returns once the job ends.
            var caller = new Thread(() => manager.DoWork(() => ran = true, 5000)) { IsBackground = true };
            caller.Start();
            Assert.True(caller.Join(3000));
            Assert.True(ran);
            Assert.False(manager.HasRunningThreads());

            var stuckFinished = false;
            caller = new Thread(() => manager.DoWork(() => { Thread.Sleep(30000); stuckFinished = true; }, 60000)) { IsBackground = true };
            caller.Start();
            WaitUntil(manager.HasRunningThreads);
            // AbortAll must end the sleeping job so that the waiting DoWork call returns within
            // three seconds.
            manager.AbortAll();
            Assert.True(caller.Join(3000));
            Assert.False(stuckFinished);
        }

        [Fact]
        public void ProxyManagerSavesLoadsAndRotates()
        {
            var manager = new ProxyManager(true);
            manager.Save(new[] { "10.0.0.1:8080", "10.0.0.2:3128:user:secret", "10.0.0.1:8080", "no-port" });
            // The duplicate entry is dropped while first-seen order is kept, and a line with no
            // port is still stored.
            Assert.Equal(new[] { "10.0.0.1:8080", "10.0.0.2:3128:user:secret", "no-port" }, manager.Fetch());

            // Three distinct lines were saved but Load reports two, so the line without a port is
            // not counted as a proxy.
            Assert.Equal(2, manager.Load());
            var first = manager.GetNextProxy();
            var second = manager.GetNextProxy();
            var third = manager.GetNextProxy();
            Assert.Equal("10.0.0.1", first.IpAddress);
            Assert.Equal(8080, first.Port);
            Assert.Equal("user", second.Username);
            Assert.Equal("secret", second.Password);
            // With two proxies loaded, the third call wraps round and returns the same object as
            // the first.
            Assert.Same(first, third);

            // A manager constructed with false reports nothing loaded even though a list was saved
            // just above.
            Assert.Equal(0, new ProxyManager(false).Load());
        }

        /// <summary>
        /// Polls every 20 ms until the condition holds and throws TimeoutException once the UTC
        /// deadline passes, so a stuck test fails after the given seconds instead of blocking.
        /// </summary>
        internal static void WaitUntil(Func<bool> condition, int seconds = 20)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                    throw new TimeoutException();
                Thread.Sleep(20);
            }
        }
    }
}
