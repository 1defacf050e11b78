// A plain stand-in for the Unity engine (not a rebuild): the application, scene loads, the yield
// instructions and WWW. Quit ends the host loop and saves the prefs; OpenURL prints the address (no
// browser); a scene load happens at the end of the frame by calling the host's scene builder again
// (scene objects go, statics stay). WWW is a real HTTP GET whose default proxy comes from http_proxy.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get { return Host.sceneName; } }

        public static void Quit()
        {
            Host.quit = true;
            PlayerPrefs.Save();
        }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
    }

    public class YieldInstruction { }

    public class Coroutine : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WWW
    {
        volatile bool done;
        public string error;

        public bool isDone { get { return done; } }

        public WWW(string url)
        {
            Task.Run(async () =>
            {
                try
                {
                    using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                    using (var answer = await client.GetAsync(url))
                        if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                done = true;
            });
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) { Host.RequestLoad(name); }
    }
}
