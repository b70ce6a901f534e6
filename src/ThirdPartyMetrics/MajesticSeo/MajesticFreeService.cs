/*
 * Sends batches of domains or URLs to a relay service for Majestic metrics and writes the results
 * back onto the caller's Domain or Url objects instead of returning them. Each public method
 * builds a list of strings and posts it through the private AddUrls overload to get a queue id. It
 * then polls FetchUrls every 5 seconds for up to 60 rounds. Finished results are matched back by
 * exact string equality. Unmatched items, a timeout, a service error or an exception each end with
 * a MajesticError text. Polling alone can block the calling thread for 300 seconds.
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

namespace AltaRio.Core.ThirdPartyMetrics.MajesticSeo
{
	/// <summary>
	/// The only state is the two credentials, which are sent as headers on every request. Each
	/// request opens a new WebClient or HttpWebRequest.
	/// </summary>
	public class MajesticFreeService 
	{
        /// <summary>
        /// Submission is a JSON POST to this endpoint, and the FetchResults endpoint is then polled
        /// with GET.
        /// </summary>
        private const string AddUrlsApiEndPoint = "https://authenticate.metrics-relay.example/Majestic/AddUrls";
        private const string FetchResultsApiEndPoint = "https://authenticate.metrics-relay.example/Majestic/FetchResults";
        private const string AvailableCreditsApiEndPoint = "https://authenticate.metrics-relay.example/Majestic/AvailableCredits";

        /// <summary>
        /// Sent as the "serial" header, next to _machineId as the "machineId" header, on both
        /// submit and fetch requests.
        /// </summary>
        private readonly string _serialNumber;
        private readonly string _machineId;

		public MajesticFreeService(string serialNumber, string machineId)
        {
            _serialNumber = serialNumber;
            _machineId = machineId;
        }

        /// <summary>
        /// Submits only the host part of each domain's Uri, so domains that differ only in scheme
        /// or path send the same string. Whichever branch runs, every domain ends with IsFinished
        /// set to true.
        /// </summary>
        public void AddDomains(List<Domain> domains)
        {
            try
            {
                var urlList = new List<string>();
                for (var i = 0; i < domains.Count; i++)
                {
                    // The check comes before the add, so indices 0 through 500 are sent. A list of
                    // 600 domains therefore submits 501 hosts, and the other 99 cannot match a
                    // result, so they end with the Insufficient Credits text.
                    if (i > 500) break;
                    var domain = domains[i];
                    urlList.Add(domain.Uri.Host);
                }
                MajesticRequest payload = new MajesticRequest();
                payload.IsDomain = true;
                payload.Urls = urlList;
                // Submit and get queueId
                var response = AddUrls(urlList, true);
                // The call above binds to the private List<string> overload because of the
                // argument type, and true sets IsDomain in the request. The queue id is read
                // before Error is checked, and it is used only when Error is null or empty.
                var queueId = response.QueueId;

                // A non-empty Error skips polling entirely and copies that text onto every domain.
                if (string.IsNullOrEmpty(response.Error))
                {
                    // Wait for completion/time out
                    for (var i = 0; i < 60; i++)
                    {
                        // Sleeping before the first fetch gives the service 5 seconds. After 60
                        // rounds, or 300 seconds, the loop ends with response holding the last
                        // unfinished fetch.
                        Thread.Sleep(5000);
                        // Each fetch replaces response, so the Results read below come only from
                        // the poll that reported finished.
                        response = FetchUrls(queueId);

                        if (response.IsFinished)
                        {
                            break;
                        }
                    }

                    // A response that is still unfinished after all rounds is treated as a timeout
                    // and reported as No Data Returned for every domain.
                    if (response.IsFinished)
                    {
                        // Write values
                        foreach (var entity in response.Results)
                        {
                            // Compares the returned Url to the host with ordinal string equality
                            // and stops at the first domain that matches. With duplicate hosts,
                            // only the earliest domain in the list receives values. A result that
                            // matches no domain is dropped.
                            foreach (var domain in domains)
                            {
                                if (entity.Url == domain.Uri.Host)
                                {
									domain.MajesticSeoStatus = entity.Status;
                                    domain.CitationFlow = entity.CitationFlow;
                                    domain.TrustFlow = entity.TrustFlow;
                                    domain.ExtBackLinks = entity.ExternalBackLinks;
                                    domain.RefDomains = entity.ReferringDomains;
									domain.TopicalTrustFlowTopic0 = entity.TopicalTrustFlowTopic0;
									domain.TopicalTrustFlowTopic1 = entity.TopicalTrustFlowTopic1;
									domain.TopicalTrustFlowTopic2 = entity.TopicalTrustFlowTopic2;
									domain.TopicalTrustFlowValue0 = entity.TopicalTrustFlowValue0;
									domain.TopicalTrustFlowValue1 = entity.TopicalTrustFlowValue1;
									domain.TopicalTrustFlowValue2 = entity.TopicalTrustFlowValue2;                          
                                    domain.IsFinished = true;
                                    break;
                                }
                            }
                        }

                        // Catches whatever the matching pass left unfinished, including duplicate
                        // hosts and domains past index 500.
                        foreach (var domain in domains)
                        {
                            if (!domain.IsFinished)
                            {
                                domain.IsFinished = true;
                                domain.MajesticError = "Insufficient Credits";
                            }
                        }
                    }
                    else
                    {
                        foreach (var domain in domains)
                        {
                            domain.IsFinished = true;
                            domain.MajesticError = "No Data Returned";
                        }
                    }
                }
                else
                {
                    foreach (var domain in domains)
                    {
                        domain.IsFinished = true;
                        domain.MajesticError = response.Error;
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached by a WebException from a failed HTTP call, by JSON errors, or by a null
                // deserialized response. The full exception text, stack trace included, is stored
                // on each domain.
                foreach (var domain in domains)
                {
                    domain.IsFinished = true;
                    domain.MajesticError = ex.ToString();
                }
            }
        }

        /// <summary>
        /// Follows the same flow as AddDomains, but sends each Url's full Uri.ToString() with
        /// IsDomain false. Values are written only when the service echoes that exact string back.
        /// </summary>
        public void AddUrls(List<Url> urls)
        {
            try
            {
                var urlList = new List<string>();
                for (var i = 0; i < urls.Count; i++)
                {
                    // Uses the same 501-item cap as AddDomains: items past index 500 end with
                    // Insufficient Credits.
                    if (i > 500) break;
                    var url = urls[i];
                    urlList.Add(url.Uri.ToString());
                }
                MajesticRequest payload = new MajesticRequest();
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
                                    url.MajesticSeoStatus = entity.Status;
                                    url.CitationFlow = entity.CitationFlow;
                                    url.TrustFlow = entity.TrustFlow;
                                    url.ExtBackLinks = entity.ExternalBackLinks;
                                    url.RefDomains = entity.ReferringDomains;
                                    url.TopicalTrustFlowTopic0 = entity.TopicalTrustFlowTopic0;
                                    url.TopicalTrustFlowTopic1 = entity.TopicalTrustFlowTopic1;
                                    url.TopicalTrustFlowTopic2 = entity.TopicalTrustFlowTopic2;
                                    url.TopicalTrustFlowValue0 = entity.TopicalTrustFlowValue0;
                                    url.TopicalTrustFlowValue1 = entity.TopicalTrustFlowValue1;
                                    url.TopicalTrustFlowValue2 = entity.TopicalTrustFlowValue2;
                                    url.IsFinished = true;
                                    break;
                                }
                            }
                        }

                        foreach (var url in urls)
                        {
                            if (!url.IsFinished)
                            {
                                url.IsFinished = true;
                                url.MajesticError = "Insufficient Credits";
                            }
                        }
                    }
                    else
                    {
                        foreach (var url in urls)
                        {
                            url.IsFinished = true;
                            url.MajesticError = "No Data Returned";
                        }
                    }
                }
                else
                {
                    foreach (var url in urls)
                    {
                        url.IsFinished = true;
                        url.MajesticError = response.Error;
                    }
                }
            }
            catch (Exception ex)
            {
                foreach (var url in urls)
                {
                    url.IsFinished = true;
                    url.MajesticError = ex.ToString();
                }
            }
        }

        /// <summary>
        /// Serializes IsDomain and Urls to JSON, posts the UTF-8 bytes with the credential headers,
        /// and decodes the UTF-8 reply into a MajesticResponse. UploadData throws WebException on a
        /// non-success status, and the public method's catch handles it.
        /// </summary>
        private MajesticResponse AddUrls(List<string> urls, bool isDomain = false)
        {
			var payload = new MajesticRequest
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
                var response = JsonConvert.DeserializeObject<MajesticResponse>(Encoding.UTF8.GetString(ret));
                return response;
            }
        }

        /// <summary>
        /// Fetches the state of one queue, with the id appended as a query parameter: queue id 42
        /// requests FetchResults?queueId=42.
        /// </summary>
        private MajesticResponse FetchUrls(int queueId)
        {
            var request = (HttpWebRequest)WebRequest.Create(FetchResultsApiEndPoint + "?queueId=" + queueId);
            request.Headers.Add("serial", _serialNumber);
            request.Headers.Add("machineId", _machineId);
            // A null proxy sends the request straight to the host instead of through the default
            // system proxy.
            request.Proxy = null;
            request.Method = "GET";
            request.UserAgent = "AltaRio";
            // Both using blocks release the connection once the whole body has been read into a
            // string.
            using (var response = request.GetResponse() as HttpWebResponse)
            {
                using (var streamReader = new StreamReader(response.GetResponseStream()))
                {
                    var ret = streamReader.ReadToEnd();
                    var responseObject = JsonConvert.DeserializeObject<MajesticResponse>(ret);
                    return responseObject;
                }
            }
        }
	}
}
