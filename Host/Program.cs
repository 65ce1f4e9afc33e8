using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The start: registers the scene builders, loads the first scene the game loads, runs frames and
    /// reads commands on standard input, one a line (see Shell).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            var shell = Shell.Start(args.Length > 0 ? args[0] : null, Console.Out);
            string line;
            while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
            {
                if (!shell.Execute(line)) break;
            }
            // Quitting destroys every object, running their OnDisable and OnDestroy as Unity does.
            EngineLoop.Reset();
            return 0;
        }
    }
}
