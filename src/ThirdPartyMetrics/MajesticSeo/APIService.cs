using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;

namespace AltaRio.Core.ThirdPartyMetrics.MajesticSeo
{
	/// <summary>
	/// Sends commands to Majestic's XML API (api_command) and parses the reply. OpenApp requests
	/// carry the user's access token and the application's private key.
	/// </summary>
	public class APIService
	{
		private readonly string _applicationApiKey;
		private readonly string _endpoint;

		public APIService(string applicationApiKey, string endpoint)
		{
			_applicationApiKey = applicationApiKey;
			_endpoint = endpoint;
		}

		/// <summary>
		/// Posts cmd, the parameters, accesstoken and privatekey as a form. Network and HTTP
		/// failures are thrown; a failure the API itself reports comes back in the Response.
		/// </summary>
		public Response ExecuteOpenAppRequest(string command, Dictionary<string, string> parameters, string accessToken)
		{
			var form = new NameValueCollection();
			foreach (var parameter in parameters)
				form.Add(parameter.Key, parameter.Value);
			form["accesstoken"] = accessToken;
			form["privatekey"] = _applicationApiKey;
			form["cmd"] = command;

			using (var client = new WebClient())
			{
				var reply = client.UploadValues(_endpoint, "POST", form);
				return new Response(Encoding.UTF8.GetString(reply));
			}
		}
	}
}
