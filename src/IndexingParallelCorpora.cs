/*
 * Reads the source and target halves of a parallel corpus line by line, turns each line into a
 * Sentence, fills its vocabTerms with the terms that pass the filters, and writes every sentence
 * back out serialized. The constructor loads the source vocabulary and both stop-word lists;
 * fileIndexing then indexes and saves the target side before the source side. The source side
 * either keeps cleaned single words found in the vocabulary or, with byGram, lemmatizes each line
 * and greedily matches the longest vocabulary n-gram. Sentences are processed in parallel with
 * PLINQ, each one updated in place in its list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace MultiLexConstruction.src
{
  class IndexingParallelCorpora
  {
    string srcParallelText;
    string trgParallelText;
    string srcLanguageId;
    string trgLanguageId;
 

    /// <summary>
    /// GRAM is the longest n-gram tried; MINTOKENLENG is the minimum length of a single-word term
    /// outside n-gram indexing.
    /// </summary>
    const int GRAM = 3;
    const int MINTOKENLENG = 3;

    /// <summary>
    /// Only the keys are looked up; a stop-word file with a repeated line makes ToDictionary throw.
    /// </summary>
    Dictionary<string, char> srcStopWords;
    Dictionary<string, char> trgStopWords;
    
    
    Dictionary<string, string> swnMultiWordPosTags;
    Dictionary<string, int> srcVocab;

    bool isParallel = true;

    public List<Sentence> srcIndexedSections;
    public List<Sentence> trgIndexedSections;

    public IndexingParallelCorpora(string srcId, string trgId)
    {
      srcLanguageId = srcId;
      trgLanguageId = trgId;
      var corpora = DirectoryManagment.getParallelCorpora(srcId, trgId);
      srcParallelText = corpora.Item1;
      trgParallelText = corpora.Item2;


      if (srcLanguageId == "en")
      {
        src.swn.SentiWordNet swn = new src.swn.SentiWordNet();

        this.swnMultiWordPosTags = swn.getSwnMultiWords(GRAM);

        if (this.srcVocab == null)
        {
          // Every term maps to 1 because only membership is tested; for English the vocabulary
          // holds the SentiWordNet terms of up to GRAM words.
          this.srcVocab = swn.getAllterms(GRAM).ToDictionary(x => x, y => 1);
        }
      }
      else
      {
        this.srcVocab = ResourceAccess.getActiveVocab("src", srcLanguageId);
      }


      srcStopWords = File.ReadAllLines(DirectoryManagment.getFilteredVocab(srcLanguageId))
                     .ToDictionary(x => x, x => x[0]);
      trgStopWords = File.ReadAllLines(DirectoryManagment.getFilteredVocab(trgLanguageId))
                     .ToDictionary(x => x, x => x[0]);
    }

    public void fileIndexing(bool byGram)
    {
      // If the vocabulary is null or empty, nothing is indexed or saved.
      if (isParallel && (srcVocab != null && srcVocab.Count > 0))
      {
        // The target files should be indexed ones, because each of them should be readed only once during the 
        // whole process. During the source file indexing, the target file needs to be loaded several times
        trgFileIndexing();
        saveIndextedFile("trg", trgLanguageId);

        Console.WriteLine("The indexing of source file ({0}) was started...",this.srcLanguageId);
        Stopwatch stopWatch = Stopwatch.StartNew();
          srcFileIndexing(byGram);
        stopWatch.Stop();
        Console.WriteLine("The source file was indexed in {0} minutes",stopWatch.ElapsedMilliseconds / 1000.0/60);
        saveIndextedFile("src", srcLanguageId);

      }
    }

    void srcFileIndexing(bool byGram)
    {
      readRawFile(srcParallelText, out srcIndexedSections);

      
      if (byGram)
      {
        EnglishLemmatizer enlemmatizer = new EnglishLemmatizer();

        // Each Sentence is a class instance, so changes made inside the lambda land in the list
        // itself; the list order is unchanged.
        srcIndexedSections.AsParallel().ForAll(sec =>
        {
          multigramSectionIndexing(ref sec, ref enlemmatizer);

        });
      }
      else
      {
        srcIndexedSections.AsParallel().ForAll(sec =>
        {
          srcSectionIndexing(ref sec);
        });
      }

    }
    void trgFileIndexing()
    {
      readRawFile(trgParallelText, out trgIndexedSections);

      trgIndexedSections.AsParallel().ForAll(sec =>
      {
        trgSectionIndexing(ref sec);
      });
    }

    void srcSectionIndexing(ref Sentence sec)
    {
      var text = strClean(sec.text, srcLanguageId);

      sec.vocabTerms = new List<string>();

      foreach(var term in text.Split())
      {
        // Source terms must also be in the vocabulary, while target terms pass only the length and
        // stop-word tests.
        if(term.Length >= MINTOKENLENG && !srcStopWords.ContainsKey(term) && srcVocab.ContainsKey(term))
        {
          sec.vocabTerms.Add(term);
        }
      }
    }
    void multigramSectionIndexing(ref Sentence sec, ref EnglishLemmatizer enLem)
    {
      // It segments tokens and return their lemmas and PosTags
      var annotations = enLem.getEnLemma(sec.text);
      sec.tokens = annotations.Select(x => x.Item1).ToArray();
      sec.lemmas = annotations.Select(x => x.Item2).ToArray();
      sec.postags = annotations.Select(x => x.Item3).ToArray();

   
      var tokens = sec.lemmas;

      sec.vocabTerms = new List<string>();
      sec.vocabPosTags = new List<string>();

      for(int i =0; i < tokens.Length; i++)
      {
        // Near the end of the lemmas fewer words are left; with 5 lemmas and GRAM 3, i=3 gives
        // limit 2 and i=4 gives limit 1.
        var limit = (i <= tokens.Length - GRAM) ? GRAM : (tokens.Length - i);
        
        // Longest candidate first, so the first match found is the longest one starting at i.
        for (int n = limit; n > 0; n--)
        {
          string gram = "";

          string[] vocabPosTags = new string[n];

          for (int j = i; j < tokens.Length && j < i + n; j++)
          {
            gram += tokens[j] + " ";
            vocabPosTags[j - i] = sec.postags[j];
          }

          // Words of a multi-word gram are joined by underscores, so the lemmas "look" and "up"
          // give "look_up"; this is the form looked up in srcVocab and swnMultiWordPosTags.
          gram = (n > 1) ? gram.Trim().Replace(' ', '_') : gram.Trim();


          if (!srcStopWords.ContainsKey(gram) && srcVocab.ContainsKey(gram))
          {
            sec.vocabTerms.Add(gram);
            if(n < 2)
            {
              sec.vocabPosTags.Add(getUnigramSwnPos(vocabPosTags[0]));
            }
            else
            {
              // Every multi-word term found in srcVocab must be a key here, or the indexer throws.
              sec.vocabPosTags.Add(swnMultiWordPosTags[gram]);
            }
            
            // Skips the words the match used: a match at i=2 with n=3 sets i to 4, and the loop's
            // i++ resumes at 5. Lemmas with no match add nothing.
            i = i + (n - 1);
            break;
          }
        }
      }
    }
    void trgSectionIndexing(ref Sentence sec)
    {
      var text = strClean(sec.text, trgLanguageId);

      sec.vocabTerms = new List<string>();

      foreach (var term in text.Split())
      {
        if (term.Length >= MINTOKENLENG && !trgStopWords.ContainsKey(term))
        {
          sec.vocabTerms.Add(term);
        }
      }
    }

    string strClean(string str, string langId)
    {
      // The language id is used as a culture name for lowercasing, so it must be one that
      // GetCultureInfo accepts.
      str = str.ToLower(System.Globalization.CultureInfo.GetCultureInfo(langId));

      // Each distinct character that is neither a letter nor a space becomes a space, so "e-mail
      // 2x" turns into "e mail  x" before spaces are collapsed.
      foreach (char c in str.Where(c => !Char.IsLetter(c) && c != ' ').Distinct().ToArray())
        str = str.Replace(c, ' ');

      return removeExtraSpace(str.Trim());
    }
    string removeExtraSpace(string v)
    {
      while (v.IndexOf("  ") > -1)
      {
        v = v.Replace("  ", " ");
      }

      return v;
    }

    void readRawFile(string filePath, out List<Sentence> sections)
    {
      sections = new List<Sentence>();

      int id = 0;

      foreach (var srcSec in File.ReadLines(filePath))
      {
        // Only the first 2,000,000 lines are kept; the rest are still read but dropped. The id is
        // the zero-based line number.
        if (id < 2000000)
        {
          sections.Add(new Sentence(id++, srcSec));
        }
      }
    }

    void saveIndextedFile(string type, string langId)
    {
      List<string> outFile = new List<string>();

      foreach (var sec in (type == "src") ? srcIndexedSections : trgIndexedSections)
      {
        outFile.Add(sec.serialize());
      }

      // The output name comes from the language pair plus the side's own language id.
      File.WriteAllLines(DirectoryManagment.getIndexedFileName(this.srcLanguageId, trgLanguageId, langId), outFile);
      
    }

    /// <summary>
    /// Maps a tag to a SentiWordNet POS letter by substring, in order: VB gives v, NN or UH gives
    /// n, JJ or WRB gives a, RB gives r, and anything else gives "none". WRB reaches the adjective
    /// branch before the RB test.
    /// </summary>
    string getUnigramSwnPos(string tagSymbol)
    {
      string pos = "";
      if(tagSymbol.IndexOf("VB") > -1)
      {
        pos = "v";
      }
      else if(tagSymbol.IndexOf("NN") > -1 || tagSymbol == "UH")
      {
        pos = "n";
      }
      else if (tagSymbol.IndexOf("JJ") > -1 || tagSymbol == "WRB")
      {
        pos = "a";
      }
      else if (tagSymbol.IndexOf("RB") > -1)
      {
        pos = "r";
      }
      else
      {
        pos = "none";
      }

      return pos;
    }


  }
}
