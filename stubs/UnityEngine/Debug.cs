// Stands in for Unity's Debug, Application and Handheld: log lines and device calls written to standard output.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Calls only print lines; unlike Unity, OpenURL opens nothing and Vibrate never vibrates.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(message?.ToString() ?? "Null");
        }

        public static void LogError(object message)
        {
            Console.Out.WriteLine("ERROR: " + (message?.ToString() ?? "Null"));
        }

        public static void LogException(Exception exception)
        {
            Console.Out.WriteLine("ERROR: " + exception);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.Out.WriteLine("Application.OpenURL: " + url);
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.Out.WriteLine("Handheld.Vibrate");
        }
    }
}
