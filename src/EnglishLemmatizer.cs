/*
 * Wraps a CoreNLP pipeline set up for tokenizing, sentence splitting, part-of-speech tagging and
 * lemmatizing, and turns its output into (token, lemma, tag) triples. The constructor builds the
 * pipeline once. getEnLemma calls getAnnotation, which annotates the text and prints it as CoNLL
 * into an in-memory stream, then splits that text into lines and tab-separated columns.
 */
using java.io;
using java.util;
using edu.stanford.nlp.pipeline;

using Console = System.Console;
using System.IO;
using System.Collections.Generic;
using System;

namespace MultiLexConstruction.src
{
  public class EnglishLemmatizer
  {
    private StanfordCoreNLP pipeline;

    public EnglishLemmatizer()
    {    
      this.StanfordCore();
      
    }

    private void StanfordCore(string jarRoot = "../../src/models")
    {
      //Initialize CoreNLP variables
      Properties props = new Properties();
      props.setProperty("annotators", "tokenize, ssplit, pos, lemma");

      //Switch to the models directory
      String current = Environment.CurrentDirectory;
      // The pipeline is created while the working directory points at jarRoot, so relative model
      // paths resolve there; the old directory is put back right after.
      Directory.SetCurrentDirectory(jarRoot);

      //Create new StanfordCoreNLP pipeline
      this.pipeline = new StanfordCoreNLP(props);

      //Restore current directory
      Directory.SetCurrentDirectory(current);
    }


    private String getAnnotation(String input)
    {
      //Create annotation
      Annotation document = new Annotation(input);
      //Annotate document
      this.pipeline.annotate(document);

      String result = "";
      //Output Annotation to output stream
      //see pipeline.prettyPrint(Annotation, OutputStream)
      using (var o = new ByteArrayOutputStream())
      {
        // conllPrint writes one token per line with tab-separated columns and a blank line between
        // sentences.
        this.pipeline.conllPrint(document, new PrintWriter(o)); //Default
        result += o.toString();
        o.close();
      }

      //Done!
      return result;
    }

    public List<Tuple<string,string, string>> getEnLemma(string input)
    {
      List<Tuple<string, string, string>> lemma = new List<Tuple<string, string, string>>();
      var lines = this.getAnnotation(input).Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
     

     foreach (var line in lines) {
        // Lines of length 0 or 1, such as the blank lines between sentences, are skipped.
        if (line.Length > 1)
        {
          string[] sep = line.Split('\t');
          // Column 1 is the token, 2 the lemma and 3 the tag; lemmas of one character, such as
          // ".", are dropped.
          if (sep.Length > 2 && sep[2].Length > 1)
          {
            lemma.Add(new Tuple<string, string, string>(sep[1], sep[2], sep[3]));
          }
          
        }
      }
      return lemma;
    }
  }
}
