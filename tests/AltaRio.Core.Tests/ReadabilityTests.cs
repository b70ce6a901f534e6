using System.Text;
using AltaRio.Core.Scrapers;
using CsQuery;
using Xunit;

namespace AltaRio.Core.Tests
{
    public class ReadabilityTests
    {
        // 26 words in 5 sentences: one heading and two paragraphs.
        private const string Html =
            "<html><body><h1>Baking at Home</h1>" +
            "<p>The bread was baked slowly. It smells wonderful and the crust is perfect.</p>" +
            "<p>She bakes bread daily! Bad dough makes a flat loaf.</p></body></html>";

        [Fact]
        public void CheckHtmlCountsScoresAndRanksKeywords()
        {
            var checker = new ReadabilityCheckerCsQuery();
            checker.CheckHtml(CQ.Create(Html), Encoding.UTF8);

            Assert.Equal(26, checker.WordCount);
            Assert.Equal(5, checker.SentenceCount);
            Assert.Equal(2, checker.ParagraphCount);
            Assert.Equal(1, checker.HeaderCount);

            // 26 / 5 = 5.2 words per sentence, not 5; 32 syllables. Grade: 0.39 * 5.2 + 11.8 * 32 / 26 - 15.59.
            Assert.Equal(32, checker.SyllableCount);
            Assert.Equal(5.2, checker.AverageWordsPerSentence, 6);
            Assert.Equal(0.9611, checker.FleschKincaidGradeLevel, 4);

            // wonderful +4, perfect +3, bad -3.
            Assert.Equal(4, checker.SentimentScore);
            Assert.Equal("Positive", checker.Sentiment);

            // "baking", "baked" and "bakes" share a stem and outrank "bread" (2); "the", "at",
            // "home" and "was" are stop words; "slowly" leads the words found once.
            Assert.Equal(new[] { "baking", "bread", "slowly" }, new[] { checker.Word1, checker.Word2, checker.Word3 });
        }
    }
}
