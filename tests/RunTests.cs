// Jobs 4 to 8 and 16: challenge levels, the infinity run, coins, pickups, pause and tips.
using System.Globalization;
using UnityEngine;
using Xunit;

public class RunTests
{
    [Fact]
    public void AChallengeLevelIsBuiltAsThePlayerGoesAndItsFinishMarksItDone()
    {
        // Offline start, so no scores server takes part.
        Play.Start(false);
        Play.Begin("MainInterface/bt_start", "ChallengeInterface/Level (1)");
        Assert.Equal("Level 1", _game.LevelName);
        // After 200 frames the first block and its obstacle exist and the progress bar is between
        // a tenth and nine tenths, neither at the start nor full.
        Play.Frames(200);
        Assert.True(GameObject.Find("BlockPoint(Clone)/Block (0)(Clone)/obstacle") != null);
        Assert.InRange(GameObject.Find("LevelInterface/ProgressBar").transform.localScale.x, 0.1f, 0.9f);
        Assert.True(Play.Until(() => _game.Winner));
        // At the finish the block point is still no more than 20 units below the player, which is
        // how the test checks that blocks were placed as the player went.
        Assert.True(GameObject.Find("BlockPoint(Clone)").transform.position.y > _game.StaticPlayer.transform.position.y - 20);
        Play.Frames(2);
        Assert.Equal("COMPLETE", Play.Text("LevelInterface/gameover"));
        // Finishing level 1 stores 1 in its slot and moves PlayedLeveling on to 2.
        Assert.Equal((1, 2), (_main.PlayedLevels[0], _main.PlayedLeveling));
        Play.Tap("LevelInterface/bt_play");
        Play.Frames(40);
        // Play again reopens the level screen (Interface 1) on level index 1; level indexes start
        // at 0, as the replay test shows for Level (1).
        Assert.Equal((1, 1), (_game.Interface, _game.Level));
        Play.Tap("LevelInterface/bt_stop");
        Assert.Equal(0, _game.Interface);
    }

    [Fact]
    public void TheFirstFinishOfTheLastLevelSaysThankYou()
    {
        // Page 3, button 25 is level 75 under the page formula used in
        // BreakDownerAndRainbowSwitchTheirModes; the 4000-frame bound allows for a long level.
        Play.Start(false, Play.Saved(("PlayedLeveling", 74)));
        Play.Begin("MainInterface/bt_start", "ChallengeInterface/bt_challenges (3)", "ChallengeInterface/Level (25)");
        Assert.True(Play.Until(() => _game.Winner, 4000));
        Play.Frames(1);
        Assert.Equal("THANK YOU!", Play.Text("LevelInterface/newrecord"));
        Assert.True(GameObject.Find("Confetti(Clone)") != null);
    }

    [Fact]
    public void ReplayAfterAGameOverStartsTheLevelAgain()
    {
        Play.Start(false);
        Play.Begin("MainInterface/bt_start", "ChallengeInterface/Level (1)");
        // Steering left ends the run, as in the other game over tests.
        Play.Mouse(-2);
        Assert.True(Play.Until(() => _game.Gameover, 400));
        Play.Tap("LevelInterface/bt_replay");
        Play.Frames(40);
        // Replay reopens the same level (index 0) with the game over cleared and a new player
        // object.
        Assert.Equal((1, 0, false), (_game.Interface, _game.Level, _game.Gameover));
        Assert.True(_game.StaticPlayer != null);
    }

    [Fact]
    public void AnInfinityRunCountsPointsUntilAnObstacleAndKeepsTheBest()
    {
        Play.Start(false);
        Play.BeginInfinity();
        // 200 frames of running give 6 to 8 points; the range allows for a point either way.
        Play.Frames(200);
        Assert.InRange(_game.Pts, 6, 8);
        Play.Mouse(-2);
        Assert.True(Play.Until(() => _game.Gameover, 200));
        Play.Frames(2);
        // On a fresh save any score at death is a new record, so this score is the best.
        int best = _game.Pts;
        Assert.Equal("GAME OVER", Play.Text("LevelInterface/gameover"));
        Assert.Equal("NEW RECORD", Play.Text("LevelInterface/newrecord"));
        Assert.Equal(best, _main.InfinityRecord);
        // The record is saved with a checksum entry equal to its decimal text; a record without a
        // matching checksum is put back at load, as StartTests shows.
        Assert.Equal(best.ToString(), PlayerPrefs.GetString("checksum_InfinityRecord"));
        Play.Tap("LevelInterface/bt_stop");
        Play.Tap("MainInterface/bt_infinite");
        Assert.Equal(best.ToString(), Play.Text("InfinityInterface/record"));
        Play.Tap("InfinityInterface/bt_start_infinity");
        Play.Frames(40);
        // The second run holds the drag box and must beat the best within 600 frames; confetti is
        // then checked two frames later.
        Engine.Press(GameObject.Find("LevelInterface/dragbox"));
        Assert.True(Play.Until(() => _game.Pts > best, 600));
        Play.Frames(2);
        Assert.True(GameObject.Find("Confetti(Clone)") != null);
    }

    [Fact]
    public void TouchingACoinAddsOneAndSavesItsChecksum()
    {
        Play.Start(false);
        Play.BeginInfinity();
        // Right of centre the run meets a coin before anything that ends it, which the Gameover
        // check below requires.
        Play.Mouse(2);
        Assert.True(Play.Until(() => _main.Coins > 0, 1500));
        // Coins follow the same checksum rule as the record.
        Assert.Equal(_main.Coins.ToString(), PlayerPrefs.GetString("checksum_Coins"));
        Assert.False(_game.Gameover);
    }

    [Fact]
    public void PickupsSwitchTheColourModeAndChangeTheSpeed()
    {
        // With PlayedLeveling at 6 the save can open level 6, whose pickups this test uses.
        Play.Start(false, Play.Saved(("PlayedLeveling", 6)));
        Play.Begin("MainInterface/bt_start", "ChallengeInterface/Level (6)");
        Assert.True(Play.Until(() => _game.ColorMode == 1, 400));
        Play.Frames(10);
        // Ten frames after colour mode 1 begins, obstacles, the progress bar and the second key of
        // the player's trail all carry the global colour.
        Assert.Equal(_game.GlobalColor, GameObject.Find("BlockPoint(Clone)/Block (0)(Clone)/obstacle").GetComponent<Renderer>().material.color);
        Assert.Equal(_game.GlobalColor, GameObject.Find("LevelInterface/ProgressBar/bar").GetComponent<Renderer>().material.color);
        Assert.Equal(_game.GlobalColor, _game.StaticPlayer.GetComponent<TrailRenderer>().colorGradient.colorKeys[1].color);
        // The mode returns to 0 and a later pickup doubles the speed scale; one frame after that
        // the speed is 0.15, compared to four decimals.
        Assert.True(Play.Until(() => _game.ColorMode == 0, 800));
        Assert.True(Play.Until(() => _game.SpeedScale == 2, 1000));
        Play.Frames(1);
        Assert.Equal(0.15f, _game.Speed, 4);
    }

    [Theory]
    [InlineData(10, 2)]
    [InlineData(38, 3)]
    public void BreakDownerAndRainbowSwitchTheirModes(int level, int mode)
    {
        Play.Start(false, Play.Saved(("PlayedLeveling", level)));
        // Page is 1 + (level - 1) / 25 and button 1 + (level - 1) % 25: level 10 gives page 1,
        // button 10; level 38 gives page 2, button 13.
        Play.Begin("MainInterface/bt_start", "ChallengeInterface/bt_challenges (" + (1 + (level - 1) / 25) + ")", "ChallengeInterface/Level (" + (1 + (level - 1) % 25) + ")");
        Assert.True(Play.Until(() => _game.ColorMode == mode, 800));
    }

    [Fact]
    public void SpeedStaysWithinOneAndFive()
    {
        // Level 14 ends with the speed scale at 1, the lower bound in the test's name.
        Play.Start(false, Play.Saved(("PlayedLeveling", 14)));
        Play.Begin("MainInterface/bt_start", "ChallengeInterface/Level (14)");
        Assert.True(Play.Until(() => _game.Winner, 2000));
        Assert.Equal(1, _game.SpeedScale);
        Play.Start(false, Play.Saved(("PlayedLeveling", 6)));
        Play.Begin("MainInterface/bt_start", "ChallengeInterface/Level (6)");
        // The scale is forced to 5 at the start of level 6, whose pickup doubles it, and must
        // still be 5 at the finish: the upper bound holds.
        _game.SpeedScale = 5;
        Assert.True(Play.Until(() => _game.Winner, 2000));
        Assert.Equal(5, _game.SpeedScale);
    }

    [Fact]
    public void PauseStopsAndResumesTheRunButNotAfterAGameOver()
    {
        Play.Start(false);
        Play.BeginInfinity();
        Play.Tap("LevelInterface/bt_pause");
        // Camera height and points are taken after the pause tap; 60 paused frames must leave both
        // unchanged.
        float y = GameObject.Find("Main Camera").transform.position.y;
        int pts = _game.Pts;
        Play.Frames(60);
        Assert.Equal((y, pts), (GameObject.Find("Main Camera").transform.position.y, _game.Pts));
        Play.Tap("LevelInterface/bt_pause");
        Play.Frames(60);
        // A second tap resumes, and both move on.
        Assert.True(GameObject.Find("Main Camera").transform.position.y > y && _game.Pts > pts);
        Play.Mouse(-2);
        Assert.True(Play.Until(() => _game.Gameover, 300));
        // Once the game is over the pause button leaves Pause false.
        Play.Tap("LevelInterface/bt_pause");
        Assert.False(_game.Pause);
    }

    [Fact]
    public void TheFirstThreeRunsShowATipInThePlayersLanguage()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        // The UI culture is process-wide, so the old one is put back in finally for the tests that
        // follow.
        CultureInfo.CurrentUICulture = new CultureInfo("es-ES");
        try
        {
            Play.Start(false);
            // The run is started by hand instead of with Begin, which would tap the tip away
            // before it could be checked.
            Play.Tap("MainInterface/bt_infinite");
            Play.Tap("InfinityInterface/bt_start_infinity");
            Play.Frames(80);
            Assert.True(_game.IncomingTip);
            // The shown tip sits at local x 0 within one decimal; the English copy of the same tip
            // and the next Spanish tip stay parked at x 99.
            Assert.Equal(0f, GameObject.Find("LevelInterface/tips/es/br_tip0_es").transform.localPosition.x, 1);
            Assert.Equal(99f, GameObject.Find("LevelInterface/tips/en/br_tip0_en").transform.localPosition.x);
            Assert.Equal(99f, GameObject.Find("LevelInterface/tips/es/br_tip1_es").transform.localPosition.x);
            Play.Tap("LevelInterface/bt_tip");
            // Closing the tip counts one tip seen and clears the incoming flag.
            Assert.Equal((1, false), (_main.GameTips, _game.IncomingTip));
        }
        finally { CultureInfo.CurrentUICulture = culture; }
    }
}
