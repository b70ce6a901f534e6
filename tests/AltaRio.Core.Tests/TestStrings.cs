/*
 * Supplies an IStrings implementation whose values each test fills in for itself, so the code
 * under test sees exactly the string table that the case needs.
 */
namespace AltaRio.Core.Tests
{
    /// <summary>A string table for tests: each member empty unless the test sets it.</summary>
    internal sealed class TestStrings : IStrings
    {
        public string MK { get; set; } = "";
        public string MUrl { get; set; } = "";
        public string FacebookUrlFormat { get; set; } = "";
        public string TwitterUrlFormat { get; set; } = "";
        public string PinterestUrlFormat { get; set; } = "";
        public string LinkedInUrlFormat { get; set; } = "";
        public string GooglePlusUrlFormat { get; set; } = "";
        public string RedditUrlFormat { get; set; } = "";
        public string DeliciousUrlFormat { get; set; } = "";
        public string StumbleUrlFormat { get; set; } = "";
        /// <summary>
        /// WhoisLookup tests set this to a comma-separated TLD list, and a host whose TLD is absent
        /// from it is never sent to the service.
        /// </summary>
        public string AvailableWhoisTlds { get; set; } = "";
        public string Tlds { get; set; } = "";
        public string SiteTypes { get; set; } = "";
    }
}
