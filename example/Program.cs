using System;
using UnityEngine;

// The host: loads the scene, then runs one command a line from standard input until the input ends
// or the game quits. The prefs are saved at the end.
static class Program
{
    static void Main()
    {
        var game = new Game(Console.Out) { realTime = true };
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            game.Execute(line);
        }
        PlayerPrefs.Save();
    }
}
