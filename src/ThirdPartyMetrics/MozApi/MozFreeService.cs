/*
 * Sends batches of domains or URLs to a relay service for Moz metrics and writes authority, trust
 * and rank values onto the caller's Domain or Url objects. Each public method posts a list of
 * strings through the private AddUrls overload to get a queue id. It then polls FetchUrls every 5
 * seconds for up to 60 rounds and matches finished results back by exact string equality. Service
 * errors, timeouts, exceptions and items without a DomainAuthority are reported through MozError.
 * Polling alone can block the caller for 300 seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using AltaRio.Apis.Core.Entities;
using AltaRio.Apis.Core.Requests;
using AltaRio.Apis.Core.Responses;

namespace AltaRio.Core.ThirdPartyMetrics.MozApi
{
    /// <summary>
    /// The only state is the serial number and machine id, which are added as headers to both
    /// submit and fetch requests.
    /// </summary>
    public class MozFreeService 
    {
        private const string AddUrlsApiEndPoint = "https://authenticate.metrics-relay.example/moz/AddUrls";
        private const string FetchResultsApiEndPoint = "https://authenticate.metrics-relay.example/moz/FetchResults";
        private const string AvailableCreditsApiEndPoint = "https://authenticate.metrics-relay.example/moz/AvailableCredits";

        private readonly string _serialNumber;
        private readonly string _machineId;

        public MozFreeService(string serialNumber, string machineId)
        {
            _serialNumber = serialNumber;
            _machineId = machineId;
        }

        /// <summary>
        /// Results and errors are written onto the passed Domain objects. Whichever branch runs,
        /// every domain ends with IsFinished set to true.
        /// </summary>
        public void AddDomains(List<Domain> domains)
        {
            try
            {
                var urlList = new List<string>();
                for (var i = 0; i < domains.Count; i++)
                {
                    // Indices 0 through 500 are sent, which is 501 domains at most. Later domains
                    // never match a result, so they are caught by the null DomainAuthority check
                    // below.
                    if (i > 500) break;
                    var domain = domains[i];
                    urlList.Add(domain.Uri.Host + "/");
                }
                MozRequest payload = new MozRequest();
                payload.IsDomain = true;
                payload.Urls = urlList;
                // Submit and get queueId
                var response = AddUrls(urlList, true);
                // The call above resolves to the private List<string> overload with IsDomain true.
                // Its queue id matters only when Error is empty.
                var queueId = response.QueueId;

                // A non-empty Error from submission skips polling and is copied onto every domain.
                if (string.IsNullOrEmpty(response.Error))
                {
                    // Wait for completion/time out
                    for (var i = 0; i < 60; i++)
                    {
                        // Waiting 5 seconds before each fetch, 60 times, caps polling at 300
                        // seconds.
                        Thread.Sleep(5000);
                        response = FetchUrls(queueId);

                        if (response.IsFinished)
                        {
                            break;
                        }
                    }

                    // An unfinished response after the last round is reported as No Data Returned
                    // for every domain.
                    if (response.IsFinished)
                    {
                        // Write values
                        foreach (var entity in response.Results)
                        {
                            foreach (var domain in domains)
                            {
                                // Exact, case-sensitive comparison with the slash-suffixed host.
                                // The break gives a result only to the first domain with that
                                // host.
                                if (entity.Url == domain.Uri.Host + "/")
                                {
                                    domain.DomainAuthority = entity.DomainAuthority;
                                    domain.PageAuthority = entity.PageAuthority;
                                    domain.ExternalEquityLinks = entity.ExternalEquityLinks;
                                    domain.MozTrust = entity.MozTrust;
                                    domain.MozRank = entity.MozRank;
                                    domain.IsFinished = true;
                                    break;
                                }
                            }
                        }

                        foreach (var domain in domains)
                        {
                            // Leftovers are detected by a null DomainAuthority rather than by
                            // IsFinished. A domain that matched but received a null
                            // DomainAuthority is therefore flagged too.
                            if (domain.DomainAuthority == null)
                            {
                                domain.IsFinished = true;
                                domain.MozError = "Not Found or Insufficient Credits";
                            }
                        }
                    }
                    else
                    {
                        foreach (var domain in domains)
                        {
                            domain.IsFinished = true;
                            domain.MozError = "No Data Returned";
                        }
                    }
                }
                else
                {
                    foreach (var domain in domains)
                    {
                        domain.IsFinished = true;
                        domain.MozError = response.Error;
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches WebException from either request, JSON errors and a null response. The
                // full exception text goes onto each domain.
                foreach (var domain in domains)
                {
                    domain.IsFinished = true;
                    domain.MozError = ex.ToString();
                }
            }
        }

        /// <summary>
        /// Works like AddDomains, but sends the full Uri.ToString() with IsDomain false and matches
        /// results against that same string.
        /// </summary>
        public void AddUrls(List<Url> urls)
        {
            try
            {
                var urlList = new List<string>();
                for (var i = 0; i < urls.Count; i++)
                {
                    // Uses the same 501-item cap: URLs past index 500 end with the Not Found or
                    // Insufficient Credits text.
                    if (i > 500) break;
                    var url = urls[i];
                    urlList.Add(url.Uri.ToString());
                }
                MozRequest payload = new MozRequest();
                payload.IsDomain = false;
                payload.Urls = urlList;
                // Submit and get queueId
                var response = AddUrls(urlList);
                var queueId = response.QueueId;

                if (string.IsNullOrEmpty(response.Error))
                {
                    // Wait for completion/time out
                    for (var i = 0; i < 60; i++)
                    {
                        Thread.Sleep(5000);
                        response = FetchUrls(queueId);

                        if (response.IsFinished)
                        {
                            break;
                        }
                    }

                    if (response.IsFinished)
                    {
                        // Write values
                        foreach (var entity in response.Results)
                        {
                            foreach (var url in urls)
                            {
                                if (entity.Url == url.Uri.ToString())
                                {
                                    url.DomainAuthority = entity.DomainAuthority;
                                    url.PageAuthority = entity.PageAuthority;
                                    url.ExternalEquityLinks = entity.ExternalEquityLinks;
                                    url.MozTrust = entity.MozTrust;
                                    url.MozRank = entity.MozRank;
                                    url.IsFinished = true;
                                    break;
                                }
                            }
                        }

                        foreach (var url in urls)
                        {
                            // A null DomainAuthority marks the URL as not found, even if a
                            // matching result set its other fields.
                            if (url.DomainAuthority == null)
                            {
                                url.IsFinished = true;
                                url.MozError = "Not Found or Insufficient Credits";
                            }
                        }
                    }
                    else
                    {
                        foreach (var url in urls)
                        {
                            url.IsFinished = true;
                            url.MozError = "No Data Returned";
                        }
                    }
                }
                else
                {
                    foreach (var url in urls)
                    {
                        url.IsFinished = true;
                        url.MozError = response.Error;
                    }
                }
            }
            catch (Exception ex)
            {
                foreach (var url in urls)
                {
                    url.IsFinished = true;
                    url.MozError = ex.ToString();
                }
            }
        }

        /// <summary>
        /// Serializes IsDomain and Urls to JSON and posts the UTF-8 bytes with the credential
        /// headers. The reply is decoded as UTF-8 into a MozResponse. A non-success status makes
        /// UploadData throw.
        /// </summary>
        private MozResponse AddUrls(List<string> urls, bool isDomain = false)
        {
            var payload = new MozRequest
                          {
                              IsDomain = isDomain,
                              Urls = urls
                          };
            var json = JsonConvert.SerializeObject(payload);
            var data = Encoding.UTF8.GetBytes(json);
            using (var client = new WebClient())
            {
                client.Headers.Add("serial", _serialNumber);
                client.Headers.Add("machineId", _machineId);
                client.Headers.Add("content-type", "application/json");
                var ret = client.UploadData(AddUrlsApiEndPoint, "POST", data);
                var response = JsonConvert.DeserializeObject<MozResponse>(Encoding.UTF8.GetString(ret));
                return response;
            }
        }

        /// <summary>
        /// Polls one queue by appending its id to the query string: queue id 7 requests
        /// FetchResults?queueId=7.
        /// </summary>
        private MozResponse FetchUrls(int queueId)
        {
            var request = (HttpWebRequest)WebRequest.Create(FetchResultsApiEndPoint + "?queueId=" + queueId);
            request.Headers.Add("serial", _serialNumber);
            request.Headers.Add("machineId", _machineId);
            // A null proxy bypasses the default system proxy, so the request goes directly to the
            // host.
            request.Proxy = null;
            request.Method = "GET";
            request.UserAgent = "AltaRio";
            using (var response = request.GetResponse() as HttpWebResponse)
            {
                using (var streamReader = new StreamReader(response.GetResponseStream()))
                {
                    var ret = streamReader.ReadToEnd();
                    var responseObject = JsonConvert.DeserializeObject<MozResponse>(ret);
                    return responseObject;
                }
            }
        }
    }
}
