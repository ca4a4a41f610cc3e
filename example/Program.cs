using System;
using System.IO;
using UnityEngine;

// dotnet run --project example [prefs file]: starts the game and reads the host's commands from standard input.
public static class Program
{
    public static void Main(string[] args)
    {
        string prefs = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("JB_PREFS");
        Host.Start(null, prefs);
        Run(Console.In);
    }

    public static void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().Length > 0)
            {
                Host.Execute(line);
            }
        }
        Engine.Quit();
    }
}
