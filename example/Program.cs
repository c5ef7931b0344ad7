/*
 * Drives the game from a console: each typed line becomes one command that calls a script's public
 * method inside a frame, sets a slider, holds a key, lets frames pass, moves the vehicle onto a
 * tagged collider, or prints a report of the scene and the saved values. Every command that
 * changes the game goes through Step, which advances the engine with Engine.Frame and adds a
 * second frame after any scene load counted by Scenes.loads. Start must run first, because it
 * installs the scene builders before the first load. The loop ends on quit, at end of input, or
 * when the application quits, and then PlayerPrefs are saved.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part of the game: opens "MainMenu", then runs one typed command a line (click, slide,
/// key, wait, drive, show, quit) and saves the PlayerPrefs at the end.
/// </summary>
public static class Program
{
    /// <summary>
    /// Set from the Application.quitting event, so a script that quits the game ends the command
    /// loop once the current command is done.
    /// </summary>
    static bool quitting;

    public static void Main()
    {
        Application.quitting += () => quitting = true;
        Start();
        Console.WriteLine("MainMenu is open. Commands: click Script.Method [n], slide Script.Field value, key Escape, wait seconds, drive Tag, show, quit");
        string line;
        // The flag is tested before reading, so a quit from the game stops the loop without
        // waiting for another line; end of input (ReadLine giving null) and the word quit, with
        // any surrounding spaces, also end it.
        while (!quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // Blank lines are dropped here, which Run needs: it reads words[0] without checking
            // that a word exists.
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            // Only number-parsing failures are caught: int.Parse throws OverflowException beyond
            // the Int32 range, and both parsers throw FormatException on text that is not a
            // number.
            try { Console.WriteLine(Run(line)); }
            catch (Exception e) when (e is FormatException || e is OverflowException) { Console.WriteLine("not a number in: " + line.Trim()); }
        }
        // Progress is written only here, after the loop, not after each command.
        PlayerPrefs.Save();
        Console.WriteLine("Progress saved to " + PlayerPrefs.path);
    }

    /// <summary>Loads "MainMenu" and runs the frame that starts its scripts.</summary>
    public static void Start()
    {
        // Install has to come before LoadScene so that the sceneLoaded handler is already there to
        // build MainMenu.
        Scenes.Install();
        SceneManager.LoadScene("MainMenu");
        Step();
    }

    /// <summary>Runs a frame; when it loaded a scene, one more, so the new scene's scripts have started.</summary>
    public static void Step(Action input = null)
    {
        // Engine.Frame performs a requested load at its very end, after Start and Update, so
        // without the second frame the new scene's scripts would wait for the next command to get
        // Start.
        int before = Scenes.loads;
        Engine.Frame(input);
        if (Scenes.loads != before) Engine.Frame();
    }

    /// <summary>Runs one command and returns its result.</summary>
    public static string Run(string line)
    {
        // Runs of spaces count as one separator; "click Menu.Play" gives name = [Menu, Play],
        // while a name with no dot or with two dots fails the Length == 2 guards and ends as an
        // unknown command.
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var name = words.Length > 1 ? words[1].Split('.') : new string[0];
        switch (words[0])
        {
            case "click" when name.Length == 2:
                // Each remaining word becomes a boxed int, so "click Script.Method 3" looks up an
                // overload taking one int; methods taking float or string cannot be reached this
                // way.
                return Click(name[0], name[1], words.Skip(2).Select(int.Parse).Cast<object>().ToArray());
            case "slide" when name.Length == 2 && words.Length == 3:
                var script = Find(name[0]);
                // GetField without binding flags finds public fields only, and the field's value
                // must be a Slider.
                var slider = script?.GetType().GetField(name[1])?.GetValue(script) as Slider;
                if (slider == null) return "no slider " + words[1];
                // Parsed with the invariant culture so 0.5 is read the same on any locale; no
                // frame runs here.
                slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
                return words[1] + " = " + slider.value;
            // Enum.TryParse is case-sensitive here and also accepts a number written as text.
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
                Engine.Press(key);
                // Press only queues the key; this Step is the frame in which scripts see it held.
                Step();
                return "pressed " + key;
            case "wait" when words.Length == 2:
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                return "waited " + words[1] + " s";
            case "drive" when words.Length == 2:
                return Drive(words[1]);
            case "show":
                return Show();
        }
        return "unknown command: " + line.Trim();
    }

    static MonoBehaviour Find(string scriptName)
    {
        // Inactive objects are included, and only the exact runtime type name matches; with
        // several instances the first one FindObjectsOfType returns wins.
        return Object.FindObjectsOfType<MonoBehaviour>(true).FirstOrDefault(s => s.GetType().Name == scriptName);
    }

    /// <summary>A button press: calls the public method of the scene's instance of the script, then runs the frame.</summary>
    public static string Click(string scriptName, string method, params object[] args)
    {
        var script = Find(scriptName);
        // GetMethod with a type array finds only public methods whose parameters match the
        // argument types exactly; with no arguments it picks the parameterless overload.
        var target = script?.GetType().GetMethod(method, args.Select(a => a.GetType()).ToArray());
        if (target == null) return "no button " + scriptName + "." + method;
        // The call is passed as Step's input, so it runs after physics and before Start and Update
        // of that frame, where Engine.Frame places button presses.
        Step(() =>
        {
            // An exception from the method is logged, and the command still answers clicked.
            try { target.Invoke(script, args); }
            catch (System.Reflection.TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
        });
        return "clicked " + scriptName + "." + method;
    }

    public static void Wait(float seconds)
    {
        // The frame count is seconds divided by 1/60 and then rounded: 2 s gives 120 frames, 0.25
        // s gives 15, and 0.005 s gives 0.
        for (int i = 0; i < Mathf.RoundToInt(seconds / Engine.FrameTime); i++) Step();
    }

    /// <summary>
    /// Stands in for driving: puts the active vehicle on the nearest active object with the tag, then
    /// runs the frame whose physics reports the touch, and the leaving of what it touched before.
    /// </summary>
    public static string Drive(string tag)
    {
        var bus = GameObject.FindGameObjectWithTag("Player");
        if (bus == null) return "no vehicle is out";
        // Only active colliders count, triggers and solid ones alike, and the nearest to the bus
        // by straight-line distance is chosen.
        var goal = Object.FindObjectsOfType<Collider>(false).Where(c => c.tag == tag)
            .OrderBy(c => Vector3.Distance(c.transform.position, bus.transform.position)).FirstOrDefault();
        if (goal == null) return "no " + tag + " to drive to";
        // FreezePosition combines the three position axes, so a freeze on any single axis refuses
        // the move.
        if ((bus.GetComponent<Rigidbody>().constraints & RigidbodyConstraints.FreezePosition) != 0) return bus.name + " is held where it stands";
        // The bus is placed on the goal's centre, and the following Step's physics reports the new
        // touch and the end of the old one.
        bus.transform.position = goal.transform.position;
        Step();
        return bus.name + " drove to " + goal.name + " at " + goal.transform.position;
    }

    public static string Show()
    {
        var gm = GameManager.instance;
        var texts = Object.FindObjectsOfType<Text>(false).Where(t => t.enabled).Select(t => t.name + "=" + t.text);
        string[] shown = { "panel_", "Ad", "Mark", "Environment1", "Environment2", "LevelObject", "Rain", "CameraLight", "Lights", "DisableControls", "Destination", "TemporaryParking", "CheckPoint", "Vehicle", "AmountNotEnough", "WaitingPassenger", "LeavingPassenger" };
        // Only names that start with one of the prefixes are listed; the Point test drops the
        // per-level markers such as DestinationPoint4, which would otherwise match Destination.
        var objects = Engine.ActiveObjects().Where(g => shown.Any(g.name.StartsWith) && !g.name.Contains("Point")).Select(g => g.name);
        var report = new StringWriter();
        report.WriteLine("scene " + SceneManager.GetSceneAt(0).name + ", timeScale " + Time.timeScale + ", volume " + AudioListener.volume);
        if (gm) report.WriteLine("GameManager: level_Selected " + gm.level_Selected + ", vehicleSelected " + gm.vehicleSelected + ", Win " + gm.Win + ", sound " + gm.sound);
        report.WriteLine("active: " + string.Join(" ", objects));
        report.WriteLine("texts: " + string.Join(" | ", texts));
        var bus = GameObject.FindGameObjectWithTag("Player");
        // Needs the tagged bus to carry PlayerScript, a Rigidbody and a child named Wheel Camera
        // with an Animator, as Scenes builds every bus.
        if (bus) report.WriteLine("vehicle " + bus.name + " at " + bus.transform.position + ", health " + bus.GetComponent<PlayerScript>().HealthImage.fillAmount.ToString("0.0")
            + ", held " + bus.GetComponent<Rigidbody>().constraints + ", wheel camera " + bus.transform.Find("Wheel Camera").GetComponent<Animator>().lastPlayed);
        var camera = Object.FindObjectsOfType<RCC_Camera>(true).FirstOrDefault();
        if (camera) report.WriteLine("camera " + camera.cameraMode + (camera.playerCar ? " on " + camera.playerCar.name : ""));
        // Inactive objects are searched too, but the rain line is printed only while the rain
        // object itself is active.
        var rain = Object.FindObjectsOfType<GamePlay>(true).FirstOrDefault()?.Rain;
        if (rain && rain.activeSelf) report.WriteLine("rain volume " + rain.GetComponent<AudioSource>().volume + ", skybox " + RenderSettings.skybox?.name);
        report.WriteLine("steering: tilt " + RCC_Settings.Instance.useAccelerometerForSteering + ", wheel " + RCC_Settings.Instance.useSteeringWheelForSteering);
        // Values print with the invariant culture, so decimals use a dot.
        report.Write("saved: " + string.Join(" ", PlayerPrefs.entries.Select(e => e.Key + "=" + Convert.ToString(e.Value, CultureInfo.InvariantCulture))));
        return report.ToString();
    }
}
