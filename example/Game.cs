using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The host's part: loads the scene (again on each Application.LoadLevel), runs the player loop at 60
// frames a second, turns typed commands into clicks on the scene's buttons and fires the animation
// events that the game's flows wait for.
public class Game
{
    public const string SceneName = "Tower";

    readonly TextWriter output;
    // Frames keep to real time (60 a second) when a player is at the keyboard; tests run them at once.
    public bool realTime;
    readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
    double next;
    Scene scene;
    readonly List<Clip> clips = new List<Clip>();

    public Game(TextWriter output)
    {
        // The scripts parse numbers from names ("0.33"): the host runs in the invariant culture.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        this.output = output;
        Host.LoadScene(SceneName, () => scene = new Scene());
        Frame();
    }

    // One command: a click, "wait S", "state" or "show NAME". One frame runs after each.
    public void Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string command = words[0];
        if (command == "wait" && words.Length > 1)
        {
            float seconds = float.Parse(words[1], CultureInfo.InvariantCulture);
            for (int i = 0; i < Math.Round(seconds / Host.frameTime) && !Host.quit; i++) Frame();
        }
        else if (command == "state") State();
        else if (command == "show" && words.Length > 1) Show(words[1]);
        else if (scene.controls.TryGetValue(command, out var controls))
        {
            var shown = controls.FirstOrDefault(c => c.Item1.activeInHierarchy);
            if (shown.Item1 == null)
            {
                output.WriteLine(command + ": " + controls[0].Item1.name + " is not shown");
                return;
            }
            Fire(() => shown.Item2());
        }
        else
        {
            output.WriteLine("unknown command: " + command);
            return;
        }
        if (!Host.quit) Frame();
    }

    public void Frame()
    {
        if (realTime)
        {
            next += Host.frameTime;
            int ahead = (int)((next - clock.Elapsed.TotalSeconds) * 1000);
            if (ahead > 0) System.Threading.Thread.Sleep(ahead);
        }
        Host.Frame();
        Events();
    }

    void State()
    {
        var coins = UnityEngine.Object.FindObjectOfType<CoinManager>();
        output.WriteLine(string.Format(CultureInfo.InvariantCulture,
            "floor={0} high={1} coins={2} mana={3:0.##} camera={4:0.00} clip={5:0.00} housed={6} gameover={7} page={8}",
            ScoreManager.floorNum, ScoreManager.highFloor, coins == null ? 0 : coins.scoreCount, SliderMana.playerMana,
            CameraExtend.cameraCurrent, scene.clip.transform.position.x, HouseCheckScript.housed ? "true" : "false",
            HouseFloor.OnGameOver ? "true" : "false", ScrollSnapRect._currentPage));
        output.WriteLine("panels: " + string.Join(" ", scene.panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
    }

    void Show(string name)
    {
        var go = GameObject.Find(name) ?? scene.objects.FirstOrDefault(o => o.name == name);
        if (go == null)
        {
            output.WriteLine(name + " not found");
            return;
        }
        var text = go.GetComponent<Text>();
        output.WriteLine(name + " active=" + (go.activeInHierarchy ? "true" : "false") + " pos=" + go.transform.position
            + (text == null ? "" : " text=\"" + text.text + "\""));
    }

    // The clips whose events the flows wait for: the crane's intro when the game scene opens, the
    // soon panel's hide, the end panel's show, the slow effect's end and the speed text's end.
    void Events()
    {
        Play("intro", scene.scene1.activeInHierarchy ? new Component[] { scene.crane } : null, 0f, c =>
        {
            scene.crane.a();
            scene.crane.EnableClick();
        });
        Play("hideSoon", scene.soonPanel.activeInHierarchy && scene.soonAnim.GetBool("isHidden") ? new Component[] { scene.closeSoon } : null, 0.5f,
            c => scene.closeSoon.Close());
        Play("showEnd", scene.continuePanel.activeInHierarchy ? new Component[] { scene.enableScore } : null, 0.5f,
            c => scene.enableScore.EnableScore());
        Play("slowEnd", UnityEngine.Object.FindObjectsOfType<SlowItemBool>(), 1.5f, c => ((SlowItemBool)c).EndAnim());
        Play("speedTextEnd", UnityEngine.Object.FindObjectsOfType<FalseAnim>(), 1.5f, c => ((FalseAnim)c).CloseAnim());
    }

    class Clip
    {
        public string name;
        public Dictionary<Component, float> playing = new Dictionary<Component, float>();
    }

    // Each component in `on` plays the named clip; its event fires once, when the clip has played
    // for `length` seconds of game time. A clip that stops starts from the beginning next time.
    void Play(string name, Component[] on, float length, Action<Component> fire)
    {
        var clip = clips.FirstOrDefault(c => c.name == name);
        if (clip == null) clips.Add(clip = new Clip { name = name });
        var now = new Dictionary<Component, float>();
        foreach (var c in on ?? new Component[0])
        {
            clip.playing.TryGetValue(c, out float played);
            float next = played + Time.deltaTime;
            if (played < length && next >= length || length == 0 && !clip.playing.ContainsKey(c)) Fire(() => fire(c));
            now[c] = next;
        }
        clip.playing = now;
    }

    // An exception in an event is printed and the game goes on, as in the engine.
    static void Fire(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message);
        }
    }
}
