/*
 * Resets global state (console output, saved preferences, a static cheat flag, time scale), loads
 * a scene, then feeds command lines to Program.Do and reads the console log and scene objects back
 * for test assertions.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's scenes on fresh saves and plays them as the example program does.</summary>
static class Play
{
    /// <summary>
    /// Replaced on every Load, so Log holds only output written since the last load.
    /// </summary>
    static StringWriter log;

    public static void Load(int scene, int difficult = 1)
    {
        Scenes.Register();
        Console.SetOut(log = new StringWriter());
        // Wiping every saved preference first leaves the difficulty as the only value set here.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("SelectedDifficult", difficult);
        zAIq9614NoKAM3744Q7000kzUzmYh.activeCheat = false;
        // Time.timeScale is global, so it is reset to normal speed before each load.
        Time.timeScale = 1;
        SceneManager.LoadScene(scene);
        Host.Frame(0.1f);
    }

    public static void Do(params string[] lines)
    {
        foreach (var line in lines) Program.Do(line);
    }

    public static string Log => log.ToString();
    public static bool Shown(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// Throws if no object has that name or it lacks a Text component.
    /// </summary>
    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    public static string Scene => SceneManager.GetActiveScene().name;
    public static T[] All<T>() where T : Object => Object.FindObjectsOfType<T>();
    public static Enemy[] Bots(BotGenerator.BotType type) => All<Enemy>().Where(e => e.type == type).ToArray();
}
