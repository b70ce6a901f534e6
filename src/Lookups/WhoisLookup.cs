/*
 * Fills a Domain's whois fields from a remote XML whois API, queried with an access key and the
 * domain's host. Only hosts ending in one of the comma-separated suffixes from
 * IStrings.AvailableWhoisTlds are queried; others get a marker in WhoisEmail. The key is held in a
 * static field, so constructing another instance changes it for all instances. AdministratorEmail
 * reuses the same email pattern to pull the first address from a record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace AltaRio.Core.Lookups
{
    public class WhoisLookup
    {
        private static string _key;
        private readonly IStrings _strings;
        /// <summary>
        /// Matches a word-character local part, then '@', then word segments joined by '-' or '.',
        /// with at least one dot in the domain part.
        /// </summary>
        private const string EmailPattern = @"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*";
        private readonly string[] _tlds;
        private readonly Regex _regex;

        public WhoisLookup(string key, IStrings strings)
        {
            _key = key;
            _strings = strings;
            _regex = new Regex(EmailPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            _tlds = _strings.AvailableWhoisTlds.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
        }

        public void Lookup(Domain domain)
        {
            // Any exception, including a failed download or parse, ends the lookup silently and
            // keeps whatever fields were already set.
            try
            {
                // This default is shown when no email is found, and later steps replace it.
                domain.WhoisEmail = "Not Found";
                if(!_tlds.Any(tld => domain.Host.EndsWith(tld)))
                {
                    domain.WhoisEmail = "Whois Lookup Not Available TLD";
                    return;
                }
                var doc = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the response are not
                // fetched.
                doc.XmlResolver = null;
                doc.Load("https://whois.my-addr.com/api_parsed_xml/" + _key + "/" + domain.Host);
                if (doc.DocumentElement == null)
                    return;
                var error = doc.DocumentElement.SelectSingleNode("//body/error");
                if (error != null)
                {
                    // An API error is recorded and ends the lookup, leaving all fields other than
                    // WhoisEmail as they were.
                    domain.WhoisError = error.InnerText;
                    return;
                }
                var recordNode = doc.DocumentElement.SelectSingleNode("//whois_record");
                if (recordNode == null || string.IsNullOrEmpty(recordNode.InnerText))
                    return;
                string record = recordNode.InnerText;
                // A single leading newline and every double quote are removed from the stored
                // record.
                domain.WhoisRecord = record.StartsWith("\n")
                    ? record.Substring(1).Replace("\"", string.Empty)
                    : record.Replace("\"", string.Empty);
                var registeredNode = doc.DocumentElement.SelectSingleNode("//domain/registered");
                if (registeredNode != null)
                {
                    var registered = registeredNode.InnerText.ToLower();
                    domain.Registered = registered == "yes";
                }
                var domainNode = doc.DocumentElement.SelectSingleNode("//domain/name");
                // RootDomain is filled in only when the caller has not already set it.
                if (domainNode != null && string.IsNullOrEmpty(domain.RootDomain))
                    domain.RootDomain = domainNode.InnerText;
                var emailNode = doc.DocumentElement.SelectSingleNode("//domain/contact_email");
                var contactPersonNode = doc.DocumentElement.SelectSingleNode("//domain/contact_person");
                var createdNode = doc.DocumentElement.SelectSingleNode("//domain/created");
                var expiredNode = doc.DocumentElement.SelectSingleNode("//domain/expires");
                var sponsorNode = doc.DocumentElement.SelectSingleNode("//domain/sponsor");
                var servers = doc.DocumentElement.SelectNodes("//domain/nserver");
                if (servers != null)
                {
                    if (servers.Count > 0)
                        domain.WhoisNameServerOne = servers[0].InnerText;
                    if (servers.Count > 1)
                        domain.WhoisNameServerTwo = servers[1].InnerText;
                }
                if (contactPersonNode != null)
                    domain.WhoisContactName = contactPersonNode.InnerText;
                if (sponsorNode != null)
                    domain.WhoisRegistrar = sponsorNode.InnerText;
                if (expiredNode != null)
                {
                    DateTime date;
                    // A date that fails to parse is stored as DateTime.MinValue, the value
                    // TryParse leaves in its out argument.
                    DateTime.TryParse(expiredNode.InnerText, out date);
                    domain.WhoisExpiryDate = date;
                }
                if (createdNode != null)
                {
                    DateTime date;
                    DateTime.TryParse(createdNode.InnerText, out date);
                    domain.WhoisCreatedDate = date;
                }
                // With no contact_email element the email stays 'Not Found'. A non-empty element
                // is used as is, and only an empty one falls through to scanning the record.
                if (emailNode == null)
                    return;
                var emails = new List<string>();
                if (!string.IsNullOrEmpty(emailNode.InnerText))
                {
                    domain.WhoisEmail = emailNode.InnerText;
                    return;
                }
                
                if (string.IsNullOrEmpty(recordNode.InnerText))
                    return;

                var matches = _regex.Matches(recordNode.InnerText);
                foreach (Match match in matches)
                {
                    if (emails.Contains(match.Value) || emailNode.InnerText == match.Value)
                        continue;
                    emails.Add(match.Value.Replace(",", string.Empty));
                }
                var newEmails = new StringBuilder();
                foreach (var email in emails)
                {
                    newEmails.AppendFormat("{0};", email.Replace(",", string.Empty));
                }
                domain.WhoisEmail = newEmails.ToString().TrimEnd(';');
            }
            catch
            {

            }
        }

        public string AdministratorEmail(string record)
        {
            var matches = _regex.Matches(record);
            // Returns the first match, or an empty string when the record has none.
            return matches.Count > 0 ? matches[0].Value : string.Empty;
        }
    }
}
