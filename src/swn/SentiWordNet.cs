/*
 * Loads a tab-separated sentiment lexicon into memory as a list of Synset records and answers
 * queries over it. The constructor parses every non-comment line once. After that, each lookup
 * scans the list with LINQ, matches a term against each synset's term list and orders hits by the
 * term's sense number. Subjective data (synsets or terms with any positive or negative score) is
 * built only when requested at construction, and getSubjectiveSynsets depends on it. Other methods
 * extract filtered term vocabularies, classify terms as strongly positive, negative or objective,
 * and pick a part of speech for multi-word terms.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;


namespace MultiLexConstruction.src.swn
{
    internal class SentiWordNet
    {
        /// <summary>
        /// Every parsed synset in file order; this order decides ties in getSwnMultiWords.
        /// </summary>
        private List<Synset> swnLex;
        /// <summary>
        /// Set only when the constructor gets withSubjectiveTerms true; otherwise it stays null and
        /// getSubjectiveSynsets cannot be used.
        /// </summary>
        private List<Synset> swnSubjectiveSynsets;
        /// <summary>
        /// Used as a set: every value is 1, and the keys are subjective terms of up to GRAM words.
        /// </summary>
        public Dictionary<string,int> allSubjectiveTerms;
        const int GRAM = 3;
        public SentiWordNet(bool withSubjectiveTerms=false)
        {
            swnLex = new List<Synset>();
            foreach (string s in File.ReadAllLines(DirectoryManagment.swnSourceFile))
            {
                // Lines starting with '#' are skipped, as are lines with at most one non-space
                // character.
                if (!s.StartsWith("#") && s.Trim().Length > 1)
                {
                    // Columns are read as part of speech, id, positive score, negative score,
                    // space-separated term#sense list and gloss. Scores use the invariant culture,
                    // so a '.' decimal point parses whatever the machine locale.
                    string[] parts = s.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    swnLex.Add(new Synset(parts[0], parts[1], double.Parse(parts[2], CultureInfo.InvariantCulture), double.Parse(parts[3], CultureInfo.InvariantCulture), parts[4], parts[5]));
                }
            }

            if (withSubjectiveTerms)
            {
                swnSubjectiveSynsets = swnLex.Where(x => x.posScore > 0 || x.negScore > 0).ToList();
                allSubjectiveTerms = getAllterms(GRAM, true).ToDictionary(x => x, y => 1);
            }
        }
        /// <summary>
        /// Classifies each single-word term in parallel and writes three lists to fixed files.
        /// ConcurrentBag is filled from several threads, so the line order in each file is not
        /// fixed.
        /// </summary>
        public void getMostPosNegObj()
        {
            var terms = getAllterms(1);
            ConcurrentBag<string> posList = new ConcurrentBag<string>();
            ConcurrentBag<string> negList = new ConcurrentBag<string>();
            ConcurrentBag<string> objList = new ConcurrentBag<string>();

            terms.AsParallel().ForAll(term => {
                checkSetMostPosNegObj(ref posList, ref negList, ref objList, term);
            });

            File.WriteAllLines(@"E:\most-Pos-term.txt", posList.ToArray());
            File.WriteAllLines(@"E:\most-Neg-term.txt", negList.ToArray());
            File.WriteAllLines(@"E:\most-obj-term.txt", objList.ToArray());
        }

        /// <summary>
        /// A term qualifies only if all its synsets pass the same test. The tests are checked in
        /// the order positive, negative, objective, so a term lands in at most one list. For
        /// example, synsets scoring 0.9 and 0.85 positive make it positive, while 0.9 and 0.5 fails
        /// the positive test and falls through. The synset list is never empty here, since the
        /// terms come from the lexicon itself.
        /// </summary>
        private void checkSetMostPosNegObj(ref ConcurrentBag<string> posList, ref ConcurrentBag<string> negList, ref ConcurrentBag<string> objList, string term)
        {
            List<Synset> candidateSyns = getSynsets(term, "");

            if (candidateSyns.Where(x => x.posScore > .8).Count() == candidateSyns.Count)
                posList.Add(term);

            else if (candidateSyns.Where(x => x.negScore > .8).Count() == candidateSyns.Count)
                negList.Add(term);

            else if (candidateSyns.Where(x => x.posScore + x.negScore == 0).Count() == candidateSyns.Count)
                objList.Add(term);

        }
        /// <summary>
        /// When pos is empty, matching synsets are grouped by part of speech and only the largest
        /// group is kept. For example, a term in three noun synsets and one verb synset yields the
        /// three nouns. In that search and in the sense ordering, spaces in the term become
        /// underscores.
        /// </summary>
        public List<Synset> getSynsetsPRIORRRR(string term, string pos = "")
        {
            List<Synset> results = new List<Synset>();
            if (pos == "")//Search for most frequent POS
            {
                var lookupPOS = (from s in swnLex.Where(s => s.synsetTerms.Select(x => x.Item1).Contains(term.Replace(' ', '_')))
                                 group s by s.pos into g
                                 select new { pos = g.Key, count = g.Count(), syns = g }).OrderByDescending(x => x.count).ToList();
                if (lookupPOS.Count > 0)
                    results = lookupPOS[0].syns.ToList();
            }
            else
            {
                results = swnLex.Where(s => s.pos == pos && s.synsetTerms
                    .Select(x => x.Item1).Contains(term))
                    .ToList();          
            }
           
            return results
           .OrderBy(x => x.synsetTerms.Where(t => t.Item1 == term.Replace(' ', '_')).Select(k => k.Item2).SingleOrDefault()).ToList();
        }

        /// <summary>
        /// Filters the precomputed subjective synsets; pos "all" accepts any part of speech.
        /// Results are ordered by the term's sense number within each synset.
        /// </summary>
        public List<Synset> getSubjectiveSynsets(string term, string pos)
        {
            return swnSubjectiveSynsets
            .Where(s => (pos == "all" || s.pos == pos) && s.synsetTerms
            .Select(x => x.Item1).Contains(term))
            .OrderBy(x => x.synsetTerms.Where(t => t.Item1 == term).Select(k => k.Item2).SingleOrDefault()).ToList();

        }


        /// <summary>
        /// pos "none" returns an empty list, "" matches any part of speech, and any other value
        /// must equal the synset's pos exactly. Hits are sorted by the term's own sense number, so
        /// sense 1 comes first.
        /// </summary>
        public List<Synset> getSynsets(string term, string pos)
        {
            List<Synset> results = new List<Synset>();
            if (pos != "none")
            {
                if (pos != "")
                {
                    results = swnLex.Where(s => s.pos == pos && s.synsetTerms
                        .Select(x => x.Item1).Contains(term))
                        .ToList();
                }
                else
                {
                    results = swnLex.Where(s => s.synsetTerms
                    .Select(x => x.Item1).Contains(term))
                    .ToList();
                }
                return results
                    .OrderBy(x => x.synsetTerms.Where(t => t.Item1 == term).Select(k => k.Item2).SingleOrDefault()).ToList();
            }
            return results;
        }
        /// <summary>
        /// Builds a distinct vocabulary from synset terms, optionally only from synsets with a
        /// nonzero positive or negative score. It then drops terms that contain a hyphen, have more
        /// than gram underscore-joined words, are one character long or contain a digit. With gram
        /// 1, "good" stays while "ice_cream", "well-known" and "3d" go.
        /// </summary>
        public List<string> getAllterms(int gram, bool isSubjective = false)
        {
            List<string> terms;
            if (isSubjective)
                terms = swnLex.Where(x => x.posScore > 0 || x.negScore > 0).SelectMany(x => x.synsetTerms.Select(y => y.Item1)).Distinct().ToList();
            else
                terms = swnLex.SelectMany(x => x.synsetTerms.Select(y => y.Item1)).Distinct().ToList();
            terms = terms.Where(x => x.IndexOf('-') < 0).ToList();
            terms = terms.Where(x => x.Split(new char[] { '_' }).Length <= gram).ToList();
            terms = terms.Where(x => x.Length > 1 && !Regex.IsMatch(x, @"[0-9]")).ToList();
         
            return terms;
        }
        /// <summary>
        /// Maps each multi-word term (one containing '_', with at most maxgram words) to a single
        /// part of speech taken from the synsets it appears in.
        /// </summary>
        public Dictionary<string, string> getSwnMultiWords(int maxgram)
        {
            Dictionary<string, string> swnMultiWordPosTags = new Dictionary<string, string>();
            Dictionary<string, List<string>> termDic = new Dictionary<string, List<string>>();

            // termDic collects one pos entry per synset occurrence, so a term in two noun synsets
            // gets "n" twice.
            foreach (var X in swnLex.Select(x => new { id = x.id, pos = x.pos, termList = (x.synsetTerms.Where(y => y.Item1.IndexOf('_') > -1).Select(k => k.Item1).ToList()) })
                .Where(x => x.termList.Count() > 0))
                foreach (var term in X.termList)
                    if (!termDic.ContainsKey(term))
                    {
                        List<string> posList = new List<string>();
                        posList.Add(X.pos);
                        termDic.Add(term, posList);
                    }
                    else termDic[term].Add(X.pos);

            var TermPosGroups = termDic.Where(x => x.Key.Split(new char[] { '_' }).Count() <= maxgram)
                .Select(x => new { term = x.Key, posList = x.Value.GroupBy(y => y).Select(k => new { pos = k.Key, count = k.Count() }) })
                .Select(x => new { term = x.term, posList = x.posList.OrderByDescending(y => y.count).ToList() }).ToList();

            foreach (var item in TermPosGroups)
            {
                string pos = "";
                // If a term has several parts of speech, each seen once, and one of them is "v",
                // the verb wins. Otherwise the most frequent is taken, and ties go to the one met
                // first in lexicon order. For example, {n:1, v:1} gives "v" and {n:2, v:1} gives
                // "n".
                if (item.posList.Count() > 1
                    && item.posList.Max(x => x.count) < 2
                    && item.posList.Count(x => x.pos == "v") > 0)
                    pos = "v";
                else
                    pos = item.posList[0].pos;
                swnMultiWordPosTags.Add(item.term, pos);
            }

            return swnMultiWordPosTags;

        }
    }
}
