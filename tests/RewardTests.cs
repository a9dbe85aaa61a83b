// Jobs 6 (bonus coins), 13, 14 and 17: the daily gift and its bonus run, the rate popup, the ads.
using System;
using UnityEngine;
using Xunit;

public class RewardTests
{
    /// <summary>
    /// Current Unix time in seconds, cast to int so it can be written with PlayerPrefs.SetInt
    /// through Play.Saved and compared with the game's int reward time.
    /// </summary>
    static int Now() { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }

    /// <summary>
    /// Plays one infinity run to its game over and returns to the main screen; the rate popup and
    /// ad tests count deaths with it.
    /// </summary>
    static void DieInAnInfinityRun()
    {
        Play.BeginInfinity();
        // Holding the pointer two world units left of centre is what brings the game over in these
        // tests; the 300-frame bound makes the test fail instead of hang.
        Play.Mouse(-2);
        Assert.True(Play.Until(() => _game.Gameover, 300));
        Play.Frames(2);
        // Pointer back to centre before stopping, so the next run in the same test starts with it
        // centred.
        Play.Mouse(0);
        Play.Tap("LevelInterface/bt_stop");
    }

    [Fact]
    public void TheGiftOpensABonusRunWhoseCoinsFlyToTheCounterAndWhoseFinishSetsTheNextGift()
    {
        // The saved gift time is ten seconds in the past, so the gift is due at start; on Android
        // the finish also logs the interstitial line checked at the end.
        Play.Start(prefs: Play.Saved(("GameRewardTime", Now() - 10)), platform: RuntimePlatform.Android);
        Play.Frames(2);
        Assert.True(_game.GameReward);
        Play.Begin("MainInterface/bt_gift", "GiftInterface/bt_start_reward");
        Assert.Equal((2, "Bonus Rush"), (_game.GameMode, _game.LevelName));
        Play.Mouse(2);
        // The coin count is read only once a coin effect exists, so the next check shows the
        // counter rising after the effect appears.
        Assert.True(Play.Until(() => GameObject.Find("CoinEffector(Clone)") != null, 1500));
        int coins = _main.Coins;
        Assert.True(Play.Until(() => _main.Coins > coins, 100));
        Assert.True(Play.Until(() => _game.Winner, 2000));
        Play.Frames(2);
        // The next gift is set 86400 seconds after the game's own clock; since this check reads
        // the clock later, the value is at most Now() + 86400, and the lower bound allows ten
        // seconds to have passed.
        Assert.InRange(_main.GameRewardTime, Now() + 86390, Now() + 86400);
        Assert.Equal(1, _main.Stats_LevelRewarded);
        Assert.Contains("Chartboost: interstitial shown", Play.Log.ToString());
    }

    [Fact]
    public void BeforeItsTimeTheGiftShowsTheNoRewardPopup()
    {
        // Gift time 1000 seconds ahead, so tapping the gift must leave the player on the main
        // screen (Interface 0).
        Play.Start(prefs: Play.Saved(("GameRewardTime", Now() + 1000)));
        Play.Tap("MainInterface/bt_gift");
        Play.Frames(60);
        Assert.Equal(0, _game.Interface);
        // Popups are shown at local y 0 and put away at y -99; precision 0 accepts any y that
        // rounds to 0.
        Assert.Equal(0f, GameObject.Find("PopUps/NoReward").transform.localPosition.y, 0);
        Play.Tap("PopUps/NoReward/bt-closenoreward");
        Assert.Equal(-99f, GameObject.Find("PopUps/NoReward").transform.localPosition.y);
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, "OpenURL market://rate")]
    [InlineData(RuntimePlatform.IPhonePlayer, "OpenURL itms-apps://rate")]
    [InlineData(RuntimePlatform.LinuxPlayer, null)]
    public void AfterAGameTheRatePopupGivesCoinsAndOpensTheStoreOnPhones(RuntimePlatform platform, string link)
    {
        Play.Start(platform: platform);
        Play.Frames(60);
        Assert.Equal(-99f, GameObject.Find("PopUps/RateUs").transform.localPosition.y);
        // The rate popup appears only after a game is over.
        DieInAnInfinityRun();
        Play.Frames(60);
        Assert.Equal(0f, GameObject.Find("PopUps/RateUs").transform.localPosition.y, 0);
        Play.Tap("PopUps/RateUs/bt-ratenow");
        // From a fresh save with no coins, rating gives exactly 100 and records that the player
        // rated.
        Assert.Equal((100, true), (_main.Coins, _main.RateUs));
        Assert.Equal(-99f, GameObject.Find("PopUps/RateUs").transform.localPosition.y);
        // Phones log OpenURL with the store link passed at start; the desktop player must log no
        // OpenURL at all.
        if (link != null) Assert.Contains(link, Play.Log.ToString());
        else Assert.DoesNotContain("OpenURL", Play.Log.ToString());
    }

    [Fact]
    public void DecliningTheRatePopupPutsItAway()
    {
        Play.Start();
        DieInAnInfinityRun();
        Play.Tap("PopUps/RateUs/bt-noratenow");
        Play.Frames(30);
        Assert.Equal(-99f, GameObject.Find("PopUps/RateUs").transform.localPosition.y);
        Assert.Equal(0, _main.Coins);
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, true)]
    [InlineData(RuntimePlatform.Android, false)]
    [InlineData(RuntimePlatform.LinuxPlayer, true)]
    public void EveryThirdDeathShowsAnAdOnAndroid(RuntimePlatform platform, bool online)
    {
        // Three cases: Android online, Android offline, desktop online.
        Play.Start(online, platform: platform);
        DieInAnInfinityRun();
        DieInAnInfinityRun();
        // Neither kind of ad appears for the first two deaths.
        Assert.DoesNotContain("interstitial", Play.Log.ToString());
        Assert.DoesNotContain("Ad Appears", Play.Log.ToString());
        DieInAnInfinityRun();
        bool android = platform == RuntimePlatform.Android;
        Assert.Equal(android, Play.Log.ToString().Contains("Chartboost: interstitial shown"));
        Assert.Equal(!android, Play.Log.ToString().Contains("Ad Appears"));
        // Android counts a watched ad when online and a play without connection when offline;
        // desktop counts neither, e.g. Android offline gives (0, 1).
        Assert.Equal((android && online ? 1 : 0, android && !online ? 1 : 0), (_main.Stats_AdsWatched, _main.Stats_PlayedNoConx));
    }
}
