// Jobs 23 to 25: particles put out fires, the material factory, and _box's static helpers.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

public class ToolTests
{
    [Fact]
    public void ParticlesPutOutEachFireTheyHitAndNoOtherObject()
    {
        // Only Clean runs, with no scene, so the objects below are the whole world.
        Play.Clean();
        var hose = new GameObject("hose", typeof(ParticleSystem), typeof(ParticleCollision));
        var fire = new GameObject("fire", typeof(ParticleSystem), typeof(Collider2D), typeof(ExtinguishableFire));
        var smoke = new GameObject("smoke", typeof(ParticleSystem), typeof(Collider2D));
        // missed has a fire component but no collider, so no hit can name it; smoke has a collider
        // but no fire component.
        var missed = new GameObject("missed", typeof(ParticleSystem), typeof(ExtinguishableFire));
        // A frame runs before the hits are reported and another after, so the hits are handled
        // before the checks.
        Engine.Frame();
        hose.GetComponent<ParticleSystem>().ReportHit(fire.GetComponent<Collider2D>());
        hose.GetComponent<ParticleSystem>().ReportHit(smoke.GetComponent<Collider2D>());
        Engine.Frame();
        // Only the fire that was hit stops playing.
        Assert.False(fire.GetComponent<ParticleSystem>().isPlaying);
        Assert.True(smoke.GetComponent<ParticleSystem>().isPlaying);
        Assert.True(missed.GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void MaterialFactoryMakesOneMaterialAShaderAndStartsOverOnDispose()
    {
        var factory = new MaterialFactory();
        // Materials are named "PostFX - " plus the last part of the shader path: "Unlit/Color"
        // gives "PostFX - Color", "Standard" gives "PostFX - Standard".
        Material color = factory.Get("Unlit/Color");
        Assert.Equal("PostFX - Color", color.name);
        Assert.Equal(HideFlags.DontSave, color.hideFlags);
        // Asking again for the same shader returns the same instance.
        Assert.Same(color, factory.Get("Unlit/Color"));
        Assert.Equal("PostFX - Standard", factory.Get("Standard").name);
        // A shader that cannot be found throws ArgumentException.
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Missing"));
        factory.Dispose();
        // After Dispose the old material compares equal to null, as destroyed Unity objects do,
        // and the next Get makes a new one.
        Assert.True(color == null);
        Assert.NotSame(color, factory.Get("Unlit/Color"));
    }

    [Fact]
    public void ColourAndTextHelpers()
    {
        Assert.Equal(new Color(0.5f, 0f, 1f), _box.RGB(128, 0, 255));
        // encript round-trips, and for this input its output holds no digit 1.
        Assert.Equal("a1b20", _box.unencript(_box.encript("a1b20")));
        Assert.DoesNotContain("1", _box.encript("a1b20"));
        // stres keeps the first n characters and adds a dot only when the text is longer: "Hello"
        // with 3 gives "Hel.", "Hi" stays "Hi".
        Assert.Equal("Hel.", _box.stres("Hello", 3));
        Assert.Equal("Hi", _box.stres("Hi", 3));
        Assert.True(_box.GetBool(1) && !_box.GetBool(0));
        Assert.Equal(1, _box.GetInt(true));
    }

    [Fact]
    public void ArrayHelpersSumAndShuffleInPlace()
    {
        int[] values = { 1, 2, 3, 4 };
        Assert.Equal(10, _box.GetASum(values));
        string listed = _box.Shuffle(values);
        // Shuffle reorders the array itself and returns its values, each followed by a comma.
        Assert.Equal(string.Join(",", values) + ",", listed);
        Assert.Equal(new[] { 1, 2, 3, 4 }, values.OrderBy(v => v));
        // Over 50 shuffles of {1, 2} both orders must turn up, so the count of unchanged results
        // is between 1 and 49.
        int kept = Enumerable.Range(0, 50).Count(i => _box.Shuffle(new[] { 1, 2 }) == "1,2,");
        Assert.InRange(kept, 1, 49);
    }

    [Fact]
    public void SignClampAndDistanceHelpers()
    {
        Assert.Equal(3f, _box.GetVarAb(-3));
        // GetVarAbZero turns a negative into 0 and keeps a positive; UEqui gives 1 for 0 and -1
        // below it.
        Assert.Equal(0f, _box.GetVarAbZero(-3));
        Assert.Equal(2f, _box.GetVarAbZero(2));
        Assert.Equal(1, _box.UEqui(0));
        Assert.Equal(-1, _box.UEqui(-0.5f));
        Assert.Equal(1, _box.UEquis(3, 3));
        Assert.Equal(-1, _box.UEquis(2, 3));
        // The bound is strict: a point 4 along x is outside a limit of 4.
        Assert.True(_box.IsDistanceContained(0, 0, 3, 3, 4));
        Assert.False(_box.IsDistanceContained(0, 0, 4, 0, 4));
    }

    [Fact]
    public void PositionHelpersWorkFromTheObjectAndTheCamera()
    {
        Play.Clean();
        var camera = new GameObject("camera", typeof(Camera));
        camera.transform.position = new Vector3(0, 10, -10);
        // With factor 4 the move from x 0 toward 8 goes a quarter of the way, (8 - 0) / 4 = 2;
        // with factor 1 it arrives.
        Assert.Equal(2f, _box.MoveToSmooth(camera, 8, 10, -10, 4).x);
        Assert.Equal(new Vector3(8, 10, -10), _box.MoveToSmooth(camera, 8, 10, -10, 1));
        Assert.Equal(45f, _box.GetRotation(camera, 1, 11, 1, 1), 3);
        // The pointer one world unit right of screen centre, as Play.Mouse places it, maps to x 1
        // at the camera's y and z.
        Input.mousePosition = new Vector3(Camera.ScreenWidth / 2 + Camera.PixelsPerUnit, Camera.ScreenHeight / 2, 0);
        Assert.Equal(new Vector3(1, 10, -10), _box.getMousePos(camera));
    }
}
