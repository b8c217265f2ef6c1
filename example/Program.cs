// The start: the game on the engine stand-in, one command a line from standard input.
using System;

Console.WriteLine("Commands: tap NAME, drag NAME ONTO, mouse NAME ONTO, wait SECONDS, look, quit");
Host.Start();
for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
    Host.Run(line);
