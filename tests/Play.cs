// Test helpers: lay out the player's scene from the state a new start of the player has, tap
// buttons and run frames, as the player does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public const string Token = "test-token";
    static ScoresServer server;
    static string serverUrl;
    public static StringWriter Log;

    // The scores server stand-in, on a free local port, for the whole run.
    public static string ServerUrl
    {
        get
        {
            if (server == null) server = NewServer(out serverUrl);
            return serverUrl;
        }
    }

    public static ScoresServer NewServer(out string url)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        url = "http://127.0.0.1:" + port + "/";
        return new ScoresServer(port, Token);
    }

    public static string NewPrefs() { return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json"); }

    // Clears the game's statics (as a new process has them) and the stand-in.
    public static void Clean()
    {
        foreach (Type type in new[] { typeof(_main), typeof(_game) })
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                field.SetValue(null, field.GetValue(null) is Array array ? Array.CreateInstance(array.GetType().GetElementType(), array.Length)
                    : field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        Engine.Reset();
        UnityEngine.Random.InitState(7);
        Application.platform = RuntimePlatform.LinuxPlayer;
        Log = new StringWriter();
        Console.SetError(Log);
    }

    // Starts the player's scene: online talks to the scores server (or to api), else ScoresAPI is
    // empty.
    public static void Start(bool online = true, string prefs = null, RuntimePlatform platform = RuntimePlatform.LinuxPlayer, string token = Token, string api = null)
    {
        Clean();
        Application.platform = platform;
        PlayerPrefs.Path = prefs ?? NewPrefs();
        Layout.Start(new Dictionary<string, string>
        {
            ["ScoresAPI"] = api ?? (online ? ServerUrl : ""), ["ScoresAPIToken"] = token, ["RateUsAndroid"] = "market://rate",
            ["RateUsiOS"] = "itms-apps://rate", ["SoundtrackURL"] = "https://example.com/soundtrack",
        });
        Engine.Run(2);
    }

    public static void Frames(int n) { Engine.Run(n); }

    public static void Tap(string path)
    {
        GameObject target = GameObject.Find(path);
        Assert.True(target != null, path + " is missing");
        Engine.Press(target);
        Engine.Frame();
        Engine.Release();
        Engine.Frame();
    }

    public static void Tap(string path, int times)
    {
        for (int i = 0; i < times; i++) Tap(path);
    }

    public static string Text(string path) { return GameObject.Find(path).GetComponent<TextMesh>().text; }

    // Runs frames until the condition holds, at most max of them; tells whether it came to hold.
    public static bool Until(Func<bool> condition, int max = 3000)
    {
        for (int i = 0; i < max && !condition(); i++) Engine.Frame();
        return condition();
    }

    // A save made by a first start of the player, then changed as given (an int or a string each).
    public static string Saved(params (string key, object value)[] changes)
    {
        string prefs = NewPrefs();
        Start(false, prefs);
        Frames(40);
        foreach (var (key, value) in changes)
            if (value is int number) PlayerPrefs.SetInt(key, number);
            else PlayerPrefs.SetString(key, (string)value);
        PlayerPrefs.Save();
        return prefs;
    }

    // The pointer over world x (the camera's x is 0).
    public static void Mouse(float x) { Input.mousePosition = new Vector3(Camera.ScreenWidth / 2 + x * Camera.PixelsPerUnit, Camera.ScreenHeight / 2, 0); }

    // From the main screen: taps the buttons that start a run, puts the tip away and presses the
    // drag box.
    public static void Begin(params string[] buttons)
    {
        foreach (string button in buttons) Tap(button);
        Frames(40);
        Tap("LevelInterface/bt_tip");
        Engine.Press(GameObject.Find("LevelInterface/dragbox"));
        Frames(2);
    }

    public static void BeginInfinity() { Begin("MainInterface/bt_infinite", "InfinityInterface/bt_start_infinity"); }
}
