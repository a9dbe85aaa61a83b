/*
 * Engine stand-in: the engine's services that the scripts call (time, application, quality and
 * screen settings, device info, saved prefs, vibration, log, screenshots, input, web requests,
 * coroutine waits). Not the engine: plain replacements; what a device would do is written to the
 * log (standard error), and a screenshot is a blank placeholder image.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public enum SystemLanguage { English, Spanish }

    public static class Time
    {
        internal static double now;
        public static float time { get { return (float)now; } }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        // A desktop value unless the player is started as Android or iOS.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static SystemLanguage systemLanguage
        {
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "es" ? SystemLanguage.Spanish : SystemLanguage.English; }
        }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class QualitySettings
    {
        public static int vSyncCount, antiAliasing, shadowCascades;
        public static float shadowDistance;
        public static int GetQualityLevel() { return 0; }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SystemInfo
    {
        // The same on one machine, run after run.
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant(); }
        }
    }

    // Kept in a JSON file whose path the player or a test names; written at the end of a frame
    // that changed it.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;
        static bool changed;

        public static string Path
        {
            get { return file; }
            set
            {
                file = value;
                values = new Dictionary<string, object>();
                if (file == null || !File.Exists(file)) return;
                foreach (JsonProperty entry in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject())
                    values[entry.Name] = entry.Value.ValueKind == JsonValueKind.Number ? entry.Value.GetInt32() : (object)entry.Value.GetString();
            }
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        static void Set(string key, object value)
        {
            if (values.TryGetValue(key, out object old) && Equals(old, value)) return;
            values[key] = value;
            changed = true;
        }

        public static void Save()
        {
            if (!changed || file == null) return;
            File.WriteAllText(file, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
            changed = false;
        }
    }

    public static class Handheld
    {
        public static void Vibrate() { Debug.Log("Vibrate"); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public static class ScreenCapture
    {
        static readonly byte[] blank = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGNgAAAAAgABSK+kcQAAAABJRU5ErkJggg==");

        // There is no renderer: the file is a blank 1x1 PNG image.
        public static void CaptureScreenshot(string filename) { File.WriteAllBytes(filename, blank); }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        // The pointer's screen position, in pixels of the stand-in's fixed screen (see Camera).
        public static Vector3 mousePosition { get; set; } = new Vector3(Camera.ScreenWidth / 2, Camera.ScreenHeight / 2, 0);

        // A key is held for the one frame it is pressed in.
        public static bool GetKey(KeyCode key) { return pressed.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
        public static bool GetKeyDown(string name) { return GetKeyDown(ParseKey(name)); }

        // Stand-in only: a key name as the engine writes it ("space", "left shift", "a").
        public static KeyCode ParseKey(string name)
        {
            return Enum.TryParse(name.Replace(" ", ""), true, out KeyCode key) ? key : KeyCode.None;
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
        public void AddField(string name, int value) { AddField(name, value.ToString(CultureInfo.InvariantCulture)); }
    }

    // Posts the form, urlencoded, when it is made; an empty or unreachable url gives an error.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(5) };

        public string text { get; private set; } = "";
        public string error { get; private set; }

        public WWW(string url, WWWForm form)
        {
            try
            {
                using HttpResponseMessage reply = client.Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form.fields) });
                string body = new StreamReader(reply.Content.ReadAsStream()).ReadToEnd();
                if (reply.IsSuccessStatusCode) text = body;
                else error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
            }
            catch (Exception e) when (e is HttpRequestException || e is InvalidOperationException || e is UriFormatException || e is TaskCanceledException)
            {
                error = e.Message;
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute { }
}
