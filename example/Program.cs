/*
 * Runs the game's scripts at the console, with a scripted engine standing in for Unity. Start
 * registers the scene builders in build order and loads MainMenu. Main then hands each typed line
 * to Run, which turns it into a command and advances at least one frame, until input ends or
 * "quit" is typed. The builders are delegates that Engine.Load reruns on every load, so each visit
 * to a scene gets freshly built objects. All commands act on the engine's shared static object
 * list, Time and PlayerPrefs, and the preferences reach the file only when the loop ends.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The console example: it plays Unity's part for the scripts. It builds each scene's objects in
/// code, as the Unity scenes would hold them, runs frames of 1/60 s, and turns typed lines into
/// button presses, key presses, driving and trigger hits.
/// </summary>
public static class Program
{
    /// <summary>
    /// 1/60f is about 0.01667 s, and every frame this host runs has this length.
    /// </summary>
    public const float FrameLength = 1 / 60f;

    public static void Main()
    {
        Start();
        // A line counts as quit only when it trims to exactly "quit", so "  quit " also ends the
        // session.
        for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";) Run(line);
        PlayerPrefs.Save();
    }

    /// <summary>Registers the scenes in build order and opens MainMenu, as a launch does.</summary>
    public static void Start()
    {
        // Every frame's deltaTime and the loop in Drive are scaled by timeScale, and a value of 0
        // would freeze both.
        Time.timeScale = 1;
        Engine.AddScene("MainMenu", () => Make("GamePreferances").AddComponent<GamePreferances>());
        Engine.AddScene("VehicleSelection", VehicleSelectionScene);
        Engine.AddScene("LevelSelection", LevelSelectionScene);
        // Env1 to Env3 share one builder, so all three levels have the same layout; their build
        // indexes are 3 to 5, after MainMenu 0, VehicleSelection 1 and LevelSelection 2.
        for (int env = 1; env <= 3; env++) Engine.AddScene("Env" + env, LevelScene);
        Engine.Load("MainMenu");
        // Load sends Awake and OnEnable while it builds, but Start is sent only inside a frame, so
        // one frame runs before any input.
        Engine.Frame(FrameLength);
    }

    /// <summary>Runs one typed line, then at least one frame.</summary>
    public static void Run(string line)
    {
        // Empty entries are dropped, so a blank or all-space line returns without running a frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // A missing word, an unparsable number, an unknown key name or component, or an exception
        // thrown by an invoked method all end here, and the frame below still runs.
        try
        {
            switch (words[0])
            {
                // Input.pressed is cleared at the end of the frame below, so GetKeyDown reports
                // the key for the Updates of that one frame only.
                case "key": Engine.PressKey(Enum.Parse<KeyCode>(words[1])); break;
                // Returns without the extra frame because Drive has run its own frames; the speed
                // defaults to 100 km/h.
                case "drive": Drive(float.Parse(words[1]), words.Length > 2 ? float.Parse(words[2]) : 100); return;
                case "hit": Hit(words[1]); break;
                // "wait 1" divides to just under 60, so this runs 59 frames and the frame at the
                // end of Run makes 60; "wait 0" runs only that final frame.
                case "wait": for (int i = 1; i < float.Parse(words[1]) / FrameLength; i++) Engine.Frame(FrameLength); break;
                case "load": Engine.Load(words[1]); break;
                // Returns before the frame, so the scene can be inspected without time passing.
                case "show": Show(); return;
                default: Press(words); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("cannot run '" + line + "': " + (e.InnerException ?? e).Message);
        }
        Engine.Frame(FrameLength);
    }

    /// <summary>A button's onClick: a public method of a component in the loaded scene.</summary>
    static void Press(string[] words)
    {
        // "LevelSelectionUIManager.SelectEnv 2" gives the class name and method name; without a
        // dot, call[1] throws and Run reports it.
        string[] call = words[0].Split('.');
        // Inactive objects are searched too, and the first component in creation order whose class
        // name matches exactly is used.
        Component target = Engine.Objects.SelectMany(o => o.GetComponents<Component>()).First(c => c.GetType().Name == call[0]);
        // Every argument is parsed as an int, so only methods that take ints, or no arguments, can
        // be pressed.
        object[] args = words.Skip(1).Select(w => (object)int.Parse(w)).ToArray();
        target.GetType().GetMethod(call[1]).Invoke(target, args);
    }

    /// <summary>Moves the player's car along z frame by frame, ending while it still moves; frozen time stops it.</summary>
    static void Drive(float metres, float kmh)
    {
        Transform car = GameObject.FindGameObjectWithTag("Player").transform;
        Vector3 from = car.position;
        // Each frame covers kmh / 3.6 * FrameLength metres; at 100 km/h that is about 0.463 m, so
        // 100 m takes about 216 frames. A distance of 0 still runs one frame.
        int frames = Math.Max(1, (int)Math.Ceiling(Math.Abs(metres) / (kmh / 3.6f * FrameLength)));
        // The check runs before each frame, so a script that sets timeScale to 0 stops the car
        // where that frame left it.
        for (int i = 1; i <= frames && Time.timeScale > 0; i++)
        {
            // Each position is computed from the start rather than added step by step, so the last
            // frame lands exactly on from + metres, and the dashboard reads a speed during that
            // final Update.
            car.position = from + new Vector3(0, 0, metres * i / frames);
            Engine.Frame(FrameLength);
        }
    }

    /// <summary>The car touches the nearest active object of the tag; physics reports it only when both colliders are on.</summary>
    static void Hit(string tag)
    {
        GameObject car = GameObject.FindGameObjectWithTag("Player");
        // If no active object has the tag, First throws and Run reports it.
        GameObject other = Engine.Objects.Where(o => o.tag == tag && o.activeInHierarchy)
            .OrderBy(o => Vector3.Distance(o.transform.position, car.transform.position)).First();
        Collider collider = other.GetComponent<Collider>();
        // The other object's collider is the argument, and every MonoBehaviour on the car gets
        // OnTriggerEnter; an object without a Collider throws here.
        if (car.GetComponent<Collider>().enabled && collider.enabled) car.SendMessage("OnTriggerEnter", collider);
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.Scene);
        foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            string line = "  " + o.name;
            Text text = o.GetComponent<Text>();
            if (text != null) line += " \"" + text.text + "\" " + text.color + " size " + text.fontSize;
            if (o.GetComponent<Slider>() != null) line += " value " + o.GetComponent<Slider>().value;
            if (o.GetComponent<tyreRotation>() != null) line += " rotation " + o.transform.eulerAngles;
            if (o.GetComponent<shakeUI>() != null) line += " scale " + o.transform.localScale;
            Console.WriteLine(line);
        }
    }

    /// <summary>
    /// The tag and the parent are set before SetActive, so deactivating also covers children.
    /// Components are added after this returns, so those on an inactive object get Awake only when
    /// the object is activated.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        if (parent != null) o.transform.SetParent(parent.transform);
        o.SetActive(active);
        return o;
    }

    static Text Label(string name, bool active = true, GameObject parent = null)
    {
        return Make(name, parent, active).AddComponent<Text>();
    }

    /// <summary>
    /// minValue stays 0, so the slider keeps values in 0..max.
    /// </summary>
    static Slider Bar(string name, float max)
    {
        Slider slider = Make(name).AddComponent<Slider>();
        slider.maxValue = max;
        return slider;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>A dialog whose first child holds the Animation that opens and closes it.</summary>
    static GameObject Dialog(string name, string clip, bool active = true)
    {
        GameObject dialog = Make(name, null, active);
        // The clip has only a name and a length of 0.5 s.
        Make(name + "Panel", dialog).AddComponent<Animation>().AddClip(clip, 0.5f);
        return dialog;
    }

    static GameObject Trigger(string tag, float z, string name = null)
    {
        // Trigger objects sit on the z axis, and their name defaults to the tag.
        GameObject o = Make(name ?? tag, null, true, tag);
        o.transform.position = new Vector3(0, 0, z);
        o.AddComponent<BoxCollider>();
        return o;
    }

    static void VehicleSelectionScene()
    {
        GameObject screen = Make("VehicleSelection");
        screen.AddComponent<AudioSource>();
        VehicleSelection selection = screen.AddComponent<VehicleSelection>();
        selection.carChangeSoundSound = Clip("carChangeSoundSound");
        selection.buttonSound = Clip("buttonSound");
        selection.carModels = new GameObject[5];
        selection.carSpecs = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            selection.carModels[i] = Make("carModels" + i);
            // Only carSpecs0 starts active.
            selection.carSpecs[i] = Make("carSpecs" + i, null, i == 0);
        }
        selection.leftButton = Make("leftButton");
        selection.rightButton = Make("rightButton");
        selection.buyButton = Make("buyButton");
        selection.buyButtonCoinsText = Label("buyButtonCoinsText", true, selection.buyButton);
        selection.buyButtonTroffyText = Label("buyButtonTroffyText", true, selection.buyButton);
        selection.coinsText = Label("coinsText");
        selection.troffyText = Label("troffyText");
        selection.notEnoughCashDialogue = Dialog("notEnoughCashDialogue", "ScaleAnimGeneral");
        selection.storeDialogue = Dialog("storeDialogue", "StoreAnim");
        selection.UnlockDialogue = Dialog("UnlockDialogue", "ScaleAnimGeneral");
        selection.coinsTextUnlock = Label("coinsTextUnlock", true, selection.UnlockDialogue);
        selection.camera = Make("camera");
        selection.camera.AddComponent<Animation>();
        Make("CarSelection").AddComponent<CarSelection>();
    }

    static void LevelSelectionScene()
    {
        Make("LevelSelectionUIController").AddComponent<LevelSelectionUIController>();
        // The dialog starts active; the manager's Start hides it.
        Make("LevelSelectionUIManager").AddComponent<LevelSelectionUIManager>().unlockDialogue = Make("unlockDialogue");
    }

    static void LevelScene()
    {
        // Drive and Hit find the car by the Player tag, so it has to stay active.
        GameObject car = Make("PlayerCar", null, true, "Player");
        car.AddComponent<BoxCollider>();
        // Flamethrower is an inactive child of the car, and its child flames holds the particle
        // system.
        Make("flames", Make("Flamethrower", car, false)).AddComponent<ParticleSystem>();
        Make("NitroGroup", car, false);
        _PlayerCarTriggers triggers = car.AddComponent<_PlayerCarTriggers>();
        RCC_DashboardInputs dashboard = car.AddComponent<RCC_DashboardInputs>();
        car.AddComponent<Health>();

        RCCCarCamera camera = Make("carCam").AddComponent<RCCCarCamera>();
        camera.playerCar = car.transform;
        Make("pickupParticles", camera.gameObject);
        Trigger("Untagged", -10, "BackWall");
        AudioSource audio = Make("audiosource").AddComponent<AudioSource>();

        // AddComponent sends Awake and OnEnable immediately, before the fields below are filled
        // in; only Start, at the next frame, sees them set.
        _PlayerUIManager hud = Make("_PlayerUIManager").AddComponent<_PlayerUIManager>();
        hud.startPoint = Make("startPoint").transform;
        hud.carController = car;
        hud.dashboardInput = dashboard;
        hud.dashboardUI = Make("dashboardUI").AddComponent<RCC_UIDashboardDisplay>();
        hud.dashboardUI.KMHLabel = Label("KMHLabel");
        hud.PetrolSlider = Bar("PetrolSlider", 100);
        hud.PetrolSlider.gameObject.AddComponent<shakeUI>();
        hud.petrolPercentageText = Label("petrolPercentageText");
        hud.healthSprite = Bar("healthSprite", 1);
        hud.achSlider = Bar("achSlider", 5000);
        hud.achievementDistanceText = Label("achievementDistanceText", false);
        hud.achievementDistanceImage = Make("achievementDistanceImage", null, false);
        hud.achievementDistanceGameObject = Make("achievementDistanceGameObject");
        hud.distanceText = Label("distanceText");
        hud.levelDistanceText = Label("levelDistanceText");
        hud.levelsWinTrophyText = Label("levelsWinTrophyText");
        hud.bestDistanceText = Label("bestDistanceText");
        hud.totalTroffyText = Label("totalTroffyText");
        hud.wrongwayText = Make("wrongwayText", null, false);
        hud.animatedTroffyImage = Make("animatedTroffyImage", null, false);
        hud.troffyParticles = Make("troffyParticles", null, false);
        hud.trophySound = Clip("trophySound");
        hud.achievementSound = Clip("achievementSound");
        // The HUD and the car triggers share this one AudioSource.
        hud.audiosource = audio;

        triggers.carCam = camera.gameObject;
        triggers.healthAnimImage = Make("healthAnimImage");
        triggers.levelsWinCoinsText = Label("levelsWinCoinsText");
        triggers.coinsCounterBg = Make("coinsCounterBg", null, false);
        triggers.coinsCounterText = Label("coinsCounterText", true, triggers.coinsCounterBg);
        triggers.audiosource = audio;
        triggers.sparkleSound = Clip("sparkleSound");
        triggers.achievementsound = Clip("achievementsound");

        Make("_PlayerUIControler").AddComponent<_PlayerUIControler>();
        GameObject managers = Make("_GameUIManagers");
        managers.AddComponent<AudioSource>();
        _GameUIManagers ui = managers.AddComponent<_GameUIManagers>();
        ui.pausedDialogue = Make("pausedDialogue", null, false);
        ui.gameOverDialogue = Make("gameOverDialogue", null, false);
        ui.settingDialogue = Make("settingDialogue");
        ui.highScoreImage = Make("highScoreImage");
        ui.buttonSound = Clip("buttonSound");
        ui.gameFailSound = Clip("gameFailSound");
        ui.gamePauseSound = Clip("gamePauseSound");
        ui.gameBgSound = Clip("gameBgSound");
        Make("_GameUIController").AddComponent<_GameUIController>();
        Make("fireParticlesPlay").AddComponent<fireParticlesPlay>().controls = Make("controls");

        GameObject traffic = Trigger("TrafficCar", 300);
        traffic.AddComponent<SWS.splineMove>();
        Make("tyre", traffic).AddComponent<tyreRotation>();
        Trigger("Hurdle", 500);
        // Petrol pickups are placed at z = 200, 600, 1000, 1400 and 1800.
        for (int z = 200; z <= 1800; z += 400) Trigger("Petrol", z);
        // DeadTrigger lies behind the start, further back than BackWall at -10.
        Trigger("DeadTrigger", -20);
    }
}
