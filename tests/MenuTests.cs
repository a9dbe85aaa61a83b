// Jobs 2, 3, 9, 10, 11, 18, 19 and 20: the menus, challenge select, ball shop, player name,
// records, music, screenshot and soundtrack link.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void EachMainButtonOpensItsScreenAndClearsItsNotification()
    {
        Play.Start(false);
        // Each tuple is a button, the Interface index its screen gets, and the OneNotify slot it
        // clears, with -1 where the button has none.
        var buttons = new[] { ("bt_start", 2, -1), ("bt_infinite", 4, 0), ("bt_balls", 3, 1), ("bt_creator", 7, 2), ("bt_config", 6, 3), ("bt_records", 8, 4) };
        foreach (var (button, screen, notify) in buttons)
        {
            Play.Tap("MainInterface/" + button);
            // Sixty frames give the opened screen time to reach world x 0, which is checked to one
            // decimal.
            Play.Frames(60);
            Assert.Equal(screen, _game.Interface);
            Assert.Equal(0f, _game.StaticInterfaces[screen].transform.position.x, 1);
            if (notify >= 0) Assert.False(_main.OneNotify[notify]);
            // The back button is found under the screen object's own name, so the path follows
            // StaticInterfaces rather than a fixed string.
            Play.Tap(_game.StaticInterfaces[screen].name + "/bt_back");
            Play.Frames(2);
            Assert.Equal(0, _game.Interface);
            // A cleared notification is expected at local x 100.
            if (notify >= 0) Assert.Equal(100f, GameObject.Find("MainInterface/" + button + "/notification").transform.localPosition.x);
        }
    }

    [Fact]
    public void ChallengeTilesFollowTheSavedProgress()
    {
        Play.Start(false);
        Play.Tap("MainInterface/bt_start");
        // With no saved progress, Level (2) is open while Level (3) and the challenge set (2) stay
        // locked.
        Assert.False(GameObject.Find("ChallengeInterface/Level (2)/locked").activeSelf);
        Assert.True(GameObject.Find("ChallengeInterface/Level (3)/locked").activeSelf);
        Assert.True(GameObject.Find("ChallengeInterface/bt_challenges (2)/locked").activeSelf);
        Play.Tap("ChallengeInterface/bt_challenges (2)");
        Assert.Equal(1, _game.ChallengeMenu);
        Play.Tap("ChallengeInterface/Level (3)");
        // Tapping the locked Level (3) must leave the challenge screen, Interface 2, open.
        Assert.Equal(2, _game.Interface);

        // The second start is given the saved values PlayedLeveling 27 and PlayedLevels25 1, and
        // the tiles must follow them.
        Play.Start(false, Play.Saved(("PlayedLeveling", 27), ("PlayedLevels25", 1)));
        Play.Tap("MainInterface/bt_start");
        Play.Tap("ChallengeInterface/bt_challenges (2)");
        Play.Frames(1);
        Assert.Equal("26", Play.Text("ChallengeInterface/Level (1)/txt"));
        Assert.Equal(Color.yellow, GameObject.Find("ChallengeInterface/Level (1)").GetComponent<Renderer>().material.color);
        Assert.Equal(Color.white, GameObject.Find("ChallengeInterface/Level (2)").GetComponent<Renderer>().material.color);
        Assert.True(GameObject.Find("ChallengeInterface/Level (4)/locked").activeSelf);
        Play.Tap("ChallengeInterface/Level (3)");
        // In this set Level (1) reads 26, and Level (3) opens Level 27 in GameMode 1 with
        // Interface 1.
        Assert.Equal((1, 1, 27), (_game.Interface, _game.GameMode, _game.Level));
    }

    [Fact]
    public void ALockedBallIsBoughtWithTenTapsAndAnOwnedOneIsSelected()
    {
        // Coins 50 comes with checksum_Coins "50" beside it. Ball (3) costs 30, so the tenth tap
        // on the box buys it and leaves 20.
        Play.Start(false, Play.Saved(("Coins", 50), ("checksum_Coins", "50")));
        Play.Tap("MainInterface/bt_balls");
        Assert.Equal("30", Play.Text("BallsInterface/ball (3)/txt"));
        Assert.True(GameObject.Find("BallsInterface/ball (3)/locked").activeSelf);
        Play.Tap("BallsInterface/ball (3)");
        Assert.Equal("BREAK THE BOX TO BUY", Play.Text("BallsInterface/BuyInterface/txt"));
        // Nine taps are not enough: PlayedBalls[3] must still be 0.
        Play.Tap("BallsInterface/BuyInterface/buybox", 9);
        Assert.Equal(0, _main.PlayedBalls[3]);
        Play.Tap("BallsInterface/BuyInterface/buybox");
        Assert.Equal((1, 3, 20), (_main.PlayedBalls[3], _game.PlayerBall, _main.Coins));
        Assert.Equal("GREAT!", Play.Text("BallsInterface/BuyInterface/txt"));
        Assert.Equal("", Play.Text("BallsInterface/ball (3)/txt"));
        Assert.False(GameObject.Find("BallsInterface/ball (3)/locked").activeSelf);
        Play.Tap("BallsInterface/ball (0)");
        Assert.Equal(0, _game.PlayerBall);
    }

    [Fact]
    public void WithoutEnoughCoinsTheBuyBoxSaysSoAndDoesNotBreak()
    {
        Play.Start(false);
        Play.Tap("MainInterface/bt_balls");
        Play.Tap("BallsInterface/ball (5)");
        // With no saved coins, ten taps on ball (5)'s box must leave Hits at 0 and the ball
        // unbought.
        Play.Tap("BallsInterface/BuyInterface/buybox", 10);
        Assert.Equal("YOU DON'T HAVE ENOUGH COINS", Play.Text("BallsInterface/BuyInterface/txt"));
        Assert.Equal(0, GameObject.Find("BallsInterface/BuyInterface/buybox").GetComponent<buybox>().Hits);
        Assert.Equal(0, _main.PlayedBalls[5]);
    }

    [Fact]
    public void TheNameFieldChangesTheNameAndAnEmptyFieldKeepsIt()
    {
        using var server = Play.NewServer(out string url);
        Play.Start(api: url);
        Play.Tap("MainInterface/bt_config");
        Play.Tap("OptionsInterface/playernamefield");
        // Setting the InputField's text is how the test enters a name.
        GameObject.Find("Canvas/PlayerName").GetComponent<InputField>().text = "Ann";
        Play.Tap("OptionsInterface/bt_changename");
        Assert.Equal("Ann", Play.Text("OptionsInterface/playernametext"));
        // Confirming again without typing must keep Ann.
        Play.Tap("OptionsInterface/playernamefield");
        Play.Tap("OptionsInterface/bt_changename");
        Assert.Equal("Ann", _main.PlayerName);
        Play.Tap("OptionsInterface/playernamefield");
        // The comma is dropped, so Ann,Lee shows as AnnLee at the top of the records.
        GameObject.Find("Canvas/PlayerName").GetComponent<InputField>().text = "Ann,Lee";
        Play.Tap("OptionsInterface/bt_changename");
        Play.Tap("OptionsInterface/bt_back");
        Play.Tap("MainInterface/bt_records");
        Assert.Equal("AnnLee", Play.Text("RankingInterface/name (0)"));
    }

    [Fact]
    public void RecordsShowTheTopTenAndThePlayersPlace()
    {
        // NewServer hands back the url passed as api, and the using disposes the server when the
        // test ends.
        using var server = Play.NewServer(out string url);
        Play.Start(api: url);
        Play.Tap("MainInterface/bt_records");
        // Alone on the server, the player heads the list as JUG plus its ID, and num (10) shows
        // the player's place, 1.
        Assert.Equal("JUG" + _main.ID, Play.Text("RankingInterface/name (0)"));
        Assert.Equal("1", Play.Text("RankingInterface/num (10)"));
        Assert.Equal("YOU ARE ONE OF THE TOP 10!", Play.Text("RankingInterface/topten"));
        // A thousand records, 1 to 1000, are posted straight to the server with Play.Token, each
        // under its own id, pushing the player out of the top ten.
        for (int i = 0; i < 1000; i++)
        {
            var form = new WWWForm();
            form.AddField("token", Play.Token);
            form.AddField("id", "p" + i);
            form.AddField("playername", "P" + i);
            form.AddField("record", i + 1);
            new WWW(url, form);
        }
        Play.Frames(3);
        Assert.Equal("P999", Play.Text("RankingInterface/name (0)"));
        Assert.Equal("1000", Play.Text("RankingInterface/score (0)"));
        // Behind 999 or more others, the player's place shows as 999+ and the top-ten line goes
        // blank.
        Assert.Equal("999+", Play.Text("RankingInterface/num (10)"));
        Assert.Equal("", Play.Text("RankingInterface/topten"));
    }

    [Fact]
    public void MusicPlaysWhileItIsOnAndStopsWhenItIsOff()
    {
        Play.Start(false);
        Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
        // A saved SoundMusic of 0 must leave the Music AudioSource stopped.
        Play.Start(false, Play.Saved(("SoundMusic", 0)));
        Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void LeftShiftAndATogetherSaveAScreenshot()
    {
        Play.Start(false);
        // Screenshots are counted in the working folder by the pattern * SS-*, before and after
        // each key press.
        int before = Directory.GetFiles(".", "* SS-*").Length;
        // LeftShift pressed alone must save nothing.
        Engine.PressKeys(KeyCode.LeftShift);
        Play.Frames(1);
        Assert.Equal(before, Directory.GetFiles(".", "* SS-*").Length);
        Engine.PressKeys(KeyCode.LeftShift, KeyCode.A);
        Play.Frames(1);
        string[] shots = Directory.GetFiles(".", "* SS-*");
        Assert.Equal(before + 1, shots.Length);
        // Every matching file is deleted, older ones included.
        foreach (string shot in shots) File.Delete(shot);
    }

    [Fact]
    public void TheSoundtrackButtonOpensItsLink()
    {
        Play.Start(false);
        Play.Tap("MainInterface/bt_config");
        Play.Tap("OptionsInterface/downloadst");
        // The stub's OpenURL only logs OpenURL and the url, so the test looks for that line in
        // Play.Log.
        Assert.Contains("OpenURL https://example.com/soundtrack", Play.Log.ToString());
    }
}
