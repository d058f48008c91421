/*
 * Holds one corpus line with its id and the token, lemma, tag and term data added during indexing,
 * and turns it into a single-line string and back. serialize writes seven fields split by "|||",
 * with list items joined by ":::", and the string constructor reads them in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MultiLexConstruction.src
{
  class Sentence
  {
    public int id;
    public string text;
    public string[] tokens; // tokens are raw terms
    public string[] lemmas; // lemmas are the base-form of tokens --> @lemma: go   ;   @token: went
    public string[] postags; // pos tags the tokens
    public List<string> vocabTerms; // search terms are tokens which are either n-gram or collocation
    public List<string> vocabPosTags; // pos tags of the search terms


    public Sentence(int id, string text)
    {
      this.id = id;
      this.text = text;
    }

    public Sentence(string serializedStr)
    {
      // Fields are read by position, so text must not contain "|||" and no item may contain ":::".
      var parts = serializedStr.Split(new string[] { "|||" }, StringSplitOptions.None);
      this.id = Int32.Parse(parts[0]);
      this.text = parts[1];
      // RemoveEmptyEntries turns an empty field into an empty array.
      this.tokens = parts[2].Split(new string[] { ":::" }, StringSplitOptions.RemoveEmptyEntries);
      this.lemmas = parts[3].Split(new string[] { ":::" }, StringSplitOptions.RemoveEmptyEntries);
      this.postags = parts[4].Split(new string[] { ":::" }, StringSplitOptions.RemoveEmptyEntries);
      this.vocabTerms = parts[5].Split(new string[] { ":::" }, StringSplitOptions.RemoveEmptyEntries).ToList();
      this.vocabPosTags = parts[6].Split(new string[] { ":::" }, StringSplitOptions.RemoveEmptyEntries).ToList();
    }

    public string serialize()
    {
      string seperator = "|||";
      string smallSeperator = ":::";
      var str = this.id.ToString() + seperator;
      str += this.text + seperator;
      // A null field is written as a single space so all seven fields stay in place; reading it
      // back gives a one-item array holding a space, not null.
      if (this.tokens != null)
        str += String.Join(smallSeperator, this.tokens) + seperator;
      else
        str += " " + seperator;

      if (this.lemmas != null)
        str += String.Join(smallSeperator, this.lemmas) + seperator;
      else
        str += " " + seperator;

      if (this.postags != null)
        str += String.Join(smallSeperator, this.postags) + seperator;
      else
        str += " " + seperator;


      if (this.vocabTerms != null)
        str += String.Join(smallSeperator, this.vocabTerms)+ seperator;
      else
        str += " " + seperator;

      if (this.vocabPosTags != null)
        str += String.Join(smallSeperator, this.vocabPosTags);
      else
        str += " ";

      return str;
    }
  }
}
