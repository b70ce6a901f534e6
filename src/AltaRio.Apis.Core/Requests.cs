using System.Collections.Generic;

namespace AltaRio.Apis.Core.Requests
{
    /// <summary>
    /// Body of a GrepWords Fetch call to the metrics relay.
    /// </summary>
    public class GrepWordsRequest
    {
        public List<string> Keywords { get; set; }
        public string Location { get; set; }
    }

    /// <summary>
    /// Body of a Moz AddUrls call to the metrics relay; IsDomain says whether Urls are hosts.
    /// </summary>
    public class MozRequest
    {
        public bool IsDomain { get; set; }
        public List<string> Urls { get; set; }
    }

    /// <summary>
    /// Body of a Majestic AddUrls call to the metrics relay; IsDomain says whether Urls are hosts.
    /// </summary>
    public class MajesticRequest
    {
        public bool IsDomain { get; set; }
        public List<string> Urls { get; set; }
    }
}
