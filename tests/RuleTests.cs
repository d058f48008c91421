/*
 * Tests three pieces apart from a full run: the per-mode scoring of SentimentLexicon, the round
 * trip of Sentence through its ||| text form, and the term lists SentiWordNet builds from a small
 * lexicon written into the sample layout.
 */
using MultiLexConstruction.src;
using MultiLexConstruction.src.swn;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace MultiLexConstruction.Tests
{
    public class SentimentLexiconTests
    {
        /// <summary>
        /// Builds an entry whose aligned source senses carry the given polarities, added in the
        /// order given.
        /// </summary>
        private static SentimentLexiconEntry entry(string trgTerm, params double[] polarities)
        {
            var lexEntry = new SentimentLexiconEntry(trgTerm);
            foreach (double polarity in polarities)
            {
                lexEntry.assignSrcSubjective("src", polarity);
            }
            return lexEntry;
        }

        /// <summary>
        /// Worked on iyi (0.5, -0.2, 0.3): mode 0 gives 0.6 / 3 = 0.2, mode 1 gives the sum 0.6,
        /// mode 2 gives 2/3 for two positives out of three, and mode 3 gives (2 - 1) / 3 = 0.3333.
        /// For the tie eşit (0.5, -0.3), mode 2 yields 0.1, the same as the mode 0 average, and
        /// mode 3 yields 0.
        /// </summary>
        [Theory]
        [InlineData(0, 0.2, -0.1333, 0.1)]
        [InlineData(1, 0.6, -0.4, 0.2)]
        [InlineData(2, 0.6667, -0.6667, 0.1)]
        [InlineData(3, 0.3333, -0.3333, 0)]
        public void EachModeScoresTheAlignedPolarities(int mode, double mostlyPositive, double mostlyNegative, double tie)
        {
            var lexicon = new SentimentLexicon(new List<SentimentLexiconEntry> {
                entry("iyi", 0.5, -0.2, 0.3), entry("kötü", -0.5, -0.2, 0.3), entry("eşit", 0.5, -0.3) });

            // Each line holds the term and its score separated by one space, in entry order.
            var lines = lexicon.getLexiconAsWordBased(mode).Select(line => line.Split(' ')).ToList();

            Assert.Equal(new[] { "iyi", "kötü", "eşit" }, lines.Select(parts => parts[0]));
            Assert.Equal(mostlyPositive, double.Parse(lines[0][1], CultureInfo.InvariantCulture), 4);
            Assert.Equal(mostlyNegative, double.Parse(lines[1][1], CultureInfo.InvariantCulture), 4);
            Assert.Equal(tie, double.Parse(lines[2][1], CultureInfo.InvariantCulture), 4);
        }
    }

    public class SentenceTests
    {
        [Fact]
        public void SerializedSentenceParsesBackWithNullFieldsAsOneSpace()
        {
            var indexed = new Sentence(7, "We went home.") {
                tokens = new[] { "We", "went", "home" }, lemmas = new[] { "we", "go", "home" },
                postags = new[] { "PRP", "VBD", "NN" }, vocabTerms = new List<string> { "go", "home" } };

            // vocabPosTags was never set, so it serializes as a single space and parses back as a
            // one-element array holding that space.
            var parsed = new Sentence(indexed.serialize());

            Assert.Equal(7, parsed.id);
            Assert.Equal("We went home.", parsed.text);
            Assert.Equal(indexed.tokens, parsed.tokens);
            Assert.Equal(indexed.lemmas, parsed.lemmas);
            Assert.Equal(indexed.postags, parsed.postags);
            Assert.Equal(indexed.vocabTerms, parsed.vocabTerms);
            Assert.Equal(new[] { " " }, parsed.vocabPosTags);
        }
    }

    public class SentiWordNetTests : SampleLayout
    {
        public SentiWordNetTests()
        {
            // The first line starts with # and is a header. ice_cream, take_off and set_up recur
            // under several senses and parts of speech.
            File.WriteAllLines(pathOf("data/external-resources/source-sentiment-lexicon/SentiWordNet.txt"), new[] {
                "# POS\tID\tPosScore\tNegScore\tSynsetTerms\tGloss",
                "a\t00000001\t0.5\t0\tcalm#1 ice_cream#1 x#1 well-being#1 b12#1\tsubjective",
                "n\t00000002\t0\t0\ttree#1 a_b_c_d#1 ice_cream#2 take_off#1\tobjective",
                "v\t00000003\t0\t0\ttake_off#2 set_up#1\tobjective",
                "n\t00000004\t0\t0\tset_up#2\tobjective",
                "n\t00000005\t0\t0\tset_up#3\tobjective" });
        }

        [Fact]
        public void AllTermsDropHyphensDigitsSingleCharactersAndLongerGrams()
        {
            var swn = new SentiWordNet();

            // x is one character, well-being has a hyphen, b12 a digit and a_b_c_d four grams, so
            // all four are dropped. A repeated term appears once, in first-seen order. Limit 1
            // keeps only single words, and the true flag keeps just calm and ice_cream, the terms
            // of the one synset with a nonzero score.
            Assert.Equal(new[] { "calm", "ice_cream", "tree", "take_off", "set_up" }, swn.getAllterms(3));
            Assert.Equal(new[] { "calm", "tree" }, swn.getAllterms(1));
            Assert.Equal(new[] { "calm", "ice_cream" }, swn.getAllterms(3, true));
        }

        [Fact]
        public void MultiWordsTakeTheMostFrequentPartOfSpeechAndTheVerbAmongSingleOnes()
        {
            var multiWords = new SentiWordNet().getSwnMultiWords(3);

            // set_up has n twice against v once and gets n. take_off has n and v once each and
            // gets v. ice_cream has a and n once each and gets a.
            Assert.Equal(new Dictionary<string, string> { { "ice_cream", "a" }, { "take_off", "v" }, { "set_up", "n" } }, multiWords);
        }
    }
}
