/*
 * Loads word lists and scores from the language resource files located through DirectoryManagment.
 * A missing file gives an empty collection rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace MultiLexConstruction.src
{
    public static class ResourceAccess
    {
        /// <summary>
        /// Maps each line to its zero-based line number; a repeated line throws, because
        /// Dictionary.Add rejects duplicate keys.
        /// </summary>
        public static Dictionary<string, int> getActiveVocab(string type, string langId)
        {
            Dictionary<string, int> vocab = new Dictionary<string, int>();

            string absUrl = DirectoryManagment.getActiveVocab(type, langId);

            int index = 0;
            if (File.Exists(absUrl))
            {
                var terms = File.ReadAllLines(absUrl);

                foreach (var item in terms)
                {
                    vocab.Add(item, index++);
                }
            }
            return vocab;
        }

        /// <summary>
        /// Keeps the first whitespace-separated token of each lexicon line, duplicates included.
        /// </summary>
        public static List<string> getLanguageSubjectiveVocab(string langId)
        {
            List<string> srcSubVocab = new List<string>();
            string absUrl = DirectoryManagment.getSentimentLexicon(langId);

            if (File.Exists(absUrl))
            {
                var lines = File.ReadAllLines(absUrl);
                foreach (var line in lines)
                {
                    srcSubVocab.Add(line.Split()[0]);
                }
            }
            else
            {
                Console.WriteLine("The sentiment lexicon was not found.");
            }

            return srcSubVocab;
        }

        /// <summary>
        /// Each line must have a term and a numeric score separated by whitespace; a duplicate
        /// term, short line or unparsable number throws. Scores are read with a dot as the decimal separator.
        /// </summary>
        public static Dictionary<string, double> getSrcSentimentLexicon(string langId)
        {
            Dictionary<string, double> srcSubjsVocab = new Dictionary<string, double>();

            string absUrl = DirectoryManagment.getSentimentLexicon(langId);
            // Without the file, a message is printed and an empty lexicon is returned, so callers
            // get no sentiment scores.
            if (File.Exists(absUrl))
            {
                string[] subjsVocab = File.ReadAllLines(absUrl);

                foreach (var item in subjsVocab)
                {
                    string[] termLevel = item.Split();
                    srcSubjsVocab.Add(termLevel[0], double.Parse(termLevel[1], CultureInfo.InvariantCulture));
                }
            }
            else
            {
                Console.WriteLine("The sentiment lexicon was not found.");
            }

            return srcSubjsVocab;
        }

    }

}
