using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh process state for each test: the engine cleared, every static of the game's scripts back
// to its first value, and the prefs in a new file (or in the given one, for a second run).
static class Fresh
{
    // The first value of every static of the game's scripts, read before any test runs them.
    static readonly List<(FieldInfo, object)> first = FirstValues();

    static List<(FieldInfo, object)> FirstValues()
    {
        var values = new List<(FieldInfo, object)>();
        foreach (var t in typeof(ClipController).Assembly.GetTypes())
        {
            RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) values.Add((f, f.GetValue(null)));
        }
        return values;
    }

    public static string Start(string prefs = null)
    {
        Host.Reset();
        PlayerPrefs.path = prefs ?? Path.GetTempFileName();
        foreach (var (f, value) in first) f.SetValue(null, value);
        return PlayerPrefs.path;
    }
}

// Drives the example as a player does: its scene, its commands, its frames.
class Player
{
    public readonly Game game;
    public readonly StringWriter output = new StringWriter();
    public readonly string prefs;

    public Player(int coins = 0, string prefsFile = null)
    {
        prefs = Fresh.Start(prefsFile);
        if (coins > 0) PlayerPrefs.SetInt("CurrentPlayerScore", coins);
        game = new Game(output);
    }

    // A player who has pressed Play and Start, with the first house on the crane.
    public static Player InGame(int coins = 0)
    {
        var p = new Player(coins);
        p.Do("play", "start", "wait 1");
        return p;
    }

    public void Do(params string[] commands)
    {
        foreach (var c in commands) game.Execute(c);
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    public static float ClipX { get { return Find("Clip").transform.position.x; } }

    public static bool Shown(string name) { var go = Find(name); return go != null && go.activeInHierarchy; }

    public int Coins { get { return UnityEngine.Object.FindObjectOfType<CoinManager>().scoreCount; } }

    // Runs frames until done, then one more: a player reacts a frame later at the soonest.
    public void Until(Func<bool> done, float seconds = 30)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++) game.Frame();
        Assert.True(done(), "waited " + seconds + " s");
        game.Frame();
    }

    // Taps when the crane holds a house over x.
    public void TapAt(float x, float within = 0.1f)
    {
        Until(() => HouseCheckScript.housed && Math.Abs(ClipX - x) < within && !HouseFloor.OnGameOver);
        Do("tap");
    }

    // Taps over the tower, then sets the falling house at x: the drop lands exactly there.
    public GameObject DropAt(float x)
    {
        Until(() => HouseCheckScript.housed && Math.Abs(ClipX) < 2.5f && !HouseFloor.OnGameOver);
        Do("tap");
        var house = Find("" + HouseFloor.maxIdHouse);
        house.transform.position = new Vector3(x, house.transform.position.y, 0);
        house.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        return house;
    }

    // Drops at x and waits until the floor counts.
    public void Build(float x)
    {
        int floor = ScoreManager.floorNum;
        DropAt(x);
        Until(() => ScoreManager.floorNum > floor);
    }

    public string Say(string command)
    {
        output.GetStringBuilder().Clear();
        Do(command);
        return output.ToString();
    }

    // The network check answers in real time, so frames keep a real pace until it has.
    public void AwaitNetworkCheck(Func<bool> answered)
    {
        for (int i = 0; i < 1000 && !answered(); i++)
        {
            game.Frame();
            System.Threading.Thread.Sleep(10);
        }
    }

    public static T[] All<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>(); }

    public static int Count(string name) { return All<Transform>().Count(t => t.name == name); }
}
