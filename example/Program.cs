// The host's part: registers the scenes, starts in the first one and runs the frame loop, taking
// one command a line from standard input or from a file given as argument.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Host.Start();
        string line;
        while (!Engine.quitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try { Host.Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + e.GetBaseException().Message); }
        }
        return 0;
    }
}
