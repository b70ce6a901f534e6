namespace AltaRio.Core
{
    /// <summary>
    /// Placeholder until the strings work lands: every value is empty.
    /// </summary>
    public class StringsValues : IStrings
    {
        public string MK => string.Empty;
        public string MUrl => string.Empty;
        public string FacebookUrlFormat => string.Empty;
        public string TwitterUrlFormat => string.Empty;
        public string PinterestUrlFormat => string.Empty;
        public string LinkedInUrlFormat => string.Empty;
        public string GooglePlusUrlFormat => string.Empty;
        public string RedditUrlFormat => string.Empty;
        public string DeliciousUrlFormat => string.Empty;
        public string StumbleUrlFormat => string.Empty;
        public string AvailableWhoisTlds => string.Empty;
        public string Tlds => string.Empty;
        public string SiteTypes => string.Empty;
    }
}
