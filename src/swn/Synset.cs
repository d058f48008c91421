/*
 * Holds one lexicon row: part of speech, id, positive and negative scores, gloss, and the term
 * list parsed into (word, sense number) pairs.
 */
using System;
using System.Collections.Generic;


namespace MultiLexConstruction.src.swn
{
    public class Synset
    {
        public string pos;
        public string id;
        public double posScore;
        public double negScore;
        public List<Tuple<string, int>> synsetTerms;
        public string gloss;
        public Synset(string Ppos, string Pid, double PposScore, double PnegScore, string PsynsetTerms, string Pgloss)
        {
            pos = Ppos;
            id = Pid;
            posScore = PposScore;
            negScore = PnegScore;
            synsetTerms = split2termSense(PsynsetTerms);
            gloss = Pgloss;
        }

        /// <summary>
        /// Splits on whitespace and then on '#', so "good#1 well#3" becomes (good, 1) and (well,
        /// 3). Each token needs a numeric part after '#'.
        /// </summary>
        List<Tuple<string, int>> split2termSense(string synsetTerms)
        {
            List<Tuple<string, int>> terms = new List<Tuple<string, int>>();
            foreach(string term in synsetTerms.Split())
            {
                string[] pts = term.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                terms.Add(new Tuple<string, int>(pts[0], int.Parse(pts[1])));
            }
            return terms;
        }
    }
}
