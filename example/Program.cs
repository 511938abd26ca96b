// The start: it does Unity's part and no more. It loads scene 0, then takes commands, one a line:
// tap OBJECT METHOD [ARG], wait SECONDS, show, quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Application.quitting += () => Environment.Exit(0);
        SceneManager.LoadScene(0);
        Host.Frame(0.1f);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Do(line);
        Application.Quit();
    }

    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "tap" && words.Length > 2) Tap(words[1], words[2], words.Length > 3 ? words[3] : null);
        else if (words[0] == "wait" && words.Length > 1)
            for (var i = 0; i < Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 10); i++) Host.Frame(0.1f);
        else if (words[0] == "show") Show();
        else Console.WriteLine("unknown command: " + line);
    }

    /// <summary>What a UI button does: calls the public method of a component of the active object.</summary>
    static void Tap(string name, string method, string arg)
    {
        var go = GameObject.Find(name);
        if (go == null)
        {
            Console.WriteLine("no active object " + name);
            return;
        }
        foreach (var c in go.GetComponents<Component>())
            foreach (var m in c.GetType().GetMethods().Where(m => m.Name == method && m.GetParameters().Length == (arg == null ? 0 : 1))
                         .OrderBy(m => arg != null && m.GetParameters()[0].ParameterType == typeof(string)))
            {
                object[] args;
                try { args = arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) }; }
                catch (FormatException) { continue; }
                m.Invoke(c, args);
                return;
            }
        Console.WriteLine("no method " + method + (arg == null ? "()" : "(" + arg + ")") + " on " + name);
    }

    /// <summary>The active scene, the active objects at the scenes' root, and every active Text.</summary>
    static void Show()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        Console.WriteLine("objects: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject.name)));
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>()) Console.WriteLine(text.gameObject.name + ": " + text.text.Replace("\n", "\\n"));
    }
}
