/*
 * Drives the touch demo scene with mouse input and checks the results. Tap presses and releases
 * the mouse over two frames, and the tests assert on material colours or on whether a "Touch0"
 * marker appears. Marked waits before tapping, and its result means the touch picked nothing. The
 * second test switches layers, auto select and extra cameras between taps and checks which taps
 * still leave a marker.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>The touch kit's demo scene, tapped with the mouse.</summary>
public class TouchDemoTests : GameTest
{
    /// <summary>
    /// Expected cube colour after the second tap; components are scaled from 0–255 into Unity's 0–1
    /// range.
    /// </summary>
    static readonly Color Blue = new Color(60f / 255f, 143f / 255f, 201f / 255f);

    public TouchDemoTests()
    {
        // xUnit builds a new instance per test, so each test starts from a freshly loaded scene.
        Engine.Play("TouchDemo");
    }

    static void Tap(float x, float y)
    {
        // Press on one frame and release on the next, so the scene sees a full press and release.
        Engine.SetMouse(x, y, true);
        Engine.Frame();
        Engine.SetMouse(x, y, false);
        Engine.Frame();
    }

    static Color ColorOf(GameObject go)
    {
        return go.GetComponent<Renderer>().material.color;
    }

    /// <summary>A touch that picks nothing leaves a finger marker.</summary>
    static bool Marked(float x, float y)
    {
        Engine.Run(1.1f);
        Tap(x, y);
        return Engine.Find("Touch0") != null;
    }

    [Fact]
    public void TapsSelectAndRecolourAndTouchesLeaveMarkers()
    {
        GameObject cube = Engine.Find("Cube");
        Tap(424, 504);
        Assert.Equal(Color.red, ColorOf(cube));
        Engine.Run(1);
        Tap(640, 504);
        Assert.Equal(Blue, ColorOf(cube));

        GameObject doubleTap = Engine.Find("DoubleTapMe");
        Color before = ColorOf(doubleTap);
        // One tap leaves this object's colour unchanged; only the second tap changes it.
        Tap(640, 216);
        Assert.Equal(before, ColorOf(doubleTap));
        Tap(640, 216);
        Assert.NotEqual(before, ColorOf(doubleTap));

        Assert.True(Marked(640, 360));
        Engine.Run(1.1f);
        Assert.Null(Engine.Find("Touch0"));

        Find<LoadExamples>("LoadExamples").LoadExample("MainMenu");
        Engine.Frame();
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PickingFollowsLayersAutoSelectAndCameras()
    {
        MultiLayerUI layers = Find<MultiLayerUI>("MultiLayerUI");
        MultiCameraUI cameras = Find<MultiCameraUI>("MultiCameraUI");
        Assert.True(Marked(424, 216));
        layers.Layer1(true);
        // With Layer1 on, this point no longer leaves a marker, so the tap now picks something.
        Assert.False(Marked(424, 216));
        layers.Layer2(true);
        layers.Layer1(false);
        Assert.True(Marked(424, 216));
        Assert.False(Marked(856, 216));

        layers.SetAutoSelect(false);
        Assert.True(Marked(640, 216));
        layers.SetAutoSelect(true);

        layers.Layer3(true);
        Assert.True(Marked(640, 360));
        cameras.AddCamera2(true);
        Assert.False(Marked(640, 360));
        cameras.AddCamera2(false);
        cameras.AddCamera3(true);
        Assert.False(Marked(640, 360));
        cameras.AddCamera3(false);
        Assert.True(Marked(640, 360));
    }
}
