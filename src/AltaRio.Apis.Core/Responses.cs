using System.Collections.Generic;
using AltaRio.Apis.Core.Entities;

namespace AltaRio.Apis.Core.Responses
{
    /// <summary>
    /// Reply to a GrepWords Fetch call: {"Results":{"Results":[...]}}.
    /// </summary>
    public class GrepWordsResponse
    {
        public GrepWordsResults Results { get; set; }
    }

    public class GrepWordsResults
    {
        public List<KeywordResult> Results { get; set; }
    }

    /// <summary>
    /// Reply to a Moz AddUrls call (QueueId, Error) and to FetchResults (IsFinished, Error, Results).
    /// </summary>
    public class MozResponse
    {
        public int QueueId { get; set; }
        public string Error { get; set; }
        public bool IsFinished { get; set; }
        public List<MozResult> Results { get; set; }
    }

    /// <summary>
    /// Reply to a Majestic AddUrls call (QueueId, Error) and to FetchResults (IsFinished, Error, Results).
    /// </summary>
    public class MajesticResponse
    {
        public int QueueId { get; set; }
        public string Error { get; set; }
        public bool IsFinished { get; set; }
        public List<MajesticResult> Results { get; set; }
    }
}
