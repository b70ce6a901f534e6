/*
 * Reads proxies from Proxies.txt in the application directory and hands them out in rotation. The
 * static constructor creates the file once, so Load can read it without checking. Load must be
 * called before GetNextProxy returns anything, and a manager built with useProxies false always
 * loads an empty queue. Save only rewrites the file, so a running manager sees the new list after
 * the next Load.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using AltaRio.Core.Utilities;

namespace AltaRio.Core.Proxies
{
    public class ProxyManager
    {
        private readonly bool _useProxies;
        private static readonly string _localStoragePath = Utilities.Utilities.AppDirectory();
        private static readonly string FileName = "Proxies.txt";
        private ConcurrentQueue<Proxy> _proxies;
        public int Count
        {
            get
            {
                if (_proxies == null)
                    return 0;
                return _proxies.Count;
            }
        }

        static ProxyManager()
        {
            CreateFileIfRequired();
        }

        public ProxyManager(bool useProxies)
        {
            _useProxies = useProxies;
            _proxies = new ConcurrentQueue<Proxy>();
        }

        public void Save(string[] proxies)
        {
            CreateFile();
            var proxyText = new StringBuilder();
            var addresses = new List<string>();
            foreach(var item in proxies)
            {
                // Exact-string duplicates are dropped, keeping the order of first occurrence.
                if(addresses.Contains(item))
                    continue;
                proxyText.AppendLine(item);
                addresses.Add(item);
            }
            File.WriteAllText(FilePath(), proxyText.ToString());
        }

        public string[] Fetch()
        {
            CreateFile();
            return File.ReadAllLines(FilePath());
        }

        private static void CreateFileIfRequired()
        {
            CreateFile();
        }

        public int Load()
        {
            // Replaces the whole queue rather than merging into it.
            _proxies = FetchProxyQueue();
            return _proxies.Count;
        }

        private ConcurrentQueue<Proxy> FetchProxyQueue()
        {
            var queue = new ConcurrentQueue<Proxy>();
            if (!_useProxies)
                return queue;

            var lines = File.ReadAllLines(FilePath());
            if (lines.Length == 0) 
                return queue;
            foreach (var line in lines)
            {
                try
                {
                    // Lines that Proxy cannot parse, blank ones included, are skipped.
                    queue.Enqueue(new Proxy(line));
                }
                catch { }
            }
            return queue;
        }

        internal Proxy GetNextProxy()
        {
            if (_proxies == null || _proxies.Count == 0)
                return null;

            Proxy proxy;
            // A single proxy is returned without rotating the queue.
            if (_proxies.Count == 1 && _proxies.TryPeek(out proxy))
                return proxy;

            // This can fail if another thread empties the queue after the count check above.
            if (!_proxies.TryDequeue(out proxy))
                throw new Exception("No proxy servers available. Please add some before trying again!");

            // Works as a round robin: with A, B, C queued, A is returned and the queue becomes B,
            // C, A.
            _proxies.Enqueue(proxy);
            return proxy;
        }

        private static void CreateFile()
        {
            var filePath = FilePath();
            if (File.Exists(filePath))
                return;
            using (File.Create(filePath)) { }
        }

        private static string FilePath()
        {
            return Path.Combine(_localStoragePath, FileName);
        }
    }
}
