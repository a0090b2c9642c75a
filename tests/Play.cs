using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean state (saved prefs, the scripts' static fields) and plays the game as
/// example/ does, through its scenes and commands, reading what it prints.
/// </summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected Play()
    {
        foreach (FieldInfo field in typeof(GameLogic).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        Host.Reset();
        Scenes.Register();
        Console.SetOut(output);
        Host.Load("Splash");
    }

    public void Dispose() => Console.SetOut(console);

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    /// <summary>From the start through consent and level selection to the level's objective.</summary>
    protected static void StartLevel(int level) =>
        Do("wait 2", "Consent Ok", "Menu btnEvent play", "Levels selectedLevel " + level, "Levels btnEvents next", "wait 2");

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static string Timer => Get<GamePlayReference>("Game").timer_text.text;

    /// <summary>The active objects of that name, in the order of the scene.</summary>
    protected static List<GameObject> All(string name)
    {
        IEnumerable<GameObject> Tree(GameObject o) => o.activeSelf ? new[] { o }.Concat(o.transform.Cast<Transform>().SelectMany(t => Tree(t.gameObject))) : new GameObject[0];
        return Host.Roots.SelectMany(Tree).Where(o => o.name == name).ToList();
    }

    protected string Printed => output.ToString();

    protected int Count(string line) => Regex.Matches(Printed, "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count;
}
