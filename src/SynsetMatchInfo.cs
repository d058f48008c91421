/*
 * Holds one source term's subjective SentiWordNet senses as parallel lists: index i of
 * senseNumbers, glosses, subScores, objScores, the matched and unmatched term lists and
 * senseVectors all describe the same synset, so entries must be added together.
 */
using System.Collections.Generic;

namespace MultiLexConstruction
{
    public class SynsetMatchInfo
    {
        public string term;
        public string pos;
        public List<string> senseNumbers, glosses;
        public List<List<string>> unmatchedSynsetTerms, matchedSynsetTerms;
        public List<Dictionary<string, double>> senseVectors;

        public List<double> subScores, objScores;

        public SynsetMatchInfo()
        {
            senseNumbers = new List<string>();
            unmatchedSynsetTerms = new List<List<string>>();
            matchedSynsetTerms = new List<List<string>>();

            objScores = new List<double>();
            subScores = new List<double>();

            glosses = new List<string>();

            senseVectors = new List<Dictionary<string, double>>();
        }
    }
}
