// Replacement for the remote config service (kept under its given name), which can't be had: the
// values come from Resources/RemoteConfig.json, shipped with the game.
using System;
using System.IO;
using System.Text.Json.Nodes;

public static class zop57233564n408BzCAXhd
{
    /// <summary>The key's number; 0 where the settings have none.</summary>
    public static float GetDelay(string key, bool remote) =>
        (float?)JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "RemoteConfig.json")))[key] ?? 0;
}
