using CsQuery;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using AltaRio.Core.Proxies;
using AltaRio.Core.Utilities;

namespace AltaRio.Core.Scrapers
{
	public class DuplicateContentChecker
	{
		private static readonly int _snippetLength = 13;

		private static readonly string LocalStoragePath = Utilities.Utilities.AppDirectory();

		private static readonly string FileName = "DuplicateContentExcludedPhrases.txt";

		private static readonly char[] SpecialChars = "@#$%^&*()=+[]\\".ToCharArray();

		private readonly WebScraper _scraper;

		private List<string> ExcludedPhrases
		{
			get;
			set;
		}

		public DuplicateContentChecker()
		{
			// The exclusion list is read once here, so later calls to Save do not affect this
			// instance. Empty lines are dropped.
			this._scraper = new WebScraper(60000, null);
			CreateFile();
			string[] strArrays = File.ReadAllLines(FilePath());
			this.ExcludedPhrases = new List<string>(
				from p in (IEnumerable<string>)strArrays
				where !string.IsNullOrEmpty(p)
				select p);
		}

		internal void Check(Url url, CQ content, string domainUrl, int searchType, bool addFilterParameter, Proxy proxy = null)
		{
			StringBuilder stringBuilder;
			Url wordCount;
			int? nullable;
			int length;
			string[] strArrays;
			CQ cQ = new CQ(
				from item in (IEnumerable<IDomObject>)content.Select("*").Contents()
				where item.NodeType == NodeType.TEXT_NODE
				select item);
			List<string> strs = new List<string>();
			// Word counting only happens when the count starts at zero, so a count already set is
			// left alone. Excluded text is still counted, because the count runs before the
			// exclusion check.
			bool value = url.WordCount == 0;
			foreach (IDomObject cQ1 in cQ)
			{
				string str = DuplicateContentChecker.RemoveWhiteSpace(cQ1.NodeValue);
				if (string.IsNullOrEmpty(str))
				{
					continue;
				}
				if (value)
				{
					strArrays = str.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					wordCount = url;
					nullable = wordCount.WordCount;
					length = strArrays.Length;
					// A null WordCount stays null; otherwise the words in this node are added.
					wordCount.WordCount = (nullable.HasValue ? new int?(checked(nullable.GetValueOrDefault() + length)) : null);
				}
				if (this.ContainsExcludePhrase(str))
				{
					continue;
				}
				strs.Add(str);
			}
			if (strs.Count == 0)
			{
				// -1 marks "no usable text", as distinct from 0, which means the search found
				// nothing.
				url.GoogleResults = new long?((long)-1);
				return;
			}
			List<string> list = (
				from s in strs
				orderby s.Length descending
				select s).ToList<string>();
			strs.Clear();
			foreach (string str1 in list)
			{
				// Candidates are visited longest first, so at most the two longest usable text
				// nodes become snippets.
				if (strs.Count == 2)
				{
					break;
				}
				strArrays = str1.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				// Only text nodes with at least 13 words can supply a snippet. Shorter ones are
				// skipped even if they are long in characters.
				if ((int)strArrays.Length < DuplicateContentChecker._snippetLength)
				{
					continue;
				}
				string str2 = this.ExtractWords(strArrays);
				if (string.IsNullOrEmpty(str2))
				{
					continue;
				}
				strs.Add(str2);
			}
			if (strs.Count == 0)
			{
				url.GoogleResults = new long?((long)-1);
				return;
			}
			stringBuilder = new StringBuilder();
			url.GoogleDuplicateContentSnippet1 = strs[0];
			if (strs.Count == 2)
			{
				url.GoogleDuplicateContentSnippet2 = strs[1];
			}
			foreach (string str3 in strs)
			{
				// Each snippet is quoted so the search matches it as an exact phrase. Two snippets
				// are joined by a space.
				stringBuilder.AppendFormat("\"{0}\" ", str3);
			}
			strs.Clear();
			this.Check(url, stringBuilder.ToString().TrimEnd(new char[] { ' ' }), domainUrl, searchType, addFilterParameter, proxy);
		}

		private string ExtractWords(string[] words)
		{
			int length = (int)words.Length;
			int num = 0;
			if (length > DuplicateContentChecker._snippetLength)
			{
				// Integer division runs before the floor, so this centres the snippet. Example: 20
				// words gives (20-13)/2 = 3, so words 3..15 are taken.
				num = (int)decimal.Floor((decimal)(checked(length - DuplicateContentChecker._snippetLength) / 2));
			}
			// This is an end index, not a count. BuildPhrase and ContainsSpecialCharacters loop
			// while i < this value.
			int num1 = checked(num + DuplicateContentChecker._snippetLength);
			if (!this.ContainsSpecialCharacters(words, num, num1))
			{
				return this.BuildPhrase(words, num, num1);
			}
			// If the centred window holds a special character, the first 13 words are tried next,
			// then the last 13. Null is returned if all three windows hold one.
			if (!this.ContainsSpecialCharacters(words, 0, DuplicateContentChecker._snippetLength))
			{
				return this.BuildPhrase(words, 0, DuplicateContentChecker._snippetLength);
			}
			// Third try is the last 13 words. The end computed next is clamped to the array
			// length, so the window runs from here to the end.
			num = checked(words.Length - DuplicateContentChecker._snippetLength);
			num1 = checked(num + length);
			if (num1 > length)
			{
				num1 = length;
			}
			if (!this.ContainsSpecialCharacters(words, num, num1))
			{
				return this.BuildPhrase(words, num, num1);
			}
			return null;
		}

		private string BuildPhrase(string[] words, int startIndex, int numberOfWords)
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = startIndex; i < numberOfWords; i = checked(i + 1))
			{
				string str = words[i];
				stringBuilder.AppendFormat("{0} ", str.Trim());
			}

            return stringBuilder.Replace("“", string.Empty)
                        .Replace("”", string.Empty)
                        .Replace("’", string.Empty).ToString().TrimEnd(new char[] { ' ' });
        }

		private bool ContainsSpecialCharacters(string[] words, int startIndex, int numberOfWords)
		{
			for (int i = startIndex; i < numberOfWords; i = checked(i + 1))
			{
				if (words[i].IndexOfAny(DuplicateContentChecker.SpecialChars) > -1)
				{
					return true;
				}
			}
			return false;
		}

		private void Check(Url url, string phrase, string domainUrl, int searchType, bool addFilterParameter, Proxy proxy = null)
		{
			string str;
			string content;
			CQ cQ;
			long num;
			try
			{
				if (string.IsNullOrEmpty(phrase))
				{
					url.GoogleResults = new long?((long)-1);
					url.NoContentFound = true;
				}
				else
				{
					string str1 = phrase;
					if (!string.IsNullOrEmpty(domainUrl))
					{
						if (searchType == 1)
						{
							// searchType 1 limits the search to domainUrl, and 2 excludes it. Any
							// other value, or an empty domainUrl, searches the whole web.
							str1 = string.Concat(str1, " site:", domainUrl);
						}
						else if (searchType == 2)
						{
							str1 = string.Concat(str1, " -site:", domainUrl);
						}
					}
					string str2 = "0";
					if (addFilterParameter)
					{
						str2 = "1";
					}
					string str3 = string.Format("https://www.google.com/search?filter={1}&q={0}", str1, str2);
					PageResponse googleResponse = this._scraper.GetGoogleResponse(string.Concat(str3, "&aq=f&aqi=&oq=&cad=h&hl=en&source=hp"), false, proxy, false, 1024000, "text/html", null);
					url.GoogleResultsUrl = str3;
					// A 302 Found response is treated as a block. With a proxy, that proxy is
					// marked Blocked so callers can stop using it.
					if (googleResponse.HttpStatusCode != HttpStatusCode.Found)
					{
						if (googleResponse.HttpStatusCode != HttpStatusCode.OK)
						{
							if (proxy == null)
							{
								url.GoogleDuplicationResultsError = string.Format("Connection Error: {0}", googleResponse.HttpStatusCode);
								throw new Exception(url.GoogleDuplicationResultsError);
							}
							else
							{
                                url.GoogleDuplicationResultsError = string.Format("Connection Error: {0} - Proxy {1}:{2}", googleResponse.HttpStatusCode, proxy.IpAddress, proxy.Port);
                                throw new Exception(url.GoogleDuplicationResultsError);
							}
						}
						else
						{
							content = googleResponse.Content;
							if (string.IsNullOrEmpty(content))
							{
								throw new WebException("No Content");
							}
							else if (content.IndexOf("did not match any documents", StringComparison.OrdinalIgnoreCase) > -1 || content.IndexOf("no information is available for the URL", StringComparison.OrdinalIgnoreCase) > -1 || content.IndexOf("no results found for", StringComparison.OrdinalIgnoreCase) > -1)
							{
								url.GoogleResults = new long?((long)0);
							}
							else
							{
								CQ cQ1 = CQ.Create(content);
								CQ cQ2 = cQ1.Select("#resultStats");
								// When there is no result-stats element, the count falls back to
								// the number of result list items on the page.
								if (cQ2.Length == 0)
								{
									cQ2 = cQ1.Select("#search li");
									url.GoogleResults = new long?((long)(int)cQ2.Length);
								}
								else
								{
									str = cQ2[0].InnerText;
									// Text from the first "(" on is dropped, so the figure in
									// brackets is not merged into the count.
									int num1 = str.IndexOf("(", StringComparison.OrdinalIgnoreCase);
									string str4 = str;
									if (num1 > -1)
									{
										str4 = str.Substring(0, num1);
									}
									// The regex keeps digits and dots only. Text such as "About
									// 1,230 results" becomes 1230. If a dot remains, TryParse
									// fails and GoogleResults is left unchanged.
									if (long.TryParse(Regex.Replace(str4, "[^.0-9]", ""), out num))
									{
										url.GoogleResults = new long?(num);
									}
									cQ = cQ1.Select("#search h3 a");
									if (cQ.Length != 0)
									{
										url.GoogleDuplicateContentUrls = new List<string>(10);
										foreach (IDomObject cQ3 in cQ)
										{
											if (!cQ3.HasAttribute("href"))
											{
												continue;
											}
											string attribute = cQ3.GetAttribute("href");
											if (string.IsNullOrEmpty(attribute))
											{
												continue;
											}
											// A link through the redirect path holds the target in
											// its "q" or "url" query value. A direct link is kept
											// only if it starts with "http".
											if (attribute.IndexOf("/url?", StringComparison.CurrentCultureIgnoreCase) <= -1)
											{
												if (!attribute.StartsWith("http"))
												{
													continue;
												}
												url.GoogleDuplicateContentUrls.Add(attribute.Trim());
											}
											else
											{
												Uri uri = null;
												// A leading host is added so a relative href can be
												// parsed to read its query string.
												if (!Uri.TryCreate(string.Concat("https://www.google.com", attribute), UriKind.RelativeOrAbsolute, out uri) || string.IsNullOrEmpty(uri.Query))
												{
													continue;
												}
												NameValueCollection nameValueCollection = HttpUtility.ParseQueryString(uri.Query);
												string str5 = nameValueCollection["q"];
												if (string.IsNullOrEmpty(str5))
												{
													str5 = nameValueCollection["url"];
													if (string.IsNullOrEmpty(str5))
													{
														continue;
													}
													url.GoogleDuplicateContentUrls.Add(str5.Trim());
												}
												else
												{
													url.GoogleDuplicateContentUrls.Add(str5.Trim());
												}
											}
										}
									}
								}
							}
						}
					}
					else
					{
						if (proxy == null)
						{
							url.GoogleDuplicationResultsError = "Your IP has been blocked by Google";
							throw new Exception("Blocked Connection");
						}
						else
						{
							proxy.Blocked = true;
							url.GoogleDuplicationResultsError = string.Format("Blocked Connection - Proxy {0}:{1} ", proxy.IpAddress, proxy.Port);
							throw new Exception(url.GoogleDuplicationResultsError);
						}
					}
				}
			}
			catch (Exception exception)
			{
				throw exception;
			}
		}

		internal static string RemoveWhiteSpace(string value)
		{
			if (value == null)
			{
				return null;
			}
			StringBuilder stringBuilder = new StringBuilder();
			bool flag = false;
			string str = value;
			for (int i = 0; i < str.Length; i++)
			{
				char chr = str[i];
				if (char.IsWhiteSpace(chr))
				{
					if (!flag)
					{
						stringBuilder.Append(' ');
						flag = true;
					}
				}
				else
				{
					stringBuilder.Append(chr);
					flag = false;
				}
			}
			string str1 = stringBuilder.ToString();
			// A node that was only whitespace collapses to a single space and becomes null, so the
			// caller skips it.
			if (str1 == " ")
			{
				return null;
			}
			return str1;
		}

		private bool ContainsExcludePhrase(string text)
		{
			if (this.ExcludedPhrases.Count == 0)
			{
				return false;
			}
			foreach (string excludedPhrase in this.ExcludedPhrases)
			{
				// Matching is a case-insensitive substring test, so any text node that contains an
				// excluded phrase is dropped as a whole.
				if (text.IndexOf(excludedPhrase, StringComparison.OrdinalIgnoreCase) <= -1)
				{
					continue;
				}
				return true;
			}
			return false;
		}

		public static string Fetch()
		{
			CreateFile();
			return File.ReadAllText(FilePath());
		}

		public static void Save(string[] words)
		{
			CreateFile();
			StringBuilder stringBuilder = new StringBuilder();
			List<string> strs = new List<string>();
			foreach (string str in words)
			{
				// Phrases are stored trimmed and lower-cased, with blanks and duplicates removed.
				// The file is replaced entirely, one phrase per line.
				string lower = str.Trim().ToLower();
				if (string.IsNullOrEmpty(lower) || strs.Contains(lower))
				{
					continue;
				}
				stringBuilder.AppendLine(lower);
				strs.Add(lower);
			}
			File.WriteAllText(FilePath(), stringBuilder.ToString());
		}

		private static void CreateFile()
		{
			string str = FilePath();
			if (File.Exists(str))
			{
				return;
			}
			// An empty file is created so that reads never fail on first run. The stream is
			// disposed at once to release the handle.
			using (File.Create(str))
			{
			}
		}

		private static string FilePath()
		{
			return Path.Combine(DuplicateContentChecker.LocalStoragePath, DuplicateContentChecker.FileName);
		}
	}
}
