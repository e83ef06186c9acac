using System;
using System.Collections.Generic;
using System.IO;

namespace Example
{
    /// <summary>
    /// `dotnet run --project example [FILE] [--data DIR]`: boots the game and runs the input
    /// commands of FILE (else standard input), one a line, until their end.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string file = null;
            string dataDir = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data")
                {
                    dataDir = args[++i];
                }
                else
                {
                    file = args[i];
                }
            }
            Game.Boot(dataDir);
            new CommandRunner(Console.Out).Run(file != null ? File.ReadLines(file) : Lines(Console.In));
        }

        static IEnumerable<string> Lines(TextReader reader)
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                yield return line;
            }
        }
    }
}
