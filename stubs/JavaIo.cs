// Stand-in for the java.util and java.io classes that EnglishLemmatizer reaches through IKVM,
// which is not served here: only the members it calls, holding text in place of bytes.
using System;
using System.Collections.Generic;
using System.Text;

namespace java.util
{
  public class Properties
  {
    private readonly Dictionary<string, string> values = new Dictionary<string, string>();

    public void setProperty(string key, string value)
    {
      values[key] = value;
    }
  }
}

namespace java.io
{
  public class ByteArrayOutputStream : IDisposable
  {
    private readonly StringBuilder buffer = new StringBuilder();

    internal void write(string text)
    {
      buffer.Append(text);
    }

    public string toString()
    {
      return buffer.ToString();
    }

    public void close()
    {
    }

    public void Dispose()
    {
      close();
    }
  }

  public class PrintWriter
  {
    private readonly ByteArrayOutputStream stream;

    public PrintWriter(ByteArrayOutputStream stream)
    {
      this.stream = stream;
    }

    internal void print(string text)
    {
      stream.write(text);
    }
  }
}
