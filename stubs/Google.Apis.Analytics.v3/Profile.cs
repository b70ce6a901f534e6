// Stand-in for Google.Apis.Analytics.v3.Data.Profile (the library is not served).
// Only the member AltaRio.Core reads: the view's default page ("defaultPage" in the Management
// API's profile resource), which DataCollector appends to paths when it matches Analytics rows.
namespace Google.Apis.Analytics.v3.Data
{
    public class Profile
    {
        public virtual string DefaultPage { get; set; }
    }
}
