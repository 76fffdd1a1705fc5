/*
 * Drives a Unity scene from the console: each input line becomes one frame, and that frame's scene
 * state is printed back as one line. Scene builds the objects, attaches the behaviour scripts and
 * hands MainController its references through reflection before Start runs. Frame applies one
 * command, then runs Update and LateUpdate across the scripts in a fixed order.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

Scene scene = new Scene();
bool quit = false;
Application.quitting += () => quit = true;
scene.Call("Start");
// quit is checked before each read, so the frame that exits still prints its line and no further
// line is read; the loop also ends when input runs out.
for (string line; !quit && (line = Console.ReadLine()) != null;)
{
    Console.WriteLine(scene.Frame(line));
}

public class Scene
{
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
    public GameObject earth = new GameObject(), moon = new GameObject(), directionalLight = new GameObject(), spotLight = new GameObject(), mainCamera = new GameObject();
    /// <summary>
    /// Reads every .json file in the Data folder beside the program, sorted by path; a missing Data
    /// folder throws while Scene is being built.
    /// </summary>
    public TextAsset[] dataFiles = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Data"), "*.json").Order().Select(file => new TextAsset(File.ReadAllText(file))).ToArray();
    public Slider slider = Make<Slider>();
    public TextMeshProUGUI displayTime = Make<TextMeshProUGUI>();
    public Button playButton = Make<Button>(), exitButton = Make<Button>();
    public TMP_Dropdown dateSelector = Make<TMP_Dropdown>();
    readonly MonoBehaviour[] scripts;

    public Scene()
    {
        Time.deltaTime = 1f / 30f;
        directionalLight.AddComponent<Light>();
        spotLight.AddComponent<Light>();
        mainCamera.AddComponent<Camera>();
        playButton.gameObject.AddComponent<TextMeshProUGUI>().text = "PLAY";
        CameraOrbit orbit = mainCamera.AddComponent<CameraOrbit>();
        orbit.target = earth.transform;
        SpotlightFocus focus = spotLight.AddComponent<SpotlightFocus>();
        // target is a private field of SpotlightFocus, so it is set through reflection.
        typeof(SpotlightFocus).GetField("target", Private).SetValue(focus, moon);
        MainController controller = Make<MainController>();
        foreach (FieldInfo field in typeof(Scene).GetFields())
        {
            // Copies each public Scene field into the private MainController field of the same
            // name, skipping names the controller lacks; field initialisers have already run, and
            // this happens before Start.
            typeof(MainController).GetField(field.Name, Private)?.SetValue(controller, field.GetValue(this));
        }
        exitButton.onClick.AddListener(controller.ExitGame);
        // Call runs the scripts in this order in every phase.
        scripts = new MonoBehaviour[] { earth.AddComponent<Rotate>(), spotLight.AddComponent<SpotlightController>(), focus, orbit, controller };
    }

    static T Make<T>() where T : Component, new() => new GameObject().AddComponent<T>();

    public static Vector3 Facing(Transform transform) => transform.rotation * new Vector3(0f, 0f, 1f);

    public void Call(string method)
    {
        foreach (MonoBehaviour script in scripts)
        {
            // Only non-public instance methods are found, and scripts without the method are
            // skipped.
            script.GetType().GetMethod(method, Private)?.Invoke(script, null);
        }
    }

    public string Frame(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Input is cleared at the start of every frame, so a drag or scroll lasts only the frame
        // it was given in.
        Input.mouseButtons[0] = false;
        Input.axes.Clear();
        // An empty line gives null and an unknown word matches no case, but both still run a
        // frame; a command missing its number throws IndexOutOfRangeException.
        switch (words.FirstOrDefault())
        {
            case "slide": slider.value = float.Parse(words[1]); break;
            case "play": playButton.onClick.Invoke(); break;
            case "date": dateSelector.value = int.Parse(words[1]); break;
            case "scroll": Input.axes["Mouse ScrollWheel"] = float.Parse(words[1]); break;
            case "exit": exitButton.onClick.Invoke(); break;
            case "drag": Input.mouseButtons[0] = true; Input.axes["Mouse X"] = float.Parse(words[1]); Input.axes["Mouse Y"] = float.Parse(words[2]); break;
        }
        Call("Update");
        Call("LateUpdate");
        Light light = spotLight.GetComponent<Light>();
        return $"{displayTime.text} | {playButton.GetComponent<TextMeshProUGUI>().text} | moon {moon.transform.position} | spot {spotLight.transform.position} range {light.range:F2} angle {light.spotAngle:F2} facing {Facing(spotLight.transform)} | sun {Facing(directionalLight.transform)} | camera {mainCamera.transform.position} fov {mainCamera.GetComponent<Camera>().fieldOfView:F2} | earth y {earth.transform.eulerAngles.y:F2}";
    }
}
