/*
 * Builds a query for a remote text-analysis web service, sends it, and turns the reply into
 * category or concept lists or an XML document. Callers chain the option methods (Url or Content,
 * ForceFetch, ShowLabels, Concept) to fill a shared parameter collection. They then call one
 * terminal method: Categories, Concepts or Xml. That method adds the format parameter and calls
 * Call, which turns the collected parameters into a URL by way of BuildUrl and downloads the
 * reply.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Web;
using System.Xml;
using Newtonsoft.Json;

namespace AltaRio.Core.TextWise
{
	public class TextWiseClient
	{
		private static TextWiseClient _this;
		private string _apiToken;
		private string _type;
		/// <summary>
		/// Parameters build up for the life of the instance and are never cleared, so each terminal
		/// call also resends the options from earlier calls.
		/// </summary>
		private readonly NameValueCollection _parameters;

		private TextWiseClient()
		{
			_parameters = new NameValueCollection();
			// Default endpoint type; only Xml relies on it, because Categories and Concepts set
			// their own.
			_type = "category";
		}

		public static TextWiseClient Create(string apiToken)
		{
			var instance = new TextWiseClient
			{
				_apiToken = apiToken
			};
			_this = instance;
			return instance;
		}

		public TextWiseClient ForceFetch()
		{
			_parameters.Add("forceFetch", "true");

			return this;
		}

		public TextWiseClient Url(string url)
		{
			_parameters.Add("uri", url);
			_parameters.Add("filter", "web");

			return this;
		}

		public TextWiseClient Content(string text)
		{
			_parameters.Add("content", text);
			_parameters.Add("filter", "text");

			return this;
		}

		/// <summary>
		/// Leaves the type unchanged, so it yields "category" only if Concept has not been called.
		/// </summary>
		public TextWiseClient Category()
		{

			return this;
		}

		public TextWiseClient Concept()
		{
			_type = "concept";

			return this;
		}

		public TextWiseClient ShowLabels()
		{
			_parameters.Add("showLabels", "true");

			return this;
		}

		public CategoryResponse Categories()
		{
			var response = new CategoryResponse();
			_type = "category";
			dynamic json = Json();

			FillAbout(json, response);

			dynamic categoryResponse = json.categorizer;

			// Each missing level returns early, with only the about fields filled in.
			if (categoryResponse == null)
			{
				return response;
			}
			dynamic categories = categoryResponse.categorizerResponse;

			if (categories == null)
			{
				return response;
			}

			dynamic list = categories.categories;

			if (list == null)
			{
				return response;
			}

			foreach (var c in list)
			{
				response.Categories.Add(
					new Category
					{
						Id = Convert.ToInt32(c.id),
						Weight = Convert.ToDecimal(c.weight),
						Label = c.label
					}
				);
			}

			return response;
		}

		public ConceptResponse Concepts()
		{
			var response = new ConceptResponse();
			_type = "concept";
			dynamic json = Json();

			FillAbout(json, response);

			dynamic conceptResponse = json.conceptExtractor;

			if (conceptResponse == null)
			{
				return response;
			}

			dynamic extractResponse = conceptResponse.conceptExtractorResponse;

			if (extractResponse == null)
			{
				return response;
			}

			dynamic concepts = extractResponse.concepts;

			if (concepts == null)
			{
				return response;
			}

			foreach (dynamic c in concepts)
			{
				response.Concepts.Add(
					new Concept
					{
						Weight = Convert.ToDecimal(c.weight),
						Label = c.label
					}
				);
			}

			return response;
		}

		private void FillAbout(dynamic response, About about)
		{
			// The reply must carry an about object; if it is null, these dynamic member reads
			// throw at run time.
			about.DocId = response.about.docId;
			about.RequestId = response.about.requestId;
			about.SystemType = response.about.systemType;
			about.ConfigId = response.about.configId;
			about.ContentType = response.about.contentType;
			about.ContentDigest = response.about.contentDigest;
			about.RequestDate = response.about.requestDate;
			about.SystemVersion = response.about.systemVersion;
			about.SourceUri = response.about.requestedUri;
		}

		private dynamic Json()
		{
			// Adding the key again appends a value, so a second terminal call sends "json,json".
			_parameters.Add("format", "json");

			return JsonConvert.DeserializeObject(Call());
		}

		public XmlDocument Xml()
		{
			_parameters.Add("format", "xml");

			string xml = Call();

			var doc = new XmlDocument();
			doc.LoadXml(xml);

			return doc;
		}

		private string Call()
		{
			using (var client = new WebClient())
			{
				string url = BuildUrl();

				return client.DownloadString(url);
			}
		}

		private string BuildUrl()
		{
			// Every key and its (possibly comma-joined) value is URL-encoded and joined with
			// ampersands.
			string query = "?" + String.Join("&", Array.ConvertAll(_parameters.AllKeys,
				key => String.Format("{0}={1}", HttpUtility.UrlEncode(key),
					HttpUtility.UrlEncode(_parameters[key]))));

			// The API token and the endpoint type make up the path.
			return String.Format("https://api.semantichacker.com/{0}/{1}", _apiToken, _type) + query;
		}
	}
}
