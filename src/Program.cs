/*
 * Entry point that builds a sense-based, POS-tagged lexicon from English to one target language.
 */
using MultiLexConstruction.src;
using System;

namespace MultiLexConstruction
{
    class Program
    {

        static void Main(string[] args)
        {
            string lang = "tr";
            int k = 10;
            // No arguments keep tr and k = 10; one argument sets the language; two also set k,
            // falling back to 10 if it does not parse. Any other count keeps the defaults.
            if (args.Length == 1)
            {
                lang = args[0];
            }
            else if (args.Length == 2)
            {
                lang = args[0];
                if (!Int32.TryParse(args[1],out k))
                {
                    k = 10;
                }
            }
            Console.WriteLine("The system is working for pair language <en-" + lang + "> with k value of " + k);
            MultilingualLexiconConstruction lexManagment = new MultilingualLexiconConstruction("en", lang);

            lexManagment.createSenseBasedLexiconFromEn(true, k);
        }
    }
}
