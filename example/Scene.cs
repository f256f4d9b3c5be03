// The example's stand-in for the levels' scenes, which are not written: each level's objects are built here in
// code, with the names, tags and references that the scripts read. Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

/// <summary>
/// Holds one built level: the Levels component, the player, car and cutscene parts that commands
/// reach, and a table of named buttons. Load replaces Current, Build fills the fields, Press and
/// Tap route commands to buttons, and Status and Show read the result back as text.
/// </summary>
public class Scene
{
    public int level;
    public bool pc;
    /// <summary>
    /// The Levels component that nearly every other object in the level is wired to; Build creates
    /// it before anything that reads it.
    /// </summary>
    public Levels levels;
    public Player player;
    public FpsWeapons weapons;
    public Transform car;
    public Transform trafficCar;
    public Transform water;
    public GameObject hud;
    /// <summary>
    /// Set only in levels 2 and 5; it stays null in levels 1, 3 and 4.
    /// </summary>
    public GameObject policeThere;
    /// <summary>
    /// Set only in level 4, as partnersWalk is only in level 2; the other levels leave them null.
    /// </summary>
    public CutScene1 kidnap;
    public CutScene2 partnersWalk;
    public lightChange siren;
    /// <summary>
    /// Every officer Officer has made, in the order made, including inactive ones; Status reports
    /// only those active in the hierarchy.
    /// </summary>
    public readonly List<Police> police = new List<Police>();
    /// <summary>Each on-screen button: its object, what pressing it calls and what letting go calls.</summary>
    public readonly Dictionary<string, (GameObject button, Action press, Action release)> buttons =
        new Dictionary<string, (GameObject, Action, Action)>();

    /// <summary>
    /// The scene loaded last. The command loop reads it for each command, so a level loaded by
    /// sceneLoader in the middle of a wait is used from the next command on.
    /// </summary>
    public static Scene Current;

    /// <summary>Builds level 1 to 5 in place of whatever was loaded, as a scene load does.</summary>
    public static Scene Load(int level, bool pc)
    {
        Engine.Clear();
        // A level's request to open a scene by name comes here. The lambda captures pc, so the
        // next level keeps the same control scheme.
        Engine.sceneLoader = name =>
        {
            // "Level3" gives Substring(5) = "3" and loads level 3. The nextLevelName Build sets
            // for level 5 is "Level6", which fails the 1 to 5 check and is only logged.
            if (name.StartsWith("Level") && int.TryParse(name.Substring(5), out int next) && next >= 1 && next <= 5) Load(next, pc);
            else Debug.Log("No scene named " + name + " in this example");
        };
        // Current is replaced before Build runs, so every button lambda built next belongs to the
        // new instance.
        Current = new Scene { level = level, pc = pc };
        Current.Build();
        return Current;
    }

    /// <summary>A button answers only while its object is active and, if it is a Button, interactable.</summary>
    public bool Press(string name, bool down)
    {
        // An unknown name and a button whose own or parent object is inactive both give false,
        // which the command loop reports as not answering.
        if (!buttons.TryGetValue(name, out var b) || !b.button.activeInHierarchy) return false;
        Button button = b.button.GetComponent<Button>();
        // A Button whose interactable flag is off refuses the press or release, even while its
        // object is active.
        if (button != null && !button.interactable) return false;
        (down ? b.press : b.release)?.Invoke();
        return true;
    }

    public bool Tap(string name)
    {
        // Press and release happen within the same command, with no engine frame run between them.
        if (!Press(name, true)) return false;
        // The result of the release is ignored. If the press deactivates the button, Tap still
        // reports true.
        Press(name, false);
        return true;
    }

    /// <summary>
    /// x and z are set before parenting and y is always 0. The active flag is applied last, so a
    /// requested inactive object is still created with the given tag and position.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float z = 0, bool active = true, string tag = null)
    {
        var o = new GameObject(name);
        if (tag != null) o.tag = tag;
        o.transform.position = new Vector3(x, 0, z);
        o.transform.SetParent(parent);
        o.SetActive(active);
        return o;
    }

    static T With<T>(GameObject o) where T : Component, new() => o.AddComponent<T>();

    /// <summary>
    /// Used with both CapsuleCollider and SphereCollider. Only the radius is set.
    /// </summary>
    static T Collide<T>(GameObject o, float radius) where T : Collider, new()
    {
        T c = o.AddComponent<T>();
        c.radius = radius;
        return c;
    }

    /// <summary>
    /// A screen object carries an Animator whose "PauseFarword" bool Status reads to tell whether
    /// the complete or failed screen is up.
    /// </summary>
    static Animator Screen(string name, Transform parent = null) => With<Animator>(Make(name, parent));

    /// <summary>
    /// The name is the key Press and Tap look up. A second button with the same name would replace
    /// the first entry, so names must be unique across the HUD.
    /// </summary>
    GameObject Button(string name, Transform parent, Action press, Action release = null, bool active = true)
    {
        GameObject o = Make(name, parent, active: active);
        With<Image>(o);
        With<Button>(o);
        buttons[name] = (o, press, release);
        return o;
    }

    static Text Label(string name, Transform parent) => With<Text>(Make(name, parent));

    /// <summary>
    /// Reads buttons["Objective"] and player, so it must run after the HUD and the player are
    /// built. reach is the distance within which an objective target shows that button.
    /// </summary>
    Transform Target(string name, float x, float z, bool active, bool objective, float reach, float runX, float runZ)
    {
        GameObject o = Make(name, null, x, z);
        var t = With<Objectives>(o);
        t.Objective = objective;
        t.ObjectiveUI = buttons["Objective"].button;
        t.sprite = new Sprite { name = name + "Sprite" };
        t.player = player.transform;
        t.distance = reach;
        t.shootSound = new AudioClip();
        // runPoint is a separate root object, not a child, so it stays put while the target runs
        // toward it.
        t.runPoint = Make(name + "RunPoint", null, runX, runZ).transform;
        With<AudioSource>(o).enabled = false;
        With<Animator>(o);
        With<NavMeshAgent>(o).speed = 3;
        Collide<CapsuleCollider>(o, 0.5f);
        Make(name + "Marker", o.transform);
        // Components are added while the object is active, and the requested active state is
        // applied only at the end.
        o.SetActive(active);
        return o.transform;
    }

    /// <summary>
    /// Needs player and levels already set. Patrol points lie 5 units either side on x, so Police1
    /// at (10, 30) patrols between (5, 30) and (15, 30).
    /// </summary>
    Police Officer(string name, Transform parent, float x, float z, bool active)
    {
        GameObject o = Make(name, parent, x, z);
        With<NavMeshAgent>(o).speed = 4;
        With<Animator>(o);
        Collide<CapsuleCollider>(o, 1f);
        var p = With<Police>(o);
        p.HashString = new[] { "Patrol", "Hit", "Idle", "Action", "Walk", "Aim", "Die", "Move", "Run", "Shoot" };
        // One slot for each of the ten names in HashString, left at zero here.
        p.HashIDs = new int[10];
        p.PatrollingPoints = new[] { Make(name + "PointA", null, x - 5, z).transform, Make(name + "PointB", null, x + 5, z).transform };
        p.IdleTime = 2;
        p.TurnTime = 1;
        p.directionSpeed = 30;
        p.player = player.transform;
        p.distanceFromPlayer = 8;
        p.gunSparkTime = 0.1f;
        // A muzzle flash child that starts inactive.
        p.Spark = Make(name + "Spark", o.transform, active: false);
        p.health = 3;
        p.shootSound = new AudioClip();
        p.dieSound = new AudioClip();
        // All officers share the level's single AudioSource object rather than having their own.
        p.audioSource = levels.audioSource;
        GameObject col = Make(name + "Col", o.transform);
        // A sphere of radius 20 on a child object, created disabled.
        Collide<SphereCollider>(col, 20).enabled = false;
        p.col = col.transform;
        p.levelObjectives = levels.transform;
        o.SetActive(active);
        // Added whether active or not, so inactive reserves also appear in police.
        police.Add(p);
        return p;
    }

    lightChange Siren(string name, float x, float z, bool active)
    {
        GameObject o = Make(name, null, x, z);
        var l = With<lightChange>(o);
        // The lights get the siren's own x and z. Because position is set before parenting, they
        // sit exactly on it.
        l.light1 = Make(name + "Light1", o.transform, x, z);
        l.light2 = Make(name + "Light2", o.transform, x, z);
        o.SetActive(active);
        return l;
    }

    /// <summary>
    /// The order matters. Levels comes first. The HUD comes before Target reads the Objective
    /// button. The player comes before targets and officers. Button lambdas that use player and
    /// weapons are safe before those fields are set, because the fields are read only when a button
    /// is pressed.
    /// </summary>
    void Build()
    {
        GameObject levelsObject = Make("Levels");
        levels = With<Levels>(levelsObject);
        levels.adCallerScript = With<AdsManager>(Make("AdsManager"));
        // The level number is used directly as the enum's underlying value.
        levels.levelState = (Levels.LevelState)level;
        // Only level 1 starts with an objective state set; every other level starts EMPTY.
        levels.levelObjectivsState = level == 1 ? Levels.LevelObjectivsState.OBJECTIVE1 : Levels.LevelObjectivsState.EMPTY;
        GameObject audio = Make("AudioSource");
        With<AudioSource>(audio);
        levels.audioSource = audio.transform;
        levels.objectiveSound = new AudioClip();
        levels.shootSound = new AudioClip();
        levels.ObjectiveString = "Objective complete";
        levels.DisableTime = 1;
        levels.cctvBreakTime = 2;
        levels.distanceFromCar = 40;
        levels.nextLevelName = "Level" + (level + 1);
        levels.sprite = new Sprite { name = "CarTargetSprite" };

        // The HUD and the screens.
        hud = Make("UI");
        levels.UI = hud;
        // Each HUD button's press calls straight into the script that owns the action.
        Button("Pause", hud.transform, () => levels.Pause());
        Button("Objective", hud.transform, () => levels.Objectives(), active: false);
        // The car button starts active only in levels 2 and 3.
        levels.NeerToCar = Button("Car", hud.transform, () => levels.PcControllerGetInCar(), active: level == 2 || level == 3);
        // Aim toggles both the player and the camera. MainCamera flips its view point on each
        // call, so a second tap returns it to third person.
        GameObject aim = Button("Aim", hud.transform, () => { player.SwitchToFirstPerson(); player.mainCam.GetComponent<MainCamera>().SwitchToFirstPerson(); });
        // Shoot has separate down and up actions, so "down Shoot" and "up Shoot" hold and release
        // fire.
        Button("Shoot", hud.transform, () => weapons.ShootPointerDown(), () => weapons.ShootPointerUp());
        GameObject reload = Button("Reload", hud.transform, () => weapons.ReloadPointerDown());
        Button("Jump", hud.transform, () => player.Jump());
        // All four direction buttons share FpsUpIDLE as their release action.
        Button("FpsUp", hud.transform, () => player.FpsUpEnable(), () => player.FpsUpIDLE());
        Button("FpsDown", hud.transform, () => player.FpsDownEnable(), () => player.FpsUpIDLE());
        Button("FpsLeft", hud.transform, () => player.FpsLeftEnable(), () => player.FpsUpIDLE());
        Button("FpsRight", hud.transform, () => player.FpsRightEnable(), () => player.FpsUpIDLE());
        levels.txtTimer = Label("Timer", hud.transform);
        levels.txtObjective = Label("ObjectiveText", hud.transform);
        levels.pauseMenu = Screen("PauseMenu").transform;
        levels.MissionComplete = Screen("MissionComplete").transform;
        // Next lives under the MissionComplete screen, so Press answers only while that screen's
        // object is active.
        Button("Next", levels.MissionComplete, () => levels.nextLevel());
        levels.MissionFailed = Screen("MissionFailed").transform;
        levels.MessageObjectiveComplete = Screen("MessageObjectiveComplete").transform;
        levels.Laoding = Make("Loading", active: false);
        levels.RCCCanvas = Make("RCCCanvas");
        // A second route to Levels.Objectives, kept under RCCCanvas and inactive at the start.
        levels.UIobjective = Button("UIobjective", levels.RCCCanvas.transform, () => levels.Objectives(), active: false).transform;
        levels.RCCNavigator = Make("RCCNavigator");
        levels.miniMap = Make("MiniMap").transform;
        levels.MiniMapCar = Make("MiniMapCar", levels.miniMap, active: false);
        levels.MiniMapGanstar = Make("MiniMapGanstar", levels.miniMap);
        levels.TP = new GameObject[5];
        for (int i = 0; i < 5; i++) levels.TP[i] = Make("TP" + i);

        // The player, with its view points, gun and briefcase.
        GameObject gangstar = Make("Gangstar", tag: "Player");
        player = With<Player>(gangstar);
        With<Animator>(gangstar);
        var hash = With<HashID>(gangstar);
        hash.HashStrings = new[] { "Speed", "Direction", "Fps", "FpsOn", "Die", "Jump", "TrafficHit" };
        // Seven slots, one for each name in HashStrings.
        hash.HashId = new int[7];
        With<MSPFpsme>(gangstar).sensitivity = 1;
        var mouseLook = With<MouseLook>(gangstar);
        mouseLook.axes = MouseLook.RotationAxes.MouseX;
        // MouseLook turns only the X axis and starts disabled; MSPFpsme does the turning while
        // first person is active.
        mouseLook.enabled = false;
        weapons = With<FpsWeapons>(gangstar);
        With<Rigidbody>(gangstar);
        Collide<CapsuleCollider>(gangstar, 1.2f);
        levels.player = gangstar.transform;
        levels.Arrow = Make("Arrow", gangstar.transform).transform;
        Transform thirdPerson = Make("ThirdPersonPoint", gangstar.transform).transform;
        Transform firstPerson = Make("FirstPersonPoint", gangstar.transform).transform;
        // Gangstar sits at the origin, so these are also world positions. The third-person point
        // is 2 up and 4 behind, and MainCamera copies the chosen point's position and rotation
        // every frame.
        firstPerson.position = new Vector3(0, 0.5f, 0.5f);
        thirdPerson.position = new Vector3(0, 2, -4);

        GameObject cameraObject = Make("MainCamera");
        var mainCamera = With<MainCamera>(cameraObject);
        mainCamera.thirdPersonPoint = thirdPerson;
        mainCamera.firstPersonPoint = firstPerson;
        With<AudioListener>(cameraObject);
        levels.mainAudioSourcePlayer = cameraObject.transform;

        // The player, Levels and FpsWeapons all play through the same AudioSource object.
        player.audioSource = audio.transform;
        player.shootSound = new AudioClip();
        player.SpeedDevision = 10;
        player.directionSpeed = 20;
        player.IncreamentYValue = 90;
        player.fpsPlayerSpeed = 20;
        player.Health = 100;
        player.HealthImage = new Image[10];
        // Ten bars. Status reports how many are still enabled.
        for (int i = 0; i < 10; i++) player.HealthImage[i] = With<Image>(Make("HealthBar" + i, hud.transform));
        player.HealthPercentTxt = Label("Health", hud.transform);
        player.HealthPercentTxt.text = "100%";
        player.BlinkingBar = With<Image>(Make("BlinkingBar", hud.transform));
        With<Animator>(player.BlinkingBar.gameObject);
        player.currentLevel = levelsObject.transform;
        player.isPCControllers = pc;
        player.mainCam = cameraObject.transform;
        // The gun is usable only in levels 2 and 5.
        player.isGunUseLevel = level == 2 || level == 5;
        player.SwitchCam = true;
        player.UI = hud;
        player.jumpForce = 5;
        player.TrafficHitDelay = 2;

        GameObject gun = Make("Gun", gangstar.transform);
        With<Animator>(gun);
        // A single weapon. Its hash names follow the Weapons layout, [0] "Fire" and [1] "Reload",
        // and its 30 bullets match the label text set below.
        weapons.WeaponList = new[] { new Weapons {
            Weapon = gun, Muzzle = Make("Muzzle", gun.transform, active: false),
            shootSound = new AudioClip(), ReloadSound = new AudioClip(), ReloadTime = 2, bulletperClip = 30,
            HashStrings = new[] { "Fire", "Reload" }, HashId = new int[2] } };
        // The crosshair ray starts at the main camera and reaches 100 units.
        weapons.crosshair = new Crosshair { aim = cameraObject.transform, range = 100 };
        weapons.audioSource = audio.transform;
        weapons.fpsFireState = FpsWeapons.FpsFireState.EMPTY;
        weapons.boolDelay = true;
        weapons.delayTime = 0.2f;
        weapons.txtBullet = Label("Bullets", hud.transform);
        weapons.txtBullet.text = "30";
        // FpsWeapons gets the Button components of Aim and Reload, not their objects.
        weapons.aim = aim.GetComponent<Button>();
        weapons.Reload = reload.GetComponent<Button>();

        // The car, its camera and the switch between walking and driving.
        GameObject carObject = Make("Car1", null, 4, level == 1 ? 30 : level == 4 ? 25 : 0, tag: "Car");
        car = carObject.transform;
        With<RCCCarControllerV2>(carObject).enabled = false;
        With<Rigidbody>(carObject);
        Collide<SphereCollider>(carObject, 2);
        levels.car = car;
        levels.CarArrow = Make("CarArrow", car).transform;
        // Starts inactive. ChangeToCar's first useCar sets inCar true, which hides the player and
        // the player camera and turns this camera on.
        GameObject carCamera = Make("RCCCamera", car, active: false);
        With<AudioListener>(carCamera);
        levels.mainAudioSourceCar = carCamera.transform;
        GameObject change = Make("ChangeToCar");
        var changeToCar = With<ChangeToCar>(change);
        // Only level 4 sets isCar.
        changeToCar.isCar = level == 4;
        changeToCar.player = gangstar;
        changeToCar.car = car;
        changeToCar.playerCamera = cameraObject;
        changeToCar.carCamera = carCamera;
        levels.changeToCar = change.transform;

        // Traffic that knocks the player down, water that drowns, a siren on a parked police car.
        GameObject traffic = Make("TrafficCar", null, -30, -5, tag: "TrafficHit");
        // A yaw of 90 turns Traffic's local forward move toward +x. At speed 3 from x = -30, it
        // reaches x = 0 after 10 seconds of frames, 5 units south of where the player starts.
        traffic.transform.eulerAngles = new Vector3(0, 90, 0);
        With<Traffic>(traffic).speed = 3;
        Collide<SphereCollider>(traffic, 1.5f);
        trafficCar = traffic.transform;
        levels.Traffic = traffic;
        GameObject waterObject = Make("Water", null, -60, 0, tag: "Water");
        With<Water>(waterObject).levels = levelsObject.transform;
        // A sphere of radius 10 around x = -60.
        Collide<SphereCollider>(waterObject, 10);
        water = waterObject.transform;
        siren = Siren("PoliceSiren", 20, -10, true);
        levels.policeSiren = siren.gameObject;

        if (level == 1)
        {
            // Only Target1 starts active and as an objective; the other three start hidden. The
            // last one answers from 8 units away.
            levels.Target = new[] {
                Target("Target1", 0, 10, true, true, 3, 10, 10),
                Target("Target2", 0, 20, false, false, 3, -10, 20),
                Target("Target3", 0, 30, false, false, 3, -10, 30),
                Target("Target4", 0, 90, false, false, 8, 0, 90) };
        }
        else if (level == 2)
        {
            // Bank and Hideout start active, and only Bank is an objective. Garage and Safehouse
            // start hidden.
            levels.Target = new[] {
                Target("Bank", 0, 10, true, true, 3, 0, 10),
                Target("Hideout", 0, -40, true, false, 3, 0, -40),
                Target("Garage", 0, 60, false, false, 8, 0, 60),
                Target("Safehouse", 0, 90, false, false, 8, 0, 90) };
            levels.partner1 = Make("Partner1", null, 2, 8);
            levels.partner2 = Make("Partner2", null, -2, 8);
            foreach (GameObject partner in new[] { levels.partner1, levels.partner2 })
            {
                With<Animator>(partner);
                // rob is true, so each partner's Update sets the Animator's "Rob" bool on every
                // frame.
                With<Partner>(partner).rob = true;
            }
            levels.partner1Pos = Make("Partner1Pos", null, 2, 0).transform;
            levels.partner2Pos = Make("Partner2Pos", null, -2, 0).transform;
            GameObject walk = Make("PoliceCutScene", active: false);
            partnersWalk = With<CutScene2>(walk);
            // The actors start at (30, 0) and (32, 0), the same spots as PartnerPlace1 and
            // PartnerPlace2 that setPertnersPos moves them to.
            partnersWalk.partner1 = Make("PartnerActor1", walk.transform, 30, 0).transform;
            partnersWalk.partner2 = Make("PartnerActor2", walk.transform, 32, 0).transform;
            partnersWalk.speed = 0.05f;
            partnersWalk.CutSceneTime = 3;
            levels.policeCuteScene = walk;
            changeToCar.partner1 = partnersWalk.partner1;
            changeToCar.partner2 = partnersWalk.partner2;
            changeToCar.partner1Pos = Make("PartnerPlace1", null, 30, 0).transform;
            changeToCar.partner2Pos = Make("PartnerPlace2", null, 32, 0).transform;
            levels.policeCarsCutScene = Make("PoliceCarsCutScene", active: false);
            levels.policeAction = Screen("PoliceAction").transform;
            levels.policeActionCamera = Make("PoliceActionCamera", active: false);
            levels.CCTV = Make("CCTV", active: false);
            levels.CCTVConvas = Make("CCTVCanvas", active: false);
            // PoliceThere starts inactive. Police1 and Police2 are active themselves but inactive
            // in the hierarchy, so Status lists no officers until their parent is switched on.
            policeThere = Make("PoliceThere", active: false);
            Officer("Police1", policeThere.transform, 10, 30, true);
            Officer("Police2", policeThere.transform, -10, 30, true);
            // Police3 and Police4 are also inactive themselves, so they stay hidden even after
            // PoliceThere is activated.
            levels.policeRef = new[] {
                Officer("Police3", policeThere.transform, 0, 40, false).transform,
                Officer("Police4", policeThere.transform, 5, 40, false).transform };
            levels.PoliceThere = policeThere;
        }
        else if (level == 3)
        {
            levels.Target = new[] {
                Target("Briefcase", 0, 10, true, true, 3, 0, 10),
                Target("Buyer", 20, 30, false, false, 3, 20, 30),
                Target("Hideout", 0, 60, false, false, 8, 0, 60) };
            levels.objective1Briefcase = Make("Objective1Briefcase", null, 0, 10);
            // The second briefcase waits, inactive, at the Buyer's spot (20, 30). The player's own
            // briefcase is a hidden child of the player.
            levels.objective2Briefcase = Make("Objective2Briefcase", null, 20, 30, false);
            levels.playerBriefcase = Make("PlayerBriefcase", gangstar.transform, active: false);
        }
        else if (level == 4)
        {
            levels.Target = new[] {
                Target("Victim", 0, 15, true, true, 3, 0, 25),
                Target("Hideout", 0, 150, false, false, 8, 0, 150) };
            GameObject block = Make("Block", null, 4, 40);
            With<Block>(block).levels = levelsObject.transform;
            // Block hides or shows GetChild(0), so Barrier must stay its first child. It is 15
            // units ahead of the level 4 car, on the same x.
            Make("Barrier", block.transform);
            GameObject pursue = Make("PolicePursue", active: false);
            // Both pursuit cars are inactive under an inactive parent, which the cutscene receives
            // as policePursue.
            levels.policePursue = new[] { Make("PursuitCar1", pursue.transform, 10, 60, false), Make("PursuitCar2", pursue.transform, 10, 120, false) };
            GameObject cutScene = Make("KidnapCutScene", active: false);
            kidnap = With<CutScene1>(cutScene);
            kidnap.gangstar = Make("GangstarActor", cutScene.transform, -2, 20).transform;
            kidnap.kidnaped = Make("VictimActor", cutScene.transform, 2, 20).transform;
            kidnap.ChangeToCar = change.transform;
            kidnap.oGangstar = gangstar;
            kidnap.oUI = hud;
            // The kidnapped person's object is Target[0], the Victim, so levels.Target must be
            // assigned before this line.
            kidnap.oKidnaped = levels.Target[0].gameObject;
            kidnap.policeCar = Make("PoliceCar", null, 0, -20, false).transform;
            kidnap.policeCarCam = Make("PoliceCarCamera", active: false);
            kidnap.policeSiren = Siren("PoliceCarSiren", 0, -20, false).gameObject;
            kidnap.speed = 0.05f;
            kidnap.CutSceneTime = 2;
            kidnap.car = car;
            kidnap.scene1 = Make("Scene1Camera", null, 0, 10, false).transform;
            kidnap.policePursue = pursue;
            kidnap.policePursueSpeed = 0.1f;
            kidnap.block = block.transform;
            kidnap.ObjectiveUI = buttons["Objective"].button;
            GameObject interceptor = Make("Interceptor", null, -20, 0);
            With<Traffic>(interceptor).speed = 8;
            // Traffic moves only while enabled, so the interceptor waits at (-20, 0) until
            // something enables it. At yaw 0 it would then head toward +z at 8 units per second.
            interceptor.GetComponent<Traffic>().enabled = false;
            kidnap.Interceptor = interceptor.transform;
            kidnap.RccCamera = carCamera;
            kidnap.RccConvas = levels.RCCCanvas;
            kidnap.carDirectionalLight = Make("CarDirectionalLight", active: false);
            levels.kidnapCutScene = cutScene;
        }
        else
        {
            // Load accepts only 1 to 5, so this branch builds level 5. Both targets start active,
            // and Hideout is the objective.
            levels.Target = new[] {
                Target("PoliceStation", 0, 20, true, false, 3, 0, 20),
                Target("Hideout", 0, 80, false, true, 8, 0, 80) };
            // Unlike level 2, PoliceThere starts active here, so Police1 and Police2 are live from
            // the first frame.
            policeThere = Make("PoliceThere");
            Officer("Police1", policeThere.transform, 8, 30, true);
            Officer("Police2", policeThere.transform, -8, 30, true);
            levels.policeRef = new[] { Officer("Police3", policeThere.transform, 0, 40, false).transform };
            levels.PoliceThere = policeThere;
        }
    }

    /// <summary>One line of what the screen shows, then the officers, the health bars and the saved prefs.</summary>
    public string Status()
    {
        var shown = new List<string>();
        // Lists every registered button whose object is active in the hierarchy, whether or not it
        // is interactable.
        foreach (var b in buttons) if (b.Value.button.activeInHierarchy) shown.Add(b.Key);
        // Each screen appears only when its flag or its Animator's "PauseFarword" bool is true;
        // with none, the line shows " none".
        string screens = (levels.isPause ? " pause" : "")
            + (levels.MissionComplete.GetComponent<Animator>().GetBool("PauseFarword") ? " complete" : "")
            + (levels.MissionFailed.GetComponent<Animator>().GetBool("PauseFarword") ? " failed" : "");
        var officers = new List<string>();
        foreach (Police p in police)
            if (p.gameObject.activeInHierarchy) officers.Add(p.name + " " + p.transform.position + " health " + p.health);
        int bars = 0;
        // Counts the health bars still enabled, from 0 to 10.
        foreach (Image bar in player.HealthImage) if (bar.enabled) bars++;
        var saved = new List<string>();
        foreach (var pref in PlayerPrefs.values) saved.Add(pref.Key + "=" + pref.Value);
        // Fourteen fields in one line: the level, the HUD texts, positions, whether the player is
        // in the car, the screens, the active buttons, the active officers and the saved prefs.
        return string.Format("level {0} {1} | timer {2} | objective \"{3}\" | health {4} | health bars {5} | bullets {6} | player {7} car {8} {9} | screens:{10} | buttons: {11} | police: {12} | saved: {13}",
            level, levels.levelObjectivsState, levels.txtTimer.text, levels.txtObjective.text, player.HealthPercentTxt.text, bars,
            weapons.txtBullet.text, player.transform.position, car.position, levels.isInCar ? "in car" : "on foot",
            screens == "" ? " none" : screens, string.Join(" ", shown),
            officers.Count == 0 ? "none" : string.Join(", ", officers), saved.Count == 0 ? "none" : string.Join(" ", saved));
    }

    /// <summary>One line for each object of that name: active or not, its position and its yaw in whole degrees.</summary>
    public static List<string> Show(string name)
    {
        var lines = new List<string>();
        // Matches exact names over every object the engine holds, active or not, so objects
        // sharing a name each get a line.
        foreach (GameObject o in Engine.Objects)
            if (o.name == name)
                lines.Add(string.Format("{0} {1} {2} facing {3}", name, o.activeInHierarchy ? "active" : "inactive",
                    o.transform.position, Math.Round(o.transform.eulerAngles.y) % 360));
        // Even when nothing matches, the list still holds one line, so the caller always prints
        // something.
        if (lines.Count == 0) lines.Add("(no object named " + name + ")");
        return lines;
    }
}
