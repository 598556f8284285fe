/*
 * Program entry point: fills a ParseRequest from the command line and runs it. The first argument
 * is the source path, and the rest are read as flag/value pairs. Any unrecognized flag is skipped
 * together with the value after it.
 */
using System;

namespace GIGen
{
    class Program
    {
        static void Main(string[] args)
        {
            ParseRequest request = new ParseRequest();

            // Five arguments is the source path plus two flag pairs, such as "in.gi /L csharp /O
            // out.cs"; fewer only prints usage.
            if (args != null && args.Length >= 5)
            {
                request.FilePath = args[0];
                
                int i = 1;
                // A do-while is safe here because at least five arguments guarantee that args[2]
                // exists on the first pass.
                do
                {
                    switch (args[i])
                    {
                        case "/L":
                            request.LanguageCode = args[i + 1];
                            break;
                        case "/O":
                            request.OutputFilePath = args[i + 1];
                            break;
                        case "/M":
                            request.MachineName = args[i + 1];
                            break;
                    }
                    i += 2;
                } while (i + 1 < args.Length); // a last flag with no value after it is left out

                request.ProcessRequest();
            }
            else
            {
                Console.WriteLine("Usage: GIGen.exe source-file-path /L <language-code> /O <output-file-path> [/M machine-name]");
            }
        }
    }
}
