/*
 * Measures how readable and how positive or negative the visible text of a parsed HTML page is,
 * and picks its top ten keywords. The static constructor loads a word-score list, a stop-word list
 * and a list of entity strings from embedded resources, and builds the easy-word list; every
 * instance then only reads these. CheckHtml is the entry point: it strips headings, paragraphs and
 * list items to plain text and passes each through BuildText to GetSentences, which splits
 * sentences and words and adds to the instance counters. The score properties apply their formulas
 * to those counters on each read. CheckHtml only ever adds to the counters, so repeated calls on
 * one instance accumulate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

using CsQuery;

using AltaRio.Core.Keywords;

namespace AltaRio.Core.Scrapers
{
    /// <summary>
    /// Internal class with an internal constructor, so only this assembly creates instances. All
    /// counters live on the instance and grow with each CheckHtml call, so a page scored on its own
    /// needs a new instance.
    /// </summary>
    class ReadabilityCheckerCsQuery
    {
        private static readonly char[] SplitChars = { '?', '!' };

	    private readonly Regex _syllablePattern = new Regex(@"[aeiouy]+", RegexOptions.Compiled);
	    private readonly Regex _syllableExtendedPattern = new Regex(@"[aeiouy][^aeiouy]e$", RegexOptions.Compiled);

	    private static Regex SentenceSplitRegex = new Regex(@"['""A-Za-z0-9][^\s](\.|\!|\?)(?!\w)", RegexOptions.Multiline | RegexOptions.Compiled);
	    private readonly Regex _periodSplitPattern = new Regex("\\.(?!\\d)", RegexOptions.Compiled);

	    /// <summary>
	    /// Runs once, before the first instance is created or any static member is used. Each of
	    /// the three resources is looked up by manifest name in this class's own assembly. If a
	    /// name does not match, GetManifestResourceStream returns null and the StreamReader
	    /// constructor throws, so the type fails to initialize and every later use of the class
	    /// throws TypeInitializationException.
	    /// </summary>
	    static ReadabilityCheckerCsQuery()
	    {
		    MultiSpaceRegex = new Regex(@"\s+");
		    // EasyWordList is built here, so it exists before any GetSentences call looks words up
		    // in it.
		    BuildEasyWords();

		    // The sentiment list has one row per line, each holding a word and an integer score
		    // separated by a tab.
		    using (var stream = Assembly.GetAssembly(typeof(ReadabilityCheckerCsQuery)).GetManifestResourceStream("AltaRio.Core.Files.AFINN111.txt"))
			{
				// StreamReader decodes as UTF-8 by default and switches encoding if the resource
				// starts with a byte order mark.
				var reader = new StreamReader(stream);
				var fileText = reader.ReadToEnd();
				// Splits on CRLF first. If that yields a single piece, the text is taken to use LF
				// endings and is split again on LF. For "word1\t2\nword2\t-1", the CRLF split
				// gives one piece and the LF split gives two rows. RemoveEmptyEntries drops blank
				// lines and the empty piece after a final newline. A file with a single line gives
				// one row either way.
				var data = fileText.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
				if (data.Length == 1) data = fileText.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
				// The default comparer is ordinal and case-sensitive. GetSentences looks up
				// lowercased words, so only lowercase keys can match.
				_sentimentWords = new Dictionary<string, int>();
				foreach (var row in data)
				{
					// Trim removes surrounding whitespace, such as a carriage return left over
					// after the LF split, before the tab split. Column 0 becomes the key and
					// column 1 the score; any further columns are ignored.
					var columns = row.Trim().Split('\t');
					// Each row has preconditions: a row without a tab makes columns[1] throw
					// IndexOutOfRangeException, and a non-integer score makes int.Parse throw
					// FormatException. A repeated word makes Add throw ArgumentException. Any of
					// these fails type initialization. int.Parse reads the score with the current
					// culture.
					_sentimentWords.Add(columns[0], int.Parse(columns[1]));
				}
			}

			// The stop-word list holds one word per line and is split by the same CRLF-then-LF
			// rule as the sentiment list.
			using (var stream = Assembly.GetAssembly(typeof(ReadabilityCheckerCsQuery)).GetManifestResourceStream("AltaRio.Core.Files.StopWords.txt"))
			{
				var reader = new StreamReader(stream);
				var fileText = reader.ReadToEnd();
				var data = fileText.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
				if (data.Length == 1) data = fileText.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
				// Unlike the sentiment dictionary, a HashSet ignores repeated lines instead of
				// throwing. Lines are not trimmed, so an entry must carry no surrounding spaces to
				// equal the trimmed words it is compared with.
				_stopWords = new HashSet<string>();
				foreach (var word in data) _stopWords.Add(word);
			}

			// The entity list holds one string per line. GetSentences deletes each of these
			// strings from every word, wherever it occurs inside the word.
			using (var stream = Assembly.GetAssembly(typeof(ReadabilityCheckerCsQuery)).GetManifestResourceStream("AltaRio.Core.Files.HtmlEntities.txt"))
			{
				var reader = new StreamReader(stream);
				var fileText = reader.ReadToEnd();
				var data = fileText.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
				if (data.Length == 1) data = fileText.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
				// Entries are kept exactly as written, case included, and are removed from words
				// only in that exact form.
				_htmlEntities = new HashSet<string>();
				foreach (var entity in data) _htmlEntities.Add(entity);
			}
	    }

        /// <summary>
        /// Starts an empty occurrence map for this instance; every counter begins at zero.
        /// </summary>
        internal ReadabilityCheckerCsQuery()
        {
            Words = new Dictionary<string, int>();
        }

        #region "Word Occurrences"
        /// <summary>
        /// CheckHtml fills Word1 to Word10 with the keywords at positions 0 to 9 of the sequence
        /// KeywordAnalyzer returns, in that order. A slot past the number of keywords is set to
        /// null. If CheckHtml finds no text at all, the slots keep whatever they held before.
        /// </summary>
        public string Word1 { get; set; }
        public string Word2 { get; set; }
        public string Word3 { get; set; }
        public string Word4 { get; set; }
        public string Word5 { get; set; }
        public string Word6 { get; set; }
        public string Word7 { get; set; }
        public string Word8 { get; set; }
        public string Word9 { get; set; }
        public string Word10 { get; set; }
        #endregion

        /// <summary>
        /// Reads a whole parsed page into the counters in three phases. First, headings and then p
        /// and li elements are stripped and counted. Next, keywords are extracted from the text
        /// collected in the first phase. Last, only if no word has been counted yet on this
        /// instance, every bare text node is counted instead.
        /// </summary>
        internal void CheckHtml(CQ cs, Encoding encoding)
        {
            // Returns before any state is touched, so the counters and keyword slots keep their
            // earlier values.
            if(cs == null || cs.Length == 0) return;
			_encoding = encoding;

			// Collects each element's plain text in its original case, one element per line, as
			// input for keyword analysis. The counting uses a separate lowercased copy.
			var textBuilder = new StringBuilder();
            // Any exception raised while selecting or counting lands in the empty catch below,
            // including an OverflowException from the checked counters in GetSentences. Counts
            // already added stay, the remaining elements of both phases are skipped, and the
            // method carries on with the text gathered so far.
            try
            {
				// One selector picks all six heading levels.
				var headers = cs.Select("h1,h2,h3,h4,h5,h6");
				if (headers != null && headers.Length > 0)
				{
					// Each calls the lambda synchronously for every element, so textBuilder and
					// the counters are fully updated before the paragraph phase starts.
					headers.Each(h =>
					{
						// InnerHTML keeps nested markup. StripHtml turns each tag into a space and
						// decodes entities, so "<b>Fast</b> &amp; cheap" becomes " Fast  & cheap".
						var plainText = StripHtml(h.InnerHTML);
						// StripHtml returns whitespace-only text unchanged, so an element holding
						// only spaces passes this check. It is appended and reaches BuildText,
						// which finds no word and returns false.
						if (!string.IsNullOrEmpty(plainText))
						{
							// Every element with non-empty text is appended, even one that turns
							// out to hold no sentence.
							textBuilder.AppendLine(plainText);
							// The text is lowercased with current-culture rules before counting,
							// because the lists are looked up with lowercase keys.
							var sentencesFound = BuildText(plainText.ToLower());
							// A heading counts only if at least one of its sentences held a word
							// that survived cleaning. A heading holding only "42" adds nothing,
							// because numbers are skipped.
							if (sentencesFound) HeaderCount = checked(HeaderCount + 1);
						}
					});
				}

				// Runs after all headings and treats each element the same way. An li that
				// contains a p is selected along with that p, so the p's text is counted once for
				// each of them.
				var paragraphs = cs.Select("p,li");
				if (paragraphs != null && paragraphs.Length > 0)
				{
					paragraphs.Each(p =>
					{
						var plainText = StripHtml(p.InnerHTML);
						if (!string.IsNullOrEmpty(plainText))
						{
							textBuilder.AppendLine(plainText);
							var sentencesFound = BuildText(plainText.ToLower());
							// Here success raises ParagraphCount rather than HeaderCount, so a
							// list item counts as a paragraph.
							if (sentencesFound) ParagraphCount = checked(ParagraphCount + 1);
						}
					});
				}
            }
            catch
            {
            }

	        string fullText;
	        // The builder is empty when no heading, paragraph or list item had text, or when an
	        // exception struck before the first append. Keywords then come from the body's
	        // InnerText, or from the first top-level node when there is no body element. Example:
	        // a page whose text sits only in div elements gets its keywords from the body text.
	        if (textBuilder.Length == 0)
	        {
		        if (cs.Select("body").Length > 0) fullText = cs.Select("body")[0].InnerText;
		        else fullText = cs.Length > 0 ? cs[0].InnerText : string.Empty;
	        }
	        else
	        {
		        fullText = textBuilder.ToString();
	        }

	        // Keyword analysis is skipped for empty text, so Word1 to Word10 keep their earlier
	        // values.
	        if (!string.IsNullOrEmpty(fullText))
	        {
		        var keywordAnalyzer = new KeywordAnalyzer();
		        // A new analyzer is used for each call. It receives the whole collected text
		        // lowercased, with one element per line.
		        var keywordAnalysis = keywordAnalyzer.Analyze(fullText.ToLower());

		        // Skip(n).Take(1).FirstOrDefault() yields the item at index n, or null when the
		        // sequence has n items or fewer; ?.Word then gives null instead of throwing. With
		        // three keywords, Word1 to Word3 are filled and Word4 to Word10 become null.
		        this.Word1 = keywordAnalysis.Keywords.Take(1).FirstOrDefault()?.Word;
		        this.Word2 = keywordAnalysis.Keywords.Skip(1).Take(1).FirstOrDefault()?.Word;
		        this.Word3 = keywordAnalysis.Keywords.Skip(2).Take(1).FirstOrDefault()?.Word;
		        this.Word4 = keywordAnalysis.Keywords.Skip(3).Take(1).FirstOrDefault()?.Word;
		        this.Word5 = keywordAnalysis.Keywords.Skip(4).Take(1).FirstOrDefault()?.Word;
		        this.Word6 = keywordAnalysis.Keywords.Skip(5).Take(1).FirstOrDefault()?.Word;
		        this.Word7 = keywordAnalysis.Keywords.Skip(6).Take(1).FirstOrDefault()?.Word;
		        this.Word8 = keywordAnalysis.Keywords.Skip(7).Take(1).FirstOrDefault()?.Word;
		        this.Word9 = keywordAnalysis.Keywords.Skip(8).Take(1).FirstOrDefault()?.Word;
		        this.Word10 = keywordAnalysis.Keywords.Skip(9).Take(1).FirstOrDefault()?.Word;
	        }

	        // WordCount is the running total for the instance, so this fallback runs only when
	        // neither this call nor an earlier one counted a word. Example: a page with text only
	        // in div and span elements counts nothing in the first phase, so its text is counted
	        // here.
	        if (WordCount == 0)
	        {
		        // Takes the direct child nodes of every element and keeps only the text nodes, so
		        // each piece of text is reached through its immediate parent element. The filter
		        // checks node type only, so text under any kind of element is included.
		        var textNodes = new CQ(cs.Select("*").Contents().Where(item => item.NodeType == NodeType.TEXT_NODE));
				foreach (var textNode in textNodes)
		        {
			        var text = DuplicateContentChecker.RemoveWhiteSpace(textNode.NodeValue);
			        // Nodes left empty by DuplicateContentChecker.RemoveWhiteSpace are skipped.
			        if (string.IsNullOrEmpty(text)) continue;
			        // StripHtml removes any tag-like text and decodes entities; a node left empty
			        // by this is skipped.
			        var plainText = StripHtml(text);
			        if (string.IsNullOrEmpty(plainText)) continue;
			        var sentencesFound = BuildText(plainText.ToLower());
			        // In this fallback each text node that yields a sentence counts as one
			        // paragraph. A div whose text is split by a link into two text nodes therefore
			        // counts as two. Nothing from this pass is added to the keyword text.
			        if (sentencesFound) ParagraphCount = checked(ParagraphCount + 1);
		        }
	        }
        }

        
        #region "Counts"
        #region "Properties"

        
        /// <summary>
        /// Counts words that NumberOfSyllables rates above two syllables. "beautiful" counts: it
        /// has three vowel runs, eau, i and u.
        /// </summary>
        internal int ComplexWordCount { get; private set; }

        
        /// <summary>
        /// Counts words found as keys in EasyWordList. The lookup is case-sensitive, and the words
        /// being looked up are lowercase.
        /// </summary>
        internal int EasyWordCount { get; private set; }

        
        /// <summary>
        /// Counts tokens that survived cleaning and were not numeric. Stop words are included.
        /// </summary>
        internal int WordCount { get; private set; }

        
        /// <summary>
        /// Derived on each read as the words not found in EasyWordList: 100 words with 70 easy ones
        /// give 30.
        /// </summary>
        internal int DifficultWordCount { get { return checked(WordCount - EasyWordCount); } }

        
        /// <summary>
        /// Sum of NumberOfSyllables over all counted words. Because it is a double, SyllableCount /
        /// WordCount is a floating-point division.
        /// </summary>
        internal double SyllableCount { get; private set; }

        
        /// <summary>
        /// Counts p and li elements with at least one sentence or, in CheckHtml's text-node
        /// fallback, text nodes with at least one sentence.
        /// </summary>
        internal int ParagraphCount { get; private set; }

        
        /// <summary>
        /// Counts h1 to h6 elements with at least one sentence.
        /// </summary>
        internal int HeaderCount { get; private set; }

        
        /// <summary>
        /// Counts sentences holding at least one counted word, summed over all GetSentences calls.
        /// A piece of text with no sentence-ending punctuation counts as one sentence.
        /// </summary>
        internal int SentenceCount { get; private set; }
        #endregion

        #region "Reading Time, Sentiment and Scores"

        
        /// <summary>
        /// Sum of the scores of every word occurrence found in the sentiment list, so a word
        /// repeated three times adds its score three times. The setter is internal, so other code
        /// in the assembly can overwrite the total.
        /// </summary>
        internal int SentimentScore { get; set; }

        
        /// <summary>
        /// Number of word occurrences with a negative score.
        /// </summary>
        internal int SentimentNegativeWords { get; set; }

        
        /// <summary>
        /// Number of word occurrences with a positive score.
        /// </summary>
        internal int SentimentPositiveWords { get; set; }

        
        /// <summary>
        /// Number of all occurrences found in the sentiment list, including words scored zero, so
        /// it can exceed the positive and negative counts combined.
        /// </summary>
        internal int SentimentWords { get; set; }

        
        /// <summary>
        /// Assumes 200 words per minute: 450 words give 2.25 minutes, which is 135 seconds, shown
        /// as "02:15". The format holds only the minutes and seconds fields of the TimeSpan, with
        /// two-digit minutes. Fractional seconds are dropped, so 7 words (2.1 s) show "00:02".
        /// </summary>
        internal string ReadingTime
        {
            get
            {
                if (this.WordCount == 0)
                {
                    // Zero words return "0:00", which has a one-digit minute, unlike the formatted
                    // case.
                    return "0:00";
                }
                var timeSpan = TimeSpan.FromSeconds((this.WordCount / 200d) * 60);
                return timeSpan.ToString("mm\\:ss");
            }
        }

        
        /// <summary>
        /// Reads the sign of SentimentScore: a total of -2 gives "Negative", and 0 gives "Neutral".
        /// </summary>
        internal string Sentiment
        {
            get
            {
                return this.SentimentScore > 0 ? "Positive" : this.SentimentScore < 0 ? "Negative" : "Neutral";
            }
        }

        
        internal double AverageSyllablesPerWord
        {
            get
            {
                return GetAverageSyllablesPerWord();
            }
        }

        
        internal double AverageWordsPerSentence
        {
            get
            {
                return GetAverageWordsPerSentence();
            }
        }

        
        /// <summary>
        /// Computed from the counters on each read. It returns 0 when either count is zero, because
        /// the double divisions would otherwise give infinity or NaN rather than throw. Example
        /// with 100 words, 5 sentences and 150 syllables: 206.835 − 1.015 × 20 − 84.6 × 1.5 =
        /// 206.835 − 20.3 − 126.9 = 59.635. Higher values mean easier text.
        /// </summary>
        internal double FleschKincaidReadingEaseScore
        {
            get
            {
                if (this.WordCount == 0)
                {
                    return 0;
                }
                if (this.SentenceCount == 0)
                {
                    return 0;
                }

                return 206.835 - (1.015 * ((double)WordCount / SentenceCount)) - 84.6 * (SyllableCount / WordCount);
            }
        }

        
        /// <summary>
        /// Uses the same zero guards. With 100 words, 5 sentences and 150 syllables: 0.39 × 20 +
        /// 11.8 × 1.5 − 15.59 = 7.8 + 17.7 − 15.59 = 9.91.
        /// </summary>
        internal double FleschKincaidGradeLevel
        {
            get
            {
                if (this.WordCount == 0)
                {
                    return 0;
                }
                if (this.SentenceCount == 0)
                {
                    return 0;
                }

                return (0.39 * ((double)WordCount / SentenceCount)) + (11.8 * (SyllableCount / WordCount)) - 15.59;
            }
        }

        
        /// <summary>
        /// Multiplies 0.4 by the sum of words per sentence and the percentage of complex words.
        /// With 100 words, 5 sentences and 10 complex words: 0.4 × (20 + 10) = 12. Returns 0 when
        /// either count is zero.
        /// </summary>
        internal double GunningFogScore
        {
            get
            {
                if (this.WordCount == 0)
                {
                    return 0;
                }
                if (this.SentenceCount == 0)
                {
                    return 0;
                }

                return 0.4 * (((double)WordCount / SentenceCount) + 100d * ComplexWordCount / WordCount);
            }
        }

        
        /// <summary>
        /// Difficult words are those missing from EasyWordList. Returns 0 when either count is
        /// zero.
        /// </summary>
        internal double DaleChall
        {
            get
            {
                if (this.WordCount == 0)
                {
                    return 0;
                }
                if (this.SentenceCount == 0)
                {
                    return 0;
                }

                // With 100 words, 5 sentences and 30 difficult words: the percentage is 30, part1
                // = 0.1579 × 30 = 4.737, part2 = 0.0496 × 20 = 0.992, and the raw score is 5.729.
                double percentDifficultWords = (double)DifficultWordCount / WordCount * 100;
                double part1 = 0.1579 * percentDifficultWords;
                double part2 = 0.0496 * ((double)WordCount / SentenceCount);
                double rawScore = part1 + part2;

                // The offset applies only above 5 percent, so exactly 5 percent keeps the raw
                // score. The example above becomes 5.729 + 3.6365 = 9.3655.
                if (percentDifficultWords > 5) rawScore += 3.6365;

                return rawScore;
            }
        }

        
        /// <summary>
        /// Scales the complex-word count to 30 sentences, takes its square root and adds 3. Ten
        /// complex words over 5 sentences give √60 + 3 ≈ 10.75. Returns 0 when either count is
        /// zero.
        /// </summary>
        internal double SmogIndex
        {
            get
            {
                if (this.WordCount == 0)
                {
                    return 0;
                }
                if (this.SentenceCount == 0)
                {
                    return 0;
                }

                return Math.Sqrt(this.ComplexWordCount * 30d / SentenceCount) + 3;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Replaces each tag with one space, so neighbouring words do not merge: "a&lt;br&gt;b"
        /// becomes "a b". The lazy pattern ends each match at the nearest "&gt;", and (.|\n) lets a
        /// tag span lines. A "&lt;" with no later "&gt;" stays as text. Entities are decoded after
        /// stripping, so "&amp;lt;b&amp;gt;" survives as the literal text "&lt;b&gt;". Null or
        /// empty input yields an empty string, and a whitespace-only result is returned without
        /// decoding.
        /// </summary>
        internal static string StripHtml(string inputString)
        {
            var result = string.IsNullOrEmpty(inputString) ? string.Empty : Regex.Replace(inputString, @"<(.|\n)*?>", " ");
            return string.IsNullOrWhiteSpace(result) ? result : System.Web.HttpUtility.HtmlDecode(result);
        }

        /// <summary>
        /// Maps the right single quotation mark, whether raw or written as its numeric entity, to
        /// an ASCII apostrophe. "don’t" thus becomes "don't" and can match list keys written with
        /// apostrophes. Null input throws NullReferenceException; GetSentences checks for null and
        /// empty first.
        /// </summary>
        internal static string ReplaceSpecialCharacters(string inputString)
        {
			return inputString.Replace("’", "'").Replace("&#8217;", "'");
        }

        /// <summary>
        /// Returns 1, not 0, when no sentence was counted, unlike the score properties, which
        /// return 0 in that case. For 100 words in 5 sentences it returns 20.
        /// </summary>
        private double GetAverageWordsPerSentence()
        {
            if (this.SentenceCount > 0)
            {
                return ((double)this.WordCount / this.SentenceCount);
            }
            return 1;
        }

        /// <summary>
        /// Likewise returns 1 when no word was counted. For 150 syllables over 100 words it returns
        /// 1.5.
        /// </summary>
        private double GetAverageSyllablesPerWord()
        {
            if (this.WordCount > 0)
            {
                return this.SyllableCount / this.WordCount;
            }
            return 1;
        }

        private int GetSyllableCountOld(string wordToCheck)
        {
	        if (wordToCheck.IndexOfAny(new[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' }) > -1) return 0;
	        if (wordToCheck.Length == 1 || wordToCheck.IndexOfAny(new[] { 'a', 'i' }) == -1) return 0;
	        if (wordToCheck.Length <= 3 || (wordToCheck.Length == 4 && wordToCheck.EndsWith("e"))) return 1;

	        var count = _syllablePattern.Matches(wordToCheck).Count;
	        if (wordToCheck.EndsWith("es") || wordToCheck.EndsWith("se") || (wordToCheck.EndsWith("e") && _syllableExtendedPattern.IsMatch(wordToCheck))) count--;
	        if (count > 2) this.ComplexWordCount = checked(this.ComplexWordCount + 1);

	        return (count == 1) ? 1 : count;
        }

        /// <summary>
        /// Counts the sentences, words, syllables and sentiment found in the inputText.
        /// </summary>
        /// <param name="inputText">Any string where a sentence check is required</param>
        /// <returns>Returns true if at least one sentence was found in inputText</returns>
        private bool GetSentences(string inputText)
        {
	        // Null or empty input returns false and counts nothing.
	        if (string.IsNullOrEmpty(inputText)) return false;
	        // Apostrophes are normalized before splitting, so a contraction matches list keys
	        // whichever quote mark it was written with.
	        var cleanInputText = ReplaceSpecialCharacters(inputText);

			// Holds the sentences with a counted word found in this call; they are added to
			// SentenceCount only at the end.
			int sentenceCount = 1;
	        // Splits at a whitespace run that is preceded by a quote, apostrophe, letter or digit
	        // followed by ".", "!" or "?", and that is followed by a word character. The
	        // lookarounds keep the punctuation on the earlier sentence. "it rained. we left! ok"
	        // gives "it rained.", "we left!" and "ok". "mr. smith" also splits in two, while
	        // 'said." next' does not split, because the quote comes after the period.
	        var sentences = Regex.Split(cleanInputText, @"(?<=['""A-Za-z0-9][\.\!\?])\s+(?=\w)");
	        if(sentences.Length > 0) sentenceCount = 0;
			for (var i = 0; i < sentences.Length; i++)
	        {
		        var sentence = sentences[i];
		        // Whitespace-only pieces are neither words nor sentences.
		        if (string.IsNullOrEmpty(sentence.Trim())) continue;
		        // Only the space character separates words. A tab or newline between two words
		        // leaves them in one token, and the later trims only touch its ends.
		        var words = sentence.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				// Becomes true on the first token that survives cleaning and the numeric check.
				var sentenceIsValid = false;
		        for (var j = 0; j < words.Length; j++)
		        {
			        var word = words[j];
			        if (string.IsNullOrEmpty(word)) continue;
			        // Every token is lowercased and trimmed, so list lookups always see the same
			        // form.
			        word = word.ToLower().Trim();
			        // Deletes every entry of the entity list wherever it occurs in the word, one
			        // entry after another in set order. With an entry "&nbsp;", "end&nbsp;"
			        // becomes "end". The whole set is scanned for every word.
			        word = _htmlEntities.Aggregate(word, (current, entity) => current.Replace(entity, string.Empty));
			        // Strips punctuation from both ends, then whitespace: "(hello)," becomes
			        // "hello". Inner marks stay, so "don't" and "well-known" keep theirs.
			        var processedWord = Trim(word).Trim();
			        // Numbers are dropped before any counting; IsNumeric accepts forms such as
			        // "1,000", "3.5" and "1e3". A token made only of punctuation, such as "--",
			        // trims to empty and is dropped as well.
			        if (string.IsNullOrEmpty(processedWord) || IsNumeric(processedWord)) continue;

			        // Check the sentiment score for this word
			        if (_sentimentWords.ContainsKey(processedWord))
			        {
				        // Every occurrence counts: a word scored 3 that appears twice adds 6 to
				        // SentimentScore and 2 each to SentimentPositiveWords and SentimentWords.
				        var score = _sentimentWords[processedWord];
				        SentimentScore = checked(SentimentScore + score);
						// A score of 0 adds to neither side but still counts in SentimentWords.
						if (score < 0) SentimentNegativeWords = checked(SentimentNegativeWords + 1);
				        if (score > 0) SentimentPositiveWords = checked(SentimentPositiveWords + 1);
						SentimentWords = checked(SentimentWords + 1);
			        }

			        // Stop words are left out of the occurrence map only; they still count as
			        // words, syllables, sentiment and sentence content. The first sighting of a
			        // word stores 1, and later ones add 1.
			        if (!_stopWords.Contains(processedWord))
			        {
				        if (Words.ContainsKey(processedWord))
				        {
					        var occurrenceCount = Words[processedWord];
					        Words[processedWord] = checked(occurrenceCount + 1);
				        }
				        else
				        {
					        Words.Add(processedWord, 1);
				        }
			        }

			        // Any one surviving word makes its sentence count.
			        sentenceIsValid = true;
			        // EasyWordCount feeds DifficultWordCount and through it the Dale-Chall score.
			        if (EasyWordList.ContainsKey(processedWord)) EasyWordCount = checked(EasyWordCount + 1);
			        WordCount = checked(WordCount + 1);
			        // NumberOfSyllables returns at least 1, so every counted word adds at least
			        // one syllable.
			        var syllables = NumberOfSyllables(processedWord);
			        // Complex means more than two syllables after the syllable rules. "running"
			        // has runs u and i and an n before "ing", giving 2, so it is not complex.
			        if (syllables > 2) ComplexWordCount = checked(ComplexWordCount + 1);
			        SyllableCount += syllables;
		        }

		        if (sentenceIsValid) sentenceCount = checked(sentenceCount + 1);
	        }

	        // Returns false with no counter changed. Every counter update above happens only for a
	        // word that also marks its sentence valid.
	        if (sentenceCount == 0) return false;
	        // Adds this call's sentences to the instance total; "it rained. we left!" adds 2.
	        this.SentenceCount = checked(this.SentenceCount + sentenceCount);
	        return true;
        }

        /// <summary>
        /// Return bool if the string is a number
        /// </summary>
        /// <param name="expression">A string which needs to be query for number</param>
        /// <returns>Returns true if string is a number</returns>
        private static bool IsNumeric(string expression)
        {
            // Uses invariant culture, so "." is the decimal mark and "," a group separator
            // whatever the machine's settings. NumberStyles.Any also allows signs, exponents,
            // parentheses and surrounding spaces. Tokens such as "1st" or "12px" are not numeric
            // and are counted as words.
            return Double.TryParse(expression, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out _);
        }

		/// <summary>
		/// Estimates the syllables in a lowercase word by counting vowel runs, with y as a vowel,
		/// and then adjusting for endings; the result is never below 1. Uppercase letters are not
		/// treated as vowels. Before counting, the Replace chain shortens ome to um, ime to im, ine
		/// to in, ely to ly, ure to ur and ery to ry, and lengthens imn to imen. For example,
		/// "figures" becomes "figurs", whose runs i and u give 2.
		/// </summary>
		public int NumberOfSyllables(string word)
		{
			int numSyls = 0;

			// lastWasVowel makes a run of adjacent vowels count only once.
			bool lastWasVowel = false;

			//Here's our morphemes
			string w = word.Replace("ome", "um")  //welcome, income
				.Replace("ime", "im")  //time
				.Replace("imn", "imen")
				.Replace("ine", "in")  //define
				.Replace("ely", "ly")  //entirely
				.Replace("ure", "ur")  //figures
				.Replace("ery", "ry"); //wintery

			//For each letter in the word
			for (int i = 0; i < w.Length; i++)
			{
				//If it's a vowel, we have a syllable
				if (IsVowel(w[i]))
				{
					//Increment the syllables, unless we just read a vowel
					if (!lastWasVowel)
					{
						// A syllable is counted only where a vowel run starts: "beautiful" has the
						// runs eau, i and u, so it counts 3.
						numSyls++;
					}
					lastWasVowel = true;
				}
				else
				{
					lastWasVowel = false;
				}
			}

			// A vowel just before "ing" merges with the i into one run, so a syllable is added
			// back. "seeing" has one run, eei, and becomes 2. "hiking" has k before "ing" and
			// stays at 2.
			if (w.EndsWith("ing") || w.EndsWith("ings"))
			{
				// Words of four letters or fewer, such as "king", skip this check.
				if (w.Length > 4)
				{
					if (IsVowel(w[w.Length - 4]))
						numSyls++;
				}
			}

			//Silent 'e' at the end
			if (w.EndsWith("e") && !w.EndsWith("le"))
			{
				// A final e is taken as silent unless the word ends in "le": "cake" drops from 2
				// to 1, while "table" keeps a and e as 2.
				numSyls--;
			}
			// For a word ending in "es" with a vowel four places from the end, another syllable is
			// removed. "makes" counts a and e as 2, and w[1] is a, so it ends at 1.
			if (w.EndsWith("es") && w.Length > 4)
			{
				if (IsVowel(w[w.Length - 4]))
					numSyls--;
			}
			// The same rule applies to "e's": "make's" counts 2, and w[1] is a, so it ends at 1.
			if (w.EndsWith("e's") && w.Length > 5)
			{
				if (IsVowel(w[w.Length - 5]))
					numSyls--;
			}
			//Ends with -ed, but not -ted or -ded
			if (w.EndsWith("ed") && !w.EndsWith("ted") && !w.EndsWith("ded"))
			{
				// A final "ed" is taken as silent unless it follows t or d: "jumped" drops from 2
				// to 1, while "wanted" keeps 2.
				numSyls--;
			}

			// The subtractions can bring the count to 0 or below, and a word with no vowel counts
			// 0; both cases return 1. "the" counts e, loses it as a final e, and returns 1.
			if (numSyls <= 0)
				return 1;
			else
				return numSyls;
		}

		/// <summary>
		/// Only lowercase a, e, i, o, u and y count as vowels.
		/// </summary>
		public bool IsVowel(char c)
		{
			switch (c)
			{
				case 'a':
				case 'e':
				case 'i':
				case 'o':
				case 'u':
				case 'y':
					return true;
				default:
					return false;
			}
		}

        /// <summary>
        /// Returns GetSentences' result, which is true when at least one sentence held a counted
        /// word. CheckHtml uses it to decide whether the element adds to HeaderCount or
        /// ParagraphCount.
        /// </summary>
        private bool BuildText(string text)
        {
            return this.GetSentences(text);
        }

		/// <summary>
		/// Strips the listed marks from both ends only, continuing until a character not in the
		/// list: "#tag!!" becomes "tag" and "dogs'" becomes "dogs", while inner marks remain.
		/// </summary>
		private static string Trim(string word)
		{
			return word.Trim(' ', '.', '\'', '?', '/', '>', '<', '$', '!', '@', '%', '^', '*', '&', '+', ',', ';', ':', '"', '(', ')', '{', '}', '[', ']', '|', '-', '#');
		}

		/// <summary>
		/// Only key presence matters; every value is 0. BuildEasyWords builds it once with the
		/// default case-sensitive comparer, and afterwards it is only read.
		/// </summary>
		private static Dictionary<string, int> EasyWordList { get; set; }
		private static List<string> StopWords { get; set; }

		/// <summary>
		/// Holds the occurrence count of each cleaned, lowercased word that is not a stop word,
		/// accumulated over every CheckHtml call on this instance.
		/// </summary>
		private readonly Dictionary<string, int> Words;
		/// <summary>
		/// Filled once by the static constructor and shared by all instances, which only read it.
		/// </summary>
		private static readonly HashSet<string> _stopWords;
		private static Regex MultiSpaceRegex = new Regex("\\s+");

		/// <summary>
		/// Maps each word to its integer score; loaded once from the embedded list.
		/// </summary>
		private static readonly Dictionary<string, int> _sentimentWords;

		/// <summary>
		/// Holds the strings that are deleted from every word before it is trimmed and counted.
		/// </summary>
		private static readonly HashSet<string> _htmlEntities;

		private Encoding _encoding;

		/// <summary>
		/// The collection initializer calls Add for each pair, so a repeated key throws
		/// ArgumentException and fails type initialization; keys must stay unique. GetSentences
		/// tests membership with lowercase words.
		/// </summary>
		private static void BuildEasyWords()
	    {
		    EasyWordList = new Dictionary<string, int>
		    {
			    { "a", 0 },
			    { "able", 0 },
			    { "aboard", 0 },
			    { "about", 0 },
			    { "above", 0 },
			    { "absent", 0 },
			    { "accept", 0 },
			    { "accident", 0 },
			    { "account", 0 },
			    { "ache", 0 },
			    { "aching", 0 },
			    { "acorn", 0 },
			    { "acre", 0 },
			    { "across", 0 },
			    { "act", 0 },
			    { "acts", 0 },
			    { "add", 0 },
			    { "address", 0 },
			    { "admire", 0 },
			    { "adventure", 0 },
			    { "afar", 0 },
			    { "afraid", 0 },
			    { "after", 0 },
			    { "afternoon", 0 },
			    { "afterward", 0 },
			    { "afterwards", 0 },
			    { "again", 0 },
			    { "against", 0 },
			    { "age", 0 },
			    { "aged", 0 },
			    { "ago", 0 },
			    { "agree", 0 },
			    { "ah", 0 },
			    { "ahead", 0 },
			    { "aid", 0 },
			    { "aim", 0 },
			    { "air", 0 },
			    { "airfield", 0 },
			    { "airplane", 0 },
			    { "airport", 0 },
			    { "airship", 0 },
			    { "airy", 0 },
			    { "alarm", 0 },
			    { "alike", 0 },
			    { "alive", 0 },
			    { "all", 0 },
			    { "alley", 0 },
			    { "alligator", 0 },
			    { "allow", 0 },
			    { "almost", 0 },
			    { "alone", 0 },
			    { "along", 0 },
			    { "aloud", 0 },
			    { "already", 0 },
			    { "also", 0 },
			    { "always", 0 },
			    { "am", 0 },
			    { "America", 0 },
			    { "American", 0 },
			    { "among", 0 },
			    { "amount", 0 },
			    { "an", 0 },
			    { "and", 0 },
			    { "angel", 0 },
			    { "anger", 0 },
			    { "angry", 0 },
			    { "animal", 0 },
			    { "another", 0 },
			    { "answer", 0 },
			    { "ant", 0 },
			    { "any", 0 },
			    { "anybody", 0 },
			    { "anyhow", 0 },
			    { "anyone", 0 },
			    { "anything", 0 },
			    { "anyway", 0 },
			    { "anywhere", 0 },
			    { "apart", 0 },
			    { "apartment", 0 },
			    { "ape", 0 },
			    { "apiece", 0 },
			    { "appear", 0 },
			    { "apple", 0 },
			    { "April", 0 },
			    { "apron", 0 },
			    { "are", 0 },
			    { "aren't", 0 },
			    { "arise", 0 },
			    { "arithmetic", 0 },
			    { "arm", 0 },
			    { "armful", 0 },
			    { "army", 0 },
			    { "arose", 0 },
			    { "around", 0 },
			    { "arrange", 0 },
			    { "arrive", 0 },
			    { "arrived", 0 },
			    { "arrow", 0 },
			    { "art", 0 },
			    { "artist", 0 },
			    { "as", 0 },
			    { "ash", 0 },
			    { "ashes", 0 },
			    { "aside", 0 },
			    { "ask", 0 },
			    { "asleep", 0 },
			    { "at", 0 },
			    { "ate", 0 },
			    { "attack", 0 },
			    { "attend", 0 },
			    { "attention", 0 },
			    { "August", 0 },
			    { "aunt", 0 },
			    { "author", 0 },
			    { "auto", 0 },
			    { "automobile", 0 },
			    { "autumn", 0 },
			    { "avenue", 0 },
			    { "awake", 0 },
			    { "awaken", 0 },
			    { "away", 0 },
			    { "awful", 0 },
			    { "awfully", 0 },
			    { "awhile", 0 },
			    { "ax", 0 },
			    { "axe", 0 },
			    { "baa", 0 },
			    { "babe", 0 },
			    { "babies", 0 },
			    { "back", 0 },
			    { "background", 0 },
			    { "backward", 0 },
			    { "backwards", 0 },
			    { "bacon", 0 },
			    { "bad", 0 },
			    { "badge", 0 },
			    { "badly", 0 },
			    { "bag", 0 },
			    { "bake", 0 },
			    { "baker", 0 },
			    { "bakery", 0 },
			    { "baking", 0 },
			    { "ball", 0 },
			    { "balloon", 0 },
			    { "banana", 0 },
			    { "band", 0 },
			    { "bandage", 0 },
			    { "bang", 0 },
			    { "banjo", 0 },
			    { "bank", 0 },
			    { "banker", 0 },
			    { "bar", 0 },
			    { "barber", 0 },
			    { "bare", 0 },
			    { "barefoot", 0 },
			    { "barely", 0 },
			    { "bark", 0 },
			    { "barn", 0 },
			    { "barrel", 0 },
			    { "base", 0 },
			    { "baseball", 0 },
			    { "basement", 0 },
			    { "basket", 0 },
			    { "bat", 0 },
			    { "batch", 0 },
			    { "bath", 0 },
			    { "bathe", 0 },
			    { "bathing", 0 },
			    { "bathroom", 0 },
			    { "bathtub", 0 },
			    { "battle", 0 },
			    { "battleship", 0 },
			    { "bay", 0 },
			    { "be", 0 },
			    { "beach", 0 },
			    { "bead", 0 },
			    { "beam", 0 },
			    { "bean", 0 },
			    { "bear", 0 },
			    { "beard", 0 },
			    { "beast", 0 },
			    { "beat", 0 },
			    { "beating", 0 },
			    { "beautiful", 0 },
			    { "beautify", 0 },
			    { "beauty", 0 },
			    { "became", 0 },
			    { "because", 0 },
			    { "become", 0 },
			    { "becoming", 0 },
			    { "bed", 0 },
			    { "bedbug", 0 },
			    { "bedroom", 0 },
			    { "bedspread", 0 },
			    { "bedtime", 0 },
			    { "bee", 0 },
			    { "beech", 0 },
			    { "beef", 0 },
			    { "beefsteak", 0 },
			    { "beehive", 0 },
			    { "been", 0 },
			    { "beer", 0 },
			    { "beet", 0 },
			    { "before", 0 },
			    { "beg", 0 },
			    { "began", 0 },
			    { "beggar", 0 },
			    { "begged", 0 },
			    { "begin", 0 },
			    { "beginning", 0 },
			    { "begun", 0 },
			    { "behave", 0 },
			    { "behind", 0 },
			    { "being", 0 },
			    { "believe", 0 },
			    { "bell", 0 },
			    { "belong", 0 },
			    { "below", 0 },
			    { "belt", 0 },
			    { "bench", 0 },
			    { "bend", 0 },
			    { "beneath", 0 },
			    { "bent", 0 },
			    { "berries", 0 },
			    { "berry", 0 },
			    { "beside", 0 },
			    { "besides", 0 },
			    { "best", 0 },
			    { "bet", 0 },
			    { "better", 0 },
			    { "between", 0 },
			    { "bib", 0 },
			    { "bible", 0 },
			    { "bicycle", 0 },
			    { "bid", 0 },
			    { "big", 0 },
			    { "bigger", 0 },
			    { "bill", 0 },
			    { "billboard", 0 },
			    { "bin", 0 },
			    { "bind", 0 },
			    { "bird", 0 },
			    { "birth", 0 },
			    { "birthday", 0 },
			    { "biscuit", 0 },
			    { "bit", 0 },
			    { "bite", 0 },
			    { "biting", 0 },
			    { "bitter", 0 },
			    { "black", 0 },
			    { "blackberry", 0 },
			    { "blackbird", 0 },
			    { "blackboard", 0 },
			    { "blackness", 0 },
			    { "blacksmith", 0 },
			    { "blame", 0 },
			    { "blank", 0 },
			    { "blanket", 0 },
			    { "blast", 0 },
			    { "blaze", 0 },
			    { "bleed", 0 },
			    { "bless", 0 },
			    { "blessing", 0 },
			    { "blew", 0 },
			    { "blind", 0 },
			    { "blindfold", 0 },
			    { "blinds", 0 },
			    { "block", 0 },
			    { "blood", 0 },
			    { "bloom", 0 },
			    { "blossom", 0 },
			    { "blot", 0 },
			    { "blow", 0 },
			    { "blue", 0 },
			    { "blueberry", 0 },
			    { "bluebird", 0 },
			    { "blush", 0 },
			    { "board", 0 },
			    { "boast", 0 },
			    { "boat", 0 },
			    { "bob", 0 },
			    { "bobwhite", 0 },
			    { "bodies", 0 },
			    { "body", 0 },
			    { "boil", 0 },
			    { "boiler", 0 },
			    { "bold", 0 },
			    { "bone", 0 },
			    { "bonnet", 0 },
			    { "boo", 0 },
			    { "book", 0 },
			    { "bookcase", 0 },
			    { "bookkeeper", 0 },
			    { "boom", 0 },
			    { "boot", 0 },
			    { "born", 0 },
			    { "borrow", 0 },
			    { "boss", 0 },
			    { "both", 0 },
			    { "bother", 0 },
			    { "bottle", 0 },
			    { "bottom", 0 },
			    { "bought", 0 },
			    { "bounce", 0 },
			    { "bow", 0 },
			    { "bowl", 0 },
			    { "bow-wow", 0 },
			    { "box", 0 },
			    { "boxcar", 0 },
			    { "boxer", 0 },
			    { "boxes", 0 },
			    { "boy", 0 },
			    { "boyhood", 0 },
			    { "bracelet", 0 },
			    { "brain", 0 },
			    { "brake", 0 },
			    { "bran", 0 },
			    { "branch", 0 },
			    { "brass", 0 },
			    { "brave", 0 },
			    { "bread", 0 },
			    { "break", 0 },
			    { "breakfast", 0 },
			    { "breast", 0 },
			    { "breath", 0 },
			    { "breathe", 0 },
			    { "breeze", 0 },
			    { "brick", 0 },
			    { "bride", 0 },
			    { "bridge", 0 },
			    { "bright", 0 },
			    { "brightness", 0 },
			    { "bring", 0 },
			    { "broad", 0 },
			    { "broadcast", 0 },
			    { "broke", 0 },
			    { "broken", 0 },
			    { "brook", 0 },
			    { "broom", 0 },
			    { "brother", 0 },
			    { "brought", 0 },
			    { "brown", 0 },
			    { "brush", 0 },
			    { "bubble", 0 },
			    { "bucket", 0 },
			    { "buckle", 0 },
			    { "bud", 0 },
			    { "buffalo", 0 },
			    { "bug", 0 },
			    { "buggy", 0 },
			    { "build", 0 },
			    { "building", 0 },
			    { "built", 0 },
			    { "bulb", 0 },
			    { "bull", 0 },
			    { "bullet", 0 },
			    { "bum", 0 },
			    { "bumblebee", 0 },
			    { "bump", 0 },
			    { "bun", 0 },
			    { "bunch", 0 },
			    { "bundle", 0 },
			    { "bunny", 0 },
			    { "burn", 0 },
			    { "burst", 0 },
			    { "bury", 0 },
			    { "bus", 0 },
			    { "bush", 0 },
			    { "bushel", 0 },
			    { "business", 0 },
			    { "busy", 0 },
			    { "but", 0 },
			    { "butcher", 0 },
			    { "butt", 0 },
			    { "butter", 0 },
			    { "buttercup", 0 },
			    { "butterfly", 0 },
			    { "buttermilk", 0 },
			    { "butterscotch", 0 },
			    { "button", 0 },
			    { "buttonhole", 0 },
			    { "buy", 0 },
			    { "buzz", 0 },
			    { "by", 0 },
			    { "bye", 0 },
			    { "cab", 0 },
			    { "cabbage", 0 },
			    { "cabin", 0 },
			    { "cabinet", 0 },
			    { "cackle", 0 },
			    { "cage", 0 },
			    { "cake", 0 },
			    { "calendar", 0 },
			    { "calf", 0 },
			    { "call", 0 },
			    { "caller", 0 },
			    { "calling", 0 },
			    { "came", 0 },
			    { "camel", 0 },
			    { "camp", 0 },
			    { "campfire", 0 },
			    { "can", 0 },
			    { "canal", 0 },
			    { "canary", 0 },
			    { "candle", 0 },
			    { "candlestick", 0 },
			    { "candy", 0 },
			    { "cane", 0 },
			    { "cannon", 0 },
			    { "cannot", 0 },
			    { "canoe", 0 },
			    { "can't", 0 },
			    { "canyon", 0 },
			    { "cap", 0 },
			    { "cape", 0 },
			    { "capital", 0 },
			    { "captain", 0 },
			    { "car", 0 },
			    { "card", 0 },
			    { "cardboard", 0 },
			    { "care", 0 },
			    { "careful", 0 },
			    { "careless", 0 },
			    { "carelessness", 0 },
			    { "carload", 0 },
			    { "carpenter", 0 },
			    { "carpet", 0 },
			    { "carriage", 0 },
			    { "carrot", 0 },
			    { "carry", 0 },
			    { "cart", 0 },
			    { "carve", 0 },
			    { "case", 0 },
			    { "cash", 0 },
			    { "cashier", 0 },
			    { "castle", 0 },
			    { "cat", 0 },
			    { "catbird", 0 },
			    { "catch", 0 },
			    { "catcher", 0 },
			    { "caterpillar", 0 },
			    { "catfish", 0 },
			    { "catsup", 0 },
			    { "cattle", 0 },
			    { "caught", 0 },
			    { "cause", 0 },
			    { "cave", 0 },
			    { "ceiling", 0 },
			    { "cell", 0 },
			    { "cellar", 0 },
			    { "cent", 0 },
			    { "center", 0 },
			    { "cereal", 0 },
			    { "certain", 0 },
			    { "certainly", 0 },
			    { "chain", 0 },
			    { "chair", 0 },
			    { "chalk", 0 },
			    { "champion", 0 },
			    { "chance", 0 },
			    { "change", 0 },
			    { "chap", 0 },
			    { "charge", 0 },
			    { "charm", 0 },
			    { "chart", 0 },
			    { "chase", 0 },
			    { "chatter", 0 },
			    { "cheap", 0 },
			    { "cheat", 0 },
			    { "check", 0 },
			    { "checkers", 0 },
			    { "cheek", 0 },
			    { "cheer", 0 },
			    { "cheese", 0 },
			    { "cherry", 0 },
			    { "chest", 0 },
			    { "chew", 0 },
			    { "chick", 0 },
			    { "chicken", 0 },
			    { "chief", 0 },
			    { "child", 0 },
			    { "childhood", 0 },
			    { "children", 0 },
			    { "chill", 0 },
			    { "chilly", 0 },
			    { "chimney", 0 },
			    { "chin", 0 },
			    { "china", 0 },
			    { "chip", 0 },
			    { "chipmunk", 0 },
			    { "chocolate", 0 },
			    { "choice", 0 },
			    { "choose", 0 },
			    { "chop", 0 },
			    { "chorus", 0 },
			    { "chose", 0 },
			    { "chosen", 0 },
			    { "christen", 0 },
			    { "Christmas", 0 },
			    { "church", 0 },
			    { "churn", 0 },
			    { "cigarette", 0 },
			    { "circle", 0 },
			    { "circus", 0 },
			    { "citizen", 0 },
			    { "city", 0 },
			    { "clang", 0 },
			    { "clap", 0 },
			    { "class", 0 },
			    { "classmate", 0 },
			    { "classroom", 0 },
			    { "claw", 0 },
			    { "clay", 0 },
			    { "clean", 0 },
			    { "cleaner", 0 },
			    { "clear", 0 },
			    { "clerk", 0 },
			    { "clever", 0 },
			    { "click", 0 },
			    { "cliff", 0 },
			    { "climb", 0 },
			    { "clip", 0 },
			    { "cloak", 0 },
			    { "clock", 0 },
			    { "close", 0 },
			    { "closet", 0 },
			    { "cloth", 0 },
			    { "clothes", 0 },
			    { "clothing", 0 },
			    { "cloud", 0 },
			    { "cloudy", 0 },
			    { "clover", 0 },
			    { "clown", 0 },
			    { "club", 0 },
			    { "cluck", 0 },
			    { "clump", 0 },
			    { "coach", 0 },
			    { "coal", 0 },
			    { "coast", 0 },
			    { "coat", 0 },
			    { "cob", 0 },
			    { "cobbler", 0 },
			    { "cocoa", 0 },
			    { "coconut", 0 },
			    { "cocoon", 0 },
			    { "cod", 0 },
			    { "codfish", 0 },
			    { "coffee", 0 },
			    { "coffeepot", 0 },
			    { "coin", 0 },
			    { "cold", 0 },
			    { "collar", 0 },
			    { "college", 0 },
			    { "color", 0 },
			    { "colored", 0 },
			    { "colt", 0 },
			    { "column", 0 },
			    { "comb", 0 },
			    { "come", 0 },
			    { "comfort", 0 },
			    { "comic", 0 },
			    { "coming", 0 },
			    { "company", 0 },
			    { "compare", 0 },
			    { "conductor", 0 },
			    { "cone", 0 },
			    { "connect", 0 },
			    { "coo", 0 },
			    { "cook", 0 },
			    { "cooked", 0 },
			    { "cooking", 0 },
			    { "cookie", 0 },
			    { "cookies", 0 },
			    { "cool", 0 },
			    { "cooler", 0 },
			    { "coop", 0 },
			    { "copper", 0 },
			    { "copy", 0 },
			    { "cord", 0 },
			    { "cork", 0 },
			    { "corn", 0 },
			    { "corner", 0 },
			    { "correct", 0 },
			    { "cost", 0 },
			    { "cot", 0 },
			    { "cottage", 0 },
			    { "cotton", 0 },
			    { "couch", 0 },
			    { "cough", 0 },
			    { "could", 0 },
			    { "couldn't", 0 },
			    { "count", 0 },
			    { "counter", 0 },
			    { "country", 0 },
			    { "county", 0 },
			    { "course", 0 },
			    { "court", 0 },
			    { "cousin", 0 },
			    { "cover", 0 },
			    { "cow", 0 },
			    { "coward", 0 },
			    { "cowardly", 0 },
			    { "cowboy", 0 },
			    { "cozy", 0 },
			    { "crab", 0 },
			    { "crack", 0 },
			    { "cracker", 0 },
			    { "cradle", 0 },
			    { "cramps", 0 },
			    { "cranberry", 0 },
			    { "crank", 0 },
			    { "cranky", 0 },
			    { "crash", 0 },
			    { "crawl", 0 },
			    { "crazy", 0 },
			    { "cream", 0 },
			    { "creamy", 0 },
			    { "creek", 0 },
			    { "creep", 0 },
			    { "crept", 0 },
			    { "cried", 0 },
			    { "croak", 0 },
			    { "crook", 0 },
			    { "crooked", 0 },
			    { "crop", 0 },
			    { "cross", 0 },
			    { "crossing", 0 },
			    { "cross-eyed", 0 },
			    { "crow", 0 },
			    { "crowd", 0 },
			    { "crowded", 0 },
			    { "crown", 0 },
			    { "cruel", 0 },
			    { "crumb", 0 },
			    { "crumble", 0 },
			    { "crush", 0 },
			    { "crust", 0 },
			    { "cry", 0 },
			    { "cries", 0 },
			    { "cub", 0 },
			    { "cuff", 0 },
			    { "cup", 0 },
			    { "cupboard", 0 },
			    { "cupful", 0 },
			    { "cure", 0 },
			    { "curl", 0 },
			    { "curly", 0 },
			    { "curtain", 0 },
			    { "curve", 0 },
			    { "cushion", 0 },
			    { "custard", 0 },
			    { "customer", 0 },
			    { "cut", 0 },
			    { "cute", 0 },
			    { "cutting", 0 },
			    { "dab", 0 },
			    { "dad", 0 },
			    { "daddy", 0 },
			    { "daily", 0 },
			    { "dairy", 0 },
			    { "daisy", 0 },
			    { "dam", 0 },
			    { "damage", 0 },
			    { "dame", 0 },
			    { "damp", 0 },
			    { "dance", 0 },
			    { "dancer", 0 },
			    { "dancing", 0 },
			    { "dandy", 0 },
			    { "danger", 0 },
			    { "dangerous", 0 },
			    { "dare", 0 },
			    { "dark", 0 },
			    { "darkness", 0 },
			    { "darling", 0 },
			    { "darn", 0 },
			    { "dart", 0 },
			    { "dash", 0 },
			    { "date", 0 },
			    { "daughter", 0 },
			    { "dawn", 0 },
			    { "day", 0 },
			    { "daybreak", 0 },
			    { "daytime", 0 },
			    { "dead", 0 },
			    { "deaf", 0 },
			    { "deal", 0 },
			    { "dear", 0 },
			    { "death", 0 },
			    { "December", 0 },
			    { "decide", 0 },
			    { "deck", 0 },
			    { "deed", 0 },
			    { "deep", 0 },
			    { "deer", 0 },
			    { "defeat", 0 },
			    { "defend", 0 },
			    { "defense", 0 },
			    { "delight", 0 },
			    { "den", 0 },
			    { "dentist", 0 },
			    { "depend", 0 },
			    { "deposit", 0 },
			    { "describe", 0 },
			    { "desert", 0 },
			    { "deserve", 0 },
			    { "desire", 0 },
			    { "desk", 0 },
			    { "destroy", 0 },
			    { "devil", 0 },
			    { "dew", 0 },
			    { "diamond", 0 },
			    { "did", 0 },
			    { "didn't", 0 },
			    { "die", 0 },
			    { "died", 0 },
			    { "dies", 0 },
			    { "difference", 0 },
			    { "different", 0 },
			    { "dig", 0 },
			    { "dim", 0 },
			    { "dime", 0 },
			    { "dine", 0 },
			    { "ding-dong", 0 },
			    { "dinner", 0 },
			    { "dip", 0 },
			    { "direct", 0 },
			    { "direction", 0 },
			    { "dirt", 0 },
			    { "dirty", 0 },
			    { "discover", 0 },
			    { "dish", 0 },
			    { "dislike", 0 },
			    { "dismiss", 0 },
			    { "ditch", 0 },
			    { "dive", 0 },
			    { "diver", 0 },
			    { "divide", 0 },
			    { "do", 0 },
			    { "dock", 0 },
			    { "doctor", 0 },
			    { "does", 0 },
			    { "doesn't", 0 },
			    { "dog", 0 },
			    { "doll", 0 },
			    { "dollar", 0 },
			    { "dolly", 0 },
			    { "done", 0 },
			    { "donkey", 0 },
			    { "don't", 0 },
			    { "door", 0 },
			    { "doorbell", 0 },
			    { "doorknob", 0 },
			    { "doorstep", 0 },
			    { "dope", 0 },
			    { "dot", 0 },
			    { "double", 0 },
			    { "dough", 0 },
			    { "dove", 0 },
			    { "down", 0 },
			    { "downstairs", 0 },
			    { "downtown", 0 },
			    { "dozen", 0 },
			    { "drag", 0 },
			    { "drain", 0 },
			    { "drank", 0 },
			    { "draw", 0 },
			    { "drawer", 0 },
			    { "drawing", 0 },
			    { "dream", 0 },
			    { "dress", 0 },
			    { "dresser", 0 },
			    { "dressmaker", 0 },
			    { "drew", 0 },
			    { "dried", 0 },
			    { "drift", 0 },
			    { "drill", 0 },
			    { "drink", 0 },
			    { "drip", 0 },
			    { "drive", 0 },
			    { "driven", 0 },
			    { "driver", 0 },
			    { "drop", 0 },
			    { "drove", 0 },
			    { "drown", 0 },
			    { "drowsy", 0 },
			    { "drub", 0 },
			    { "drum", 0 },
			    { "drunk", 0 },
			    { "dry", 0 },
			    { "duck", 0 },
			    { "due", 0 },
			    { "dug", 0 },
			    { "dull", 0 },
			    { "dumb", 0 },
			    { "dump", 0 },
			    { "during", 0 },
			    { "dust", 0 },
			    { "dusty", 0 },
			    { "duty", 0 },
			    { "dwarf", 0 },
			    { "dwell", 0 },
			    { "dwelt", 0 },
			    { "dying", 0 },
			    { "each", 0 },
			    { "eager", 0 },
			    { "eagle", 0 },
			    { "ear", 0 },
			    { "early", 0 },
			    { "earn", 0 },
			    { "earth", 0 },
			    { "east", 0 },
			    { "eastern", 0 },
			    { "easy", 0 },
			    { "eat", 0 },
			    { "eaten", 0 },
			    { "edge", 0 },
			    { "egg", 0 },
			    { "eh", 0 },
			    { "eight", 0 },
			    { "eighteen", 0 },
			    { "eighth", 0 },
			    { "eighty", 0 },
			    { "either", 0 },
			    { "elbow", 0 },
			    { "elder", 0 },
			    { "eldest", 0 },
			    { "electric", 0 },
			    { "electricity", 0 },
			    { "elephant", 0 },
			    { "eleven", 0 },
			    { "elf", 0 },
			    { "elm", 0 },
			    { "else", 0 },
			    { "elsewhere", 0 },
			    { "empty", 0 },
			    { "end", 0 },
			    { "ending", 0 },
			    { "enemy", 0 },
			    { "engine", 0 },
			    { "engineer", 0 },
			    { "English", 0 },
			    { "enjoy", 0 },
			    { "enough", 0 },
			    { "enter", 0 },
			    { "envelope", 0 },
			    { "equal", 0 },
			    { "erase", 0 },
			    { "eraser", 0 },
			    { "errand", 0 },
			    { "escape", 0 },
			    { "eve", 0 },
			    { "even", 0 },
			    { "evening", 0 },
			    { "ever", 0 },
			    { "every", 0 },
			    { "everybody", 0 },
			    { "everyday", 0 },
			    { "everyone", 0 },
			    { "everything", 0 },
			    { "everywhere", 0 },
			    { "evil", 0 },
			    { "exact", 0 },
			    { "except", 0 },
			    { "exchange", 0 },
			    { "excited", 0 },
			    { "exciting", 0 },
			    { "excuse", 0 },
			    { "exit", 0 },
			    { "expect", 0 },
			    { "explain", 0 },
			    { "extra", 0 },
			    { "eye", 0 },
			    { "eyebrow", 0 },
			    { "fable", 0 },
			    { "face", 0 },
			    { "facing", 0 },
			    { "fact", 0 },
			    { "factory", 0 },
			    { "fail", 0 },
			    { "faint", 0 },
			    { "fair", 0 },
			    { "fairy", 0 },
			    { "faith", 0 },
			    { "fake", 0 },
			    { "fall", 0 },
			    { "FALSE", 0 },
			    { "family", 0 },
			    { "fan", 0 },
			    { "fancy", 0 },
			    { "far", 0 },
			    { "faraway", 0 },
			    { "fare", 0 },
			    { "farmer", 0 },
			    { "farm", 0 },
			    { "farming", 0 },
			    { "far-off", 0 },
			    { "farther", 0 },
			    { "fashion", 0 },
			    { "fast", 0 },
			    { "fasten", 0 },
			    { "fat", 0 },
			    { "father", 0 },
			    { "fault", 0 },
			    { "favor", 0 },
			    { "favorite", 0 },
			    { "fear", 0 },
			    { "feast", 0 },
			    { "feather", 0 },
			    { "February", 0 },
			    { "fed", 0 },
			    { "feed", 0 },
			    { "feel", 0 },
			    { "feet", 0 },
			    { "fell", 0 },
			    { "fellow", 0 },
			    { "felt", 0 },
			    { "fence", 0 },
			    { "fever", 0 },
			    { "few", 0 },
			    { "fib", 0 },
			    { "fiddle", 0 },
			    { "field", 0 },
			    { "fife", 0 },
			    { "fifteen", 0 },
			    { "fifth", 0 },
			    { "fifty", 0 },
			    { "fig", 0 },
			    { "fight", 0 },
			    { "figure", 0 },
			    { "file", 0 },
			    { "fill", 0 },
			    { "film", 0 },
			    { "finally", 0 },
			    { "find", 0 },
			    { "fine", 0 },
			    { "finger", 0 },
			    { "finish", 0 },
			    { "fire", 0 },
			    { "firearm", 0 },
			    { "firecracker", 0 },
			    { "fireplace", 0 },
			    { "fireworks", 0 },
			    { "firing", 0 },
			    { "first", 0 },
			    { "fish", 0 },
			    { "fisherman", 0 },
			    { "fist", 0 },
			    { "fit", 0 },
			    { "fits", 0 },
			    { "five", 0 },
			    { "fix", 0 },
			    { "flag", 0 },
			    { "flake", 0 },
			    { "flame", 0 },
			    { "flap", 0 },
			    { "flash", 0 },
			    { "flashlight", 0 },
			    { "flat", 0 },
			    { "flea", 0 },
			    { "flesh", 0 },
			    { "flew", 0 },
			    { "flies", 0 },
			    { "flight", 0 },
			    { "flip", 0 },
			    { "flip-flop", 0 },
			    { "float", 0 },
			    { "flock", 0 },
			    { "flood", 0 },
			    { "floor", 0 },
			    { "flop", 0 },
			    { "flour", 0 },
			    { "flow", 0 },
			    { "flower", 0 },
			    { "flowery", 0 },
			    { "flutter", 0 },
			    { "fly", 0 },
			    { "foam", 0 },
			    { "fog", 0 },
			    { "foggy", 0 },
			    { "fold", 0 },
			    { "folks", 0 },
			    { "follow", 0 },
			    { "following", 0 },
			    { "fond", 0 },
			    { "food", 0 },
			    { "fool", 0 },
			    { "foolish", 0 },
			    { "foot", 0 },
			    { "football", 0 },
			    { "footprint", 0 },
			    { "for", 0 },
			    { "forehead", 0 },
			    { "forest", 0 },
			    { "forget", 0 },
			    { "forgive", 0 },
			    { "forgot", 0 },
			    { "forgotten", 0 },
			    { "fork", 0 },
			    { "form", 0 },
			    { "fort", 0 },
			    { "forth", 0 },
			    { "fortune", 0 },
			    { "forty", 0 },
			    { "forward", 0 },
			    { "fought", 0 },
			    { "found", 0 },
			    { "fountain", 0 },
			    { "four", 0 },
			    { "fourteen", 0 },
			    { "fourth", 0 },
			    { "fox", 0 },
			    { "frame", 0 },
			    { "free", 0 },
			    { "freedom", 0 },
			    { "freeze", 0 },
			    { "freight", 0 },
			    { "French", 0 },
			    { "fresh", 0 },
			    { "fret", 0 },
			    { "Friday", 0 },
			    { "fried", 0 },
			    { "friend", 0 },
			    { "friendly", 0 },
			    { "friendship", 0 },
			    { "frighten", 0 },
			    { "frog", 0 },
			    { "from", 0 },
			    { "front", 0 },
			    { "frost", 0 },
			    { "frown", 0 },
			    { "froze", 0 },
			    { "fruit", 0 },
			    { "fry", 0 },
			    { "fudge", 0 },
			    { "fuel", 0 },
			    { "full", 0 },
			    { "fully", 0 },
			    { "fun", 0 },
			    { "funny", 0 },
			    { "fur", 0 },
			    { "furniture", 0 },
			    { "further", 0 },
			    { "fuzzy", 0 },
			    { "gain", 0 },
			    { "gallon", 0 },
			    { "gallop", 0 },
			    { "game", 0 },
			    { "gang", 0 },
			    { "garage", 0 },
			    { "garbage", 0 },
			    { "garden", 0 },
			    { "gas", 0 },
			    { "gasoline", 0 },
			    { "gate", 0 },
			    { "gather", 0 },
			    { "gave", 0 },
			    { "gay", 0 },
			    { "gear", 0 },
			    { "geese", 0 },
			    { "general", 0 },
			    { "gentle", 0 },
			    { "gentleman", 0 },
			    { "gentlemen", 0 },
			    { "geography", 0 },
			    { "get", 0 },
			    { "getting", 0 },
			    { "giant", 0 },
			    { "gift", 0 },
			    { "gingerbread", 0 },
			    { "girl", 0 },
			    { "give", 0 },
			    { "given", 0 },
			    { "giving", 0 },
			    { "glad", 0 },
			    { "gladly", 0 },
			    { "glance", 0 },
			    { "glass", 0 },
			    { "glasses", 0 },
			    { "gleam", 0 },
			    { "glide", 0 },
			    { "glory", 0 },
			    { "glove", 0 },
			    { "glow", 0 },
			    { "glue", 0 },
			    { "go", 0 },
			    { "going", 0 },
			    { "goes", 0 },
			    { "goal", 0 },
			    { "goat", 0 },
			    { "gobble", 0 },
			    { "God", 0 },
			    { "godmother", 0 },
			    { "gold", 0 },
			    { "golden", 0 },
			    { "goldfish", 0 },
			    { "golf", 0 },
			    { "gone", 0 },
			    { "good", 0 },
			    { "goods", 0 },
			    { "goodbye", 0 },
			    { "good-by", 0 },
			    { "good-bye", 0 },
			    { "good-looking", 0 },
			    { "goodness", 0 },
			    { "goody", 0 },
			    { "goose", 0 },
			    { "gooseberry", 0 },
			    { "got", 0 },
			    { "govern", 0 },
			    { "government", 0 },
			    { "gown", 0 },
			    { "grab", 0 },
			    { "gracious", 0 },
			    { "grade", 0 },
			    { "grain", 0 },
			    { "grand", 0 },
			    { "grandchild", 0 },
			    { "grandchildren", 0 },
			    { "granddaughter", 0 },
			    { "grandfather", 0 },
			    { "grandma", 0 },
			    { "grandmother", 0 },
			    { "grandpa", 0 },
			    { "grandson", 0 },
			    { "grandstand", 0 },
			    { "grape", 0 },
			    { "grapes", 0 },
			    { "grapefruit", 0 },
			    { "grass", 0 },
			    { "grasshopper", 0 },
			    { "grateful", 0 },
			    { "grave", 0 },
			    { "gravel", 0 },
			    { "graveyard", 0 },
			    { "gravy", 0 },
			    { "gray", 0 },
			    { "graze", 0 },
			    { "grease", 0 },
			    { "great", 0 },
			    { "green", 0 },
			    { "greet", 0 },
			    { "grew", 0 },
			    { "grind", 0 },
			    { "groan", 0 },
			    { "grocery", 0 },
			    { "ground", 0 },
			    { "group", 0 },
			    { "grove", 0 },
			    { "grow", 0 },
			    { "guard", 0 },
			    { "guess", 0 },
			    { "guest", 0 },
			    { "guide", 0 },
			    { "gulf", 0 },
			    { "gum", 0 },
			    { "gun", 0 },
			    { "gunpowder", 0 },
			    { "guy", 0 },
			    { "ha", 0 },
			    { "habit", 0 },
			    { "had", 0 },
			    { "hadn't", 0 },
			    { "hail", 0 },
			    { "hair", 0 },
			    { "haircut", 0 },
			    { "hairpin", 0 },
			    { "half", 0 },
			    { "hall", 0 },
			    { "halt", 0 },
			    { "ham", 0 },
			    { "hammer", 0 },
			    { "hand", 0 },
			    { "handful", 0 },
			    { "handkerchief", 0 },
			    { "handle", 0 },
			    { "handwriting", 0 },
			    { "hang", 0 },
			    { "happen", 0 },
			    { "happily", 0 },
			    { "happiness", 0 },
			    { "happy", 0 },
			    { "harbor", 0 },
			    { "hard", 0 },
			    { "hardly", 0 },
			    { "hardship", 0 },
			    { "hardware", 0 },
			    { "hare", 0 },
			    { "hark", 0 },
			    { "harm", 0 },
			    { "harness", 0 },
			    { "harp", 0 },
			    { "harvest", 0 },
			    { "has", 0 },
			    { "hasn't", 0 },
			    { "haste", 0 },
			    { "hasten", 0 },
			    { "hasty", 0 },
			    { "hat", 0 },
			    { "hatch", 0 },
			    { "hatchet", 0 },
			    { "hate", 0 },
			    { "haul", 0 },
			    { "have", 0 },
			    { "haven't", 0 },
			    { "having", 0 },
			    { "hawk", 0 },
			    { "hay", 0 },
			    { "hayfield", 0 },
			    { "haystack", 0 },
			    { "he", 0 },
			    { "head", 0 },
			    { "headache", 0 },
			    { "heal", 0 },
			    { "health", 0 },
			    { "healthy", 0 },
			    { "heap", 0 },
			    { "hear", 0 },
			    { "hearing", 0 },
			    { "heard", 0 },
			    { "heart", 0 },
			    { "heat", 0 },
			    { "heater", 0 },
			    { "heaven", 0 },
			    { "heavy", 0 },
			    { "he'd", 0 },
			    { "heel", 0 },
			    { "height", 0 },
			    { "held", 0 },
			    { "hell", 0 },
			    { "he'll", 0 },
			    { "hello", 0 },
			    { "helmet", 0 },
			    { "help", 0 },
			    { "helper", 0 },
			    { "helpful", 0 },
			    { "hem", 0 },
			    { "hen", 0 },
			    { "henhouse", 0 },
			    { "her", 0 },
			    { "hers", 0 },
			    { "herd", 0 },
			    { "here", 0 },
			    { "here's", 0 },
			    { "hero", 0 },
			    { "herself", 0 },
			    { "he's", 0 },
			    { "hey", 0 },
			    { "hickory", 0 },
			    { "hid", 0 },
			    { "hidden", 0 },
			    { "hide", 0 },
			    { "high", 0 },
			    { "highway", 0 },
			    { "hill", 0 },
			    { "hillside", 0 },
			    { "hilltop", 0 },
			    { "hilly", 0 },
			    { "him", 0 },
			    { "himself", 0 },
			    { "hind", 0 },
			    { "hint", 0 },
			    { "hip", 0 },
			    { "hire", 0 },
			    { "his", 0 },
			    { "hiss", 0 },
			    { "history", 0 },
			    { "hit", 0 },
			    { "hitch", 0 },
			    { "hive", 0 },
			    { "ho", 0 },
			    { "hoe", 0 },
			    { "hog", 0 },
			    { "hold", 0 },
			    { "holder", 0 },
			    { "hole", 0 },
			    { "holiday", 0 },
			    { "hollow", 0 },
			    { "holy", 0 },
			    { "home", 0 },
			    { "homely", 0 },
			    { "homesick", 0 },
			    { "honest", 0 },
			    { "honey", 0 },
			    { "honeybee", 0 },
			    { "honeymoon", 0 },
			    { "honk", 0 },
			    { "honor", 0 },
			    { "hood", 0 },
			    { "hoof", 0 },
			    { "hook", 0 },
			    { "hoop", 0 },
			    { "hop", 0 },
			    { "hope", 0 },
			    { "hopeful", 0 },
			    { "hopeless", 0 },
			    { "horn", 0 },
			    { "horse", 0 },
			    { "horseback", 0 },
			    { "horseshoe", 0 },
			    { "hose", 0 },
			    { "hospital", 0 },
			    { "host", 0 },
			    { "hot", 0 },
			    { "hotel", 0 },
			    { "hound", 0 },
			    { "hour", 0 },
			    { "house", 0 },
			    { "housetop", 0 },
			    { "housewife", 0 },
			    { "housework", 0 },
			    { "how", 0 },
			    { "however", 0 },
			    { "howl", 0 },
			    { "hug", 0 },
			    { "huge", 0 },
			    { "hum", 0 },
			    { "humble", 0 },
			    { "hump", 0 },
			    { "hundred", 0 },
			    { "hung", 0 },
			    { "hunger", 0 },
			    { "hungry", 0 },
			    { "hunk", 0 },
			    { "hunt", 0 },
			    { "hunter", 0 },
			    { "hurrah", 0 },
			    { "hurried", 0 },
			    { "hurry", 0 },
			    { "hurt", 0 },
			    { "husband", 0 },
			    { "hush", 0 },
			    { "hut", 0 },
			    { "hymn", 0 },
			    { "I", 0 },
			    { "ice", 0 },
			    { "icy", 0 },
			    { "I'd", 0 },
			    { "idea", 0 },
			    { "ideal", 0 },
			    { "if", 0 },
			    { "ill", 0 },
			    { "I'll", 0 },
			    { "I'm", 0 },
			    { "important", 0 },
			    { "impossible", 0 },
			    { "improve", 0 },
			    { "in", 0 },
			    { "inch", 0 },
			    { "inches", 0 },
			    { "income", 0 },
			    { "indeed", 0 },
			    { "Indian", 0 },
			    { "indoors", 0 },
			    { "ink", 0 },
			    { "inn", 0 },
			    { "insect", 0 },
			    { "inside", 0 },
			    { "instant", 0 },
			    { "instead", 0 },
			    { "insult", 0 },
			    { "intend", 0 },
			    { "interested", 0 },
			    { "interesting", 0 },
			    { "into", 0 },
			    { "invite", 0 },
			    { "iron", 0 },
			    { "is", 0 },
			    { "island", 0 },
			    { "isn't", 0 },
			    { "it", 0 },
			    { "its", 0 },
			    { "it's", 0 },
			    { "itself", 0 },
			    { "I've", 0 },
			    { "ivory", 0 },
			    { "ivy", 0 },
			    { "jacket", 0 },
			    { "jacks", 0 },
			    { "jail", 0 },
			    { "jam", 0 },
			    { "January", 0 },
			    { "jar", 0 },
			    { "jaw", 0 },
			    { "jay", 0 },
			    { "jelly", 0 },
			    { "jellyfish", 0 },
			    { "jerk", 0 },
			    { "jig", 0 },
			    { "job", 0 },
			    { "jockey", 0 },
			    { "join", 0 },
			    { "joke", 0 },
			    { "joking", 0 },
			    { "jolly", 0 },
			    { "journey", 0 },
			    { "joy", 0 },
			    { "joyful", 0 },
			    { "joyous", 0 },
			    { "judge", 0 },
			    { "jug", 0 },
			    { "juice", 0 },
			    { "juicy", 0 },
			    { "July", 0 },
			    { "jump", 0 },
			    { "June", 0 },
			    { "junior", 0 },
			    { "junk", 0 },
			    { "just", 0 },
			    { "keen", 0 },
			    { "keep", 0 },
			    { "kept", 0 },
			    { "kettle", 0 },
			    { "key", 0 },
			    { "kick", 0 },
			    { "kid", 0 },
			    { "kill", 0 },
			    { "killed", 0 },
			    { "kind", 0 },
			    { "kindly", 0 },
			    { "kindness", 0 },
			    { "king", 0 },
			    { "kingdom", 0 },
			    { "kiss", 0 },
			    { "kitchen", 0 },
			    { "kite", 0 },
			    { "kitten", 0 },
			    { "kitty", 0 },
			    { "knee", 0 },
			    { "kneel", 0 },
			    { "knew", 0 },
			    { "knife", 0 },
			    { "knit", 0 },
			    { "knives", 0 },
			    { "knob", 0 },
			    { "knock", 0 },
			    { "knot", 0 },
			    { "know", 0 },
			    { "known", 0 },
			    { "lace", 0 },
			    { "lad", 0 },
			    { "ladder", 0 },
			    { "ladies", 0 },
			    { "lady", 0 },
			    { "laid", 0 },
			    { "lake", 0 },
			    { "lamb", 0 },
			    { "lame", 0 },
			    { "lamp", 0 },
			    { "land", 0 },
			    { "lane", 0 },
			    { "language", 0 },
			    { "lantern", 0 },
			    { "lap", 0 },
			    { "lard", 0 },
			    { "large", 0 },
			    { "lash", 0 },
			    { "lass", 0 },
			    { "last", 0 },
			    { "late", 0 },
			    { "laugh", 0 },
			    { "laundry", 0 },
			    { "law", 0 },
			    { "lawn", 0 },
			    { "lawyer", 0 },
			    { "lay", 0 },
			    { "lazy", 0 },
			    { "lead", 0 },
			    { "leader", 0 },
			    { "leaf", 0 },
			    { "leak", 0 },
			    { "lean", 0 },
			    { "leap", 0 },
			    { "learn", 0 },
			    { "learned", 0 },
			    { "least", 0 },
			    { "leather", 0 },
			    { "leave", 0 },
			    { "leaving", 0 },
			    { "led", 0 },
			    { "left", 0 },
			    { "leg", 0 },
			    { "lemon", 0 },
			    { "lemonade", 0 },
			    { "lend", 0 },
			    { "length", 0 },
			    { "less", 0 },
			    { "lesson", 0 },
			    { "let", 0 },
			    { "let's", 0 },
			    { "letter", 0 },
			    { "letting", 0 },
			    { "lettuce", 0 },
			    { "level", 0 },
			    { "liberty", 0 },
			    { "library", 0 },
			    { "lice", 0 },
			    { "lick", 0 },
			    { "lid", 0 },
			    { "lie", 0 },
			    { "life", 0 },
			    { "lift", 0 },
			    { "light", 0 },
			    { "lightness", 0 },
			    { "lightning", 0 },
			    { "like", 0 },
			    { "likely", 0 },
			    { "liking", 0 },
			    { "lily", 0 },
			    { "limb", 0 },
			    { "lime", 0 },
			    { "limp", 0 },
			    { "line", 0 },
			    { "linen", 0 },
			    { "lion", 0 },
			    { "lip", 0 },
			    { "list", 0 },
			    { "listen", 0 },
			    { "lit", 0 },
			    { "little", 0 },
			    { "live", 0 },
			    { "lives", 0 },
			    { "lively", 0 },
			    { "liver", 0 },
			    { "living", 0 },
			    { "lizard", 0 },
			    { "load", 0 },
			    { "loaf", 0 },
			    { "loan", 0 },
			    { "loaves", 0 },
			    { "lock", 0 },
			    { "locomotive", 0 },
			    { "log", 0 },
			    { "lone", 0 },
			    { "lonely", 0 },
			    { "lonesome", 0 },
			    { "long", 0 },
			    { "look", 0 },
			    { "lookout", 0 },
			    { "loop", 0 },
			    { "loose", 0 },
			    { "lord", 0 },
			    { "lose", 0 },
			    { "loser", 0 },
			    { "loss", 0 },
			    { "lost", 0 },
			    { "lot", 0 },
			    { "loud", 0 },
			    { "love", 0 },
			    { "lovely", 0 },
			    { "lover", 0 },
			    { "low", 0 },
			    { "luck", 0 },
			    { "lucky", 0 },
			    { "lumber", 0 },
			    { "lump", 0 },
			    { "lunch", 0 },
			    { "lying", 0 },
			    { "ma", 0 },
			    { "machine", 0 },
			    { "machinery", 0 },
			    { "mad", 0 },
			    { "made", 0 },
			    { "magazine", 0 },
			    { "magic", 0 },
			    { "maid", 0 },
			    { "mail", 0 },
			    { "mailbox", 0 },
			    { "mailman", 0 },
			    { "major", 0 },
			    { "make", 0 },
			    { "making", 0 },
			    { "male", 0 },
			    { "mama", 0 },
			    { "mamma", 0 },
			    { "man", 0 },
			    { "manager", 0 },
			    { "mane", 0 },
			    { "manger", 0 },
			    { "many", 0 },
			    { "map", 0 },
			    { "maple", 0 },
			    { "marble", 0 },
			    { "march", 0 },
			    { "mare", 0 },
			    { "mark", 0 },
			    { "market", 0 },
			    { "marriage", 0 },
			    { "married", 0 },
			    { "marry", 0 },
			    { "mask", 0 },
			    { "mast", 0 },
			    { "master", 0 },
			    { "mat", 0 },
			    { "match", 0 },
			    { "matter", 0 },
			    { "mattress", 0 },
			    { "may", 0 },
			    { "maybe", 0 },
			    { "mayor", 0 },
			    { "maypole", 0 },
			    { "me", 0 },
			    { "meadow", 0 },
			    { "meal", 0 },
			    { "mean", 0 },
			    { "means", 0 },
			    { "meant", 0 },
			    { "measure", 0 },
			    { "meat", 0 },
			    { "medicine", 0 },
			    { "meet", 0 },
			    { "meeting", 0 },
			    { "melt", 0 },
			    { "member", 0 },
			    { "men", 0 },
			    { "mend", 0 },
			    { "meow", 0 },
			    { "merry", 0 },
			    { "mess", 0 },
			    { "message", 0 },
			    { "met", 0 },
			    { "metal", 0 },
			    { "mew", 0 },
			    { "mice", 0 },
			    { "middle", 0 },
			    { "midnight", 0 },
			    { "might", 0 },
			    { "mighty", 0 },
			    { "mile", 0 },
			    { "milk", 0 },
			    { "milkman", 0 },
			    { "mill", 0 },
			    { "miler", 0 },
			    { "million", 0 },
			    { "mind", 0 },
			    { "mine", 0 },
			    { "miner", 0 },
			    { "mint", 0 },
			    { "minute", 0 },
			    { "mirror", 0 },
			    { "mischief", 0 },
			    { "miss", 0 },
			    { "misspell", 0 },
			    { "mistake", 0 },
			    { "misty", 0 },
			    { "mitt", 0 },
			    { "mitten", 0 },
			    { "mix", 0 },
			    { "moment", 0 },
			    { "Monday", 0 },
			    { "money", 0 },
			    { "monkey", 0 },
			    { "month", 0 },
			    { "moo", 0 },
			    { "moon", 0 },
			    { "moonlight", 0 },
			    { "moose", 0 },
			    { "mop", 0 },
			    { "more", 0 },
			    { "morning", 0 },
			    { "morrow", 0 },
			    { "moss", 0 },
			    { "most", 0 },
			    { "mostly", 0 },
			    { "mother", 0 },
			    { "motor", 0 },
			    { "mount", 0 },
			    { "mountain", 0 },
			    { "mouse", 0 },
			    { "mouth", 0 },
			    { "move", 0 },
			    { "movie", 0 },
			    { "movies", 0 },
			    { "moving", 0 },
			    { "mow", 0 },
			    { "Mr.", 0 },
			    { "Mrs.", 0 },
			    { "much", 0 },
			    { "mud", 0 },
			    { "muddy", 0 },
			    { "mug", 0 },
			    { "mule", 0 },
			    { "multiply", 0 },
			    { "murder", 0 },
			    { "music", 0 },
			    { "must", 0 },
			    { "my", 0 },
			    { "myself", 0 },
			    { "nail", 0 },
			    { "name", 0 },
			    { "nap", 0 },
			    { "napkin", 0 },
			    { "narrow", 0 },
			    { "nasty", 0 },
			    { "naughty", 0 },
			    { "navy", 0 },
			    { "near", 0 },
			    { "nearby", 0 },
			    { "nearly", 0 },
			    { "neat", 0 },
			    { "neck", 0 },
			    { "necktie", 0 },
			    { "need", 0 },
			    { "needle", 0 },
			    { "needn't", 0 },
			    { "Negro", 0 },
			    { "neighbor", 0 },
			    { "neighborhood", 0 },
			    { "neither", 0 },
			    { "nerve", 0 },
			    { "nest", 0 },
			    { "net", 0 },
			    { "never", 0 },
			    { "nevermore", 0 },
			    { "new", 0 },
			    { "news", 0 },
			    { "newspaper", 0 },
			    { "next", 0 },
			    { "nibble", 0 },
			    { "nice", 0 },
			    { "nickel", 0 },
			    { "night", 0 },
			    { "nightgown", 0 },
			    { "nine", 0 },
			    { "nineteen", 0 },
			    { "ninety", 0 },
			    { "no", 0 },
			    { "nobody", 0 },
			    { "nod", 0 },
			    { "noise", 0 },
			    { "noisy", 0 },
			    { "none", 0 },
			    { "noon", 0 },
			    { "nor", 0 },
			    { "north", 0 },
			    { "northern", 0 },
			    { "nose", 0 },
			    { "not", 0 },
			    { "note", 0 },
			    { "nothing", 0 },
			    { "notice", 0 },
			    { "November", 0 },
			    { "now", 0 },
			    { "nowhere", 0 },
			    { "number", 0 },
			    { "nurse", 0 },
			    { "nut", 0 },
			    { "oak", 0 },
			    { "oar", 0 },
			    { "oatmeal", 0 },
			    { "oats", 0 },
			    { "obey", 0 },
			    { "ocean", 0 },
			    { "o'clock", 0 },
			    { "October", 0 },
			    { "odd", 0 },
			    { "of", 0 },
			    { "off", 0 },
			    { "offer", 0 },
			    { "office", 0 },
			    { "officer", 0 },
			    { "often", 0 },
			    { "oh", 0 },
			    { "oil", 0 },
			    { "old", 0 },
			    { "old-fashioned", 0 },
			    { "on", 0 },
			    { "once", 0 },
			    { "one", 0 },
			    { "onion", 0 },
			    { "only", 0 },
			    { "onward", 0 },
			    { "open", 0 },
			    { "or", 0 },
			    { "orange", 0 },
			    { "orchard", 0 },
			    { "order", 0 },
			    { "ore", 0 },
			    { "organ", 0 },
			    { "other", 0 },
			    { "otherwise", 0 },
			    { "ouch", 0 },
			    { "ought", 0 },
			    { "our", 0 },
			    { "ours", 0 },
			    { "ourselves", 0 },
			    { "out", 0 },
			    { "outdoors", 0 },
			    { "outfit", 0 },
			    { "outlaw", 0 },
			    { "outline", 0 },
			    { "outside", 0 },
			    { "outward", 0 },
			    { "oven", 0 },
			    { "over", 0 },
			    { "overalls", 0 },
			    { "overcoat", 0 },
			    { "overeat", 0 },
			    { "overhead", 0 },
			    { "overhear", 0 },
			    { "overnight", 0 },
			    { "overturn", 0 },
			    { "owe", 0 },
			    { "owing", 0 },
			    { "owl", 0 },
			    { "own", 0 },
			    { "owner", 0 },
			    { "ox", 0 },
			    { "pa", 0 },
			    { "pace", 0 },
			    { "pack", 0 },
			    { "package", 0 },
			    { "pad", 0 },
			    { "page", 0 },
			    { "paid", 0 },
			    { "pail", 0 },
			    { "pain", 0 },
			    { "painful", 0 },
			    { "paint", 0 },
			    { "painter", 0 },
			    { "painting", 0 },
			    { "pair", 0 },
			    { "pal", 0 },
			    { "palace", 0 },
			    { "pale", 0 },
			    { "pan", 0 },
			    { "pancake", 0 },
			    { "pane", 0 },
			    { "pansy", 0 },
			    { "pants", 0 },
			    { "papa", 0 },
			    { "paper", 0 },
			    { "parade", 0 },
			    { "pardon", 0 },
			    { "parent", 0 },
			    { "park", 0 },
			    { "part", 0 },
			    { "partly", 0 },
			    { "partner", 0 },
			    { "party", 0 },
			    { "pass", 0 },
			    { "passenger", 0 },
			    { "past", 0 },
			    { "paste", 0 },
			    { "pasture", 0 },
			    { "pat", 0 },
			    { "patch", 0 },
			    { "path", 0 },
			    { "patter", 0 },
			    { "pave", 0 },
			    { "pavement", 0 },
			    { "paw", 0 },
			    { "pay", 0 },
			    { "payment", 0 },
			    { "pea", 0 },
			    { "peas", 0 },
			    { "peace", 0 },
			    { "peaceful", 0 },
			    { "peach", 0 },
			    { "peaches", 0 },
			    { "peak", 0 },
			    { "peanut", 0 },
			    { "pear", 0 },
			    { "pearl", 0 },
			    { "peck", 0 },
			    { "peek", 0 },
			    { "peel", 0 },
			    { "peep", 0 },
			    { "peg", 0 },
			    { "pen", 0 },
			    { "pencil", 0 },
			    { "penny", 0 },
			    { "people", 0 },
			    { "pepper", 0 },
			    { "peppermint", 0 },
			    { "perfume", 0 },
			    { "perhaps", 0 },
			    { "person", 0 },
			    { "pet", 0 },
			    { "phone", 0 },
			    { "piano", 0 },
			    { "pick", 0 },
			    { "pickle", 0 },
			    { "picnic", 0 },
			    { "picture", 0 },
			    { "pie", 0 },
			    { "piece", 0 },
			    { "pig", 0 },
			    { "pigeon", 0 },
			    { "piggy", 0 },
			    { "pile", 0 },
			    { "pill", 0 },
			    { "pillow", 0 },
			    { "pin", 0 },
			    { "pine", 0 },
			    { "pineapple", 0 },
			    { "pink", 0 },
			    { "pint", 0 },
			    { "pipe", 0 },
			    { "pistol", 0 },
			    { "pit", 0 },
			    { "pitch", 0 },
			    { "pitcher", 0 },
			    { "pity", 0 },
			    { "place", 0 },
			    { "plain", 0 },
			    { "plan", 0 },
			    { "plane", 0 },
			    { "plant", 0 },
			    { "plate", 0 },
			    { "platform", 0 },
			    { "platter", 0 },
			    { "play", 0 },
			    { "player", 0 },
			    { "playground", 0 },
			    { "playhouse", 0 },
			    { "playmate", 0 },
			    { "plaything", 0 },
			    { "pleasant", 0 },
			    { "please", 0 },
			    { "pleasure", 0 },
			    { "plenty", 0 },
			    { "plow", 0 },
			    { "plug", 0 },
			    { "plum", 0 },
			    { "pocket", 0 },
			    { "pocketbook", 0 },
			    { "poem", 0 },
			    { "point", 0 },
			    { "poison", 0 },
			    { "poke", 0 },
			    { "pole", 0 },
			    { "police", 0 },
			    { "policeman", 0 },
			    { "polish", 0 },
			    { "polite", 0 },
			    { "pond", 0 },
			    { "ponies", 0 },
			    { "pony", 0 },
			    { "pool", 0 },
			    { "poor", 0 },
			    { "pop", 0 },
			    { "popcorn", 0 },
			    { "popped", 0 },
			    { "porch", 0 },
			    { "pork", 0 },
			    { "possible", 0 },
			    { "post", 0 },
			    { "postage", 0 },
			    { "postman", 0 },
			    { "pot", 0 },
			    { "potato", 0 },
			    { "potatoes", 0 },
			    { "pound", 0 },
			    { "pour", 0 },
			    { "powder", 0 },
			    { "power", 0 },
			    { "powerful", 0 },
			    { "praise", 0 },
			    { "pray", 0 },
			    { "prayer", 0 },
			    { "prepare", 0 },
			    { "present", 0 },
			    { "pretty", 0 },
			    { "price", 0 },
			    { "prick", 0 },
			    { "prince", 0 },
			    { "princess", 0 },
			    { "print", 0 },
			    { "prison", 0 },
			    { "prize", 0 },
			    { "promise", 0 },
			    { "proper", 0 },
			    { "protect", 0 },
			    { "proud", 0 },
			    { "prove", 0 },
			    { "prune", 0 },
			    { "internal", 0 },
			    { "puddle", 0 },
			    { "puff", 0 },
			    { "pull", 0 },
			    { "pump", 0 },
			    { "pumpkin", 0 },
			    { "punch", 0 },
			    { "punish", 0 },
			    { "pup", 0 },
			    { "pupil", 0 },
			    { "puppy", 0 },
			    { "pure", 0 },
			    { "purple", 0 },
			    { "purse", 0 },
			    { "push", 0 },
			    { "puss", 0 },
			    { "pussy", 0 },
			    { "pussycat", 0 },
			    { "put", 0 },
			    { "putting", 0 },
			    { "puzzle", 0 },
			    { "quack", 0 },
			    { "quart", 0 },
			    { "quarter", 0 },
			    { "queen", 0 },
			    { "queer", 0 },
			    { "question", 0 },
			    { "quick", 0 },
			    { "quickly", 0 },
			    { "quiet", 0 },
			    { "quilt", 0 },
			    { "quit", 0 },
			    { "quite", 0 },
			    { "rabbit", 0 },
			    { "race", 0 },
			    { "rack", 0 },
			    { "radio", 0 },
			    { "radish", 0 },
			    { "rag", 0 },
			    { "rail", 0 },
			    { "railroad", 0 },
			    { "railway", 0 },
			    { "rain", 0 },
			    { "rainy", 0 },
			    { "rainbow", 0 },
			    { "raise", 0 },
			    { "raisin", 0 },
			    { "rake", 0 },
			    { "ram", 0 },
			    { "ran", 0 },
			    { "ranch", 0 },
			    { "rang", 0 },
			    { "rap", 0 },
			    { "rapidly", 0 },
			    { "rat", 0 },
			    { "rate", 0 },
			    { "rather", 0 },
			    { "rattle", 0 },
			    { "raw", 0 },
			    { "ray", 0 },
			    { "reach", 0 },
			    { "read", 0 },
			    { "reader", 0 },
			    { "reading", 0 },
			    { "ready", 0 },
			    { "real", 0 },
			    { "really", 0 },
			    { "reap", 0 },
			    { "rear", 0 },
			    { "reason", 0 },
			    { "rebuild", 0 },
			    { "receive", 0 },
			    { "recess", 0 },
			    { "record", 0 },
			    { "red", 0 },
			    { "redbird", 0 },
			    { "redbreast", 0 },
			    { "refuse", 0 },
			    { "reindeer", 0 },
			    { "rejoice", 0 },
			    { "remain", 0 },
			    { "remember", 0 },
			    { "remind", 0 },
			    { "remove", 0 },
			    { "rent", 0 },
			    { "repair", 0 },
			    { "repay", 0 },
			    { "repeat", 0 },
			    { "report", 0 },
			    { "rest", 0 },
			    { "return", 0 },
			    { "review", 0 },
			    { "reward", 0 },
			    { "rib", 0 },
			    { "ribbon", 0 },
			    { "rice", 0 },
			    { "rich", 0 },
			    { "rid", 0 },
			    { "riddle", 0 },
			    { "ride", 0 },
			    { "rider", 0 },
			    { "riding", 0 },
			    { "right", 0 },
			    { "rim", 0 },
			    { "ring", 0 },
			    { "rip", 0 },
			    { "ripe", 0 },
			    { "rise", 0 },
			    { "rising", 0 },
			    { "river", 0 },
			    { "road", 0 },
			    { "roadside", 0 },
			    { "roar", 0 },
			    { "roast", 0 },
			    { "rob", 0 },
			    { "robber", 0 },
			    { "robe", 0 },
			    { "robin", 0 },
			    { "rock", 0 },
			    { "rocky", 0 },
			    { "rocket", 0 },
			    { "rode", 0 },
			    { "roll", 0 },
			    { "roller", 0 },
			    { "roof", 0 },
			    { "room", 0 },
			    { "rooster", 0 },
			    { "root", 0 },
			    { "rope", 0 },
			    { "rose", 0 },
			    { "rosebud", 0 },
			    { "rot", 0 },
			    { "rotten", 0 },
			    { "rough", 0 },
			    { "round", 0 },
			    { "route", 0 },
			    { "row", 0 },
			    { "rowboat", 0 },
			    { "royal", 0 },
			    { "rub", 0 },
			    { "rubbed", 0 },
			    { "rubber", 0 },
			    { "rubbish", 0 },
			    { "rug", 0 },
			    { "rule", 0 },
			    { "ruler", 0 },
			    { "rumble", 0 },
			    { "run", 0 },
			    { "rung", 0 },
			    { "runner", 0 },
			    { "running", 0 },
			    { "rush", 0 },
			    { "rust", 0 },
			    { "rusty", 0 },
			    { "rye", 0 },
			    { "sack", 0 },
			    { "sad", 0 },
			    { "saddle", 0 },
			    { "sadness", 0 },
			    { "safe", 0 },
			    { "safety", 0 },
			    { "said", 0 },
			    { "sail", 0 },
			    { "sailboat", 0 },
			    { "sailor", 0 },
			    { "saint", 0 },
			    { "salad", 0 },
			    { "sale", 0 },
			    { "salt", 0 },
			    { "same", 0 },
			    { "sand", 0 },
			    { "sandy", 0 },
			    { "sandwich", 0 },
			    { "sang", 0 },
			    { "sank", 0 },
			    { "sap", 0 },
			    { "sash", 0 },
			    { "sat", 0 },
			    { "satin", 0 },
			    { "satisfactory", 0 },
			    { "Saturday", 0 },
			    { "sausage", 0 },
			    { "savage", 0 },
			    { "save", 0 },
			    { "savings", 0 },
			    { "saw", 0 },
			    { "say", 0 },
			    { "scab", 0 },
			    { "scales", 0 },
			    { "scare", 0 },
			    { "scarf", 0 },
			    { "school", 0 },
			    { "schoolboy", 0 },
			    { "schoolhouse", 0 },
			    { "schoolmaster", 0 },
			    { "schoolroom", 0 },
			    { "scorch", 0 },
			    { "score", 0 },
			    { "scrap", 0 },
			    { "scrape", 0 },
			    { "scratch", 0 },
			    { "scream", 0 },
			    { "screen", 0 },
			    { "screw", 0 },
			    { "scrub", 0 },
			    { "sea", 0 },
			    { "seal", 0 },
			    { "seam", 0 },
			    { "search", 0 },
			    { "season", 0 },
			    { "seat", 0 },
			    { "second", 0 },
			    { "secret", 0 },
			    { "see", 0 },
			    { "seeing", 0 },
			    { "seed", 0 },
			    { "seek", 0 },
			    { "seem", 0 },
			    { "seen", 0 },
			    { "seesaw", 0 },
			    { "select", 0 },
			    { "self", 0 },
			    { "selfish", 0 },
			    { "sell", 0 },
			    { "send", 0 },
			    { "sense", 0 },
			    { "sent", 0 },
			    { "sentence", 0 },
			    { "separate", 0 },
			    { "September", 0 },
			    { "servant", 0 },
			    { "serve", 0 },
			    { "service", 0 },
			    { "set", 0 },
			    { "setting", 0 },
			    { "settle", 0 },
			    { "settlement", 0 },
			    { "seven", 0 },
			    { "seventeen", 0 },
			    { "seventh", 0 },
			    { "seventy", 0 },
			    { "several", 0 },
			    { "sew", 0 },
			    { "shade", 0 },
			    { "shadow", 0 },
			    { "shady", 0 },
			    { "shake", 0 },
			    { "shaker", 0 },
			    { "shaking", 0 },
			    { "shall", 0 },
			    { "shame", 0 },
			    { "shan't", 0 },
			    { "shape", 0 },
			    { "share", 0 },
			    { "sharp", 0 },
			    { "shave", 0 },
			    { "she", 0 },
			    { "she'd", 0 },
			    { "she'll", 0 },
			    { "she's", 0 },
			    { "shear", 0 },
			    { "shears", 0 },
			    { "shed", 0 },
			    { "sheep", 0 },
			    { "sheet", 0 },
			    { "shelf", 0 },
			    { "shell", 0 },
			    { "shepherd", 0 },
			    { "shine", 0 },
			    { "shining", 0 },
			    { "shiny", 0 },
			    { "ship", 0 },
			    { "shirt", 0 },
			    { "shock", 0 },
			    { "shoe", 0 },
			    { "shoemaker", 0 },
			    { "shone", 0 },
			    { "shook", 0 },
			    { "shoot", 0 },
			    { "shop", 0 },
			    { "shopping", 0 },
			    { "shore", 0 },
			    { "short", 0 },
			    { "shot", 0 },
			    { "should", 0 },
			    { "shoulder", 0 },
			    { "shouldn't", 0 },
			    { "shout", 0 },
			    { "shovel", 0 },
			    { "show", 0 },
			    { "shower", 0 },
			    { "shut", 0 },
			    { "shy", 0 },
			    { "sick", 0 },
			    { "sickness", 0 },
			    { "side", 0 },
			    { "sidewalk", 0 },
			    { "sideways", 0 },
			    { "sigh", 0 },
			    { "sight", 0 },
			    { "sign", 0 },
			    { "silence", 0 },
			    { "silent", 0 },
			    { "silk", 0 },
			    { "sill", 0 },
			    { "silly", 0 },
			    { "silver", 0 },
			    { "simple", 0 },
			    { "sin", 0 },
			    { "since", 0 },
			    { "sing", 0 },
			    { "singer", 0 },
			    { "single", 0 },
			    { "sink", 0 },
			    { "sip", 0 },
			    { "sir", 0 },
			    { "sis", 0 },
			    { "sissy", 0 },
			    { "sister", 0 },
			    { "sit", 0 },
			    { "sitting", 0 },
			    { "six", 0 },
			    { "sixteen", 0 },
			    { "sixth", 0 },
			    { "sixty", 0 },
			    { "size", 0 },
			    { "skate", 0 },
			    { "skater", 0 },
			    { "ski", 0 },
			    { "skin", 0 },
			    { "skip", 0 },
			    { "skirt", 0 },
			    { "sky", 0 },
			    { "slam", 0 },
			    { "slap", 0 },
			    { "slate", 0 },
			    { "slave", 0 },
			    { "sled", 0 },
			    { "sleep", 0 },
			    { "sleepy", 0 },
			    { "sleeve", 0 },
			    { "sleigh", 0 },
			    { "slept", 0 },
			    { "slice", 0 },
			    { "slid", 0 },
			    { "slide", 0 },
			    { "sling", 0 },
			    { "slip", 0 },
			    { "slipped", 0 },
			    { "slipper", 0 },
			    { "slippery", 0 },
			    { "slit", 0 },
			    { "slow", 0 },
			    { "slowly", 0 },
			    { "sly", 0 },
			    { "smack", 0 },
			    { "small", 0 },
			    { "smart", 0 },
			    { "smell", 0 },
			    { "smile", 0 },
			    { "smoke", 0 },
			    { "smooth", 0 },
			    { "snail", 0 },
			    { "snake", 0 },
			    { "snap", 0 },
			    { "snapping", 0 },
			    { "sneeze", 0 },
			    { "snow", 0 },
			    { "snowy", 0 },
			    { "snowball", 0 },
			    { "snowflake", 0 },
			    { "snuff", 0 },
			    { "snug", 0 },
			    { "so", 0 },
			    { "soak", 0 },
			    { "soap", 0 },
			    { "sob", 0 },
			    { "socks", 0 },
			    { "sod", 0 },
			    { "soda", 0 },
			    { "sofa", 0 },
			    { "soft", 0 },
			    { "soil", 0 },
			    { "sold", 0 },
			    { "soldier", 0 },
			    { "sole", 0 },
			    { "some", 0 },
			    { "somebody", 0 },
			    { "somehow", 0 },
			    { "someone", 0 },
			    { "something", 0 },
			    { "sometime", 0 },
			    { "sometimes", 0 },
			    { "somewhere", 0 },
			    { "son", 0 },
			    { "song", 0 },
			    { "soon", 0 },
			    { "sore", 0 },
			    { "sorrow", 0 },
			    { "sorry", 0 },
			    { "sort", 0 },
			    { "soul", 0 },
			    { "sound", 0 },
			    { "soup", 0 },
			    { "sour", 0 },
			    { "south", 0 },
			    { "southern", 0 },
			    { "space", 0 },
			    { "spade", 0 },
			    { "spank", 0 },
			    { "sparrow", 0 },
			    { "speak", 0 },
			    { "speaker", 0 },
			    { "spear", 0 },
			    { "speech", 0 },
			    { "speed", 0 },
			    { "spell", 0 },
			    { "spelling", 0 },
			    { "spend", 0 },
			    { "spent", 0 },
			    { "spider", 0 },
			    { "spike", 0 },
			    { "spill", 0 },
			    { "spin", 0 },
			    { "spinach", 0 },
			    { "spirit", 0 },
			    { "spit", 0 },
			    { "splash", 0 },
			    { "spoil", 0 },
			    { "spoke", 0 },
			    { "spook", 0 },
			    { "spoon", 0 },
			    { "sport", 0 },
			    { "spot", 0 },
			    { "spread", 0 },
			    { "spring", 0 },
			    { "springtime", 0 },
			    { "sprinkle", 0 },
			    { "square", 0 },
			    { "squash", 0 },
			    { "squeak", 0 },
			    { "squeeze", 0 },
			    { "squirrel", 0 },
			    { "stable", 0 },
			    { "stack", 0 },
			    { "stage", 0 },
			    { "stair", 0 },
			    { "stall", 0 },
			    { "stamp", 0 },
			    { "stand", 0 },
			    { "star", 0 },
			    { "stare", 0 },
			    { "start", 0 },
			    { "starve", 0 },
			    { "state", 0 },
			    { "station", 0 },
			    { "stay", 0 },
			    { "steak", 0 },
			    { "steal", 0 },
			    { "steam", 0 },
			    { "steamboat", 0 },
			    { "steamer", 0 },
			    { "steel", 0 },
			    { "steep", 0 },
			    { "steeple", 0 },
			    { "steer", 0 },
			    { "stem", 0 },
			    { "step", 0 },
			    { "stepping", 0 },
			    { "stick", 0 },
			    { "sticky", 0 },
			    { "stiff", 0 },
			    { "still", 0 },
			    { "stillness", 0 },
			    { "sting", 0 },
			    { "stir", 0 },
			    { "stitch", 0 },
			    { "stock", 0 },
			    { "stocking", 0 },
			    { "stole", 0 },
			    { "stone", 0 },
			    { "stood", 0 },
			    { "stool", 0 },
			    { "stoop", 0 },
			    { "stop", 0 },
			    { "stopped", 0 },
			    { "stopping", 0 },
			    { "store", 0 },
			    { "stork", 0 },
			    { "stories", 0 },
			    { "storm", 0 },
			    { "stormy", 0 },
			    { "story", 0 },
			    { "stove", 0 },
			    { "straight", 0 },
			    { "strange", 0 },
			    { "stranger", 0 },
			    { "strap", 0 },
			    { "straw", 0 },
			    { "strawberry", 0 },
			    { "stream", 0 },
			    { "street", 0 },
			    { "stretch", 0 },
			    { "string", 0 },
			    { "strip", 0 },
			    { "stripes", 0 },
			    { "strong", 0 },
			    { "stuck", 0 },
			    { "study", 0 },
			    { "stuff", 0 },
			    { "stump", 0 },
			    { "stung", 0 },
			    { "subject", 0 },
			    { "such", 0 },
			    { "suck", 0 },
			    { "sudden", 0 },
			    { "suffer", 0 },
			    { "sugar", 0 },
			    { "suit", 0 },
			    { "sum", 0 },
			    { "summer", 0 },
			    { "sun", 0 },
			    { "Sunday", 0 },
			    { "sunflower", 0 },
			    { "sung", 0 },
			    { "sunk", 0 },
			    { "sunlight", 0 },
			    { "sunny", 0 },
			    { "sunrise", 0 },
			    { "sunset", 0 },
			    { "sunshine", 0 },
			    { "supper", 0 },
			    { "suppose", 0 },
			    { "sure", 0 },
			    { "surely", 0 },
			    { "surface", 0 },
			    { "surprise", 0 },
			    { "swallow", 0 },
			    { "swam", 0 },
			    { "swamp", 0 },
			    { "swan", 0 },
			    { "swat", 0 },
			    { "swear", 0 },
			    { "sweat", 0 },
			    { "sweater", 0 },
			    { "sweep", 0 },
			    { "sweet", 0 },
			    { "sweetness", 0 },
			    { "sweetheart", 0 },
			    { "swell", 0 },
			    { "swept", 0 },
			    { "swift", 0 },
			    { "swim", 0 },
			    { "swimming", 0 },
			    { "swing", 0 },
			    { "switch", 0 },
			    { "sword", 0 },
			    { "swore", 0 },
			    { "table", 0 },
			    { "tablecloth", 0 },
			    { "tablespoon", 0 },
			    { "tablet", 0 },
			    { "tack", 0 },
			    { "tag", 0 },
			    { "tail", 0 },
			    { "tailor", 0 },
			    { "take", 0 },
			    { "taken", 0 },
			    { "taking", 0 },
			    { "tale", 0 },
			    { "talk", 0 },
			    { "talker", 0 },
			    { "tall", 0 },
			    { "tame", 0 },
			    { "tan", 0 },
			    { "tank", 0 },
			    { "tap", 0 },
			    { "tape", 0 },
			    { "tar", 0 },
			    { "tardy", 0 },
			    { "task", 0 },
			    { "taste", 0 },
			    { "taught", 0 },
			    { "tax", 0 },
			    { "tea", 0 },
			    { "teach", 0 },
			    { "teacher", 0 },
			    { "team", 0 },
			    { "tear", 0 },
			    { "tease", 0 },
			    { "teaspoon", 0 },
			    { "teeth", 0 },
			    { "telephone", 0 },
			    { "tell", 0 },
			    { "temper", 0 },
			    { "ten", 0 },
			    { "tennis", 0 },
			    { "tent", 0 },
			    { "term", 0 },
			    { "terrible", 0 },
			    { "test", 0 },
			    { "than", 0 },
			    { "thank", 0 },
			    { "thanks", 0 },
			    { "thankful", 0 },
			    { "Thanksgiving", 0 },
			    { "that", 0 },
			    { "that's", 0 },
			    { "the", 0 },
			    { "theater", 0 },
			    { "thee", 0 },
			    { "their", 0 },
			    { "them", 0 },
			    { "then", 0 },
			    { "there", 0 },
			    { "these", 0 },
			    { "they", 0 },
			    { "they'd", 0 },
			    { "they'll", 0 },
			    { "they're", 0 },
			    { "they've", 0 },
			    { "thick", 0 },
			    { "thief", 0 },
			    { "thimble", 0 },
			    { "thin", 0 },
			    { "thing", 0 },
			    { "think", 0 },
			    { "third", 0 },
			    { "thirsty", 0 },
			    { "thirteen", 0 },
			    { "thirty", 0 },
			    { "this", 0 },
			    { "thorn", 0 },
			    { "those", 0 },
			    { "though", 0 },
			    { "thought", 0 },
			    { "thousand", 0 },
			    { "thread", 0 },
			    { "three", 0 },
			    { "threw", 0 },
			    { "throat", 0 },
			    { "throne", 0 },
			    { "through", 0 },
			    { "throw", 0 },
			    { "thrown", 0 },
			    { "thumb", 0 },
			    { "thunder", 0 },
			    { "Thursday", 0 },
			    { "thy", 0 },
			    { "tick", 0 },
			    { "ticket", 0 },
			    { "tickle", 0 },
			    { "tie", 0 },
			    { "tiger", 0 },
			    { "tight", 0 },
			    { "till", 0 },
			    { "time", 0 },
			    { "tin", 0 },
			    { "tinkle", 0 },
			    { "tiny", 0 },
			    { "tip", 0 },
			    { "tiptoe", 0 },
			    { "tire", 0 },
			    { "tired", 0 },
			    { "title", 0 },
			    { "to", 0 },
			    { "toad", 0 },
			    { "toadstool", 0 },
			    { "toast", 0 },
			    { "tobacco", 0 },
			    { "today", 0 },
			    { "toe", 0 },
			    { "together", 0 },
			    { "toilet", 0 },
			    { "told", 0 },
			    { "tomato", 0 },
			    { "tomorrow", 0 },
			    { "ton", 0 },
			    { "tone", 0 },
			    { "tongue", 0 },
			    { "tonight", 0 },
			    { "too", 0 },
			    { "took", 0 },
			    { "tool", 0 },
			    { "toot", 0 },
			    { "tooth", 0 },
			    { "toothbrush", 0 },
			    { "toothpick", 0 },
			    { "top", 0 },
			    { "tore", 0 },
			    { "torn", 0 },
			    { "toss", 0 },
			    { "touch", 0 },
			    { "tow", 0 },
			    { "toward", 0 },
			    { "towards", 0 },
			    { "towel", 0 },
			    { "tower", 0 },
			    { "town", 0 },
			    { "toy", 0 },
			    { "trace", 0 },
			    { "track", 0 },
			    { "trade", 0 },
			    { "train", 0 },
			    { "tramp", 0 },
			    { "trap", 0 },
			    { "tray", 0 },
			    { "treasure", 0 },
			    { "treat", 0 },
			    { "tree", 0 },
			    { "trick", 0 },
			    { "tricycle", 0 },
			    { "tried", 0 },
			    { "trim", 0 },
			    { "trip", 0 },
			    { "trolley", 0 },
			    { "trouble", 0 },
			    { "truck", 0 },
			    { "TRUE", 0 },
			    { "truly", 0 },
			    { "trunk", 0 },
			    { "trust", 0 },
			    { "truth", 0 },
			    { "try", 0 },
			    { "tub", 0 },
			    { "Tuesday", 0 },
			    { "tug", 0 },
			    { "tulip", 0 },
			    { "tumble", 0 },
			    { "tune", 0 },
			    { "tunnel", 0 },
			    { "turkey", 0 },
			    { "turn", 0 },
			    { "turtle", 0 },
			    { "twelve", 0 },
			    { "twenty", 0 },
			    { "twice", 0 },
			    { "twig", 0 },
			    { "twin", 0 },
			    { "two", 0 },
			    { "ugly", 0 },
			    { "umbrella", 0 },
			    { "uncle", 0 },
			    { "under", 0 },
			    { "understand", 0 },
			    { "underwear", 0 },
			    { "undress", 0 },
			    { "unfair", 0 },
			    { "unfinished", 0 },
			    { "unfold", 0 },
			    { "unfriendly", 0 },
			    { "unhappy", 0 },
			    { "unhurt", 0 },
			    { "uniform", 0 },
			    { "United", 0 },
			    { "States", 0 },
			    { "unkind", 0 },
			    { "unknown", 0 },
			    { "unless", 0 },
			    { "unpleasant", 0 },
			    { "until", 0 },
			    { "unwilling", 0 },
			    { "up", 0 },
			    { "upon", 0 },
			    { "upper", 0 },
			    { "upset", 0 },
			    { "upside", 0 },
			    { "upstairs", 0 },
			    { "uptown", 0 },
			    { "upward", 0 },
			    { "us", 0 },
			    { "use", 0 },
			    { "used", 0 },
			    { "useful", 0 },
			    { "valentine", 0 },
			    { "valley", 0 },
			    { "valuable", 0 },
			    { "value", 0 },
			    { "vase", 0 },
			    { "vegetable", 0 },
			    { "velvet", 0 },
			    { "very", 0 },
			    { "vessel", 0 },
			    { "victory", 0 },
			    { "view", 0 },
			    { "village", 0 },
			    { "vine", 0 },
			    { "violet", 0 },
			    { "visit", 0 },
			    { "visitor", 0 },
			    { "voice", 0 },
			    { "vote", 0 },
			    { "wag", 0 },
			    { "wagon", 0 },
			    { "waist", 0 },
			    { "wait", 0 },
			    { "wake", 0 },
			    { "waken", 0 },
			    { "walk", 0 },
			    { "wall", 0 },
			    { "walnut", 0 },
			    { "want", 0 },
			    { "war", 0 },
			    { "warm", 0 },
			    { "warn", 0 },
			    { "was", 0 },
			    { "wash", 0 },
			    { "washer", 0 },
			    { "washtub", 0 },
			    { "wasn't", 0 },
			    { "waste", 0 },
			    { "watch", 0 },
			    { "watchman", 0 },
			    { "water", 0 },
			    { "watermelon", 0 },
			    { "waterproof", 0 },
			    { "wave", 0 },
			    { "wax", 0 },
			    { "way", 0 },
			    { "wayside", 0 },
			    { "we", 0 },
			    { "weak", 0 },
			    { "weakness", 0 },
			    { "weaken", 0 },
			    { "wealth", 0 },
			    { "weapon", 0 },
			    { "wear", 0 },
			    { "weary", 0 },
			    { "weather", 0 },
			    { "weave", 0 },
			    { "web", 0 },
			    { "we'd", 0 },
			    { "wedding", 0 },
			    { "Wednesday", 0 },
			    { "wee", 0 },
			    { "weed", 0 },
			    { "week", 0 },
			    { "we'll", 0 },
			    { "weep", 0 },
			    { "weigh", 0 },
			    { "welcome", 0 },
			    { "well", 0 },
			    { "went", 0 },
			    { "were", 0 },
			    { "we're", 0 },
			    { "west", 0 },
			    { "western", 0 },
			    { "wet", 0 },
			    { "we've", 0 },
			    { "whale", 0 },
			    { "what", 0 },
			    { "what's", 0 },
			    { "wheat", 0 },
			    { "wheel", 0 },
			    { "when", 0 },
			    { "whenever", 0 },
			    { "where", 0 },
			    { "which", 0 },
			    { "while", 0 },
			    { "whip", 0 },
			    { "whipped", 0 },
			    { "whirl", 0 },
			    { "whisky", 0 },
			    { "whiskey", 0 },
			    { "whisper", 0 },
			    { "whistle", 0 },
			    { "white", 0 },
			    { "who", 0 },
			    { "who'd", 0 },
			    { "whole", 0 },
			    { "who'll", 0 },
			    { "whom", 0 },
			    { "who's", 0 },
			    { "whose", 0 },
			    { "why", 0 },
			    { "wicked", 0 },
			    { "wide", 0 },
			    { "wife", 0 },
			    { "wiggle", 0 },
			    { "wild", 0 },
			    { "wildcat", 0 },
			    { "will", 0 },
			    { "willing", 0 },
			    { "willow", 0 },
			    { "win", 0 },
			    { "wind", 0 },
			    { "windy", 0 },
			    { "windmill", 0 },
			    { "window", 0 },
			    { "wine", 0 },
			    { "wing", 0 },
			    { "wink", 0 },
			    { "winner", 0 },
			    { "winter", 0 },
			    { "wipe", 0 },
			    { "wire", 0 },
			    { "wise", 0 },
			    { "wish", 0 },
			    { "wit", 0 },
			    { "witch", 0 },
			    { "with", 0 },
			    { "without", 0 },
			    { "woke", 0 },
			    { "wolf", 0 },
			    { "woman", 0 },
			    { "women", 0 },
			    { "won", 0 },
			    { "wonder", 0 },
			    { "wonderful", 0 },
			    { "won't", 0 },
			    { "wood", 0 },
			    { "wooden", 0 },
			    { "woodpecker", 0 },
			    { "woods", 0 },
			    { "wool", 0 },
			    { "woolen", 0 },
			    { "word", 0 },
			    { "wore", 0 },
			    { "work", 0 },
			    { "worker", 0 },
			    { "workman", 0 },
			    { "world", 0 },
			    { "worm", 0 },
			    { "worn", 0 },
			    { "worry", 0 },
			    { "worse", 0 },
			    { "worst", 0 },
			    { "worth", 0 },
			    { "would", 0 },
			    { "wouldn't", 0 },
			    { "wound", 0 },
			    { "wove", 0 },
			    { "wrap", 0 },
			    { "wrapped", 0 },
			    { "wreck", 0 },
			    { "wren", 0 },
			    { "wring", 0 },
			    { "write", 0 },
			    { "writing", 0 },
			    { "written", 0 },
			    { "wrong", 0 },
			    { "wrote", 0 },
			    { "wrung", 0 },
			    { "yard", 0 },
			    { "yarn", 0 },
			    { "year", 0 },
			    { "yell", 0 },
			    { "yellow", 0 },
			    { "yes", 0 },
			    { "yesterday", 0 },
			    { "yet", 0 },
			    { "yolk", 0 },
			    { "yonder", 0 },
			    { "you", 0 },
			    { "you'd", 0 },
			    { "you'll", 0 },
			    { "young", 0 },
			    { "youngster", 0 },
			    { "your", 0 },
			    { "yours", 0 },
			    { "you're", 0 },
			    { "yourself", 0 },
			    { "yourselves", 0 },
			    { "youth", 0 },
			    { "you've", 0 },
		    };
	    }
    }
}
