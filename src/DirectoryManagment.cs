/*
 * Builds every file and directory path the program uses, all relative to the working directory.
 * Data lives under ../../data/ and the models under ../../src/models, joined with the platform's
 * separator. The getters rebuild their string on each read, so changing dataDir redirects all of
 * them.
 */
using System;

namespace MultiLexConstruction.src
{
    public static class DirectoryManagment
    {
        /// <summary>
        /// The platform's separator; every directory getter ends with it so file names can be
        /// appended directly.
        /// </summary>
        public static string dir = System.IO.Path.DirectorySeparatorChar.ToString();
        public static string dataDir = ".." + dir + ".." + dir + "data" + dir;

        public static string systemOutputDirectory
        {
            get
            {
                return dataDir + "output" + dir;
            }
        }

        public static string systemGeneratedDirectory
        {
            get
            {
                return dataDir + "system-generated-resources" + dir;
            }
        }

        public static string activeSourceVocabDirectory
        {
            get
            {
                return dataDir + "external-resources" + dir + "active-source-vocab" + dir;
            }
        }

        public static string activeTargetVocabDirectory
        {
            get
            {
                return dataDir + "external-resources" + dir + "active-target-vocab"+ dir;
            }
        }

        public static string parallelCorporaDirectory
        {
            get
            {
                return dataDir + "external-resources" + dir + "parallel-corpora" + dir;
            }
        }

        public static string sentimentLexiconDirectory
        {
            get
            {
                return dataDir + "external-resources" + dir + "source-sentiment-lexicon" + dir;
            }
        }

        public static string fileterVocabDirectory
        {
            get
            {
                return dataDir + "external-resources" + dir + "filtered-vocab" + dir;
            }
        }

        /// <summary>
        /// Same folder as activeTargetVocabDirectory.
        /// </summary>
        public static string atvDirectory
        {
            get
            {
                return dataDir + "external-resources" + dir + "active-target-vocab" + dir;
            }
        }

        /// <summary>
        /// Unlike the other directory getters, this one has no trailing separator.
        /// </summary>
        public static string corenlpModelDirectory
        {
            get
            {
                return ".." + dir + ".." + dir + "src" + dir + "models";
            }
        }

        /// <summary>
        /// SentiWordNet is read from the source sentiment lexicon folder.
        /// </summary>
        public static string swnSourceFile
        {
            get
            {
                return sentimentLexiconDirectory + "SentiWordNet.txt";
            }
        }

            /// <summary>
            /// The corpus folder is named after the non-English side: for ("en", "tr") both files
            /// sit in parallel-corpora/en-tr/, as en-opensubtitle.txt and tr-opensubtitle.txt.
            /// </summary>
            public static Tuple<string,string> getParallelCorpora(string src, string trg)
        {
            return new Tuple<string, string>(parallelCorporaDirectory + "en-" + (src != "en" ? src : trg) + dir + src + "-opensubtitle.txt", parallelCorporaDirectory + "en-" + (src != "en" ? src : trg) + dir + trg + "-opensubtitle.txt");
        }

        /// <summary>
        /// Any type other than "src" yields the target vocab. The English source vocab ends in
        /// -asv.av and other languages' in -assv.av; for example, ("src", "de") gives
        /// active-source-vocab/de-assv.av.
        /// </summary>
        public static string getActiveVocab(string type, string langId)
        {
            if (type == "src")
            {
                if (langId != "en")
                {
                    return activeSourceVocabDirectory + langId + "-assv.av";
                }
                else
                {
                    return activeSourceVocabDirectory + langId + "-asv.av"; 
                }
            }
            else
            {
                return activeTargetVocabDirectory + langId + "-atv.av";
            }
        }

        public static string getSentimentLexicon(string langId)
        {
            return sentimentLexiconDirectory + langId + "-sentiment-lexicon.lex";
        }

        public static string getFilteredVocab(string langId)
        {
            return fileterVocabDirectory + langId + "-fv.txt";
        }

        /// <summary>
        /// One indexed file per language of a pair; for example, ("en", "tr", "tr") gives
        /// system-generated-resources/en-tr-indexed.tr.
        /// </summary>
        public static string getIndexedFileName(string src, string trg, string requestedId)
        {
            return systemGeneratedDirectory + src + "-" + trg + "-indexed." + requestedId;
        }

    }
}
