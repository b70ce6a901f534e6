/*
 * Collects timestamped usage entries in a static in-memory list between Start and Stop, and at
 * Stop stamps every entry with license and machine details and hands them to the licensing helper
 * as one batch. Start must run before Log, because Log adds to the list that Start creates. Update
 * must supply the helper before Stop, or nothing is sent.
 */
using System;
using System.Collections.Generic;
using AltaRio.Core.Google;
using AltaRio.Core.Licensing;
using AltaRio.Core.Logger;
using AltaRio.Core.Scrapers;
using AltaRio.Core.Settings;

namespace AltaRio.Core.User
{
    public static class UsageMetrics
    {
        private static readonly object _locker = new object();
        private static List<Usage> _usageLog;
        private static LicensingHelper _licensingHelper;
        private static bool _started;

        public static bool Started
        {
            get { lock (_locker) { return _started; } }
            set { lock (_locker) { _started = value; } }
        }

        /// <summary>
        /// Replaces the list, so entries logged before a second Start are discarded.
        /// </summary>
        public static void Start()
        {
            _usageLog = new List<Usage>();

            Started = true;
        }

        public static void Update(LicensingHelper licensingHelper)
        {
            _licensingHelper = licensingHelper;
        }
        
        /// <summary>
        /// Sends nothing and only clears Started when there is no helper, no license, a trial
        /// license or an empty log; otherwise every entry gets the same serial, machine and
        /// platform values before a single Log call.
        /// </summary>
        public static void Stop(bool isWindows)
        {
            if (_licensingHelper == null || _licensingHelper.License == null || _licensingHelper.License.IsTrial)
            {
                Started = false;
                return;
            }

            if (_usageLog.Count == 0)
            {
                Started = false;
                return;
            }

            var machineName = Environment.MachineName;
            
            foreach (var usage in _usageLog)
            {
                usage.SerialNumber = _licensingHelper.License.SerialNumber;
                usage.MachineId = _licensingHelper.MachineId;
                usage.Version = _licensingHelper.Version;
                usage.MachineName = machineName;
                usage.IsWindows = isWindows;
            }
            
            var usages = new Usages();
            usages.Data = _usageLog;

            _licensingHelper.Log(usages);
            Started = false;
        }

        /// <summary>
        /// The timestamp is taken in UTC when the entry is added, not when it is sent.
        /// </summary>
        public static void Log(string usageType, string extraInfo = null)
        {
            var usage = new Usage()
            {
                TimeStamp = DateTime.UtcNow,
                UsageType = usageType,
                ExtraInfo = extraInfo
            };

            _usageLog.Add(usage);
        }

    }

    public class Usage
    {
        public DateTime TimeStamp { get; set; }
        public string SerialNumber { get; set; }
        public string MachineId { get; set; }
        public string MachineName { get; set; }
        public string Version { get; set; }
        public string UsageType { get; set; }
        public string ExtraInfo { get; set; }
        public bool IsWindows { get; set; }
    }

    public class Usages
    {
        public List<Usage> Data { get; set; }
    }
    
}
