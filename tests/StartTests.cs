// Jobs 1, 12, 15 and 21: the start and its save, the scores exchange, the scene reload.
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartMakesANewSaveAndTheNextStartLoadsIt()
    {
        // Both starts use this one prefs file, so the second reads what the first saved.
        string prefs = Play.NewPrefs();
        Play.Start(false, prefs);
        Play.Frames(40);
        int id = _main.ID;
        // A new player is named JUG followed by its ID, with sound, music and vibration on, and
        // the ID is written to the save.
        Assert.Equal("JUG" + id, _main.PlayerName);
        Assert.True(_main.SoundEffects && _main.SoundMusic && _main.Vibration);
        Assert.Equal(id, PlayerPrefs.GetInt("ID"));
        Assert.Equal(0, _game.Interface);
        // MainInterface at x 0, within two decimals, means the main screen is in view.
        Assert.Equal(0f, GameObject.Find("MainInterface").transform.position.x, 2);
        Play.Start(false, prefs);
        Assert.Equal(id, _main.ID);
        Assert.Equal("JUG" + id, _main.PlayerName);
    }

    [Fact]
    public void StatsArePostedAgainAndAgainAndTheReplySetsRankingTimeAndConnection()
    {
        // This test gets a server of its own, disposed when the method ends, so the shared one is
        // untouched.
        using var server = Play.NewServer(out string url);
        Play.Start(api: url);
        Play.Frames(5);
        Assert.True(_game.GameConnection);
        // DataServer[0] holds the server's Unix time, at most five seconds old.
        Assert.InRange(long.Parse(_game.DataServer[0]), System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 5, System.DateTimeOffset.UtcNow.ToUnixTimeSeconds());
        Assert.Contains("JUG" + _main.ID, _game.DataRankPlayerName);
        Play.Tap("MainInterface/bt_config");
        Play.Tap("OptionsInterface/playernamefield");
        // The new name reaches the ranking within three frames, and DataUser[0] is the player's
        // 1-based place in it: a name at index 0 gives rank 1.
        GameObject.Find("Canvas/PlayerName").GetComponent<UnityEngine.UI.InputField>().text = "Renamed";
        Play.Frames(3);
        Assert.Contains("Renamed", _game.DataRankPlayerName);
        Assert.Equal(System.Array.IndexOf(_game.DataRankPlayerName, "Renamed") + 1, int.Parse(_game.DataUser[0]));
    }

    [Fact]
    public void AnErrorFromTheServerClearsTheConnection()
    {
        // The shared server refuses a wrong token, so the connection stays false.
        Play.Start(token: "wrong");
        Play.Frames(5);
        Assert.False(_game.GameConnection);
        var server = Play.NewServer(out string url);
        Play.Start(api: url);
        Play.Frames(3);
        Assert.True(_game.GameConnection);
        // With the server gone the next exchange fails and clears the flag within three frames.
        server.Dispose();
        Play.Frames(3);
        Assert.False(_game.GameConnection);
    }

    [Fact]
    public void ProgressSurvivesARestart()
    {
        string prefs = Play.NewPrefs();
        Play.Start(false, prefs);
        Play.Begin("MainInterface/bt_start", "ChallengeInterface/Level (1)");
        // Finish level 1, then 40 frames so progress is saved before the restart.
        Assert.True(Play.Until(() => _game.Winner));
        Play.Frames(40);
        Play.Start(false, prefs);
        Assert.Equal(1, _main.PlayedLevels[0]);
        Assert.Equal(2, _main.PlayedLeveling);
    }

    [Fact]
    public void CoinsOrRecordChangedWithoutTheirChecksumArePutBack()
    {
        // Coins and record are written without checksum entries, so both load as 0, while
        // PlayedLeveling loads as saved.
        string prefs = Play.Saved(("Coins", 999), ("InfinityRecord", 999), ("PlayedLeveling", 7));
        Play.Start(false, prefs);
        Play.Frames(40);
        Assert.Equal(0, _main.Coins);
        Assert.Equal(0, _main.InfinityRecord);
        Assert.Equal(7, _main.PlayedLeveling);
    }

    [Fact]
    public void ASaveFromAnotherDeviceIsLoadedButNotWrittenOver()
    {
        // The save carries a MAC value of another device and a name of its own.
        string prefs = Play.Saved(("MAC", "another device"), ("PlayerName", "Other"));
        Play.Start(false, prefs);
        Assert.Equal("Other", _main.PlayerName);
        Play.Tap("MainInterface/bt_infinite");
        Play.Frames(40);
        // Opening the infinity screen leaves the notice flag false in memory while the saved value
        // stays 1 and the MAC is unchanged, so the save was not rewritten.
        Assert.False(_main.OneNotify[0]);
        Assert.Equal(1, PlayerPrefs.GetInt("OneNotify0"));
        Assert.Equal("another device", PlayerPrefs.GetString("MAC"));
    }

    [Fact]
    public void SpaceAndTheBoxHelpersLoadTheSceneAgain()
    {
        Play.Start();
        Play.Frames(5);
        Assert.True(_game.GameConnection);
        GameObject main = GameObject.Find("Main");
        // Space reloads the scene: one frame later the old Main object is destroyed and a new one
        // exists.
        Engine.PressKeys(KeyCode.Space);
        Play.Frames(1);
        Assert.True(main == null);
        main = GameObject.Find("Main");
        Assert.True(main != null);
        Play.Frames(10);
        Assert.Equal(0f, GameObject.Find("MainInterface").transform.position.x, 2);
        Play.Tap("MainInterface/bt_records");
        // The records button opens interface 8.
        Assert.Equal(8, _game.Interface);
        // _box.Reset and _box.Load with GetLoad's result each reload the scene within one frame as
        // well.
        _box.Reset();
        Play.Frames(1);
        Assert.True(main == null);
        main = GameObject.Find("Main");
        _box.Load(_box.GetLoad());
        Play.Frames(1);
        Assert.True(main == null && GameObject.Find("Main") != null);
    }
}
