/*
 * Drives a language pair from raw parallel corpora to lexicon files. It checks that the needed
 * inputs exist, indexes the corpora when the indexed files are missing, runs CrossLingualModel,
 * and writes the results under the output or system-generated folders. The corpus paths are fixed
 * in the constructor from the two language ids.
 */
using MultiLexConstruction.src.swn;
using System;
using System.Collections.Generic;
using System.IO;

namespace MultiLexConstruction.src
{
    class MultilingualLexiconConstruction
    {
        private string srcLanguageId, trgLanguageId;
        private string srcParallelText, trgParallelText;

        public MultilingualLexiconConstruction(string src, string trg)
        {
            srcLanguageId = src;
            trgLanguageId = trg;
            Tuple<string,string> parallelFiles = DirectoryManagment.getParallelCorpora(src,trg);

            srcParallelText = parallelFiles.Item1;
            trgParallelText = parallelFiles.Item2;          
        }

        /// <summary>
        /// With isForIndexing it needs both corpora, the SentiWordNet file and both filtered vocab
        /// files; otherwise it needs both indexed files, named the way getIndexedFileName builds
        /// them. Checks stop at the first missing group, so only one error is printed.
        /// </summary>
        private bool controlResources(bool isForIndexing)
        {
            bool resourceIsOk = true;
            if (isForIndexing)
            {
                if (!File.Exists(srcParallelText) || !File.Exists(trgParallelText))
                {
                    resourceIsOk = false;
                    Console.WriteLine("Error: The parallel corpora were not found.");
                }
                else if (!File.Exists(DirectoryManagment.swnSourceFile))
                {
                    resourceIsOk = false;
                    Console.WriteLine("SentiWordNet source file was not found.");
                }
                else if (!File.Exists(DirectoryManagment.getFilteredVocab(srcLanguageId)) ||
                    !File.Exists(DirectoryManagment.getFilteredVocab(trgLanguageId)))
                {
                    resourceIsOk = false;
                    Console.WriteLine("Error: The filtered vocab files were not found.");
                }
            }
            else
            {
                if (!File.Exists(DirectoryManagment.systemGeneratedDirectory + srcLanguageId + "-" + trgLanguageId + "-indexed." + srcLanguageId) ||
                    !File.Exists(DirectoryManagment.systemGeneratedDirectory + srcLanguageId + "-" + trgLanguageId + "-indexed." + trgLanguageId))
                {
                    resourceIsOk = false;
                    Console.WriteLine("The indexed files were not found.");
                }
            }
            return resourceIsOk;
        }

        /// <summary>
        /// Passes gram and isSubjective to getAllterms and writes the terms to the English active
        /// source vocab: en-assv.av when isSubjective, otherwise en-asv.av.
        /// </summary>
        public void createAllSWNterms(int gram, bool isSubjective)
        {
            SentiWordNet swn = new SentiWordNet(false);
            File.WriteAllLines(
                    DirectoryManagment.activeSourceVocabDirectory + (isSubjective ? "en-assv.av" : "en-asv.av"),
                swn.getAllterms(gram,isSubjective)
            );
        }

        /// <summary>
        /// Takes the first token of each line of the language's sentiment lexicon; an empty list,
        /// as from a missing lexicon, writes nothing.
        /// </summary>
        public void createSubjectiveActiveSourceVocab(string langId)
        {
            List<string> vocab = ResourceAccess.getLanguageSubjectiveVocab(langId);
            if (vocab.Count > 0)
            {
                File.WriteAllLines(DirectoryManagment.activeSourceVocabDirectory + langId + "-assv.av", vocab);
                Console.WriteLine("The subjective active source vocab succesfully created for language " + langId);
            }
            else
            {
                Console.WriteLine("Error: There is a problem in constructing the subjective active source vocab.");
            }
        }

        /// <summary>
        /// Indexes the corpora, then builds the word-based lexicon and writes it with output mode 0
        /// to the system-generated folder.
        /// </summary>
        public void createTargetLexicon()
        {
            if (controlResources(isForIndexing: true))
            {
                IndexingParallelCorpora indexFile = new IndexingParallelCorpora(srcLanguageId, trgLanguageId);
                // The flag tells the indexer whether the source side is English.
                indexFile.fileIndexing(srcLanguageId == "en");
                CrossLingualModel clWSD = new CrossLingualModel(indexFile.srcIndexedSections, indexFile.trgIndexedSections, srcLanguageId);
                SentimentLexicon gen_lexicon = clWSD.generateTargetLexicon();
                File.WriteAllLines(DirectoryManagment.systemGeneratedDirectory + srcLanguageId + "-" + trgLanguageId + "-sentiment-avg.lex", gen_lexicon.getLexiconAsWordBased(0));
            }

        }

        public void indexParallelCorpora()
        {
            if (controlResources(isForIndexing: true))
            {
                IndexingParallelCorpora indexFile = new IndexingParallelCorpora(srcLanguageId, trgLanguageId);
                indexFile.fileIndexing(srcLanguageId == "en");
            }
        }

        /// <summary>
        /// Indexing is attempted only when the indexed files are missing, and the second check
        /// confirms they now exist. Only an English source is handled; any failure, including a
        /// non-English source, prints the indexing message.
        /// </summary>
        public void createSenseBasedLexiconFromEn(bool withPos, int k)
        {
            if(!controlResources(false))
            {
                indexParallelCorpora();
            }

            if (srcLanguageId == "en" && controlResources(isForIndexing: false))
            {
                CrossLingualModel clWSD = new CrossLingualModel(srcLanguageId, trgLanguageId, withPos, k);
                SentimentLexicon gen_lexicon = clWSD.generateSenseBasedTargetLexicon();

                // CreateDirectory also makes any missing parent folders.
                if (!Directory.Exists(DirectoryManagment.systemOutputDirectory))
                {
                    Directory.CreateDirectory(DirectoryManagment.systemOutputDirectory);
                }
                // The same lexicon is written four times, once per output mode 0 to 3, with the
                // file suffixes avg, sum, major and majorSub.
                File.WriteAllLines(DirectoryManagment.systemOutputDirectory + srcLanguageId + "-" + trgLanguageId + "-sentiment-avg.lex", gen_lexicon.getLexiconAsWordBased(0));
                File.WriteAllLines(DirectoryManagment.systemOutputDirectory + srcLanguageId + "-" + trgLanguageId + "-sentiment-sum.lex", gen_lexicon.getLexiconAsWordBased(1));
                File.WriteAllLines(DirectoryManagment.systemOutputDirectory + srcLanguageId + "-" + trgLanguageId + "-sentiment-major.lex", gen_lexicon.getLexiconAsWordBased(2));
                File.WriteAllLines(DirectoryManagment.systemOutputDirectory + srcLanguageId + "-" + trgLanguageId + "-sentiment-majorSub.lex", gen_lexicon.getLexiconAsWordBased(3));
            }
            else
            {
                Console.WriteLine("There is a problem in the file indexing");
            }
        }
    }
}
