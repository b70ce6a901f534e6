/*
 * Maps a dotted IPv4 address to a country code using ranges read once, in the static constructor,
 * from an embedded CSV resource. Each row gives numeric From and To bounds and a code. Rows that
 * fail to convert are skipped silently, and the ranges are sorted by their upper bound. Country
 * converts the address to a number and returns the code of the first range containing it, or an
 * empty string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using LumenWorks.Framework.IO.Csv;

namespace AltaRio.Core.Lookups
{
    class IpAddressToCountry
    {
        private static readonly List<IpCountry> _ipCountries;

        static IpAddressToCountry()
        {
            var entries = new List<IpCountry>();

            var assembly = Assembly.GetAssembly(typeof(IpAddressToCountry));

            using (var stream = assembly.GetManifestResourceStream("AltaRio.Core.Resources.CountryIpAddresses.csv"))
            {
                using (var sr = new StreamReader(stream))
                {
                    using (var csv = new CsvReader(sr, false))
                    {
                        csv.SkipEmptyLines = true;
                        csv.MissingFieldAction = MissingFieldAction.ReplaceByEmpty;

                        while (csv.ReadNextRecord())
                        {
                            try
                            {
                                var entry = new IpCountry
                                {
                                    From = Convert.ToInt64(csv[0]),
                                    To = Convert.ToInt64(csv[1]),
                                    CountryCode = csv[2]
                                };
                                entry.CountryCode = csv[3];
                                entries.Add(entry);
                            }
                            catch { }
                        }
                    }
                }
            }

            _ipCountries = new List<IpCountry>(entries).OrderBy(c => c.To).ToList();
        }

        internal static string Country(string ipAddress)
        {
            var numericalIpAddress = (long)IPAddressToNumber(ipAddress);
            // This is a linear scan, and because ranges are sorted by To, the first hit is the
            // containing range with the lowest upper bound.
            var ipRange = _ipCountries.FirstOrDefault(ipCountry => ipCountry.From <= numericalIpAddress && ipCountry.To >= numericalIpAddress);
            return ipRange != null ? ipRange.CountryCode : string.Empty;
        }

        private static double IPAddressToNumber(string IPaddress)
        {
            if (string.IsNullOrEmpty(IPaddress))
                return 0;
            var ipNumber = 0.0;
            try
            {
                var IPparts = IPaddress.Split('.');
                for (var i = IPparts.Length - 1; i >= 0; i--)
                    ipNumber += int.Parse(IPparts[i], CultureInfo.InvariantCulture) % 256 * Math.Pow(256, 3 - i);
                return ipNumber;
            }
            catch
            {
                // If a part fails to parse, the sum of the parts to its right is returned.
                return ipNumber;
            }
        }
    }

    public class IpCountry
    {
        public long From { get; set; }
        public long To { get; set; }
        public string CountryCode { get; set; }
        public string Country { get; set; }
    }
}
