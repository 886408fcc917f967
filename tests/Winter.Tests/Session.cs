using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, from the scripts' static values of a new process and the
/// tests' own PlayerPrefs file, and plays commands; keeps what the game prints.
/// </summary>
static class Session
{
    static readonly Dictionary<FieldInfo, object> statics = typeof(Game).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral).ToDictionary(f => f, f => f.GetValue(null));

    public static StringWriter Output;

    /// <summary>
    /// A new start of the game; a clean one begins from empty PlayerPrefs.
    /// </summary>
    public static void Start(bool clean = true)
    {
        foreach (KeyValuePair<FieldInfo, object> field in statics)
        {
            field.Key.SetValue(null, field.Value);
        }
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "winter-tests", "PlayerPrefs.json");
        if (clean)
        {
            PlayerPrefs.DeleteAll();
        }
        Output = new StringWriter();
        System.Console.SetOut(Output);
        Play.Start();
    }

    /// <summary>
    /// A start after an earlier one that saved these values.
    /// </summary>
    public static void StartWith(string key, int value)
    {
        Start();
        PlayerPrefs.SetInt(key, value);
        Start(false);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Play.Command(command);
        }
    }

    public static Game GameScript => Camera.main.GetComponent<Levels>().Game;

    public static Shere Ball => Camera.main.GetComponent<Levels>().Shere;

    public static bool Shown(string name) => GameObject.Find(name) != null;

    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    public static float Z(string tag) => GameObject.FindGameObjectWithTag(tag).transform.position.z;
}
