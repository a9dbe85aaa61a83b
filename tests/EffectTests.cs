// Job 22: the effect scripts do what their headers say.
using UnityEngine;
using Xunit;

public class EffectTests
{
    /// <summary>
    /// Each test starts from Play.Clean and builds one active object named effect. The listed
    /// components are added first, so they already exist when AddComponent awakens T.
    /// </summary>
    static T Add<T>(params System.Type[] with) where T : Component
    {
        Play.Clean();
        return new GameObject("effect", with).AddComponent<T>();
    }

    [Fact]
    public void ColorChangerStartsOnTheFirstColourAndEasesToTheNextEachPeriod()
    {
        var changer = Add<ColorChanger>(typeof(Renderer));
        // Fields set here land after Awake has already run, so only what the script reads from the
        // first Engine.Frame on sees them.
        changer.colors = new[] { new Color(1, 0, 0), new Color(0, 0, 1) };
        Engine.Frame();
        Assert.Equal(new Color(1, 0, 0), changer.GetComponent<Renderer>().material.color);
        Engine.Run(29);
        Assert.True(changer.GetComponent<Renderer>().material.color.b > 0.9f);
        // Frames 1 plus 29 make 30, with the second colour almost reached; 30 more bring back the
        // first, so the list wraps after its last colour.
        Engine.Run(30);
        Assert.True(changer.GetComponent<Renderer>().material.color.r > 0.9f);
    }

    [Fact]
    public void LogoPartIsWhiteForTwoHundredFramesThenBlackForSix()
    {
        var logo = Add<LogoPartIntermitent>(typeof(Renderer));
        Engine.Run(200);
        Assert.Equal(Color.white, logo.GetComponent<Renderer>().material.color);
        // Frame 201 turns black, and after six more frames, 207 in all, it is white again.
        Engine.Run(1);
        Assert.Equal(new Color(0, 0, 0), logo.GetComponent<Renderer>().material.color);
        Engine.Run(6);
        Assert.Equal(Color.white, logo.GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void ObstacleMoveSwingsBetweenBothEndsAndHoldsWhilePaused()
    {
        var move = Add<ObstacleMove>();
        move.PosX = -2;
        move.Speed = 5;
        Assert.True(Play.Until(() => move.transform.localPosition.x < -1.9f, 20));
        Assert.True(Play.Until(() => move.transform.localPosition.x > 1.9f, 40));
        // The x read here, before any paused frame, must stay exactly the same through five
        // frames.
        _game.Pause = true;
        float x = move.transform.localPosition.x;
        Engine.Run(5);
        Assert.Equal(x, move.transform.localPosition.x);
    }

    [Fact]
    public void ObstacleScalerWaitsItsDelayThenPulsesBetweenBothSizes()
    {
        var scaler = Add<ObstacleScaler>();
        scaler.size = 0.5f;
        scaler.delay = 3;
        scaler.divisor = 1;
        Engine.Run(3);
        Assert.Equal(1f, scaler.transform.localScale.x);
        // 1.425 lies just under 1.5, which is 1 plus size 0.5. The scale must then fall back below
        // 1.05.
        Assert.True(Play.Until(() => scaler.transform.localScale.x > 1.425f, 10));
        Assert.True(Play.Until(() => scaler.transform.localScale.x < 1.05f, 10));
    }

    [Fact]
    public void ObstacleRotateTurnsByItsFactorInTheGivenDirection()
    {
        var rotate = Add<obstacleRotate>();
        rotate.pori = 2;
        rotate.factor = 1;
        Engine.Run(10);
        Assert.Equal(36f, rotate.transform.eulerAngles.z, 3);
        var back = new GameObject("back").AddComponent<obstacleRotate>();
        back.pori = 1;
        Engine.Run(10);
        // back keeps its default factor. 342 is -18 wrapped into 0 to 360 by
        // Transform.eulerAngles, so pori 1 turns the other way from pori 2.
        Assert.Equal(342f, back.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void TrialSizerEasesTheWidthFromInitToTarget()
    {
        var sizer = Add<TrialSizer>(typeof(TrailRenderer));
        sizer.InitWidth = 0.2f;
        sizer.TargetWidth = 0.8f;
        Engine.Frame();
        // Precision 4 rounds both values to four decimals. One frame moves the width 0.02 above
        // InitWidth 0.2, and 300 more must bring it to 0.8 at two decimals.
        Assert.Equal(0.22f, sizer.GetComponent<TrailRenderer>().widthMultiplier, 4);
        Engine.Run(300);
        Assert.Equal(0.8f, sizer.GetComponent<TrailRenderer>().widthMultiplier, 2);
    }

    [Fact]
    public void TrailTakesTheGlobalColourInAnyModeButZero()
    {
        var trail = Add<TrailColorModeChanger>(typeof(TrailRenderer)).GetComponent<TrailRenderer>();
        Engine.Frame();
        Assert.Equal(_box.RGB(56, 247, 255), trail.colorGradient.colorKeys[1].color);
        // Before this, the second colour key holds the fixed colour from _box.RGB(56, 247, 255).
        // In mode 1 it follows GlobalColor, and alpha key 2 is 0.
        _game.ColorMode = 1;
        _game.GlobalColor = new Color(1, 0, 0);
        Engine.Frame();
        Assert.Equal(new Color(1, 0, 0), trail.colorGradient.colorKeys[1].color);
        Assert.Equal(0f, trail.colorGradient.alphaKeys[2].alpha);
    }

    [Fact]
    public void DecalDestroyerRemovesItsObjectAfterItsLifeTime()
    {
        var decal = Add<DecalDestroyer>();
        decal.lifeTime = 1;
        // With lifeTime 1 the object survives 25 frames and is gone by frame 35. gameObject ==
        // null holds then because the stub's == treats a destroyed object as null.
        Engine.Run(25);
        Assert.True(decal.gameObject != null);
        Engine.Run(10);
        Assert.True(decal.gameObject == null);
    }
}
