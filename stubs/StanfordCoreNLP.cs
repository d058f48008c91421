// Stand-in for Stanford CoreNLP's pipeline (tokenize, ssplit, pos, lemma), which is not served
// here: it hands the tagging on to the npm package wink-pos-tagger through stubs/conll.js, run as
// one node process for the life of the pipeline.
using java.io;
using java.util;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace edu.stanford.nlp.pipeline
{
  public class Annotation
  {
    internal readonly string text;
    internal string conll = "";

    public Annotation(string text)
    {
      this.text = text;
    }
  }

  public class StanfordCoreNLP
  {
    private readonly Process tagger;

    public StanfordCoreNLP(Properties props)
    {
      var start = new ProcessStartInfo("node")
      {
        UseShellExecute = false,
        RedirectStandardInput = true,
        RedirectStandardOutput = true,
        StandardInputEncoding = new UTF8Encoding(false),
        StandardOutputEncoding = new UTF8Encoding(false)
      };
      start.ArgumentList.Add(findScript());
      tagger = Process.Start(start);
    }

    /// <summary>
    /// Walks up from the program's folder (bin/Debug, or the test project's output folder) to the
    /// folder that holds stubs/conll.js.
    /// </summary>
    private static string findScript()
    {
      for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
      {
        string script = Path.Combine(dir.FullName, "stubs", "conll.js");
        if (File.Exists(script))
        {
          return script;
        }
      }
      throw new FileNotFoundException("stubs/conll.js was not found above " + AppContext.BaseDirectory);
    }

    /// <summary>
    /// The indexing annotates from parallel workers on one pipeline, so the tagger takes one text
    /// at a time; its answer ends with an empty line.
    /// </summary>
    public void annotate(Annotation document)
    {
      var conll = new StringBuilder();
      lock (tagger)
      {
        tagger.StandardInput.WriteLine(document.text);
        tagger.StandardInput.Flush();
        for (string line = tagger.StandardOutput.ReadLine(); !string.IsNullOrEmpty(line); line = tagger.StandardOutput.ReadLine())
        {
          conll.Append(line).Append(Environment.NewLine);
        }
      }
      document.conll = conll.ToString();
    }

    public void conllPrint(Annotation document, PrintWriter writer)
    {
      writer.print(document.conll);
    }
  }
}
