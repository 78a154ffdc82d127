// Stand-in for the Easy Save 2 plug-in (ES2): Save, Load<T> and Exists of int, float and bool values.
// Every key lives in one readable text file, es2.txt in Application.persistentDataPath, one
// "key=type:value" line a key (e.g. "_currentCoin=int:120"). The file is read again whenever it
// changed on disk and written on every Save. A missing key loads as the type's default; an int
// loads as a float (and a float as an int, cut toward zero), an int as a bool (non-zero is true).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

public static class ES2
{
    const string FileName = "es2.txt";

    static readonly Dictionary<string, string> entries = new Dictionary<string, string>();
    static string loadedPath;
    static DateTime loadedTime;
    static long loadedLength = -1;

    public static void Save<T>(T param, string identifier)
    {
        string entry;
        object value = param;
        if (value is int)
            entry = "int:" + ((int)value).ToString(CultureInfo.InvariantCulture);
        else if (value is float)
            entry = "float:" + ((float)value).ToString(CultureInfo.InvariantCulture);
        else if (value is bool)
            entry = "bool:" + ((bool)value ? "true" : "false");
        else
            throw new NotSupportedException("ES2 stand-in: cannot save a " + typeof(T).Name);

        string path = Refresh();
        entries[identifier] = entry;
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
        var lines = new List<string>();
        var keys = new List<string>(entries.Keys);
        keys.Sort(StringComparer.Ordinal);
        foreach (string key in keys)
            lines.Add(key + "=" + entries[key]);
        File.WriteAllText(path, string.Join("\n", lines) + "\n");
        Remember(path);
    }

    public static T Load<T>(string identifier)
    {
        Refresh();
        string entry;
        if (!entries.TryGetValue(identifier, out entry))
            return default(T);

        int colon = entry.IndexOf(':');
        string type = entry.Substring(0, colon);
        string text = entry.Substring(colon + 1);
        object stored;
        if (type == "bool")
            stored = text == "true";
        else if (type == "int")
            stored = int.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
        else
            stored = float.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);

        // The saved type loads as itself; another type goes through a number.
        if (stored is T)
            return (T)stored;
        double number = Convert.ToDouble(stored, CultureInfo.InvariantCulture);
        object result;
        if (typeof(T) == typeof(int))
            result = (int)number;
        else if (typeof(T) == typeof(float))
            result = (float)number;
        else if (typeof(T) == typeof(bool))
            result = number != 0;
        else
            throw new NotSupportedException("ES2 stand-in: cannot load a " + typeof(T).Name);
        return (T)result;
    }

    public static bool Exists(string identifier)
    {
        Refresh();
        return entries.ContainsKey(identifier);
    }

    // Reads the file again if it is another file or it changed since it was last read or written.
    static string Refresh()
    {
        string path = Path.Combine(UnityEngine.Application.persistentDataPath, FileName);
        var info = new FileInfo(path);
        bool exists = info.Exists;
        DateTime time = exists ? info.LastWriteTimeUtc : DateTime.MinValue;
        long length = exists ? info.Length : -1;
        if (path == loadedPath && time == loadedTime && length == loadedLength)
            return path;

        entries.Clear();
        if (exists)
        {
            foreach (string line in File.ReadAllLines(path))
            {
                int equals = line.IndexOf('=');
                if (equals <= 0 || line.IndexOf(':', equals) < 0)
                    continue;
                entries[line.Substring(0, equals)] = line.Substring(equals + 1);
            }
        }
        loadedPath = path;
        loadedTime = time;
        loadedLength = length;
        return path;
    }

    static void Remember(string path)
    {
        var info = new FileInfo(path);
        loadedPath = path;
        loadedTime = info.LastWriteTimeUtc;
        loadedLength = info.Length;
    }
}

// Imported by the game's scripts and nothing of it used; a namespace needs a type to be importable.
namespace ES2Internal
{
    internal static class NamespaceMarker
    {
    }
}
