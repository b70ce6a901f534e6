using System.Collections.Generic;

namespace AltaRio.Core.ThirdPartyMetrics.MajesticSeo
{
	/// <summary>
	/// One DataTable of an api_command reply: the column names come from the pipe-separated
	/// Headers attribute and each Row holds pipe-separated values in the same order.
	/// </summary>
	public class DataTable
	{
		private readonly string[] _headers;
		private readonly List<string> _rows;

		public DataTable(string headers, List<string> rows)
		{
			_headers = headers.Split('|');
			_rows = rows;
		}

		/// <summary>
		/// One dictionary per row, keyed by column name; a row with fewer values than headers
		/// leaves the last columns empty.
		/// </summary>
		public List<Dictionary<string, string>> GetTableRows()
		{
			var list = new List<Dictionary<string, string>>();
			foreach (var row in _rows)
			{
				var values = row.Split('|');
				var dictionary = new Dictionary<string, string>();
				for (var i = 0; i < _headers.Length; i++)
					dictionary[_headers[i]] = i < values.Length ? values[i] : string.Empty;
				list.Add(dictionary);
			}
			return list;
		}
	}
}
