/*
 * Collects id-to-title pairs from dynamic result objects into a dictionary shared across the
 * process, keeping the first title seen for each id. Add reads both fields through GetId and
 * GetTitle, which return an empty string when the field is absent. PageSpeedData2 is a plain
 * property bag mirroring fields of a page result.
 */
using Google;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Auth.OAuth2.Requests;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.PageSpeedOnline.v2;
using Google.Apis.PageSpeedOnline.v2.Data;
using Google.Apis.Services;
using Google.Apis.Util.Store;
using LumenWorks.Framework.IO.Csv;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Compression;
using System.Net.Http;
using System.ServiceProcess;
using AltaRio.Apis.Core;
using AltaRio.Apis.Core.Utility;
using AltaRio.Apis.Core.OptionSerialization;
using FlexCel.Core;
using FlexCel.Report;
using FlexCel.XlsAdapter;
using CsQuery;
using Heijden.Dns.Portable;

namespace AltaRio.Core.PageSpeed
{
    public static class PageSpeedTitles
    {
        /// <summary>
        /// Shared static state with a public setter; Add assumes it still holds a dictionary.
        /// </summary>
        public static Dictionary<string, string> Titles { get; set; }
        static PageSpeedTitles()
        {
            Titles = new Dictionary<string, string>();
        }
        /// <summary>
        /// Results with no id are skipped, and later results for an id already present are ignored,
        /// so a first title "A" stays even if a second result for that id carries "B".
        /// </summary>
        public static void Add(dynamic result)
        {
            var id = PageSpeedTitles.GetId(result);
            if (String.IsNullOrEmpty(id))
                return;
            if (Titles.ContainsKey(id))
                return;

            var title = PageSpeedTitles.GetTitle(result);

            Titles.Add(id, title);
        }
        public static string GetTitle(dynamic result)
        {
            // The result must expose a Value indexer keyed by field name, and a missing "title"
            // gives null here.
            var title = result.Value["title"];
            if (title == null)
                return String.Empty;
            return (string)title.ToObject<string>();
        }
        public static string GetId(dynamic result)
        {
            var id = result.Value["id"];
            if (id == null)
                return String.Empty;
            return (string)id.ToObject<string>();
        }
    }
    public class PageSpeedData2
    {
        public string kind { get; set; }
        public string id { get; set; }
        public int responseCode { get; set; }
        public string title { get; set; }
        public int score { get; set; }
        public PageStats pageStats { get; set; }
    }
}
