/*
 * Runs a level by hand, acting as the engine: it creates each scene object with its components,
 * wires the fields the scripts read, then moves and steps everything itself. Main boots through
 * the transition manager and preloader, builds the game scene, switches to the game screen and
 * starts play. It then sends FixedUpdate and Update to the HUD object frame by frame until the
 * complete panel appears, printing each change in the HUD's text. BuildGameScene is shared with
 * the tests, and each component added runs its Awake at once, so every singleton's Instance points
 * at the object made last.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Plays Unity's part: builds the scenes as the editor wires them and runs a level from boot to a win
/// </summary>
public static class Host
{
    public static void Main()
    {
        Make<TransitionManager>("TransitionManager");
        Preloader preloader = Make<Preloader>("Preloader");
        preloader.animationObject = Make("Startup animation", preloader.gameObject);
        //The startup animation ends
        preloader.EndAnim();
        // Application.LoadLevel only records the name, so this prints the scene EndAnim asked for;
        // loading builds no objects.
        Console.WriteLine("Scene loaded: " + Application.loadedLevelName);

        // The scene is built by hand after the load because loading builds nothing; the HUD object
        // is still inactive at this point.
        GameHud hud = BuildGameScene().hud;
        // changeScreen hides every screen and activates screens[2], the HUD object, so GameHud's
        // OnEnable runs with all fields already wired; the callback comes last, and since
        // currentLevelNormal is a zero-based index, index 0 prints as Level 1.
        UserInterface.Instance.changeScreen(ScreenName.Game, null, () => Console.WriteLine("Level " + (DataManager.Instance.currentLevelNormal + 1) + " started"));
        // The level-start test expects the tutorial panel to be open on the first level.
        Console.WriteLine("Tutorial shown: " + hud.tutorialPanel.activeSelf);
        // startGame comes after the screen change, the same order the tests' Play uses.
        hud.startGame();

        Rigidbody body = hud.Aircraft.GetComponent<Rigidbody>();
        Transform aircraft = hud.Aircraft.transform;
        // Level leaves the parking spot at the default origin, so spotX is 0 and the aircraft
        // starts 30 units away.
        float spotX = LevelContainer.Instance.currentLevel.parkingSpot.position.x;
        string shown = "";
        // Time is plain state here, so every stepped frame lasts exactly half a second.
        Time.deltaTime = 0.5f;
        while (!hud.completePanel.activeSelf)
        {
            //The aircraft speeds up and flies to the parking spot, then stays there
            body.drag += 0.05f;
            // position is a field of the Transform, so its x can be set in place; from -30 the
            // aircraft moves 2 units a frame, comes within parkRadius 2 at x = -2 on the 14th
            // frame and reaches 0 on the 15th, where Math.Min holds it.
            aircraft.position.x = Math.Min(aircraft.position.x + 2f, spotX);
            // FixedUpdate goes before Update, the order the engine uses within a frame.
            hud.gameObject.SendMessage("FixedUpdate");
            hud.gameObject.SendMessage("Update");
            // The parking bar's timer text is added only while the bar's object is active, so the
            // line changes shape once the bar appears.
            string line = "Time " + hud.timeLabel.text + (hud.parkingBar.gameObject.activeSelf ? ", parking bar: " + hud.parkingBar.timerLabel.text : "");
            // Only changed lines are printed, so a half-second frame that leaves both labels as
            // they were adds no output.
            if (line != shown)
            {
                Console.WriteLine(line);
                shown = line;
            }
        }
        // levelStars is keyed by level index, and the level flown here is index 0.
        Console.WriteLine("Won with " + DataManager.Instance.persistentObject.levelStars[0] + " stars, complete panel shown");

        hud.clickContinueFromWin();
        // Array.Find returns the first active screen; after continuing from a win the tests expect
        // Garage and index 1, so this prints level 2.
        Console.WriteLine("Screen: " + Array.Find(UserInterface.Instance.screens, screen => screen.activeSelf).name + ", level " + (DataManager.Instance.currentLevelNormal + 1));
    }

    /// <summary>
    /// Builds the game scene, "WebGameScene", with the HUD still inactive
    /// </summary>
    public static (GameHud hud, Settings settings) BuildGameScene()
    {
        // The HUD object starts inactive so the GameHud added below gets only its Awake; OnEnable
        // waits for changeScreen, by which time every field is set, whereas an active object would
        // run it before the wiring below.
        GameObject hudObject = Make("HUD", null, false);
        UserInterface userInterface = Make<UserInterface>("UserInterface");
        // The order must match ScreenName (Titlescreen, Garage, Game), because changeScreen
        // indexes this array by the enum's value.
        userInterface.screens = new[] { Make("Titlescreen"), Make("Garage"), hudObject };
        userInterface.storePanel = Make("Store", null, false);

        DataManager data = Make<DataManager>("DataManager");
        // maxHealth 3 matches the three hearts below; the level-start test expects health 3.
        data.maxHealth = 3;
        // One diamond pays for exactly one continue in the tests.
        data.persistentObject.diamonds = 1;
        SoundManager sound = Make<SoundManager>("SoundManager");
        sound.music = Make<AudioSource>("Music", sound.gameObject);
        sound.sound = Make<AudioSource>("Sound", sound.gameObject);
        GameController controller = Make<GameController>("GameController");
        // Index i here and in steerPositions matches the stored steerType and steerPosition;
        // GameController.mUpdate shows only steerControls[steerType].
        controller.steerControls = new[] { Make("Joystick steering", controller.gameObject), Make("Tilt steering", controller.gameObject) };
        controller.steerPositions = new[] { Make("Left", controller.gameObject).transform, Make("Right", controller.gameObject).transform };
        // Left stays at the origin and Right moves to x = 1, so choosing the right position moves
        // the control visibly.
        controller.steerPositions[1].position = new Vector3(1f, 0f, 0f);
        Make<GlobalAdManager>("GlobalAdManager");
        Make<AnalyticsManager>("AnalyticsManager");
        // With two levels, setNextLevel clamps the index at 1.
        Make<LevelContainer>("Levels").levels = new[] { Level(1), Level(2) };

        GameObject aircraft = Make("Aircraft");
        aircraft.AddComponent<Rigidbody>();
        aircraft.AddComponent<AeroplaneController>();
        // PlayerCar forwards collisions to GameHud.Instance, so it has to sit on the object the
        // collision message is sent to.
        aircraft.AddComponent<PlayerCar>();
        AutoCam aircraftCamera = Make<AutoCam>("Aircraft camera");
        aircraftCamera.target = aircraft.transform;

        GameHud hud = hudObject.AddComponent<GameHud>();
        hud.hudPanel = Make("HUD panel", hudObject);
        hud.gameContainer = Make("Game container");
        hud.tutorialPanel = Make("Tutorial panel", hudObject);
        hud.hitContinuePanel = Make("Hit continue panel", hudObject);
        hud.failPanel = Make("Fail panel", hudObject);
        hud.completePanel = Make("Complete panel", hudObject);
        hud.parkingBar = Make<ParkingBar>("Parking bar", hudObject);
        hud.parkingBar.progressBar = Make<UISlider>("Progress bar", hud.parkingBar.gameObject);
        hud.parkingBar.countDownObject = Make("Count down", hud.parkingBar.gameObject);
        hud.parkingBar.timerLabel = Make<UILabel>("Timer label", hud.parkingBar.gameObject);
        hud.starsObjects = new[] { Make("Star 1", hud.hudPanel), Make("Star 2", hud.hudPanel), Make("Star 3", hud.hudPanel) };
        hud.heartObjects = new[] { Make("Heart 1", hud.hudPanel), Make("Heart 2", hud.hudPanel), Make("Heart 3", hud.hudPanel) };
        hud.timeLabel = Make<UILabel>("Time label", hud.hudPanel);
        // Level select hangs under the title screen and starts hidden.
        hud.levelSelect = Make("Level select", userInterface.screens[0], false);
        hud.MobileAircraftControler = Make("Mobile aircraft controller");
        // The scrollbar drives the Vertical axis, which its EngineOff sets to -1.
        hud.MobileAircraftControler.AddComponent<InputAxisScrollbar>().axis = "Vertical";
        hud.alertColiders = Make("Alert colliders", null, false);
        hud.Aircraft = aircraft;
        hud.AircraftCamera = aircraftCamera.gameObject;
        hud.joysticks = new[] { Make<ETCJoystick>("Left joystick", hud.hudPanel).gameObject, Make<ETCJoystick>("Right joystick", hud.hudPanel).gameObject };
        hud.engineOn = new[] { Make<Image>("Engine on", hud.hudPanel).gameObject };
        hud.engineOff = new[] { Make<Image>("Engine off", hud.hudPanel).gameObject };
        hud.engineParticles = new[] { Make<EllipsoidParticleEmitter>("Engine particles", aircraft).gameObject };
        hud.FWheel = Make<Animation>("Front wheel", aircraft).gameObject;
        hud.BLWheel = Make<Animation>("Back left wheel", aircraft).gameObject;
        hud.BRWheel = Make<Animation>("Back right wheel", aircraft).gameObject;

        // Like the HUD, the settings panel starts inactive under the HUD object; goToPanel
        // activates it later.
        Settings settings = Make<Settings>("Settings panel", hudObject, false);
        settings.musicToggle = Make<UIToggle>("Music toggle", settings.gameObject);
        settings.soundToggle = Make<UIToggle>("Sound toggle", settings.gameObject);
        settings.controlToggles = new[] { Make<UIToggle>("Joystick toggle", settings.gameObject), Make<UIToggle>("Tilt toggle", settings.gameObject) };
        settings.positionToggles = new[] { Make<UIToggle>("Left toggle", settings.gameObject), Make<UIToggle>("Right toggle", settings.gameObject) };
        settings.sensitivityControl = Make<UISlider>("Sensitivity slider", settings.gameObject);
        return (hud, settings);
    }

    /// <summary>
    /// A level that starts 30 units before its parking spot
    /// </summary>
    private static LevelClass Level(int number)
    {
        LevelClass level = Make<LevelClass>("Level " + number);
        level.mapObject = Make("Map " + number);
        // Per LevelClass, finishing under 5 s earns three stars and under 10 s two, with 20 s as
        // the limit.
        level.timeLevel = new[] { 5f, 10f, 20f };
        level.startPoint = Make("Start point", level.gameObject).transform;
        level.startPoint.position = new Vector3(-30f, 0f, 0f);
        // The spot keeps the default position, the origin.
        level.parkingSpot = Make("Parking spot", level.gameObject).transform;
        return level;
    }

    private static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        // A null parent leaves the object at the root.
        gameObject.transform.SetParent(parent == null ? null : parent.transform);
        // Objects are born active, so SetActive(true) sends nothing, and SetActive(false) reaches
        // only the Transform, which is not a MonoBehaviour and gets no call.
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// A new object holding a T; an inactive one gets it while inactive
    /// </summary>
    private static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        GameObject gameObject = Make(name, parent, active);
        // Awake runs inside AddComponent, so a singleton's Instance is already set when this
        // returns.
        return gameObject.AddComponent<T>();
    }
}
