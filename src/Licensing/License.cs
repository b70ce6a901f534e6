/*
 * Describes one license and derives its limits and validity from two enum properties. MaximumUrls
 * and MaximumConnections pick a number from LicenseType, and IsValid tests LicensingResponse
 * against a fixed set of results. None of these read Date, Expires or IsTrial, so setting those
 * does not change any limit or validity.
 */
using System;

namespace AltaRio.Core.Licensing
{
    public class License
    {
        public string FilePath { get; set; }

        public DateTime Date { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public string Expires { get; set; }

        public string SerialNumber { get; set; }

        public string MachineId { get; set; }

        public int Version { get; set; }

        public LicensingResponse LicensingResponse { get; set; }

        public LicenseType LicenseType { get; set; }

        /// <summary>
        /// Only code in this assembly can set IsTrial, and it is independent of LicenseType: a
        /// license whose type is Trial gets Trial limits even when IsTrial is false.
        /// </summary>
        public bool IsTrial { get; internal set; }

        internal int MaximumUrls
        {
            get
            {
                // Solo and any type not named here both get 5000; Server, Agency, Pro and Trial
                // all get 999999999.
                if (LicenseType == LicenseType.Solo)
                    return 5000;
                else if (LicenseType == LicenseType.Server || LicenseType == LicenseType.Agency ||
                         LicenseType == LicenseType.Pro || LicenseType == LicenseType.Trial)
                    return 999999999;
                else
                    return 5000;
            }
        }

        internal int MaximumConnections
        {
            get
            {
                // Trial gets 20, Server 100, Agency and Pro 50; Solo and every unlisted type fall
                // through to 10, so a Trial allows twice as many connections as Solo.
                if (LicenseType == LicenseType.Trial)
                    return 20;
                else if (LicenseType == LicenseType.Server)
                    return 100;
                else if (LicenseType == LicenseType.Agency || LicenseType == LicenseType.Pro)
                    return 50;
                else
                    return 10;
            }
        }

        public bool IsValid
        {
            get
            {
                // Only these five responses count as valid; any other value of LicensingResponse
                // makes IsValid false.
                return LicensingResponse == LicensingResponse.Valid ||
                       LicensingResponse == LicensingResponse.ReActivated ||
                       LicensingResponse == LicensingResponse.TrialActivated ||
                       LicensingResponse == LicensingResponse.TrialExtended ||
                       LicensingResponse == LicensingResponse.Activated
                    ;
            }
        }
    }
}
