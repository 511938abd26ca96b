// Replacement for the sheets reader, whose cloud can't be had: each book is a file shipped in
// Resources/Sheets (book.json, a sheet a key, a row an object). Once it has started it tells each
// listener, for each book, that the cloud did not answer.
using System;
using System.Collections;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public class SheetsReader : MonoBehaviour
{
    static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "Sheets");
    static event Action<string, bool> onLoad;

    public static void AddOnLoadListener(Action<string, bool> listener) => onLoad += listener;
    public static void RemoveOnLoadListener(Action<string, bool> listener) => onLoad -= listener;

    /// <summary>The sheet's rows, columns matched to T's public fields by name; null where the book has no such sheet.</summary>
    public static T[] ReadSheet<T>(string book, string sheet)
    {
        var path = Path.Combine(folder, book + ".json");
        var rows = File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path))?[sheet] : null;
        return rows?.Deserialize<T[]>(new JsonSerializerOptions { IncludeFields = true });
    }

    IEnumerator Start()
    {
        yield return null;
        foreach (var book in Directory.GetFiles(folder, "*.json")) onLoad?.Invoke(Path.GetFileNameWithoutExtension(book), false);
    }
}
