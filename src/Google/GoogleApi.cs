using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Google.Apis.Auth.OAuth2;
using Newtonsoft.Json.Linq;

namespace AltaRio.Core.Google
{
    /// <summary>
    /// What the Google clients share: the access-token step (a service account signs in with its
    /// p12 certificate) and one JSON request to a Google REST endpoint.
    /// </summary>
    internal static class GoogleApi
    {
        /// <summary>
        /// Gives the access token of a service account, from its e-mail address and the p12
        /// certificate Google issued for it (whose password is always "notasecret"). The token is
        /// kept and renewed by Google.Apis.Auth; the certificate is read on the first call.
        /// </summary>
        internal static Func<string> ServiceAccountToken(string emailAccount, string certificateFilePath, string scope)
        {
            var credential = new Lazy<ServiceAccountCredential>(() =>
            {
                var certificate = new X509Certificate2(certificateFilePath, "notasecret", X509KeyStorageFlags.Exportable);
                return new ServiceAccountCredential(new ServiceAccountCredential.Initializer(emailAccount) { Scopes = new[] { scope } }.FromCertificate(certificate));
            }, LazyThreadSafetyMode.ExecutionAndPublication);
            return () => Task.Run(() => credential.Value.GetAccessTokenForRequestAsync()).GetAwaiter().GetResult();
        }

        /// <summary>
        /// A GET (no body) or a POST of the JSON body, with the access token when one is given. An
        /// error reply throws a WebException that carries Google's own message and the reply.
        /// </summary>
        internal static JObject Send(string url, string accessToken, string jsonBody = null)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                if (!string.IsNullOrEmpty(accessToken))
                    client.Headers[HttpRequestHeader.Authorization] = "Bearer " + accessToken;
                try
                {
                    if (jsonBody == null)
                        return JObject.Parse(client.DownloadString(url));
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    return JObject.Parse(client.UploadString(url, jsonBody));
                }
                catch (WebException e) when (e.Response != null)
                {
                    string message = null;
                    try
                    {
                        using (var reader = new StreamReader(e.Response.GetResponseStream()))
                            message = (string)JObject.Parse(reader.ReadToEnd()).SelectToken("error.message");
                    }
                    catch (Exception)
                    {
                    }
                    throw new WebException(message ?? e.Message, e, e.Status, e.Response);
                }
            }
        }

        /// <summary>The status of the error reply a request failed with, or 0 when there was none.</summary>
        internal static int Status(Exception e)
        {
            return (e as WebException)?.Response is HttpWebResponse response ? (int)response.StatusCode : 0;
        }
    }
}
