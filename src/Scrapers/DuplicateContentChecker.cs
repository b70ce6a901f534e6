/*
 * Estimates whether a page's text is duplicated elsewhere by searching Google for exact phrases
 * taken from it. The public Check gathers every text node, collapses whitespace, adds to the word
 * count, drops nodes that contain an excluded phrase, and builds up to two 13-word snippets from
 * the longest remaining nodes. It then passes them as one quoted query to the private Check, which
 * fetches the Google result page and writes the result count, matching URLs or an error onto the
 * Url object. Excluded phrases live in a text file in the application directory, which is created
 * empty when absent; the constructor loads it once, and Save rewrites it.
 */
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
		/// <summary>
		/// Words per snippet; a text node with fewer words than this is never used as a snippet
		/// source.
		/// </summary>
		private static readonly int _snippetLength = 13;

		private static readonly string LocalStoragePath = Utilities.Utilities.AppDirectory();

		private static readonly string FileName = "DuplicateContentExcludedPhrases.txt";

		/// <summary>
		/// A snippet window containing any of these characters is rejected.
		/// </summary>
		private static readonly char[] SpecialChars = "@#$%^&*()=+[]\\".ToCharArray();

		private readonly WebScraper _scraper;

		private List<string> ExcludedPhrases
		{
			get;
			set;
		}

		/// <summary>
		/// The file is created before reading so a first run finds an empty list rather than
		/// failing; blank lines are dropped, and later Save calls are not seen by this instance.
		/// </summary>
		public DuplicateContentChecker()
		{
			this._scraper = new WebScraper(60000, null);
			CreateFile();
			string[] lines = File.ReadAllLines(FilePath());
			this.ExcludedPhrases = new List<string>(
				from p in lines
				where !string.IsNullOrEmpty(p)
				select p);
		}

		internal void Check(Url url, CQ content, string domainUrl, int searchType, bool addFilterParameter, Proxy proxy = null)
		{
			StringBuilder stringBuilder;
			string[] words;
			CQ textNodes = new CQ(
				from item in (IEnumerable<IDomObject>)content.Select("*").Contents()
				where item.NodeType == NodeType.TEXT_NODE
				select item);
			List<string> candidates = new List<string>();
			// Words are counted only while WordCount is still 0, so an existing count is not added
			// to; excluded nodes still count toward it.
			bool countWords = url.WordCount == 0;
			foreach (IDomObject textNode in textNodes)
			{
				string text = DuplicateContentChecker.RemoveWhiteSpace(textNode.NodeValue);
				if (string.IsNullOrEmpty(text))
				{
					continue;
				}
				if (countWords)
				{
					words = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					url.WordCount = checked(url.WordCount + words.Length);
				}
				if (this.ContainsExcludePhrase(text))
				{
					continue;
				}
				candidates.Add(text);
			}
			if (candidates.Count == 0)
			{
				// -1 marks a page with no usable text, so no search is made.
				url.GoogleResults = -1;
				return;
			}
			// Longest nodes first, so the two snippets come from the largest text blocks; a node
			// shorter than 13 words or with no clean window is skipped.
			List<string> longestFirst = (
				from s in candidates
				orderby s.Length descending
				select s).ToList<string>();
			candidates.Clear();
			foreach (string text in longestFirst)
			{
				if (candidates.Count == 2)
				{
					break;
				}
				words = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length < DuplicateContentChecker._snippetLength)
				{
					continue;
				}
				string snippet = this.ExtractWords(words);
				if (string.IsNullOrEmpty(snippet))
				{
					continue;
				}
				candidates.Add(snippet);
			}
			if (candidates.Count == 0)
			{
				url.GoogleResults = -1;
				return;
			}
			stringBuilder = new StringBuilder();
			// Snippet1 is always set here; Snippet2 only when two snippets were found.
			url.GoogleDuplicateContentSnippet1 = candidates[0];
			if (candidates.Count == 2)
			{
				url.GoogleDuplicateContentSnippet2 = candidates[1];
			}
			foreach (string snippet in candidates)
			{
				// Each snippet is wrapped in quotes for exact-phrase search, e.g. two snippets
				// give "a b c" "d e f" after the trailing space is trimmed.
				stringBuilder.AppendFormat("\"{0}\" ", snippet);
			}
			candidates.Clear();
			this.Check(url, stringBuilder.ToString().TrimEnd(new char[] { ' ' }), domainUrl, searchType, addFilterParameter, proxy);
		}

		/// <summary>
		/// Tries the centred 13-word window, then the first 13 words, then the last 13, and returns
		/// null when all three contain special characters. For 20 words the centre start is
		/// (20-13)/2 = 3, covering indexes 3 to 15; for exactly 13 words all three windows are the
		/// whole array.
		/// </summary>
		private string ExtractWords(string[] words)
		{
			int length = words.Length;
			int start = 0;
			if (length > DuplicateContentChecker._snippetLength)
			{
				start = (int)decimal.Floor((decimal)(checked(length - DuplicateContentChecker._snippetLength) / 2));
			}
			int end = checked(start + DuplicateContentChecker._snippetLength);
			if (!this.ContainsSpecialCharacters(words, start, end))
			{
				return this.BuildPhrase(words, start, end);
			}
			if (!this.ContainsSpecialCharacters(words, 0, DuplicateContentChecker._snippetLength))
			{
				return this.BuildPhrase(words, 0, DuplicateContentChecker._snippetLength);
			}
			// Start is length-13 and end is clamped to length, so this window is always the final
			// 13 words.
			start = checked(words.Length - DuplicateContentChecker._snippetLength);
			end = checked(start + length);
			if (end > length)
			{
				end = length;
			}
			if (!this.ContainsSpecialCharacters(words, start, end))
			{
				return this.BuildPhrase(words, start, end);
			}
			return null;
		}

		/// <summary>
		/// Joins words[startIndex..endIndex) with single spaces and strips curly quotes and curly
		/// apostrophes from the result.
		/// </summary>
		private string BuildPhrase(string[] words, int startIndex, int endIndex)
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = startIndex; i < endIndex; i = checked(i + 1))
			{
				stringBuilder.AppendFormat("{0} ", words[i].Trim());
			}

            return stringBuilder.Replace("“", string.Empty)
                        .Replace("”", string.Empty)
                        .Replace("’", string.Empty).ToString().TrimEnd(new char[] { ' ' });
        }

		private bool ContainsSpecialCharacters(string[] words, int startIndex, int endIndex)
		{
			for (int i = startIndex; i < endIndex; i = checked(i + 1))
			{
				if (words[i].IndexOfAny(DuplicateContentChecker.SpecialChars) > -1)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// searchType 1 restricts results to domainUrl with site:, 2 excludes it with -site:, and
		/// any other value or an empty domainUrl leaves the phrase alone; addFilterParameter sets
		/// filter=1 instead of 0.
		/// </summary>
		private void Check(Url url, string phrase, string domainUrl, int searchType, bool addFilterParameter, Proxy proxy = null)
		{
			string statsText;
			string content;
			CQ resultLinks;
			long count;
			try
			{
				if (string.IsNullOrEmpty(phrase))
				{
					url.GoogleResults = -1;
					url.NoContentFound = true;
				}
				else
				{
					string query = phrase;
					if (!string.IsNullOrEmpty(domainUrl))
					{
						if (searchType == 1)
						{
							query = string.Concat(query, " site:", domainUrl);
						}
						else if (searchType == 2)
						{
							query = string.Concat(query, " -site:", domainUrl);
						}
					}
					string filter = "0";
					if (addFilterParameter)
					{
						filter = "1";
					}
					string searchUrl = string.Format("https://www.google.com/search?filter={1}&q={0}", query, filter);
					PageResponse googleResponse = this._scraper.GetGoogleResponse(string.Concat(searchUrl, "&aq=f&aqi=&oq=&cad=h&hl=en&source=hp"), false, proxy, false, 1024000, "text/html", null);
					// The stored URL omits the extra parameters appended to the actual request.
					url.GoogleResultsUrl = searchUrl;
					// A 302 Found is treated as a block; when a proxy was used it is flagged
					// Blocked. Any other non-200 status records a connection error; both cases set
					// GoogleDuplicationResultsError before throwing.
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
								url.GoogleResults = 0;
							}
							else
							{
								CQ page = CQ.Create(content);
								CQ resultStats = page.Select("#resultStats");
								// Without a #resultStats element, the count falls back to the
								// number of list items under #search.
								if (resultStats.Length == 0)
								{
									resultStats = page.Select("#search li");
									url.GoogleResults = resultStats.Length;
								}
								else
								{
									statsText = resultStats[0].InnerText;
									// The text before "(" is kept and every character except
									// digits and dots removed, e.g. "About 1,230 results (0.42
									// seconds)" gives "1230". If parsing fails, GoogleResults
									// keeps its previous value.
									int bracketIndex = statsText.IndexOf("(", StringComparison.OrdinalIgnoreCase);
									string countText = statsText;
									if (bracketIndex > -1)
									{
										countText = statsText.Substring(0, bracketIndex);
									}
									if (long.TryParse(Regex.Replace(countText, "[^.0-9]", ""), out count))
									{
										url.GoogleResults = count;
									}
									resultLinks = page.Select("#search h3 a");
									if (resultLinks.Length != 0)
									{
										url.GoogleDuplicateContentUrls = new List<string>(10);
										foreach (IDomObject link in resultLinks)
										{
											if (!link.HasAttribute("href"))
											{
												continue;
											}
											string attribute = link.GetAttribute("href");
											if (string.IsNullOrEmpty(attribute))
											{
												continue;
											}
											// Links without "/url?" are kept only if they start
											// with http; redirect links are resolved by prefixing
											// the Google host and reading the q parameter, or url
											// when q is empty.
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
												if (!Uri.TryCreate(string.Concat("https://www.google.com", attribute), UriKind.RelativeOrAbsolute, out uri) || string.IsNullOrEmpty(uri.Query))
												{
													continue;
												}
												NameValueCollection nameValueCollection = HttpUtility.ParseQueryString(uri.Query);
												string target = nameValueCollection["q"];
												if (string.IsNullOrEmpty(target))
												{
													target = nameValueCollection["url"];
													if (string.IsNullOrEmpty(target))
													{
														continue;
													}
													url.GoogleDuplicateContentUrls.Add(target.Trim());
												}
												else
												{
													url.GoogleDuplicateContentUrls.Add(target.Trim());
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

		/// <summary>
		/// Collapses each run of whitespace to one space without trimming, e.g. "  a\n\tb " becomes
		/// " a b "; null input or a result of one lone space returns null.
		/// </summary>
		internal static string RemoveWhiteSpace(string value)
		{
			if (value == null)
			{
				return null;
			}
			StringBuilder stringBuilder = new StringBuilder();
			bool lastWasSpace = false;
			for (int i = 0; i < value.Length; i++)
			{
				char chr = value[i];
				if (char.IsWhiteSpace(chr))
				{
					if (!lastWasSpace)
					{
						stringBuilder.Append(' ');
						lastWasSpace = true;
					}
				}
				else
				{
					stringBuilder.Append(chr);
					lastWasSpace = false;
				}
			}
			string result = stringBuilder.ToString();
			if (result == " ")
			{
				return null;
			}
			return result;
		}

		/// <summary>
		/// Case-insensitive substring match, so "cookie" excludes any node containing "Cookies".
		/// </summary>
		private bool ContainsExcludePhrase(string text)
		{
			if (this.ExcludedPhrases.Count == 0)
			{
				return false;
			}
			foreach (string excludedPhrase in this.ExcludedPhrases)
			{
				if (text.IndexOf(excludedPhrase, StringComparison.OrdinalIgnoreCase) <= -1)
				{
					continue;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the raw file text, creating an empty file first if needed.
		/// </summary>
		public static string Fetch()
		{
			CreateFile();
			return File.ReadAllText(FilePath());
		}

		/// <summary>
		/// Overwrites the file with the trimmed, lower-cased phrases, one per line, skipping
		/// empties and repeats; e.g. "Foo", " foo " and "" store only "foo".
		/// </summary>
		public static void Save(string[] words)
		{
			CreateFile();
			StringBuilder stringBuilder = new StringBuilder();
			List<string> saved = new List<string>();
			foreach (string phrase in words)
			{
				string lower = phrase.Trim().ToLower();
				if (string.IsNullOrEmpty(lower) || saved.Contains(lower))
				{
					continue;
				}
				stringBuilder.AppendLine(lower);
				saved.Add(lower);
			}
			File.WriteAllText(FilePath(), stringBuilder.ToString());
		}

		private static void CreateFile()
		{
			string path = FilePath();
			if (File.Exists(path))
			{
				return;
			}
			// The stream from File.Create is disposed at once, so the empty file is not left open
			// for the read or write that follows.
			using (File.Create(path))
			{
			}
		}

		private static string FilePath()
		{
			return Path.Combine(DuplicateContentChecker.LocalStoragePath, DuplicateContentChecker.FileName);
		}
	}
}
