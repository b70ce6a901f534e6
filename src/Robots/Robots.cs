using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

using AltaRio.Core.Robots.Enums;
using AltaRio.Core.Robots.Interfaces;

namespace AltaRio.Core.Robots
{
    /// <summary>
    /// A robots.txt parser. Consecutive User-agent lines open a group, and the Allow, Disallow,
    /// Noindex and Crawl-delay lines after them belong to every agent of that group. A user agent
    /// uses the groups whose name it contains; when there are none it uses the "*" groups. Paths
    /// match from their start, '*' stands for any run of characters and a final '$' anchors the end.
    /// </summary>
    internal class Robots : IRobotsParser
    {
        private readonly List<Group> _groups = new List<Group>();

        internal Robots(string content)
        {
            Group group = null;
            var lastWasAgent = false;
            foreach (var rawLine in (content ?? string.Empty).Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None))
            {
                string field, value;
                var type = GetLineType(rawLine, out field, out value);
                if (type == LineType.UserAgent)
                {
                    // A User-agent line after rules starts a new group; several in a row share one.
                    if (!lastWasAgent)
                    {
                        group = new Group();
                        _groups.Add(group);
                    }
                    group.Agents.Add(value);
                }
                else if (group != null && type == LineType.AccessRule)
                {
                    // An empty Disallow (or Allow) names no path, so it matches nothing.
                    if (value.Length > 0) group.Rules.Add(new Rule(field, value));
                }
                else if (group != null && type == LineType.CrawlDelayRule)
                {
                    double seconds;
                    if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                        group.CrawlDelay = (long)(seconds * 1000);
                }
                if (type != LineType.Comment) lastWasAgent = type == LineType.UserAgent;
            }
        }

        /// <summary>
        /// How an Allow and a Disallow that both match are settled. Standard: the first matching
        /// line in the file wins. AllowOverrides: any matching Allow wins. MoreSpecific: the longer
        /// pattern wins, and an Allow wins a tie.
        /// </summary>
        internal AllowRuleImplementation AllowRuleImplementation { get; set; }

        public bool IsPathAllowed(string userAgent, string path)
        {
            path = NormalisePath(path);
            var matches = GetRules(userAgent).Where(r => r.Type != RuleType.Noindex && r.IsMatch(path)).ToList();
            if (matches.Count == 0) return true;

            switch (AllowRuleImplementation)
            {
                case AllowRuleImplementation.AllowOverrides:
                    return matches.Any(r => r.Type == RuleType.Allow);
                case AllowRuleImplementation.MoreSpecific:
                    return matches.OrderByDescending(r => r.Pattern.Length).ThenBy(r => r.Type == RuleType.Allow ? 0 : 1).First().Type == RuleType.Allow;
                default:
                    return matches[0].Type == RuleType.Allow;
            }
        }

        /// <summary>
        /// False when a Noindex line of the agent's groups matches the path. Allow and Disallow
        /// lines play no part.
        /// </summary>
        public bool IsPathIndexable(string userAgent, string path)
        {
            path = NormalisePath(path);
            return !GetRules(userAgent).Any(r => r.Type == RuleType.Noindex && r.IsMatch(path));
        }

        /// <summary>
        /// The Crawl-delay of the agent's groups in milliseconds ("0.5" gives 500), or 0 when none
        /// is given.
        /// </summary>
        public long CrawlDelay(string userAgent)
        {
            return GetGroups(userAgent).Select(g => g.CrawlDelay).FirstOrDefault(d => d > 0);
        }

        private IEnumerable<Rule> GetRules(string userAgent)
        {
            return GetGroups(userAgent).SelectMany(g => g.Rules);
        }

        private List<Group> GetGroups(string userAgent)
        {
            userAgent = userAgent ?? string.Empty;
            var named = _groups.Where(g => g.Agents.Any(a => a != "*" && userAgent.IndexOf(a, StringComparison.OrdinalIgnoreCase) >= 0)).ToList();
            return named.Count > 0 ? named : _groups.Where(g => g.Agents.Contains("*")).ToList();
        }

        private static string NormalisePath(string path)
        {
            if (string.IsNullOrEmpty(path)) return "/";
            return path.StartsWith("/") ? path : "/" + path;
        }

        private static LineType GetLineType(string line, out string field, out string value)
        {
            field = value = string.Empty;
            var hash = line.IndexOf('#');
            if (hash >= 0) line = line.Substring(0, hash);
            line = line.Trim().TrimStart('\uFEFF');
            if (line.Length == 0) return LineType.Comment;

            var colon = line.IndexOf(':');
            if (colon < 0) return LineType.Unknown;
            field = line.Substring(0, colon).Trim().ToLowerInvariant();
            value = line.Substring(colon + 1).Trim();

            switch (field)
            {
                case "user-agent":
                    return LineType.UserAgent;
                case "sitemap":
                    return LineType.Sitemap;
                case "allow":
                case "disallow":
                case "noindex":
                    return LineType.AccessRule;
                case "crawl-delay":
                    return LineType.CrawlDelayRule;
                default:
                    return LineType.Unknown;
            }
        }

        private class Group
        {
            internal readonly List<string> Agents = new List<string>();
            internal readonly List<Rule> Rules = new List<Rule>();
            internal long CrawlDelay;
        }

        private enum RuleType
        {
            Allow,
            Disallow,
            Noindex
        }

        private class Rule
        {
            private readonly Regex _regex;

            internal Rule(string field, string pattern)
            {
                Type = field == "allow" ? RuleType.Allow : field == "noindex" ? RuleType.Noindex : RuleType.Disallow;
                Pattern = pattern;
                var anchored = pattern.EndsWith("$");
                var body = anchored ? pattern.Substring(0, pattern.Length - 1) : pattern;
                _regex = new Regex("^" + Regex.Escape(body).Replace("\\*", ".*") + (anchored ? "$" : string.Empty), RegexOptions.Singleline);
            }

            internal RuleType Type { get; }
            internal string Pattern { get; }

            internal bool IsMatch(string path)
            {
                return _regex.IsMatch(path);
            }
        }
    }
}
