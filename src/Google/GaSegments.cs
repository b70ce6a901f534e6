/*
 * Names fourteen traffic and visitor segments, each pinned to an explicit negative number from -1
 * (AllVisits) to -14 (MobileTraffic).
 */
namespace AltaRio.Core.Google
{
    public enum GaSegments
    {
        AllVisits = -1,
        NewVisitors = -2,
        ReturningVisitors = -3,
        PaidSearchTraffic = -4,
        NonPaidSearchTraffic = -5,
        SearchTraffic = -6,
        DirectTraffic = -7,
        ReferralTraffic = -8,
        VisitsWithConversions = -9,
        VisitsWithTransactions = -10,
        MobileAndTabletTraffic = -11,
        NonBounceVisits = -12,
        TabletTraffic = -13,
        MobileTraffic = -14
    }
}
