// Tests build the scenes through host/ and drive them with the host's commands, one engine at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected static void Start(string scene) => Scenes.Start(scene);

    /// <summary>Runs host commands and returns what they printed.</summary>
    protected static string Run(params string[] commands)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { foreach (string c in commands) Commands.Run(c); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    protected static GameObject Find(string path) => Commands.Find(path);
    protected static T Get<T>(string path) => Find(path).GetComponent<T>();
}
