/*
 * Builds the objects of the game's two scenes at load time. Install hooks SceneManager.sceneLoaded
 * once; each load raises the counter that Program.Step compares, then builds MainMenu or Scene by
 * name, and a scene with any other name is counted but left empty. Small helpers make a named
 * object under an optional parent, place it relative to that parent, make numbered runs of
 * objects, add a Text label, or make a root-level tagged sphere collider. The two builders add the
 * game's scripts as components and fill their public fields with these objects, handing one shared
 * instance to every script that uses the same panel, sound or text.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes in code, as the scene files that Unity would load hold them: the
/// objects, their components and every reference the scripts use.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Guards Install, because a second subscription would build every scene's objects twice and
    /// raise loads by two per load.
    /// </summary>
    static bool installed;

    /// <summary>How many scenes have been built.</summary>
    public static int loads;

    /// <summary>Builds each scene when the engine loads it.</summary>
    public static void Install()
    {
        if (installed) return;
        installed = true;
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            // Counted before building, and for every loaded scene whatever its name.
            loads++;
            if (scene.name == "MainMenu") BuildMainMenu();
            if (scene.name == "Scene") BuildScene();
        };
    }

    /// <summary>
    /// active defaults to true; passing false keeps the object, and with it every child, out of
    /// activeInHierarchy until a script switches it on.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    static GameObject At(GameObject go, float x, float y, float z)
    {
        // The offset is added to the parent's world position, or to the origin for a root object;
        // the parent's rotation and scale are not applied. For example, a Door at (1.5, 0, 0)
        // under a bus built at the origin ends at (1.5, 0, 0).
        go.transform.position = (go.transform.parent == null ? Vector3.zero : go.transform.parent.position) + new Vector3(x, y, z);
        return go;
    }

    static GameObject[] Many(string name, int count, GameObject parent, bool active = false)
    {
        // Numbering starts at 1: Many("AdPause", 3, pause) makes AdPause1, AdPause2 and AdPause3,
        // inactive unless active is passed.
        return Enumerable.Range(1, count).Select(i => Make(name + i, parent, active)).ToArray();
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        // The label's object is always active; to hide a label a caller disables its Text, as
        // LevelLocked does below.
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Touchable(string name, string tag, float radius, bool trigger, bool active = true)
    {
        // Always a root object, so At places it in world coordinates; trigger chooses between an
        // overlap-only sphere and a solid one.
        var go = Make(name, null, active, tag);
        var collider = go.AddComponent<SphereCollider>();
        collider.radius = radius;
        collider.isTrigger = trigger;
        return go;
    }

    static void BuildMainMenu()
    {
        Make("GameManager").AddComponent<GameManager>();
        var rccCamera = Make("RCCCamera");
        rccCamera.AddComponent<RCC_Camera>();
        // This object gets no components; both LevelSelection and VehicleSelection receive it
        // along with the RCC camera object.
        var vehicleCamera = Make("VehicleSelectionCamera");

        var canvas = Make("Canvas");
        var menu = canvas.AddComponent<MainMenu>();
        // Only panel_MainMenu starts active; the other panels, panel_Loading among them, begin
        // hidden along with everything under them.
        var main = menu.panel_MainMenu = Make("panel_MainMenu", canvas);
        var levels = menu.panel_LevelSelection = Make("panel_LevelSelection", canvas, false);
        var vehicles = menu.panel_VehicleSelection = Make("panel_VehicleSelection", canvas, false);
        var quit = menu.panel_Quit = Make("panel_Quit", canvas, false);
        var settings = menu.panel_Settings = Make("panel_Settings", canvas, false);
        var loading = Make("panel_Loading", canvas, false);
        // Each ad group holds three objects, inactive by Many's default.
        menu.AdsLevelSelection = Many("AdLevelSelection", 3, levels);
        menu.AdsVehicleSelection = Many("AdVehicleSelection", 3, vehicles);
        menu.AdsSetting = Many("AdSetting", 3, settings);
        menu.AdsSettingBanner = Many("AdSettingBanner", 3, settings);
        menu.AdsQuite = Many("AdQuit", 3, quit);
        // The traffic cars are active root objects outside the canvas, each with a car controller.
        menu.trafficCars = Many("TrafficCar", 2, null, true);
        foreach (var car in menu.trafficCars) car.AddComponent<RCC_CarControllerV3>();
        // This one AudioSource is shared: MainMenu, LevelSelection and VehicleSelection all
        // receive the same component.
        menu.ButtonSound = Make("ButtonSound", canvas).AddComponent<AudioSource>();
        menu.bgSound = Make("BackgroundSound", canvas).AddComponent<AudioSource>();
        menu.Slider_Music = Make("Slider_Music", settings).AddComponent<Slider>();
        menu.Slider_Sound = Make("Slider_Sound", settings).AddComponent<Slider>();
        menu.totalCoins = Label("totalCoins", main);
        menu.totalCoinsSetting = Label("totalCoinsSetting", settings);

        var levelSelection = levels.AddComponent<LevelSelection>();
        levelSelection.panel_MainMenu = main;
        levelSelection.panel_LevelSelection = levels;
        levelSelection.panel_VehicleSelection = vehicles;
        levelSelection.Panel_loading = loading;
        levelSelection.vehicleSelCamera = vehicleCamera;
        levelSelection.RCC_camera = rccCamera;
        levelSelection.buttonSound = menu.ButtonSound;
        // Fifteen active level buttons, numbered from 1, each non-interactable at first and with
        // its Animator disabled; fifteen lock buttons follow.
        levelSelection.levelButtons = Many("LevelButton", 15, levels, true).Select(go =>
        {
            go.AddComponent<Image>();
            go.AddComponent<Animator>().enabled = false;
            var button = go.AddComponent<Button>();
            button.interactable = false;
            return button;
        }).ToArray();
        levelSelection.Lock = Many("LockButton", 15, levels, true).Select(go =>
        {
            go.AddComponent<Image>();
            return go.AddComponent<Button>();
        }).ToArray();
        // The locked notice has its text, but its Text component and Animator start disabled, so
        // it shows nothing until a script enables them.
        levelSelection.LevelLocked = Label("LevelLocked", levels, "locked");
        levelSelection.LevelLocked.enabled = false;
        levelSelection.LevelLocked.gameObject.AddComponent<Animator>().enabled = false;

        var levelMark = Make("LevelMark", levels);
        levelMark.AddComponent<LockLevel>();
        // Mark0 to Mark5 are numbered from 0, unlike the Many runs, and all six start hidden.
        for (int i = 0; i < 6; i++) Make("Mark" + i, levelMark, false);

        var selection = vehicles.AddComponent<VehicleSelection>();
        // prices[i] becomes the text of VehicleTag i+1, so the first tag reads free and the fifth
        // 10000.
        string[] prices = { "free", "2000", "5000", "8000", "10000" };
        selection.Vehicle = Many("Vehicle", 5, vehicles);
        selection.Tag = Many("VehicleTag", 5, vehicles);
        selection.Stats = Many("VehicleStats", 5, vehicles);
        for (int i = 0; i < 5; i++)
        {
            selection.Tag[i].AddComponent<Text>().text = prices[i];
            selection.Stats[i].AddComponent<Text>().text = "bus " + (i + 1) + " stats";
        }
        // Of the five stats objects only the first is switched on, and the five Vehicle objects
        // all stay inactive.
        selection.Stats[0].SetActive(true);
        selection.AmountNotEnough = Make("AmountNotEnough", vehicles, false);
        selection.AmountNotEnough.AddComponent<Text>().text = "amount not enough";
        selection.vehicleSelectionCamera = vehicleCamera;
        selection.RCC_camera = rccCamera;
        selection.btnContinue = Make("Continue", vehicles).AddComponent<Button>();
        selection.btnContinue.gameObject.AddComponent<Image>();
        selection.cash = Label("cash", vehicles);
        selection.buttonSound = menu.ButtonSound;

        // The cinematic script shares the canvas with MainMenu and gets the same main and level
        // panels.
        var cinematic = canvas.AddComponent<cenimatic>();
        cinematic.panelMain = main;
        cinematic.panelLevels = levels;
    }

    static void BuildScene()
    {
        // Builds the gameplay scene: state panels on a canvas, route triggers, passengers, HUD,
        // five candidate buses and the per-level points, wiring each of them into the scripts.
        var canvas = Make("RCCCanvas");
        var states = canvas.AddComponent<GameStates>();
        var fail = states.panel_LevelFail = Make("panel_LevelFail", canvas, false);
        var complete = states.panel_LevelComplete = Make("panel_LevelComplete", canvas, false);
        var pause = states.panel_Pause = Make("panel_Pause", canvas, false);
        var settings = states.panel_Settings = Make("panel_Settings", canvas, false);
        // panel_Objective and panel_Loading have no local variable, so only GameStates holds them.
        states.panel_Objective = Make("panel_Objective", canvas, false);
        states.panel_Loading = Make("panel_Loading", canvas, false);
        states.AdsPause = Many("AdPause", 3, pause);
        states.AdsComplete = Many("AdComplete", 3, complete);
        states.AdsFail = Many("AdFail", 3, fail);
        states.AdsSetting = Many("AdSetting", 3, settings);
        states.Slider_Music = Make("Slider_Music", settings).AddComponent<Slider>();
        states.Slider_Sound = Make("Slider_Sound", settings).AddComponent<Slider>();
        states.timer = Label("timer", canvas);
        states.totalCoinsSetting = Label("totalCoinsSetting", settings);
        states.buttonSound = Make("ButtonSound", canvas).AddComponent<AudioSource>();
        states.bgSound = Make("BackgroundSound", canvas).AddComponent<AudioSource>();

        // This scene's RCC camera is a new object, separate from the one built for MainMenu.
        Make("RCCCamera").AddComponent<RCC_Camera>();
        var miniMap = Make("MiniMap");
        miniMap.AddComponent<bl_MiniMap>();

        // The route, away from the levels' own points.
        var firstCheckPoint = At(Touchable("CheckPoint0", "CheckPoint", 3, true), -500, 0, 0);
        // CheckPoint1 to CheckPoint5 start hidden and lie 60 units apart, so CheckPoint3 is at
        // (-500, 0, 180). PlayerScript receives these five, not CheckPoint0.
        var checkPoints = Enumerable.Range(1, 5).Select(i => At(Touchable("CheckPoint" + i, "CheckPoint", 3, true, false), -500, 0, 60 * i)).ToArray();
        // TemporaryParking and Destination stay at the origin with no At call; Destination starts
        // hidden, and both carry a minimap item.
        var temporaryParking = Touchable("TemporaryParking", "TempPark", 3, true);
        temporaryParking.AddComponent<bl_MiniMapItem>();
        var destination = Touchable("Destination", "Destination", 3, true, false);
        destination.AddComponent<bl_MiniMapItem>();
        // Three Target triggers of radius 1, all at the origin; index i goes to LeavingPassenger
        // i+1 and to GamePlay's matching TargetOut field.
        var targets = new[] { "TargetOut", "TargetOut2", "TargetOut3" }.Select(n => Touchable(n, "Target", 1, true)).ToArray();
        // Water, Hurdle and TrafficCar lie 60 units apart along x = -800; Hurdle and TrafficCar
        // are solid, not triggers.
        At(Touchable("Water", "Water", 3, true), -800, 0, 0);
        At(Touchable("Hurdle", "Hurdle", 1, false), -800, 0, 60);
        At(Touchable("TrafficCar", "Traffic", 2, false), -800, 0, 120);

        // Waiting passengers walk from beside the stop to the bus door; leaving ones from beside the
        // destination to their targets.
        var passengersIn = Make("PassengersIn");
        var waiting = Enumerable.Range(1, 2).Select(i =>
        {
            // WaitingPassenger1 and WaitingPassenger2 stand at z = 2 and 4 under the active
            // PassengersIn root, with their walking scripts disabled.
            var go = At(Make("WaitingPassenger" + i, passengersIn), 0, 0, 2 * i);
            go.AddComponent<Animation>();
            go.AddComponent<SphereCollider>();
            var walk = go.AddComponent<PassengerMovement>();
            walk.enabled = false;
            walk.speed = 6f;
            return go;
        }).ToArray();
        // PassengersOut starts inactive, so its three passengers are hidden along with it.
        var passengersOut = Make("PassengersOut", null, false);
        var leaving = Enumerable.Range(0, 3).Select(i =>
        {
            // 2 * (i - 1) spreads the three passengers to z = -2, 0 and 2.
            var go = At(Make("LeavingPassenger" + (i + 1), passengersOut), 0, 0, 2 * (i - 1));
            go.AddComponent<Animation>();
            go.AddComponent<SphereCollider>();
            var walk = go.AddComponent<CharacterScript>();
            walk.enabled = false;
            walk.TargetOut = targets[i];
            // Each leaving passenger holds the level-complete panel as well as its own target.
            walk.panel_LevelComplete = complete;
            walk.speed = 6f;
            return go;
        }).ToArray();

        // DisableControls and LightsButton start hidden; the health bar, the coin label and the
        // panel texts below exist once and are shared by every bus.
        var hud = Make("HUD", canvas);
        var controlsOff = Make("DisableControls", hud, false);
        var lightsButton = Make("LightsButton", hud, false);
        var health = Make("HealthBar", hud).AddComponent<Image>();
        var coins = Label("Coins_gameplay", hud);
        // Each array keeps the order cash, distance, score, high score, which the assignments
        // below read by index 0 to 3.
        Text[] pauseTexts = { Label("totalCashPause", pause), Label("distance_Pause", pause), Label("Pause_Score_Text", pause), Label("Pause_HighScore_text", pause) };
        Text[] failTexts = { Label("totalCashFail", fail), Label("distance_Failed", fail), Label("Failed_Score_Text", fail), Label("Failed_HighScore_text", fail) };
        Text[] completeTexts = { Label("totalCashComp", complete), Label("distance_Complete", complete), Label("LevelComplete_Score_Text", complete), Label("LevelComplete_HighScore_text", complete) };

        var vehicles = Enumerable.Range(1, 5).Select(v =>
        {
            // Bus1 to Bus5 are all inactive and all tagged Player, the tag Program's Drive and
            // Show look the bus up by.
            var bus = Make("Bus" + v, null, false, "Player");
            bus.AddComponent<RCC_CarControllerV3>();
            bus.AddComponent<Rigidbody>();
            bus.AddComponent<SphereCollider>().radius = 2;
            // Each bus has its own Wheel Camera child with a disabled Animator, which Program.Show
            // reads by name.
            Make("Wheel Camera", bus).AddComponent<Animator>().enabled = false;
            // The door, tagged TargetIn, sits 1.5 units along x from the bus, which is at the
            // origin here.
            At(Make("Door", bus, true, "TargetIn"), 1.5f, 0, 0);
            var player = bus.AddComponent<PlayerScript>();
            // Apart from the Lights child made below, every object assigned to a bus from here on
            // is the same instance for all five buses.
            player.CheckPoints = checkPoints;
            player.PassengersIn = waiting;
            player.PassengersOut = leaving;
            player.Destination = destination;
            player.TemporaryPakring = temporaryParking;
            player.passengersOut = passengersOut;
            player.DisableControls = controlsOff;
            player.lights = Make("Lights", bus, false);
            player.lightsButton = lightsButton;
            player.HealthImage = health;
            player.Coins_gameplay = coins;
            player.totalCashPause = pauseTexts[0];
            player.distance_Pause = pauseTexts[1];
            player.Pause_Score_Text = pauseTexts[2];
            player.Pause_HighScore_text = pauseTexts[3];
            player.totalCashFail = failTexts[0];
            player.distance_Failed = failTexts[1];
            player.Failed_Score_Text = failTexts[2];
            player.Failed_HighScore_text = failTexts[3];
            player.totalCashComp = completeTexts[0];
            player.distance_Complete = completeTexts[1];
            player.LevelComplete_Score_Text = completeTexts[2];
            player.LevelComplete_HighScore_text = completeTexts[3];
            player.backgroundSound = states.bgSound;
            return bus;
        }).ToArray();
        // GameStates and GamePlay receive the same array of five buses.
        states.Player = vehicles;

        // Level n's points lie around x = 200 n.
        var gamePlay = Make("GamePlay").AddComponent<GamePlay>();
        // Makes fifteen children of the GamePlay object, one per level, each at x = 200 × level
        // plus the x offset; since GamePlay sits at the origin, these are world positions.
        GameObject[] Points(string name, float x, float z) =>
            Enumerable.Range(1, 15).Select(level => At(Make(name + level, gamePlay.gameObject), 200 * level + x, 0, z)).ToArray();
        gamePlay.playerVehicle = vehicles;
        gamePlay.PlayerPos = Points("PlayerPos", 0, 0);
        gamePlay.TemporaryParkingPoint = Points("TemporaryParkingPoint", 0, 100);
        // For example, PassengersInPoint2 lands at (408, 0, 98), next to TemporaryParkingPoint2 at
        // (400, 0, 100).
        gamePlay.PassengersInPoint = Points("PassengersInPoint", 8, 98);
        gamePlay.DestinationPoint = Points("DestinationPoint", 0, 200);
        gamePlay.PassengersOutPoint = Points("PassengersOutPoint", 6, 200);
        // A level's three target points sit at x offsets 16, 20 and 24 and z = 198, 200 and 202,
        // around its destination point.
        gamePlay.TargetOutPoint = Points("TargetOutPoint", 16, 198);
        gamePlay.TargetOutPoint2 = Points("TargetOutPoint2", 20, 200);
        gamePlay.TargetOutPoint3 = Points("TargetOutPoint3", 24, 202);
        gamePlay.MiniMap = miniMap;
        gamePlay.Destination = destination;
        gamePlay.TemporaryParking = temporaryParking;
        gamePlay.TargetOut = targets[0];
        gamePlay.TargetOut2 = targets[1];
        gamePlay.TargetOut3 = targets[2];
        gamePlay.PassengersOut = passengersOut;
        gamePlay.PassengersIn = passengersIn;
        // Rain, its AudioSource and CameraLight start hidden; SkyboxNight is a bare Material that
        // has only a name.
        gamePlay.Rain = Make("Rain", null, false);
        gamePlay.Rain.AddComponent<AudioSource>();
        gamePlay.cameraLight = Make("CameraLight", null, false);
        gamePlay.SkyboxNight = new Material { name = "SkyboxNight" };

        var environments = Make("Environments").AddComponent<EnvironmentInitiallizer>();
        environments.Environment1 = Make("Environment1", null, false);
        environments.Environment2 = Make("Environment2", null, false);
        var levels = Make("Levels");
        // Fifteen hidden LevelObject children under Levels, numbered from 1, handed to startlevel.
        levels.AddComponent<startlevel>().Level = Many("LevelObject", 15, levels);
    }
}
