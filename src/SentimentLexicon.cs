/*
 * Builds a target-language sentiment lexicon in which each entry pairs a target term with the
 * source terms linked to it and their polarity scores. addLexiconEntry looks up each source term's
 * score in a source lexicon and adds one entry. getLexiconAsWordBased turns every entry into a
 * "term score" line, and its mode picks how the list of scores becomes one number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MultiLexConstruction.src
{
  class SentimentLexicon
  {
    List<SentimentLexiconEntry> Lexicon;
    

    public SentimentLexicon()
    {
      this.Lexicon = new List<SentimentLexiconEntry>();

    }
    /// <summary>
    /// Keeps the given list itself, not a copy, so later changes to it show up here.
    /// </summary>
    public SentimentLexicon(List<SentimentLexiconEntry> trgLexicon)
    {
      this.Lexicon = trgLexicon;
    }

    public List<SentimentLexiconEntry> getLexicon()
    {
      return this.Lexicon;
    }

    /// <summary>
    /// Mode 0 averages the scores, 1 sums them, 2 reports the larger share of positive or negative
    /// scores, and any other value gives positive share minus negative share. Invariant culture
    /// keeps "." as the decimal point.
    /// </summary>
    public List<string> getLexiconAsWordBased(int mode = 0)
    {
      List<string> trgLexiconAsWordBased = new List<string>();

      if (mode == 0)
      {
        foreach (var lexEntry in this.Lexicon)
        {
          // Average throws when an entry has no scores, so every entry needs at least one source
          // term.
          trgLexiconAsWordBased.Add(lexEntry.trgTerm + " " + lexEntry.subPolarities.Average().ToString(CultureInfo.InvariantCulture));
        }
      }
      else if (mode == 1)
      {
        foreach (var lexEntry in this.Lexicon)
        {
          trgLexiconAsWordBased.Add(lexEntry.trgTerm + " " + lexEntry.subPolarities.Sum().ToString(CultureInfo.InvariantCulture));
        }
      }
      else if (mode == 2) // To calcuate score based on pos-neg counter 
      {
        foreach (var lexEntry in this.Lexicon)
        {
          int len = lexEntry.subPolarities.Count();
          // For scores [0.5, -0.25, 0.75, 0], pos is 2/4 = 0.5 and neg is 1/4 = 0.25, so the line
          // is "term 0.5"; zeros count toward neither share.
          float pos = (float)lexEntry.subPolarities.Where(x => x > 0).Count() / len;
          float neg = (float)lexEntry.subPolarities.Where(x => x < 0).Count() / len;
          if (pos > neg)
          {
            trgLexiconAsWordBased.Add(lexEntry.trgTerm + " " + pos.ToString(CultureInfo.InvariantCulture));
          }
          else if (pos < neg)
          {
            // When negatives win, the share is written with a leading "-"; a tie falls back to the
            // average.
            trgLexiconAsWordBased.Add(lexEntry.trgTerm + " -" + neg.ToString(CultureInfo.InvariantCulture));
          }
          else
          {
            trgLexiconAsWordBased.Add(lexEntry.trgTerm + " " + lexEntry.subPolarities.Average().ToString(CultureInfo.InvariantCulture));
          }
        }

      }else
      {
        foreach (var lexEntry in this.Lexicon)
        {

          int len = lexEntry.subPolarities.Count();
          float pos = (float)lexEntry.subPolarities.Where(x => x > 0).Count() / len;
          float neg = (float)lexEntry.subPolarities.Where(x => x < 0).Count() / len;
          


          // With the same scores, 0.5 - 0.25 gives "term 0.25".
          trgLexiconAsWordBased.Add(lexEntry.trgTerm + " " + (pos - neg).ToString(CultureInfo.InvariantCulture)); 
        }
      }
      return trgLexiconAsWordBased;
    }


    public void addLexiconEntry(string trgTerm, string[] srcList, ref Dictionary<string,double> srcSentimentLexicon)
    {
      SentimentLexiconEntry subjective = new SentimentLexiconEntry(trgTerm);


      foreach(var srcTerm in srcList)
      {
        // Each source term must be a key in srcSentimentLexicon, or the lookup throws.
        subjective.assignSrcSubjective(srcTerm, srcSentimentLexicon[srcTerm]);
      }
      this.Lexicon.Add(subjective);
    }
  }

  /// <summary>
  /// One target term with parallel lists of the source terms mapped to it and their scores.
  /// </summary>
  public class SentimentLexiconEntry
  {
    public string trgTerm;
    public List<string> srcEntry;
    public List<double> subPolarities;
    public List<double> objPolarities;

    public SentimentLexiconEntry(string trgTerm)
    {
      this.trgTerm = trgTerm;
      srcEntry = new List<string>();
      subPolarities = new List<double>();
      objPolarities = new List<double>();
    }

    public void assignSrcSubjective(string srcTerm, double subPolarity, double objPolarity = -1)
    {
      this.srcEntry.Add(srcTerm);
      
      subPolarities.Add(subPolarity);
      // The default of -1 means no objective score, so objPolarities can be shorter than
      // subPolarities.
      if (objPolarity > -1)
      {
        this.objPolarities.Add(objPolarity);
      }
    }
  }
}
