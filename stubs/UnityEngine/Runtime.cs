// Stand-in for the Unity engine's runtime services the scripts call: Time, Debug, Application,
// Screen, QualitySettings, Resources, WWW, SceneManager, Social and ShadowCastingMode.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using StbImageSharp;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;

        /// <summary>A fixed frame of 0.02 s, scaled.</summary>
        public static float deltaTime => 0.02f * timeScale;

        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static string version => "1.0";

        /// <summary>The folder named by PERSISTENT_DATA_PATH, else one under the user's local application data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "OffroadRacing");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Host.quitRequested = true;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public static class Resources
    {
        /// <summary>What the host registered under path, else null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object found = Host.Load(path);
            return systemTypeInstance.IsInstanceOfType(found) ? found : null;
        }
    }

    /// <summary>Reads a file:// or http:// address in the background; a coroutine that yields it waits until it is done.</summary>
    public class WWW : IDisposable
    {
        readonly HttpClient client = new HttpClient();
        readonly Task<byte[]> download;
        Texture2D decoded;

        public WWW(string url) { download = Fetch(url); }

        /// <summary>A bad address or a missing file ends as a failed download, not a throw.</summary>
        async Task<byte[]> Fetch(string url)
        {
            var uri = new Uri(url);
            return uri.IsFile ? await File.ReadAllBytesAsync(uri.LocalPath) : await client.GetByteArrayAsync(uri);
        }

        /// <summary>Releases the connection; the texture already read stays usable.</summary>
        public void Dispose() => client.Dispose();

        public bool isDone => download.IsCompleted;

        /// <summary>The downloaded picture; an 8x8 texture when it could not be read, as in Unity.</summary>
        public Texture2D texture
        {
            get
            {
                if (decoded != null) return decoded;
                try
                {
                    var image = ImageResult.FromMemory(download.Result, ColorComponents.RedGreenBlueAlpha);
                    decoded = new Texture2D(image.Width, image.Height);
                }
                catch (Exception)
                {
                    decoded = new Texture2D(8, 8);
                }
                return decoded;
            }
        }
    }

    public class AsyncOperation
    {
        internal readonly string sceneName;
        internal AsyncOperation(string sceneName) { this.sceneName = sceneName; }

        /// <summary>Exactly 0.9 while activation is held back, 1 once the scene is loaded.</summary>
        public float progress { get; private set; } = 0.9f;
        public bool isDone { get; private set; }
        public bool allowSceneActivation { get; set; } = true;

        internal void Done()
        {
            progress = 1f;
            isDone = true;
        }
    }

    public static class Social
    {
        static SocialPlatforms.ISocialPlatform active;

        /// <summary>The platform in use; with none activated, a local one where nobody is signed in.</summary>
        public static SocialPlatforms.ISocialPlatform Active
        {
            get => active ?? (active = new SocialPlatforms.LocalPlatform());
            set => active = value;
        }

        public static SocialPlatforms.ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        string userName { get; }
        string id { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowLeaderboardUI();
        void ShowAchievementsUI();
    }

    /// <summary>The platform before any is activated: nobody can sign in and nothing is sent.</summary>
    sealed class LocalPlatform : ISocialPlatform, ILocalUser
    {
        public ILocalUser localUser => this;
        public bool authenticated => false;
        public string userName => "";
        public string id => "";
        public void Authenticate(Action<bool> callback) => callback(false);
        public void ReportScore(long score, string board, Action<bool> callback) => callback(false);
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback(false);
        public void ShowLeaderboardUI() { }
        public void ShowAchievementsUI() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) => Host.LoadSceneAsync(sceneName);
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
