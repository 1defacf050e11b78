using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh process state for each test: the engine cleared, every static of the game's scripts back
// to its first value, and the prefs in a new file.
static class Fresh
{
    public static string Start()
    {
        Host.Reset();
        PlayerPrefs.path = Path.GetTempFileName();
        foreach (var t in typeof(ClipController).Assembly.GetTypes())
        {
            foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (t.TypeInitializer != null) t.TypeInitializer.Invoke(null, null);
        }
        return PlayerPrefs.path;
    }
}
