namespace AltaRio.Core.Google
{
    /// <summary>
    /// Stand-in for the maker's usage tracking, whose address and id this checkout does not hold:
    /// it keeps what it is given, sends nothing and never throws (DataCollector calls Track
    /// outside any try).
    /// </summary>
    public class GoogleTrackerClient
    {
        private readonly string _machineId;

        public GoogleTrackerClient(string machineId)
        {
            _machineId = machineId;
        }

        public void Track(DataCollectorSettings settings, bool containsDisavow, int urlCount, int proxyCount)
        {
        }
    }
}
