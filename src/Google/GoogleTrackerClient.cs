namespace AltaRio.Core.Google
{
    /// <summary>
    /// Stand-in for the maker's usage tracking, whose address and id this checkout does not hold:
    /// it sends nothing and never throws (DataCollector calls Track outside any try).
    /// </summary>
    public class GoogleTrackerClient
    {
        public GoogleTrackerClient(string machineId)
        {
        }

        public void Track(DataCollectorSettings settings, bool containsDisavow, int urlCount, int proxyCount)
        {
        }
    }
}
