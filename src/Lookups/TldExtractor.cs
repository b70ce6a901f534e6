/*
 * Finds the public suffix a host name ends with, using suffix rules read from an embedded resource
 * when each instance is constructed. Rules are grouped by how many dots they contain and stored
 * with a leading dot. Check tries the groups from most dots to fewest, so multi-label suffixes win
 * over their shorter tails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace AltaRio.Core.Lookups
{
    class TldExtractor
    {
        private const string TldListUrl = "https://publicsuffix.org/list/effective_tld_names.dat";
        private string[] _tldsArray1;
        private string[] _tldsArray2;
        private string[] _tldsArray3;
        private readonly List<string> _tlds3 = new List<string>();
        private readonly List<string> _tlds2 = new List<string>();
        private readonly List<string> _tlds1 = new List<string>();

        public TldExtractor()
        {
            // _tlds1 is a fresh empty list at this point, so every new instance reads the resource
            // again.
            if(_tlds1.Count == 0)
                LoadTlds();
        }

        internal string Check(string domain)
        {
            for (var i = 0; i < _tldsArray3.Length; i++)
            {
                var tld = _tldsArray3[i];

                if (domain.EndsWith(tld))
                    return tld;
            }

            for (var i = 0; i < _tldsArray2.Length; i++)
            {
                var tld = _tldsArray2[i];

                if (domain.EndsWith(tld))
                    return tld;
            }

            for (var i = 0; i < _tldsArray1.Length; i++)
            {
                var tld = _tldsArray1[i];

                if (domain.EndsWith(tld))
                    return tld;
            }

            return string.Empty;
        }

        private void LoadTlds()
        {
            var assembly = Assembly.GetAssembly(typeof(TldExtractor));
            using (var stream = assembly.GetManifestResourceStream("AltaRio.Core.Resources.effective_tld_names.dat"))
            {
                using (var sr = new StreamReader(stream))
                {
                    string tld;
                    while ((tld = sr.ReadLine()) != null)
                    {
                        if (string.IsNullOrEmpty(tld)) 
                            continue;
                        var dots = tld.Count(c => c == '.');
                        if (dots == 0)
                            _tlds1.Add(string.Format(".{0}", tld.Trim()));
                        else if (dots == 1)
                            _tlds2.Add(string.Format(".{0}", tld.Trim()));
                        else
                            _tlds3.Add(string.Format(".{0}", tld.Trim()));
                    }
                }
            }
            _tldsArray1 = _tlds1.ToArray();
            _tldsArray2 = _tlds2.ToArray();
            _tldsArray3 = _tlds3.ToArray();
        }
    }
}
