/*
 * Tests the scene end to end through Scene, driving frames with the same text commands the console
 * loop uses and asserting on the printed line or on component state. The expected times and
 * positions depend on the Data JSON files.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static Scene;

public class SceneTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets its own Scene with Start
    /// already run. Static state such as Input, EventSystem.current and Application.quitting is
    /// still shared between tests.
    /// </summary>
    readonly Scene scene = new Scene();

    public SceneTests() => scene.Call("Start");

    /// <summary>
    /// Passes when the two vectors are no more than 0.001 apart.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.Equal(0f, (expected - actual).magnitude, 0.001f);

    [Fact]
    public void StartListsTheDatesAndShowsTheFirstMinute()
    {
        Assert.Equal(new[] { "2025-03-14", "2025-09-07" }, scene.dateSelector.options.ConvertAll(option => option.text));
        Assert.Equal("2025-03-14 06:56 UTC", scene.displayTime.text);
    }

    [Fact]
    public void TheSliderPlacesTheSceneBetweenTwoRows()
    {
        string placed = scene.Frame("slide 0.75");
        Transform spot = scene.spotLight.transform;
        Near(new Vector3(-61.4485f, 0.348f, 6.572f), scene.moon.transform.position);
        Near(new Vector3(-214.78f, 0f, 22.955f), spot.position);
        // The test expects the spot light's range to be its distance from the origin times 1.2.
        Assert.Equal(spot.position.magnitude * 1.2f, spot.GetComponent<Light>().range);
        Near(new Vector3(-0.99f, 0f, 0.11f).normalized, Facing(scene.directionalLight.transform));
        Assert.Equal("2025-03-14 06:58 UTC", scene.displayTime.text);
        // The first five fields are time, play label, moon, spot and sun. Camera and earth yaw are
        // left out because the earth turns on every frame. The test expects a slider value of 2 to
        // place the scene exactly as 0.75 does.
        Assert.Equal(placed.Split(" | ")[..5], scene.Frame("slide 2").Split(" | ")[..5]);
    }

    [Fact]
    public void PlayMovesTheClockOnAndStopsAtTheEnd()
    {
        Assert.StartsWith("2025-03-14 06:57 UTC | STOP", scene.Frame("play"));
        // The test expects one frame of play to advance the time one minute and show STOP. The
        // next frame reaches 06:58 and shows PLAY again.
        Assert.StartsWith("2025-03-14 06:58 UTC | PLAY", scene.Frame(""));
    }

    [Fact]
    public void PickingADateShowsItsFirstMinuteAndStopsPlay()
    {
        scene.Frame("play");
        Assert.StartsWith("2025-09-07 18:09 UTC | PLAY", scene.Frame("date 1"));
    }

    [Fact]
    public void ExitQuits()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        scene.Frame("exit");
        Assert.True(quit);
    }

    [Fact]
    public void TheCameraOrbitsAndZoomsUnlessTheUIHasASelectionAndNeedsATarget()
    {
        Transform camera = scene.mainCamera.transform;
        Camera lens = camera.GetComponent<Camera>();
        scene.Frame("drag 30 -100");
        Assert.Equal(5f, camera.position.magnitude, 0.001f);
        Near(-camera.position.normalized, Facing(camera));
        // A drag of -100 on Y is expected to end at a pitch of 80, with the camera still 5 units
        // out and facing the origin.
        Assert.Equal(80f, camera.eulerAngles.x, 0.01f);
        scene.Frame("scroll 0.1");
        // 60 × 10^0.1 ≈ 75.54; a further scroll of 1 would give far more, but 90 is expected.
        Assert.Equal(60f * MathF.Pow(10f, 0.1f), lens.fieldOfView, 0.01f);
        scene.Frame("scroll 1");
        Assert.Equal(90f, lens.fieldOfView);
        Vector3 placed = camera.position;
        // While a UI object is selected, the test expects drag and scroll to leave the camera
        // unchanged.
        EventSystem.current = new EventSystem { currentSelectedGameObject = scene.slider.gameObject };
        scene.Frame("drag 30 10");
        scene.Frame("scroll 1");
        EventSystem.current = null;
        Assert.Equal(placed, camera.position);
        Assert.Equal(90f, lens.fieldOfView);
        StringWriter error = new StringWriter();
        Console.SetError(error);
        scene.mainCamera.GetComponent<CameraOrbit>().target = null;
        scene.Call("Start");
        Assert.Contains("Target not assigned in CameraOrbit script!", error.ToString());
    }

    [Fact]
    public void TheEarthTurnsAndTheSpotLightFacesTheMoon()
    {
        scene.Frame("");
        scene.Frame("");
        // Two frames of 1/30 s each are expected to turn the earth by 2/30 of a degree.
        Assert.Equal(2f / 30f, scene.earth.transform.eulerAngles.y, 0.0001f);
        Assert.Equal(0.1f, scene.spotLight.GetComponent<Light>().spotAngle);
        Near((scene.moon.transform.position - scene.spotLight.transform.position).normalized, Facing(scene.spotLight.transform));
    }
}
