using System.Collections.Generic;
using System.Xml;

namespace AltaRio.Core.ThirdPartyMetrics.MajesticSeo
{
	/// <summary>
	/// A parsed api_command reply: &lt;Result Code="OK" ErrorMessage=""&gt; holding
	/// &lt;DataTables&gt;&lt;DataTable Name="..." Headers="a|b"&gt;&lt;Row&gt;1|2&lt;/Row&gt;...
	/// </summary>
	public class Response
	{
		private readonly string _code;
		private readonly string _errorMessage;
		private readonly Dictionary<string, DataTable> _tables = new Dictionary<string, DataTable>();

		public Response(string xml)
		{
			var document = new XmlDocument();
			document.LoadXml(xml);
			var result = document.DocumentElement;
			_code = result.GetAttribute("Code");
			_errorMessage = result.GetAttribute("ErrorMessage");

			foreach (XmlElement table in result.SelectNodes("DataTables/DataTable"))
			{
				var rows = new List<string>();
				foreach (XmlElement row in table.SelectNodes("Row"))
					rows.Add(row.InnerText);
				_tables[table.GetAttribute("Name")] = new DataTable(table.GetAttribute("Headers"), rows);
			}
		}

		public bool IsOK()
		{
			return _code == "OK";
		}

		/// <summary>
		/// The ErrorMessage attribute, or the code when the service gave no message.
		/// </summary>
		public string GetErrorMessage()
		{
			return string.IsNullOrEmpty(_errorMessage) ? _code : _errorMessage;
		}

		/// <summary>
		/// The table of that name, or null when the reply has none.
		/// </summary>
		public DataTable GetTableForName(string name)
		{
			DataTable table;
			_tables.TryGetValue(name, out table);
			return table;
		}
	}
}
