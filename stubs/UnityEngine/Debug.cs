// Stand-in for Unity's UnityEngine.Debug: messages go to stdout (errors to stderr) and to Host.Log.
using System;
using System.IO;

namespace UnityEngine;

public static class Debug
{
    public static bool isDebugBuild => Host.Flag("UNITY_DEBUG_BUILD");
    public static void Log(object message) => Write(message, Console.Out);
    public static void LogError(object message) => Write(message, Console.Error);

    static void Write(object message, TextWriter to)
    {
        string s = message?.ToString() ?? "(null)";
        to.WriteLine(s);
        lock (Host.Log) Host.Log.Add(s);
    }
}
