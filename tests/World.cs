using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test begins in an empty world with empty PlayerPrefs; Start() runs the program's start and
/// its first frame, and Click runs the frame that follows a tap, as the host does.
/// </summary>
public abstract class World : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected World()
    {
        Console.SetOut(output);
        Engine.Reset();
        // The store's references are static in Purchaser; a new world starts without a store.
        foreach (string field in new[] { "m_StoreController", "m_StoreExtensionProvider" })
            typeof(Purchaser).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    public void Dispose() => Console.SetOut(console);

    /// <summary>Everything the game printed so far: logs, opened addresses, shared texts.</summary>
    protected string Output => output.ToString();

    protected static void Start()
    {
        SceneStart.Load();
        Engine.Frame();
    }

    protected static void Click(string name)
    {
        Assert.True(Engine.Click(Engine.FindButton(name)), name + " can't be clicked");
        Engine.Frame();
    }

    protected static bool CanClick(string name) => Engine.CanClick(Engine.FindButton(name));

    protected static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Engine.Frame();
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static string TextOf(string name) => Find(name).GetComponentInChildren<Text>().text;
}
