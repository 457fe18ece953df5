// The start: builds each scene's objects in code, as the editor's scenes would hold them, and
// plays the engine's part (frames, taps, trigger contacts) from commands typed on standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// One command a line, each followed by a frame: press &lt;button&gt;, enter &lt;tag&gt;,
/// wait &lt;seconds&gt;, look.
/// </summary>
public static class Game
{
    /// <summary>
    /// Seconds each simulated frame lasts. Engine.Frame adds it, times Time.timeScale, to the
    /// engine clock, so 50 frames make one second at scale 1.
    /// </summary>
    public const float FrameLength = 0.02f;
    /// <summary>
    /// Build sets this when a scene is made at the end of a frame, and Frame reads it to decide
    /// whether to run the new scene's first two frames.
    /// </summary>
    static bool loaded;

    public static void Main()
    {
        bool quit = false;
        // Application.Quit, which the menu's Quit button may call, raises quitting. The flag is
        // checked before the next line is read, so nothing typed after it runs.
        Application.quitting += () => quit = true;
        Load("SplashScreen");
        string line;
        // Ends on Quit, or at end of input, where ReadLine returns null.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Command(line.Trim());
        }
    }

    /// <summary>
    /// Registers the scenes and loads one, as the engine loads the first scene.
    /// </summary>
    public static void Load(string scene)
    {
        // This must be set before the frame ends, since Engine.Frame calls sceneBuilder at that
        // point to make the requested scene.
        Engine.sceneBuilder = Build;
        // This only records the scene. Frame below builds it at the end of the frame and then runs
        // its first two frames.
        SceneManager.LoadScene(scene);
        Frame();
    }

    public static void Command(string line)
    {
        // The line splits into at most two parts, so a name with spaces stays whole: "press More
        // Fun" gives "press" and "More Fun". An empty line gives "" and falls to the help text.
        string[] words = line.Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "press":
                Press(argument);
                break;
            case "enter":
                Enter(argument);
                break;
            case "wait":
                // A number that does not parse leaves seconds at 0, so Wait runs no frames, though
                // the frame after the switch still runs.
                float.TryParse(argument, out float seconds);
                Wait(seconds);
                break;
            case "look":
                Look();
                break;
            default:
                Console.WriteLine("Commands: press <button>, enter <tag>, wait <seconds>, look");
                break;
        }
        // Every line, even an unknown one, costs one frame, so a scene load that a button asked
        // for is carried out here.
        Frame();
    }

    /// <summary>
    /// One frame; after a scene load also the new scene's first two, its Start and what Start put
    /// off to the next frame, as a player sees a screen only once it is drawn.
    /// </summary>
    static void Frame()
    {
        // Cleared first, so only a load finished in this frame adds the extra two.
        loaded = false;
        Engine.Frame(FrameLength);
        if (loaded)
        {
            // First frame of the new scene: its scripts get Awake and Start.
            Engine.Frame(FrameLength);
            // Second frame: coroutines that Start began resume here, since a routine only steps
            // again in a later frame than the one it last stepped in.
            Engine.Frame(FrameLength);
        }
    }

    public static void Wait(float seconds)
    {
        // Rounds to whole frames, so "wait 3" gives 150 frames, and zero or negative seconds give
        // none. These frames bypass Game.Frame, so a scene loaded during them just gets the rest
        // of the wait.
        for (int frames = (int)Math.Round(seconds / FrameLength); frames > 0; frames--)
        {
            Engine.Frame(FrameLength);
        }
    }

    /// <summary>
    /// A player's tap on the active button of that name, when it is interactable.
    /// </summary>
    public static void Press(string name)
    {
        // Only objects active in their hierarchy are searched. Of those with exactly that name,
        // the first with an interactable Button wins, so a disabled button of the same name is
        // passed over.
        Button button = Engine.Active().Where(o => o.name == name).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null && b.interactable);
        if (button == null)
        {
            Console.WriteLine(name + " can't be pressed");
            return;
        }
        try
        {
            // An unset onClick throws NullReferenceException here, which the catch prints like any
            // error from the handler.
            button.onClick();
        }
        catch (Exception e)
        {
            // The run goes on after the message, and Command still runs its frame.
            Console.WriteLine(e.GetType().Name + " in " + name + ": " + e.Message);
        }
    }

    /// <summary>
    /// The car in play drives onto the first active object with that tag; when its collider is on,
    /// each active script's OnTriggerEnter gets that collider, as the engine's physics would.
    /// </summary>
    public static void Enter(string tag)
    {
        // The first active object with the tag, in the order the scene made its objects.
        GameObject target = GameObject.FindGameObjectWithTag(tag);
        if (target == null)
        {
            Console.WriteLine("Nothing tagged " + tag);
            return;
        }
        // All three taxis carry the Player tag. Once GameController.Start has hidden the others,
        // the first active one is the chosen car.
        GameObject car = GameObject.FindGameObjectWithTag("Player");
        if (car != null)
        {
            // This sets the world position, and the car's children keep their local positions, so
            // they move with it.
            car.transform.position = target.transform.position;
        }
        // Only the target's first Collider counts. If it is disabled, the car is moved but no
        // trigger call is made.
        Collider collider = target.GetComponent<Collider>();
        if (collider != null && collider.enabled)
        {
            // Every active script gets the call, not only the car's, and Engine.Call skips any
            // script without OnTriggerEnter. ToList takes a snapshot, so objects a handler makes
            // don't change the list being walked.
            foreach (MonoBehaviour script in Engine.Components<MonoBehaviour>().ToList())
            {
                Engine.Call(script, "OnTriggerEnter", collider);
            }
        }
    }

    /// <summary>
    /// Prints each active object of the loaded scene with its position and its button, text or bar.
    /// </summary>
    public static void Look()
    {
        // Roots are taken as a snapshot. The overload below prints children under their root, two
        // spaces deeper per level.
        foreach (GameObject root in Engine.Active().Where(o => o.transform.parent == null).ToList())
        {
            Look(root.transform, "");
        }
    }

    static void Look(Transform shown, string indent)
    {
        Vector3 p = shown.position;
        Button button = shown.GetComponent<Button>();
        Text text = shown.GetComponent<Text>();
        Image bar = shown.GetComponent<Image>();
        // Positions are world positions with up to two decimals, so 1.5 prints as 1.5 and 2 as 2.
        Console.WriteLine(indent + shown.gameObject.name + $" ({p.x:0.##}, {p.y:0.##}, {p.z:0.##})"
            + (button == null ? "" : button.interactable ? " [button]" : " [button, can't be pressed]")
            + (text == null ? "" : " \"" + text.text + "\"")
            + (bar == null ? "" : $" [bar {bar.fillAmount:0.##}]"));
        for (int i = 0; i < shown.childCount; i++)
        {
            // The parent is active here, so a child's own flag decides whether it is in view.
            if (shown.GetChild(i).gameObject.activeSelf)
            {
                Look(shown.GetChild(i), indent + "  ");
            }
        }
    }

    static void Build(string scene)
    {
        // This tells Frame to run this scene's first two frames. Engine has already cleared the
        // previous scene's objects, invokes and routines.
        loaded = true;
        Console.WriteLine("== " + scene + " ==");
        // An unknown name prints the header and leaves the scene empty.
        switch (scene)
        {
            case "SplashScreen":
                BuildSplashScreen();
                break;
            case "MainMenu":
                BuildMainMenu();
                break;
            case "PlayerSelection":
                BuildPlayerSelection();
                break;
            case "LevelSelection":
                BuildLevelSelection();
                break;
            case "Gameplay":
                BuildGameplay();
                break;
        }
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
    {
        GameObject made = new GameObject(name) { tag = tag };
        // The parent is set first, so x, y and z below are local to it. A child at x 4 under an
        // unturned parent at x 20 stands at world x 24.
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, z);
        // An inactive object and its children stay out of Engine.Active, so their scripts neither
        // wake nor update, and Press, Enter and Look skip them.
        made.SetActive(active);
        return made;
    }

    static Button MakeButton(string name, Action onClick, Transform parent = null)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        // Wired here as the Inspector's On Click list would be.
        button.onClick = onClick;
        return button;
    }

    static void BuildSplashScreen()
    {
        // These fields are set before the next frame, so the scripts' Awake and Start already see
        // them.
        Mediation ads = Make("Mediation").AddComponent<Mediation>();
        ads.admobAppId = "admob-app";
        ads.admobBannerId = "admob-banner";
        ads.admobInterstitialId = "admob-interstitial";
        Make("LockInApps").AddComponent<LockInApps>();
        Make("SplashScreen").AddComponent<SplashScreen>().WaitTime = 3;
    }

    static void BuildMainMenu()
    {
        MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
        // Object names are what "press" takes, such as "press Rate Us".
        MakeButton("Play", menu.Play);
        MakeButton("More Fun", menu.MoreFun);
        MakeButton("Rate Us", menu.RateUs);
        MakeButton("Privacy Policy", menu.PrivacyPolicy);
        MakeButton("Quit", menu.Quit);
    }

    static void BuildPlayerSelection()
    {
        PlayerSelection selection = Make("PlayerSelection").AddComponent<PlayerSelection>();
        Selection_Elements ui = selection.Selection_UI = new Selection_Elements();
        ui.Speed_Bar = Make("Speed").AddComponent<Image>();
        ui.Handling_Bar = Make("Handling").AddComponent<Image>();
        ui.Acceleration_Bar = Make("Acceleration").AddComponent<Image>();
        ui.InfoText = Make("Info").AddComponent<Text>();
        ui.PriceText = Make("Coins").AddComponent<Text>();
        ui.PlayBtn = MakeButton("Play", selection.PlayLevel);
        ui.BuyBtn = MakeButton("Buy", selection.BuyPlayer);
        ui.NextBtn = MakeButton("Next", selection.Next).gameObject;
        ui.PrevBtn = MakeButton("Previous", selection.Previous).gameObject;
        MakeButton("Back", selection.BackBtn);
        // The order matches GameController's cars, so a choice made here picks the same taxi in
        // Gameplay.
        selection.Players = new[]
        {
            new PlayerAttributes { PlayerObject = Make("Taxi 1"), Speed = 60, Handling = 70, Acceleration = 50, Info = "City taxi, free to own", coinsRequired = 0 },
            new PlayerAttributes { PlayerObject = Make("Taxi 2"), Speed = 75, Handling = 60, Acceleration = 70, Info = "Sport taxi, 300 coins", coinsRequired = 300 },
            new PlayerAttributes { PlayerObject = Make("Taxi 3"), Speed = 90, Handling = 80, Acceleration = 85, Info = "Limousine, 600 coins", coinsRequired = 600 },
        };
    }

    static void BuildLevelSelection()
    {
        LevelSelection selection = Make("LevelSelection").AddComponent<LevelSelection>();
        selection.loading = Make("Loading", active: false);
        Transform levels = Make("Levels").transform;
        foreach (int level in Enumerable.Range(1, 10))
        {
            // Each loop pass has its own level variable, so "Level 3" passes 3, not 10.
            MakeButton("Level " + level, () => selection.levelToLoad(level), levels);
        }
        MakeButton("Back", selection.Back);
    }

    static void BuildGameplay()
    {
        GameController controller = Make("GameController").AddComponent<GameController>();
        Transform objectives = Make("Objectives").transform;
        // Index 0 holds level 1. Each level's two objectives start hidden under the shared
        // Objectives root.
        controller.levels = Enumerable.Range(1, 10).Select(level => new Level
        {
            objectives = new[]
            {
                Make("Level " + level + ": pick up the passengers", objectives, active: false),
                Make("Level " + level + ": drop them at the station", objectives, active: false),
            },
        }).ToArray();
        controller.levelComplete = Make("Level Complete", active: false);
        // GameController.Start keeps only the car at index selected_Player - 1 active.
        controller.cars = new[] { Taxi("Taxi 1"), Taxi("Taxi 2"), Taxi("Taxi 3") };

        // Placed at world (0, 0, 20). "enter PickPoint" drives the car here and, because its
        // collider is on, sends the trigger.
        GameObject stop = Marker("Passenger Stop", "PickPoint", 0, 20);
        PassengerGenerator generator = stop.AddComponent<PassengerGenerator>();
        // A hidden holder, so the passenger templates never wake or update. Instantiate copies a
        // template's own active flag, so copies come out active as scene roots.
        Transform prefabs = Make("Prefabs", active: false).transform;
        generator.Passengers = new[] { Passenger("Passenger A", prefabs), Passenger("Passenger B", prefabs) };
        // Local (-4, 0, z) under the stop, so the points sit at world (-4, 0, 19), (-4, 0, 20) and
        // (-4, 0, 21).
        generator.GenerationPoint = new[] { -1, 0, 1 }.Select(z => Make("Generation Point", stop.transform, -4, 0, z).transform).ToArray();
        GameObject station = Marker("Station", "FinishPoint", 20, 20);
        foreach (int z in new[] { -2, 0, 2 })
        {
            // Spots stand at world (24, 0, 18), (24, 0, 20) and (24, 0, 22).
            Make("Station Spot", station.transform, 4, 0, z).AddComponent<FinishPoint>();
        }

        TraficAI traffic = Traffic("Traffic Car", -40, 30, 8);
        // Four tyres at local x ±1 and z ±1.5: both z values for x -1 first, then both for x 1.
        traffic.tyer = new[] { -1, 1 }.SelectMany(x => new[] { -1.5f, 1.5f }.Select(z => Make("Tyre", traffic.transform, x, 0, z).transform)).ToArray();
        TraficAI walker = Traffic("Walker", 30, 10, 1.5f);
        walker.Human = true;

        GameObject character = Make("Character", null, 10, 0, -10);
        character.AddComponent<Animator>();
        character.AddComponent<CapsuleCollider>();
        Make("Body", character.transform).AddComponent<SkinnedMeshRenderer>();
        PickDrop pickDrop = character.AddComponent<PickDrop>();
        pickDrop.leftCamera = Make("Left Camera", active: false);
        pickDrop.rightCamera = Make("Right Camera", active: false);
        pickDrop.pickPoint = Make("Pick Point", null, 14, 0, -6).transform;
        pickDrop.dropPoint = Make("Drop Point", null, 6, 0, -6).transform;
        pickDrop.leftStartPoint = Make("Left Start Point", null, 8, 0, -12).transform;
        pickDrop.rightStartPoint = Make("Right Start Point", null, 12, 0, -12).transform;
        GameObject parked = Make("Parked Car", null, 10, 0, -12, "Car");
        parked.AddComponent<Rigidbody>().isKinematic = true;
        parked.AddComponent<BoxCollider>();
        Make("Drop Point Stand", null, 4, 0, -6, "DropPointStand").AddComponent<BoxCollider>();
        // The side is passed as the text "Left" or "Right".
        MakeButton("Pick Left", () => pickDrop.Pick("Left"));
        MakeButton("Pick Right", () => pickDrop.Pick("Right"));
        MakeButton("Drop Left", () => pickDrop.Drop("Left"));
        MakeButton("Drop Right", () => pickDrop.Drop("Right"));
    }

    static GameObject Taxi(string name)
    {
        GameObject taxi = Make(name, tag: "Player");
        taxi.AddComponent<Rigidbody>();
        PickPassenger pick = taxi.AddComponent<PickPassenger>();
        // These are empty rather than null, so PickPassenger starts with no passengers, finish
        // points or children.
        pick.Children = new List<GameObject>();
        pick.Passenger = new PassengerAnimation[0];
        pick.Points = new FinishPoint[0];
        pick.EntryPoint = Make("Left Door", taxi.transform, -1.5f).transform;
        pick.EntryPoint2 = Make("Right Door", taxi.transform, 1.5f).transform;
        // Three seats at local x -0.5, 0 and 0.5, height 0.5, z -0.5. The lambda's z serves as the
        // x factor.
        pick.SittingPoints = new[] { -1, 0, 1 }.Select(z => Make("Seat", taxi.transform, 0.5f * z, 0.5f, -0.5f).transform).ToArray();
        return taxi;
    }

    /// <summary>
    /// A trigger that the minimap marks.
    /// </summary>
    static GameObject Marker(string name, string tag, float x, float z)
    {
        GameObject marker = Make(name, null, x, 0, z, tag);
        // An enabled BoxCollider, so Enter sends OnTriggerEnter with it.
        marker.AddComponent<BoxCollider>();
        marker.AddComponent<MeshRenderer>();
        marker.AddComponent<bl_MiniMapItem>();
        return marker;
    }

    static GameObject Passenger(string name, Transform holder)
    {
        GameObject passenger = Make(name, holder);
        passenger.AddComponent<PassengerAnimation>().speed = 2;
        passenger.AddComponent<Animator>();
        return passenger;
    }

    /// <summary>
    /// A traffic unit at the first corner of a square route of four waypoints.
    /// </summary>
    static TraficAI Traffic(string name, float x, float size, float speed)
    {
        // The route root sits at (x, 0, -40) with local corners, so the traffic car's size 30 puts
        // them at world x,z (-40, -40), (-10, -40), (-10, -10) and (-40, -10).
        GameObject route = Make(name + " Route", null, x, 0, -40);
        foreach (Vector3 corner in new[] { new Vector3(), new Vector3(size, 0, 0), new Vector3(size, 0, size), new Vector3(0, 0, size) })
        {
            Make("Waypoint", route.transform, corner.x, 0, corner.z);
        }
        // Placed at the route root, which is the first corner.
        TraficAI unit = Make(name, null, x, 0, -40).AddComponent<TraficAI>();
        // CharacterController.Move keeps the unit at height 0 or above.
        unit.gameObject.AddComponent<CharacterController>();
        unit.Points = route;
        unit.wayPoints = new Transform[4];
        unit.tyer = new Transform[0];
        unit.speed = speed;
        unit.rotationSpeed = 5;
        return unit;
    }
}
