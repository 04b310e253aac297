// The start: plays the engine's part. Loads Level1, then turns each line of standard input into
// touches, key presses, UI clicks and physics contacts, and prints the screen after each.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Every press from tap and hold lands on this one fixed point, since no command takes screen
    /// coordinates.
    /// </summary>
    static readonly Vector2 ScreenMiddle = new Vector2(540f, 960f);

    public static void Main()
    {
        // Each scene name gets a builder before anything loads, so LoadScene can resolve "Level1".
        // The builder passes its level id to Scene.Build, which stores it in GameMode.levelId.
        Host.RegisterScene("Level1", () => Scene.Build(1));
        Host.RegisterScene("Level2", () => Scene.Build(2));
        Host.Reset("save");
        SceneManager.LoadScene("Level1");
        // The first screen print follows a Host.Frame call, here and after every command.
        Host.Frame();
        PrintScreen();

        string line;
        // Input is read until it ends or a "quit" line arrives. Blank lines and lines starting
        // with # are skipped and print nothing.
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#")) continue;
            if (line == "quit") break;
            // Runs of spaces split as one, so "wait   2" gives two words. The trimmed line is
            // never empty here, so w[0] exists. A rejected line prints "? " and the line, with no
            // screen.
            if (!Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
            {
                Console.WriteLine("? " + line);
                continue;
            }
            PrintScreen();
            // QuitCalled is checked only after a command has succeeded and its screen has printed,
            // so the last state is shown before "quit" is echoed.
            if (Host.QuitCalled)
            {
                Console.WriteLine("quit");
                break;
            }
        }
        // Every way out of the loop reaches this save: end of input, a quit line or
        // Host.QuitCalled.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Each case checks its word count and arguments before its first Host call or move. A bad
    /// command therefore changes nothing and returns false.
    /// </summary>
    static bool Command(string[] w)
    {
        float s;
        GameObject a, b;
        switch (w[0])
        {
            case "tap":
                if (w.Length != 1) return false;
                Host.Press(ScreenMiddle);
                Host.Frame();
                Host.Release();
                Host.Frame();
                return true;
            case "hold":
                // Negative times are rejected but 0 passes, so "hold 0" still presses, runs for 0
                // and releases.
                if (w.Length != 2 || !Number(w[1], out s) || s < 0f) return false;
                Host.Press(ScreenMiddle);
                Host.Run(s);
                Host.Release();
                Host.Frame();
                return true;
            case "wait":
                if (w.Length != 2 || !Number(w[1], out s) || s < 0f) return false;
                Host.Run(s);
                return true;
            case "click":
                if (w.Length != 2 || (a = Find(w[1])) == null) return false;
                Host.Click(a);
                Host.Frame();
                return true;
            case "touch":
                // s holds 5 because Number is only called when a fourth word exists. "touch Car
                // Egg" passes 5, while "touch Car Egg 2.5" passes 2.5.
                s = 5f;
                if (w.Length < 3 || w.Length > 4 || (a = Find(w[1])) == null || (b = Find(w[2])) == null || (w.Length == 4 && !Number(w[3], out s))) return false;
                Host.Touch(a, b, s);
                Host.Frame();
                return true;
            case "leave":
                if (w.Length != 3 || (a = Find(w[1])) == null || (b = Find(w[2])) == null) return false;
                Host.Leave(a, b);
                Host.Frame();
                return true;
            case "move":
                // y starts at 0 only for definite assignment. With three words the object keeps
                // its y, and z is always kept, so "move Car 12" changes x alone.
                float x, y = 0f;
                if (w.Length < 3 || w.Length > 4 || (a = Find(w[1])) == null || !Number(w[2], out x) || (w.Length == 4 && !Number(w[3], out y))) return false;
                a.transform.position = new Vector3(x, w.Length == 4 ? y : a.transform.position.y, a.transform.position.z);
                Host.Frame();
                return true;
            case "back":
                if (w.Length != 1) return false;
                Host.PressKey(KeyCode.Escape);
                Host.Frame();
                return true;
        }
        return false;
    }

    static bool Number(string word, out float value)
    {
        // The invariant culture makes "1.5" read as one and a half on any locale, and
        // NumberStyles.Float also accepts forms like "1e1".
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    /// <summary>
    /// The first active object whose path ends with the names given; a number picks a child by index,
    /// and a "(Clone)" suffix may be left off.
    /// </summary>
    public static GameObject Find(string path)
    {
        // Names are matched from the last one upward while t climbs to its parent. So
        // "Section1/Coin1" finds a Coin1 or Coin1(Clone) whose parent is Section1, wherever
        // Section1 sits.
        string[] names = path.Split('/');
        foreach (GameObject go in Host.Objects)
        {
            if (!go.activeInHierarchy) continue;
            Transform t = go.transform;
            int i = names.Length - 1;
            for (; i >= 0 && t != null; i--, t = t.parent)
            {
                int index;
                // A numeric word matches by position, not by name. "ShopContent/0" accepts the
                // first child of ShopContent. A root object never matches a number because it has
                // no parent.
                bool match = int.TryParse(names[i], out index)
                    ? t.parent != null && index < t.parent.childCount && t.parent.GetChild(index) == t
                    : t.name == names[i] || t.name == names[i] + "(Clone)";
                if (!match) break;
            }
            // i drops below zero only when every name has matched. Running out of parents first
            // leaves i at 0 or above, so the object is skipped. Among duplicates, the first in
            // Host.Objects order wins.
            if (i < 0) return go;
        }
        return null;
    }

    public static string PathOf(GameObject go)
    {
        string path = go.name;
        // The path runs from the root down with plain names. It has no child indexes, and a
        // "(Clone)" suffix is kept as it stands.
        for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
        return path;
    }

    static void PrintScreen()
    {
        // While no GameLogic.Instance exists, the state prints as "none".
        Console.WriteLine("state: " + (GameLogic.Instance != null ? GameLogic.Instance.state.ToString() : "none"));
        foreach (GameObject go in Host.Objects)
        {
            Text text = go.GetComponent<Text>();
            // Only active objects with non-empty Text are listed, in Host.Objects order, each
            // under its full path.
            if (go.activeInHierarchy && text != null && text.text != "") Console.WriteLine(PathOf(go) + ": " + text.text);
        }
    }
}
