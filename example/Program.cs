using System;
using System.IO;

// Starts the game: scene 0, then scene 1; commands come one a line from standard input.
// Arguments: [save folder] [random seed].
string folder = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EndlessRunner");
Directory.CreateDirectory(folder);
Host.Start(folder, args.Length > 1 ? int.Parse(args[1]) : Environment.TickCount);
Host.Run(Console.In, Console.Out);
