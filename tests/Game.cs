using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one global world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh save, at normal time, with the host's levels registered.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Levels.Register();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        AudioListener.volume = 1f;
        Input.acceleration = new Vector3();
    }

    /// <summary>Carries out host commands and returns what they printed.</summary>
    protected static string Do(params string[] lines)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string line in lines)
                Host.Run(line);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static GameController Game => GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

    protected static T Player<T>() => GameObject.FindGameObjectWithTag("Player").GetComponent<T>();

    protected static string TextOf(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;

    protected static T Private<T>(object target, string field) =>
        (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

    protected static int Count(string output, string text) => output.Split('\n').Count(l => l.Contains(text));
}
