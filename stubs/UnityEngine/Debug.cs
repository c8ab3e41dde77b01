// Stand-in for the Unity engine's Debug: logs to the console.
using System;

namespace UnityEngine;

public static class Debug
{
    public static void Log(object message)
    {
        Console.WriteLine(message);
    }
}
