/*
 * Loads country names and codes once from a CSV resource embedded in the assembly that defines
 * IpAddressToCountry, and caches them in a static list. Every later call returns that same list
 * instance, so changes a caller makes to it are seen by all callers.
 */
namespace AltaRio.Core.CountryCodes
{
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using LumenWorks.Framework.IO.Csv;
    using AltaRio.Core.Lookups;

    public class CountryCode
    {
        public string Name { get; set; }

        public string Code { get; set; }
    }

    public class CountryCodes
    {
        #region Private Variables

        private static List<CountryCode> _codes;

        #endregion

        #region Public Methods

        public static List<CountryCode> Fetch()
        {
            if (_codes != null)
            {
                return _codes;
            }

            // The cache is assigned before loading, so if the resource is missing the empty list
            // is cached and returned from then on.
            _codes = new List<CountryCode>();

            using (var stream = Assembly.GetAssembly(typeof(IpAddressToCountry)).GetManifestResourceStream("AltaRio.Core.Resources.country-codes.csv"))
            {
                if (stream != null)
                {
                    using (var sr = new StreamReader(stream))
                    {
                        // The true argument makes the reader treat the first line as a header, so
                        // it is not added as a country.
                        using (var csv = new CsvReader(sr, true))
                        {
                            csv.SkipEmptyLines = true;
                            // Rows with fewer than two fields get empty strings instead of
                            // throwing.
                            csv.MissingFieldAction = MissingFieldAction.ReplaceByEmpty;

                            while (csv.ReadNextRecord())
                            {
                                // Any record that throws while being read is skipped silently, and
                                // the loop goes on to the next one.
                                try
                                {
                                    var row = new CountryCode
                                    {
                                        Name = csv[0],
                                        Code = csv[1]
                                    };

                                    _codes.Add(row);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }

            return _codes;
        }

        #endregion
    }
}
