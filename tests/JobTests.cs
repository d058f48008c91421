/*
 * Runs the whole program through its entry point on a fresh copy of the sample layout and checks
 * what it prints and what it writes. The indexed files split fields with ||| and per-token lists
 * with :::. The four lexicons under data/output hold one file per scoring mode. Each test starts
 * from SampleLayout's own temporary tree, so files a test writes or deletes do not reach the next
 * one.
 */
using MultiLexConstruction.src;
using System.Globalization;
using System.IO;
using Xunit;

namespace MultiLexConstruction.Tests
{
    public class JobTests : SampleLayout
    {
        /// <summary>
        /// Reads data/output/en-&lt;lang&gt;-sentiment-&lt;mode&gt;.lex; the modes checked here are
        /// avg, sum, major and majorSub.
        /// </summary>
        private string[] lexicon(string lang, string mode)
        {
            return File.ReadAllLines(pathOf("data/output/en-" + lang + "-sentiment-" + mode + ".lex"));
        }

        [Fact]
        public void StartWithoutArgumentsIndexesTheSampleAndWritesTheFourLexicons()
        {
            var output = start();

            // With no arguments the pair defaults to en-tr and k to 10.
            Assert.Equal("The system is working for pair language <en-tr> with k value of 10", output[0]);
            var english = File.ReadAllLines(pathOf("data/system-generated-resources/en-tr-indexed.en"));
            // Fields are id, text, tokens, lemmas, POS tags, vocabulary terms and their tags (v,
            // a, n, r); a multi-word vocabulary term such as look_forward_to stands as one entry.
            Assert.Equal("0|||I hate bad films.|||hate:::bad:::films|||hate:::bad:::film|||VBP:::JJ:::NNS|||hate:::bad:::film|||v:::a:::n", english[0]);
            Assert.EndsWith("|||go:::home:::happily|||v:::n:::r", english[1]);
            Assert.EndsWith("|||look_forward_to:::movie|||v:::n", english[2]);
            var turkish = File.ReadAllLines(pathOf("data/system-generated-resources/en-tr-indexed.tr"));
            // Turkish rows fill only id, text and vocabulary terms; the other fields are written
            // as a single space.
            Assert.Equal("5|||Yemek berbattı.||| ||| ||| |||yemek:::berbattı||| ", turkish[5]);

            // "berbattı" aligns only with terrible#1 (a, PosScore 0, NegScore 0.625).
            Assert.Contains("berbattı -0.625", lexicon("tr", "avg"));
            // With one aligned sense, sum equals the average, and both majority modes reduce the
            // score to its sign, -1.
            Assert.Contains("berbattı -0.625", lexicon("tr", "sum"));
            Assert.Contains("berbattı -1", lexicon("tr", "major"));
            Assert.Contains("berbattı -1", lexicon("tr", "majorSub"));
        }

        [Fact]
        public void StartUsesIndexedFilesInPlaceAndOnlyTheFirstSenseTakesTheTermsOwnRow()
        {
            File.WriteAllLines(pathOf("data/system-generated-resources/en-tr-indexed.en"), new[] {
                "0|||Bad.||| ||| ||| |||bad|||a", "1|||A film.||| ||| ||| |||film|||n" });
            File.WriteAllLines(pathOf("data/system-generated-resources/en-tr-indexed.tr"), new[] {
                "0|||Fena.||| ||| ||| |||fena||| ", "1|||Bir sinema.||| ||| ||| |||sinema||| " });
            // bad#11 has a positive score; if it counted, the average would be (-0.625 + 0.25) / 2
            // = -0.1875, so the expected -0.625 shows that only bad#1 reaches fena.
            File.WriteAllLines(pathOf("data/external-resources/source-sentiment-lexicon/SentiWordNet.txt"), new[] {
                "a\t01125429\t0\t0.625\tbad#1\tnegative", "a\t01126291\t0.25\t0\tbad#11\tof a sense with no synonyms",
                "n\t06613686\t0\t0\tfilm#1\tobjective" });

            var output = start("tr");

            // Indexed files already present are read as they stand, so the indexing message never
            // appears.
            Assert.DoesNotContain("The indexing of source file (en) was started...", output);
            // film#1 is objective, so sinema gets no line at all.
            Assert.Equal(new[] { "fena -0.625" }, lexicon("tr", "avg"));
            Assert.Equal(new[] { "fena -0.625" }, lexicon("tr", "sum"));

            // Without POS tags, and on a machine whose decimal separator is a comma.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // The false argument turns POS tags off; the expected line still uses a dot under
                // de-DE, so scores are written independent of the current culture.
                new MultilingualLexiconConstruction("en", "tr").createSenseBasedLexiconFromEn(false, 10);
            }
            finally
            {
                // Restored in finally so that a failing call cannot leave de-DE in place for later
                // tests.
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal(new[] { "fena -0.625" }, lexicon("tr", "avg"));
        }

        /// <summary>
        /// Cases 2 and 3 fix the check order: parallel corpora before SentiWordNet, and
        /// SentiWordNet before the filtered vocabularies. A non-numeric k keeps 10, and the
        /// three-argument case falls back to both defaults.
        /// </summary>
        [Theory]
        [InlineData(new[] { "de", "x" }, new string[0], "<en-de> with k value of 10", "Error: The parallel corpora were not found.")]
        [InlineData(new[] { "fr", "5", "x" }, new[] { "parallel-corpora/en-tr/tr-opensubtitle.txt", "source-sentiment-lexicon/SentiWordNet.txt" },
            "<en-tr> with k value of 10", "Error: The parallel corpora were not found.")]
        [InlineData(new[] { "tr", "3" }, new[] { "source-sentiment-lexicon/SentiWordNet.txt", "filtered-vocab/tr-fv.txt" },
            "<en-tr> with k value of 3", "SentiWordNet source file was not found.")]
        [InlineData(new[] { "tr" }, new[] { "filtered-vocab/en-fv.txt" }, "<en-tr> with k value of 10", "Error: The filtered vocab files were not found.")]
        public void StartReadsItsArgumentsAndReportsTheFirstMissingResource(string[] args, string[] removed, string pair, string message)
        {
            foreach (string file in removed)
            {
                File.Delete(pathOf("data/external-resources/" + file));
            }

            var output = start(args);

            // The missing-index line appears twice around the resource message, and the run ends
            // at the indexing failure.
            Assert.Equal(new[] { "The system is working for pair language " + pair, "The indexed files were not found.", message,
                "The indexed files were not found.", "There is a problem in the file indexing" }, output);
            // A failed check leaves no partial index files and creates no output folder.
            Assert.Empty(Directory.GetFileSystemEntries(pathOf("data/system-generated-resources")));
            Assert.False(Directory.Exists(pathOf("data/output")));
        }
    }
}
