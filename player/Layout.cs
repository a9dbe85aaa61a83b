/*
 * The placeholder scene (scene 0): blank objects under the names that the scripts look up, with
 * the scripts where their code expects them. No art: every object is a plain placeholder. The
 * player and the tests lay out the same scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Layout
{
    // Registers the layout as scene 0 with _main's settings, and lays it out.
    public static void Start(IDictionary<string, string> settings)
    {
        Engine.AddScene(0, () => Build(settings));
        Engine.LoadScene(0);
    }

    public static IDictionary<string, string> ReadSettings(string file)
    {
        var settings = new Dictionary<string, string>();
        foreach (string line in System.IO.File.ReadAllLines(file))
        {
            int eq = line.IndexOf('=');
            if (eq > 0 && !line.StartsWith("#")) settings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
        }
        return settings;
    }

    static GameObject Make(string name, GameObject parent, float x, float y, params Type[] components)
    {
        var made = new GameObject(name, components);
        if (parent != null) made.transform.parent = parent.transform;
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    static TextMesh Text(string name, GameObject parent, float x, float y)
    {
        return Make(name, parent, x, y, typeof(TextMesh)).GetComponent<TextMesh>();
    }

    static _bts Button(string name, GameObject parent, float x, float y)
    {
        return Make(name, parent, x, y, typeof(Renderer), typeof(_bts)).GetComponent<_bts>();
    }

    static GameObject Prefab(string name, GameObject holder, params Type[] components)
    {
        return Make(name, holder, 0, 0, components);
    }

    // A pickup's exp and its five point children.
    static void Points(Component pickup, GameObject exp)
    {
        pickup.GetType().GetField("exp").SetValue(pickup, exp);
        for (int i = 1; i <= 5; i++)
            pickup.GetType().GetField("point" + i).SetValue(pickup, Make("point" + i, pickup.gameObject, (i - 3) * 0.2f, 0.5f, typeof(Renderer)));
    }

    static void Build(IDictionary<string, string> settings)
    {
        var main = new GameObject("Main").AddComponent<_main>();
        foreach (var setting in settings) typeof(_main).GetField(setting.Key).SetValue(main, setting.Value);

        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        var explosions = new GameObject[20];
        for (int i = 0; i < explosions.Length; i++) explosions[i] = Prefab("Explosion (" + i + ")", prefabs, typeof(ParticleSystem), typeof(DecalDestroyer));
        var confetti = Prefab("Confetti", prefabs, typeof(ParticleSystem), typeof(DecalDestroyer));
        var sounds = new GameObject[12];
        for (int i = 0; i < sounds.Length; i++) sounds[i] = Prefab("Sound (" + i + ")", prefabs, typeof(AudioSource), typeof(DecalDestroyer));
        var balls = new GameObject[20];
        for (int i = 0; i < balls.Length; i++)
        {
            balls[i] = Prefab("Ball (" + i + ")", prefabs, typeof(Collider2D), typeof(TrailRenderer), typeof(TrailColorModeChanger), typeof(TrialSizer));
            balls[i].GetComponent<TrialSizer>().InitWidth = 0.2f;
            balls[i].GetComponent<TrialSizer>().TargetWidth = 0.6f;
        }
        var effector = Prefab("CoinEffector", prefabs, typeof(Collider2D), typeof(CoinEffector));
        effector.GetComponent<CoinEffector>().exp = explosions[0];
        var coin = Prefab("Coin", prefabs, typeof(Renderer), typeof(Collider2D), typeof(Coin));
        coin.GetComponent<Coin>().exp = explosions[0];
        coin.GetComponent<Coin>().effector = effector;

        // Every level block: an obstacle left of the middle and a coin spawn right of it.
        var levelBlocks = new GameObject[101];
        for (int i = 0; i < levelBlocks.Length; i++)
        {
            levelBlocks[i] = Prefab("Block (" + i + ")", prefabs);
            Make("obstacle", levelBlocks[i], -2, 0, typeof(Renderer), typeof(Collider2D), typeof(obstacle));
            Make("coins", levelBlocks[i], 2, 0, typeof(CoinSpawn)).GetComponent<CoinSpawn>().coin = coin;
        }
        // Switch blocks: pickups in the middle of the path, 8 the finish; the others are blank.
        var switchBlocks = new GameObject[12];
        for (int i = 0; i < switchBlocks.Length; i++) switchBlocks[i] = Prefab("Switch (" + i + ")", prefabs);
        foreach (int i in new[] { 0, 1, 4, 5, 6 })
        {
            switchBlocks[i].AddComponent<Collider2D>();
            Type pickup = i <= 1 ? typeof(SpeedChanger) : i == 4 ? typeof(Infrared) : i == 5 ? typeof(BreakDowner) : typeof(Rainbow);
            Points(switchBlocks[i].AddComponent(pickup), explosions[1]);
        }
        switchBlocks[1].GetComponent<SpeedChanger>().change = 1;
        switchBlocks[8].transform.localScale = new Vector3(20, 1, 1);
        switchBlocks[8].AddComponent<Collider2D>();
        var finish = switchBlocks[8].AddComponent<LevelFinisher>();
        finish.exp = explosions[1];
        finish.cc = new[] { Make("flag (1)", switchBlocks[8], -1, 0, typeof(Renderer)), Make("flag (2)", switchBlocks[8], 1, 0, typeof(Renderer)) };
        var blockPoint = Prefab("BlockPoint", prefabs, typeof(BlockSpawner));

        new GameObject("Music", typeof(AudioSource));
        Make("PlayerName", new GameObject("Canvas"), 9999, 0, typeof(RectTransform), typeof(InputField));
        var popUps = new GameObject("PopUps");
        var rateUs = Make("RateUs", popUps, 0, -99);
        Button("bt-ratenow", rateUs, -1, 0);
        Button("bt-noratenow", rateUs, 1, 0);
        Button("bt-closenoreward", Make("NoReward", popUps, 0, -99), 0, 0);

        var camera = new GameObject("Main Camera", typeof(Camera), typeof(_test));
        camera.transform.position = new Vector3(0, 0, -10);
        string[] screens = { "MainInterface", "LevelInterface", "ChallengeInterface", "BallsInterface", "InfinityInterface", "GiftInterface", "OptionsInterface", "CreatorInterface", "RankingInterface" };
        var interfaces = new GameObject[screens.Length];
        for (int i = 0; i < screens.Length; i++)
        {
            interfaces[i] = new GameObject(screens[i]);
            interfaces[i].transform.position = new Vector3(i == 0 ? 0 : 20, 0, -5);
            if (i >= 2) Button("bt_back", interfaces[i], 0, -7);
        }

        GameObject menu = interfaces[0];
        foreach (string name in new[] { "bt_start", "bt_infinite", "bt_balls", "bt_creator", "bt_config", "bt_records", "bt_gift" })
        {
            var button = Button(name, menu, 0, 0).gameObject;
            if (name != "bt_start") Make("notification", button, 100, 0);
        }
        Make("blocker", GameObject.Find("MainInterface/bt_gift"), 0, 0);

        GameObject level = interfaces[1];
        var game = camera.AddComponent<_game>();
        game.TextPts = Text("pts", level, 0, 7);
        game.TextCoins = Text("coins", level, 3, 7);
        game.TextLevel = Text("level", level, 0, 6);
        game.TextGameover = Text("gameover", level, 0, 1);
        game.TextnNewRecord = Text("newrecord", level, 0, 0);
        game.Blanker = Make("blanker", level, 0, 0, typeof(Renderer)).GetComponent<Renderer>();
        Make("dragbox", level, 0, 0, typeof(clicker)).GetComponent<clicker>().camera = camera;
        Make("PlayerCoin", level, 3.5f, 7, typeof(Collider2D));
        Make("bar", Make("ProgressBar", level, 0, 7.5f), 0, 0, typeof(Renderer));
        Make("bar", Make("ProgressBarBlank", level, 0, 7.5f), 0, 0, typeof(Renderer));
        var tips = Make("tips", level, 0, 0);
        foreach (string lang in new[] { "en", "es" })
        {
            var tipsLang = Make(lang, tips, 0, 0);
            for (int i = 0; i < 3; i++) Make("br_tip" + i + "_" + lang, tipsLang, 99, 0);
        }
        Button("bt_tip", level, 0, -3).parm_int3 = 534312;
        foreach (string name in new[] { "bt_play", "bt_replay", "bt_stop", "bt_reback", "bt_pause" }) Button(name, level, 0, -5);

        GameObject challenges = interfaces[2];
        for (int i = 1; i <= 5; i++) Make("locked", Button("bt_challenges (" + i + ")", challenges, i - 3, 6).gameObject, 0, 0);
        for (int i = 1; i <= 25; i++)
        {
            var tile = Make("Level (" + i + ")", challenges, (i - 1) % 5 - 2, 4 - (i - 1) / 5 * 2, typeof(Renderer), typeof(_bt_levels));
            Make("triangle", tile, 0, 0, typeof(Renderer));
            for (int t = 1; t <= 3; t++) Make("triangle (" + t + ")", tile, 0, 0, typeof(Renderer));
            Text("txt", tile, 0, 0);
            Make("locked", tile, 0, 0);
        }

        GameObject shop = interfaces[3];
        Text("coins", shop, 3, 7);
        var buyInterface = Make("BuyInterface", shop, 0, -20);
        Make("buybox", buyInterface, 0, 0, typeof(buybox)).GetComponent<buybox>().exp = explosions[1];
        Text("txt", buyInterface, 0, 3);
        var buyBalls = Make("Balls", buyInterface, 0, 0);
        for (int i = 1; i <= 19; i++) Make("Ball (" + i + ")", buyBalls, 100, 0);
        Button("bt_back_buyinterface", buyInterface, 0, -5);
        for (int i = 0; i < 20; i++)
        {
            var tile = Make("ball (" + i + ")", shop, i % 5 - 2, 4 - i / 5 * 2, typeof(Renderer), typeof(_bt_balls));
            tile.GetComponent<_bt_balls>().ball = i;
            tile.GetComponent<_bt_balls>().cost = 10 * i;
            Text("txt", tile, 0, -0.5f);
            Make("Coin", tile, -0.3f, -0.5f);
            Make("locked", tile, 0, 0);
        }

        Text("record", interfaces[4], 0, 3);
        Button("bt_start_infinity", interfaces[4], 0, 0);
        Button("bt_start_reward", interfaces[5], 0, 0);
        GameObject options = interfaces[6];
        Text("playernametext", options, 0, 3);
        Make("NameChange", options, 99, 2);
        foreach (string name in new[] { "playernamefield", "bt_changename", "downloadst" }) Button(name, options, 0, 0);
        GameObject ranking = interfaces[8];
        for (int i = 0; i <= 10; i++)
        {
            Text("num (" + i + ")", ranking, -3, 6 - i);
            Text("name (" + i + ")", ranking, 0, 6 - i);
            Text("score (" + i + ")", ranking, 3, 6 - i);
        }
        Text("topten", ranking, 0, -6);

        game.BlockSpawn = blockPoint;
        game.Balls = balls;
        game.Explosions = explosions;
        game.Explosions2 = new[] { confetti };
        game.LevelBlocks = levelBlocks;
        game.LevelSwitchBlocks = switchBlocks;
        game.Interfaces = interfaces;
        game.Sounds = sounds;
    }
}
