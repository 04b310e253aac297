using System;
using System.Linq;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh engine, fresh static instances and a new data folder, and drives the
/// example's scenes with host calls as a user would.
/// </summary>
public static class Play
{
    public static readonly Vector2 Middle = new Vector2(540f, 960f);

    /// <summary>Everything starts anew; saved values are written before the scene loads.</summary>
    public static void Fresh(params (string key, int value)[] saved)
    {
        foreach (Type t in typeof(GameLogic).Assembly.GetTypes())
        {
            bool standIn = t.Namespace == "Heyzap" || t.Name.StartsWith("UM_") || t == typeof(GooglePlayConnection);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!f.IsLiteral && !f.IsInitOnly && (standIn || typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)))
                {
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                }
            }
        }
        Host.Reset(Path.Combine(Path.GetTempPath(), "egg-tests", Guid.NewGuid().ToString("N")));
        Host.RegisterScene("Level1", () => Scene.Build(1));
        Host.RegisterScene("Level2", () => Scene.Build(2));
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
        SceneManager.LoadScene("Level1");
        Host.Frame();
    }

    /// <summary>A fresh start, then a tap that starts a run.</summary>
    public static void Running(params (string key, int value)[] saved)
    {
        Fresh(saved);
        Tap();
        Assert.Equal(GameLogic.STATE.GameRunning, GameLogic.Instance.state);
    }

    public static GameObject Find(string path)
    {
        GameObject go = Program.Find(path);
        Assert.True(go != null, "no active " + path);
        return go;
    }

    public static T Get<T>(string path) { return Find(path).GetComponent<T>(); }

    public static string Text(string path) { return Get<UnityEngine.UI.Text>(path).text; }

    public static void Tap() { Tap(Middle); }

    public static void Tap(Vector2 at)
    {
        Host.Press(at);
        Host.Frame();
        Host.Release();
        Host.Frame();
    }

    public static void Hold(float seconds)
    {
        Host.Press(Middle);
        Host.Run(seconds);
    }

    public static void Click(string path)
    {
        Host.Click(Find(path));
        Host.Frame();
    }

    public static void Touch(string a, string b)
    {
        Host.Touch(Find(a), Find(b));
        Host.Frame();
    }

    /// <summary>The section on the course whose flag scores the number.</summary>
    public static string Section(int number)
    {
        foreach (LevelSection s in LevelSectionManager.Instance.sections)
        {
            if (s.isInGame && s.GetComponentsInChildren<TriggerScore>()[0].scoreNumber == number) return s.name;
        }
        throw new InvalidOperationException("no section " + number + " on the course");
    }

    /// <summary>Crashes the egg and waits for the game-over panel.</summary>
    public static void Crash()
    {
        Touch("Egg", "Ground");
        Host.Leave(Find("Egg"), Find("Ground"));
        Host.Run(1f);
    }

    /// <summary>A value as written to the data folder, or null when it was never saved.</summary>
    public static int? Saved(string key)
    {
        string file = Path.Combine(Application.persistentDataPath, "prefs");
        if (!File.Exists(file)) return null;
        foreach (string line in File.ReadAllLines(file))
        {
            if (line.StartsWith(key + "=")) return int.Parse(line.Substring(key.Length + 1));
        }
        return null;
    }

    /// <summary>In the menu, opens and closes the shop until the sections are laid on the course.</summary>
    public static void OnCourse(params string[] sections)
    {
        Func<bool> laid = () => sections.All(s => Program.Find(s) != null);
        for (int i = 0; i < 50 && !laid(); i++)
        {
            Click("ShopButton");
            Click("ShopCloseButton");
        }
        Assert.True(laid());
    }

    /// <summary>A whole run: start, crash, the game-over panel, home.</summary>
    public static void Round()
    {
        Tap();
        Crash();
        Click("HomeButton");
        Host.Run(0.3f);
    }

    /// <summary>What the stand-ins print while the action runs.</summary>
    public static string Printed(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(old); }
        return log.ToString();
    }
}
