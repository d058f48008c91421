/*
 * Builds a target-language sentiment lexicon from two aligned indexed subtitle files.
 * createCoMatrix counts which target terms share a sentence pair with each source term, weights
 * the counts by how concentrated each target is across source terms, and keeps each row sorted
 * strongest first. The word-based path lets each source term pass its score to its top targets.
 * The sense-based path looks up subjective SentiWordNet synsets per source key, merges the rows of
 * each synset's terms into a sense vector, and passes that sense's scores to its top targets.
 * createCoMatrix must run first, and createSynsetMatching must run before senseMatching.
 */
using MultiLexConstruction.src.swn;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System;
using System.Threading.Tasks;
using System.Diagnostics;

namespace MultiLexConstruction.src
{
    internal class CrossLingualModel
    {
        private string srcLanguageId, trgLanguageId;

        /// <summary>
        /// Maps a source key ("term" or "term:pos") to target terms and their weights; rows are
        /// inserted in descending weight order, so a row's first keys are its strongest targets.
        /// </summary>
        private Dictionary<string, Dictionary<string, double>> src2trgCoMatrix;
        /// <summary>
        /// Written by parallel workers in createSynsetMatching; senseMatching treats null or empty
        /// as failure.
        /// </summary>
        private ConcurrentBag<SynsetMatchInfo> comatrixSubjectiveSynsets;

        /// <summary>
        /// Number of strongest targets per source term or sense vector that become lexicon entries.
        /// </summary>
        private int reducedSize;
        private bool withPosTag;

        public CrossLingualModel(List<Sentence> srcSubtitles, List<Sentence> trgSubtitles, string srcId)
        {
            srcLanguageId = srcId;
        }

        public CrossLingualModel(string srcId, string trgId, bool withPos, int k = 10)
        {
            this.srcLanguageId = srcId;
            this.trgLanguageId = trgId;
            this.withPosTag = withPos;
            this.reducedSize = k;
        }

        /// <summary>
        /// Lines are parsed in parallel, which loses file order, so the sentences are re-sorted by
        /// id, and ref replaces the caller's list. Sentences are later paired by position, so both
        /// files must give matching id sequences.
        /// </summary>
        private void deserializeIndexedFile(string indexedFile, ref List<Sentence> srcTrgSubtitles)
        {
            ConcurrentBag<Sentence> subtitleSections = new ConcurrentBag<Sentence>();

            File.ReadLines(indexedFile).AsParallel().ForAll(line => subtitleSections.Add(new Sentence(line)));
            srcTrgSubtitles = subtitleSections.OrderBy(x => x.id).ToList();
        }

        public SentimentLexicon generateTargetLexicon()
        {
            createCoMatrix();
            return sentimentMatching();
        }

        public SentimentLexicon generateSenseBasedTargetLexicon()
        {
            createCoMatrix();
            createSynsetMatching();
            return senseMatching();
        }

        private void createCoMatrix()
        {
            List<Sentence> srcSubtitles = new List<Sentence>(), trgSubtitles = new List<Sentence>();

            Parallel.Invoke(() => { deserializeIndexedFile(DirectoryManagment.getIndexedFileName(srcLanguageId, trgLanguageId, srcLanguageId), ref srcSubtitles); },
                () => { deserializeIndexedFile(DirectoryManagment.getIndexedFileName(srcLanguageId, trgLanguageId, trgLanguageId), ref trgSubtitles); }
            );

            Console.WriteLine("\nThe co-occurrence matrix is creating ...");

            Dictionary<string, Dictionary<string, double>> coMatrix = new Dictionary<string, Dictionary<string, double>>();

            // Source sentence i is paired with target sentence i; each non-empty source term is
            // counted once with every non-empty target term of the pair, so repeated terms add one
            // count per occurrence.
            for (int i = 0; i < srcSubtitles.Count; i++)
            {
                string term = "";
                for (int j = 0; j < srcSubtitles[i].vocabTerms.Count; j++)
                {
                    term = srcSubtitles[i].vocabTerms[j].Trim();
                    if (term != "")
                    {
                        if (withPosTag)
                        {
                            // The key uses the untrimmed term plus its tag; the trim above only
                            // decides whether the term is skipped.
                            term = srcSubtitles[i].vocabTerms[j] + ":" + srcSubtitles[i].vocabPosTags[j];
                        }

                        if (!coMatrix.ContainsKey(term))
                        {
                            coMatrix.Add(term, new Dictionary<string, double>());
                        }

                        foreach (var trgTerm in trgSubtitles[i].vocabTerms)
                        if(trgTerm != "")
                        {
                            if (coMatrix[term].ContainsKey(trgTerm))
                            {
                                coMatrix[term][trgTerm]++;
                            }
                            else
                            {
                                coMatrix[term].Add(trgTerm, 1.0);
                            }
                        }
                    }
                }
            }

            Dictionary<string, List<double>> termFrqs = new Dictionary<string, List<double>>();

            foreach (var srcTerm in coMatrix)
            {
                foreach (string tTerm in srcTerm.Value.Keys.ToArray())
                {
                    if (!termFrqs.ContainsKey(tTerm))
                    {
                        termFrqs.Add(tTerm, new List<double>());
                    }
                    termFrqs[tTerm].Add(srcTerm.Value[tTerm]);
                }
            }

            double maxEn = Math.Log(coMatrix.Count, 2.0);
            Dictionary<string, double> entropyVal = new Dictionary<string, double>();

            // Each target's counts become probabilities, and its entropy is normalised by maxEn,
            // the log2 of the number of source keys. Example: counts 3 and 1 give p of 0.75 and
            // 0.25 and an entropy of about 0.811; with 4 source keys the weight is 1 - 0.811/2 ≈
            // 0.59. A target seen with one source term gets weight 1.
            foreach (var term in termFrqs)
            {
                double sumFrqs = term.Value.Sum();
                double sumPlog = 0.0;

                for (int i = 0; i < term.Value.Count; i++)
                {
                    term.Value[i] /= sumFrqs;
                    sumPlog += term.Value[i] * Math.Log(term.Value[i], 2);
                }
                entropyVal.Add(term.Key, 1 - (-1 * sumPlog / maxEn)); //1 - entropy value for tf versiin
            }

            // Each cell becomes log2(count + 1) times its target's weight, so a count of 3 in the
            // example gives 2 × 0.59 ≈ 1.19. Keys are copied to arrays before values are
            // overwritten.
            foreach (string srcTerm in coMatrix.Keys.ToArray())
            {
                foreach (string trgTerm in coMatrix[srcTerm].Keys.ToArray())
                {
                    coMatrix[srcTerm][trgTerm] = Math.Log(coMatrix[srcTerm][trgTerm] + 1, 2) * entropyVal[trgTerm];
                }
            }

            src2trgCoMatrix = new Dictionary<string, Dictionary<string, double>>();

            foreach (var dItem in coMatrix)
            {
                var dVals = dItem.Value.OrderByDescending(pair => pair.Value);
                src2trgCoMatrix.Add(dItem.Key, dVals.ToDictionary(x => x.Key, y => y.Value));
            }
        }

        /// <summary>
        /// Pairs each source term with its top reducedSize targets, then groups the pairs by
        /// target, so each target gets one entry built from every source term that ranks it. If "a"
        /// and "b" both rank "x", then "x" is added with sources {a, b} and the source sentiment
        /// scores.
        /// </summary>
        private SentimentLexicon sentimentMatching()
        {
            Console.WriteLine("Sentiment matching ...");

            Dictionary<string, double> srcSubjectiveVocab = ResourceAccess.getSrcSentimentLexicon(srcLanguageId);

            List<Tuple<string, string>> src2TrgPairs = new List<Tuple<string, string>>();

            foreach (var parallelPair in src2trgCoMatrix)
            {
                string[] targets = parallelPair.Value.Keys.ToArray();
                for (int i = 0; i < (Math.Min(reducedSize, targets.Length)); i++)
                {
                    src2TrgPairs.Add(new Tuple<string, string>(parallelPair.Key, targets[i]));
                }
            }

            var pairedGroups = src2TrgPairs.GroupBy(t => t.Item2).Select(g => new TargetTermGroup<string, string[]>(g.Key, g.Select(x => x.Item1).ToArray())).ToList();

            SentimentLexicon trgSentimentLexicon = new SentimentLexicon();

            foreach (var terms in pairedGroups)
            {
                trgSentimentLexicon.addLexiconEntry(terms.trgTerm, terms.srcList, ref srcSubjectiveVocab);
            }
            
            Console.WriteLine("Sentiment matching was finished. The target lexicon was created.");
            return trgSentimentLexicon;
        }

        /// <summary>
        /// Each subjective sense passes its subjective score (positive minus negative) and its
        /// objective score to the top reducedSize targets of its sense vector, keyed
        /// "term|pos#sense"; a target reached by several senses collects them all in one entry.
        /// Sense vectors hold at most 20 targets, so k above 20 adds nothing. The bag's order, and
        /// with it the assignment order, can differ between runs.
        /// </summary>
        private SentimentLexicon senseMatching()
        {
            //We need to control the smi list size
            if (comatrixSubjectiveSynsets == null || comatrixSubjectiveSynsets.Count < 1)
            {
                Console.WriteLine("Error! the results of synset matching are not available.");
                return null;
            }

            Dictionary<string, SentimentLexiconEntry> trgSentimentLexiconTemp = new Dictionary<string, SentimentLexiconEntry>();
            Console.WriteLine("\n\nThe synset mapping was started and target lexicon is creating...");
            Stopwatch sw = Stopwatch.StartNew();
            foreach (var synsetMatchInfo in comatrixSubjectiveSynsets)
            {
                // Index into the parallel senseNumbers, subScores and objScores lists for the
                // current vector.
                int sense = 0;
                foreach (Dictionary<string, double> sv in synsetMatchInfo.senseVectors)
                {
                    string[] targets = sv.Keys.ToArray();

                    //we need take just the number of reducedSize from the values
                    for (int i = 0; i < (Math.Min(reducedSize, targets.Length)); i++)
                    {
                        if (!trgSentimentLexiconTemp.ContainsKey(targets[i]))
                        {
                            trgSentimentLexiconTemp.Add(targets[i], new SentimentLexiconEntry(targets[i]));
                        }

                        trgSentimentLexiconTemp[targets[i]].assignSrcSubjective(
                                synsetMatchInfo.term + "|" + synsetMatchInfo.senseNumbers[sense],
                                synsetMatchInfo.subScores[sense], synsetMatchInfo.objScores[sense]);

                    }
                    sense++;
                }
            }

            sw.Stop();
            Console.WriteLine("Target lexicon was successfully created in {0} seconds", sw.ElapsedMilliseconds / 1000.0);
            return new SentimentLexicon(trgSentimentLexiconTemp.Values.ToList());
        }

        /// <summary>
        /// All co-occurrence keys are checked in parallel against one shared SentiWordNet instance,
        /// and the results land in the concurrent bag; the elapsed time is reported in minutes.
        /// </summary>
        private void createSynsetMatching()
        {
            SentiWordNet swn = new SentiWordNet(true);
            comatrixSubjectiveSynsets = new ConcurrentBag<SynsetMatchInfo>();

            Console.WriteLine("\nThe subjective synset matching was started...");

            Stopwatch sw = Stopwatch.StartNew();
            src2trgCoMatrix.Keys.ToList().AsParallel().ForAll(termpos => 
            checkSubjectivity( termpos, ref swn));
            sw.Stop();

            Console.WriteLine("It was completed in {0} minutes", sw.ElapsedMilliseconds/1000.0/60.0);
        }
        
        /// <summary>
        /// Adds one SynsetMatchInfo for a key with at least one subjective synset, and none
        /// otherwise. For each synset it records the scores, gloss and sense label, and sums into a
        /// sense vector the rows of those synset terms that are co-occurrence keys.
        /// </summary>
        private void checkSubjectivity(string termpos,ref SentiWordNet swn)
        {
            string[] termPosParts;
            if (this.withPosTag)
            {
                // Keys carry "term:pos" only with POS tags; without them "all" parts of speech are read.
                termPosParts = termpos.Split(':');
            }
            else
            {
                termPosParts = new string[] { termpos, "all" };
            }
            List<Synset> subjectiveSynsets = swn.getSubjectiveSynsets(termPosParts[0], termPosParts[1]);
            if (subjectiveSynsets.Count > 0)
            {
                SynsetMatchInfo smi = new SynsetMatchInfo();
                smi.term = termPosParts[0];
                smi.pos = withPosTag ? termPosParts[1] : "all";
                for (int idx = 0; idx < subjectiveSynsets.Count; idx++)
                {
                    smi.matchedSynsetTerms.Add(new List<string>());
                    smi.unmatchedSynsetTerms.Add(new List<string>());
                    smi.subScores.Add(subjectiveSynsets[idx].posScore - subjectiveSynsets[idx].negScore);
                    smi.objScores.Add(1.0 - (subjectiveSynsets[idx].posScore + subjectiveSynsets[idx].negScore));
                    smi.glosses.Add(subjectiveSynsets[idx].gloss);
                    // The label is the synset's POS, "#" and the term's sense number in that
                    // synset, such as "n#2"; Single throws unless the term appears in the synset
                    // exactly once.
                    smi.senseNumbers.Add(subjectiveSynsets[idx].pos + "#" + subjectiveSynsets[idx].synsetTerms.Where(x => x.Item1 == smi.term).Select(y => y.Item2).Single());
                    smi.senseVectors.Add(new Dictionary<string, double>());
                    foreach (var synterm in subjectiveSynsets[idx].synsetTerms.Select(x => x.Item1).ToList())
                    {
                        string final = withPosTag ? synterm + ":" + subjectiveSynsets[idx].pos : synterm;

                        if (src2trgCoMatrix.ContainsKey(final))
                        {
                            smi.matchedSynsetTerms[idx].Add(final);

                            // The queried key's own row counts only for its first sense, so any
                            // other sense's vector is built from its synonyms alone.
                            if (final != termpos || smi.senseNumbers[idx].EndsWith("#1"))
                             {
                                // Merging sums the weights of shared targets: {a:1.0} plus {a:0.5,
                                // b:2.0} gives {a:1.5, b:2.0}.
                                smi.senseVectors[idx] = smi.senseVectors[idx].Concat(src2trgCoMatrix[final])
                                                        .GroupBy(d => d.Key)
                                                        .ToDictionary(d => d.Key, d => d.Sum(x => x.Value));
                            }
                        }
                        else
                        {
                            smi.unmatchedSynsetTerms[idx].Add(final);
                        }
                    }

                    // Keeps the 20 strongest targets, strongest first, for senseMatching.
                    smi.senseVectors[idx] = smi.senseVectors[idx].OrderByDescending(x => x.Value).Take(20)
                                          .ToDictionary(x => x.Key, y => y.Value);

                }
                comatrixSubjectiveSynsets.Add(smi);
            }
        }
    }
}
