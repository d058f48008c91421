using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// The program works relative to the working directory, which EnglishLemmatizer also changes.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MultiLexConstruction.Tests
{
    /// <summary>
    /// A temporary copy of the shipped data layout and sample, worked in from its bin/Debug folder
    /// as the program is started; each test gets its own.
    /// </summary>
    public abstract class SampleLayout : IDisposable
    {
        private readonly string previousDirectory = Environment.CurrentDirectory;
        protected readonly string root = Path.Combine(Path.GetTempPath(), "mlc-" + Guid.NewGuid().ToString("N"));

        protected SampleLayout()
        {
            string shipped = Path.Combine(repositoryRoot(), "data", "external-resources");
            foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(root, "data", "external-resources", Path.GetRelativePath(shipped, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            Directory.CreateDirectory(pathOf("data/system-generated-resources"));
            Directory.CreateDirectory(pathOf("src/models"));
            Directory.CreateDirectory(pathOf("bin/Debug"));
            Directory.SetCurrentDirectory(pathOf("bin/Debug"));
        }

        private static string repositoryRoot([CallerFilePath] string thisFile = "")
        {
            return Path.GetDirectoryName(Path.GetDirectoryName(thisFile));
        }

        protected string pathOf(string relative)
        {
            return Path.Combine(root, relative);
        }

        /// <summary>
        /// Starts the program as from the command line and returns what it printed, line by line.
        /// </summary>
        protected string[] start(params string[] args)
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(previousDirectory);
            Directory.Delete(root, true);
        }
    }
}
