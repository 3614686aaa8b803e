/*
 * Builds a playable level in code by creating each game object, adding its components and wiring
 * the references between them. Load chooses what to build from a scene name; for a level it stores
 * the result in Current and calls Begin. Build makes the player, the HUD, the managers, the three
 * people and an inactive result screen. Person, Path and Waypoint assemble the people and their
 * routes. Make, Label and Panel are the small constructors that everything else goes through.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One level as its scene holds it, built in code since scenes are not written here: the camera,
/// the player, the HUD, the managers, the people and the result screen, each field set as the scene
/// sets it. Load is the engine's scene loader for the level, the loading scene and the menu.
/// </summary>
public class Level {
    /// <summary>
    /// The level built by the last Load of a level scene, or null until one is built; Program reads
    /// it for every command.
    /// </summary>
    public static Level Current;

    public PlayerScript player;
    public HudScript hud;
    public LevelData data;
    public LevelSwitchHandler switchHandler;
    public SlowMotionManager slowMotion;
    public LevelCompleteFailScript continueButton;
    public EnemySpawnManager spawnManager;
    public LevelWinFail resultScreen;

    /// <summary>Builds the scene of that name; the menu is not part of this code, so it only says so.</summary>
    public static void Load (string name) {
        // Only these two names are special; any other name, such as "Level1", builds the same
        // level below.
        if (name == "LoadingScene") {
            Make("Loading").AddComponent<SwitchScreenScript>();
        } else if (name == "Menu") {
            Debug.Log("Menu scene loaded");
        } else {
            // Current is assigned before Begin runs, so anything reached from Begin can already
            // see the new level.
            Current = Build();
            Current.Begin();
        }
    }

    /// <summary>Sets the mission's details as the briefing does, places the player and starts the mission.</summary>
    public void Begin () {
        // These are the values that Constants.getLevelCash and getLevelKP return for this mission.
        Constants.CashReward = 500;
        Constants.Level_XP = 20;
        // The starting position is set before movement starts.
        switchHandler.setStartingPosition();
        switchHandler.startMovement();
    }

    public PrisonerBehaviour Person (string name) {
        // Returns the first entry of spawnManager.enemies with that exact name, in array order, or
        // null when no entry matches; Program.Shoot relies on that null.
        return spawnManager.enemies.Where(e => e.name == name).Select(e => e.GetComponent<PrisonerBehaviour>()).FirstOrDefault();
    }

    public static Level Build () {
        Level level = new Level();
        // The camera and the gun are children of the player object, so they move with it.
        GameObject player = Make("Player");
        Make("Main Camera", player.transform).AddComponent<Camera>().tag = "MainCamera";
        GameObject gun = Make("Gun", player.transform);
        gun.AddComponent<Animator>();
        player.AddComponent<GunHanddle>().CurrentGun = gun;
        level.player = player.AddComponent<PlayerScript>();
        level.player.controlScript = player.AddComponent<MouseLook>();

        GameObject hud = Make("HUD");
        // The chained assignment gives the level and the player the same HudScript;
        // PlayerScript.DamageHealth calls hud.lvlComplete, so the player's reference has to be
        // set.
        level.hud = level.player.hud = hud.AddComponent<HudScript>();
        GameObject hudItems = Make("HudItems", hud.transform);
        Make("GameManager").AddComponent<GameManager>().fpsController = player;
        SoundManager sounds = Make("Sounds").AddComponent<SoundManager>();
        // All four sounds are separate AudioSource components on the one Sounds object.
        sounds.Fire = sounds.gameObject.AddComponent<AudioSource>();
        sounds.SillyLaugh = sounds.gameObject.AddComponent<AudioSource>();
        sounds.AlienKeepingHostage = sounds.gameObject.AddComponent<AudioSource>();
        sounds.SlowMo = sounds.gameObject.AddComponent<AudioSource>();
        level.slowMotion = Make("SlowMotion").AddComponent<SlowMotionManager>();
        // The breather bar sits under HudItems, and HudItems is later handed to the result screen
        // as its HUD group.
        level.slowMotion.BreatherBar = Make("BreatherBar", hudItems.transform).AddComponent<Image>();
        level.continueButton = Make("ContinueButton").AddComponent<LevelCompleteFailScript>();
        Sniper3DEnemyHandler enemyHandler = Make("EnemyHandler").AddComponent<Sniper3DEnemyHandler>();
        enemyHandler.player = level.player;
        // The number 2 matches the people below: of Walker, Shooter and Civilian, only the first
        // two are not civilians, and EnemySpawnManager counts only those.
        enemyHandler.totalEnemies = 2;
        level.data = Make("LevelData").AddComponent<LevelData>();

        level.switchHandler = Make("LevelSwitchHandler").AddComponent<LevelSwitchHandler>();
        level.switchHandler.player = level.player;
        level.switchHandler.hud = level.hud;
        level.switchHandler.lvlData = level.data;
        // Each mission type gets a one-element array of start points.
        level.switchHandler.SADstartingPos = new[] { Make("SAD start", null, new Vector3(0, 10, 0)).transform };
        level.switchHandler.PABstartingPos = new[] { Make("PAB start", null, new Vector3(0, 2, 20)).transform };
        // The PAB start also faces 30 degrees around the vertical axis.
        level.switchHandler.PABstartingPos[0].eulerAngles = new Vector3(0, 30, 0);

        // Walker stops 2 seconds at each of three points in turn: wave, talk, then none.
        PrisonerBehaviour walker = Person("Walker", new Vector3(-6, 0, 44), Path("Walker path",
            Waypoint(new Vector3(-6, 0, 60), 2f, Point.Anim.WAVE), Waypoint(new Vector3(6, 0, 60), 2f, Point.Anim.TALK),
            Waypoint(new Vector3(0, 0, 48), 2f, Point.Anim.NONE)));
        PrisonerBehaviour shooter = Person("Shooter", new Vector3(12, 0, 60), Path("Shooter path",
            Waypoint(new Vector3(12, 0, 62), 5f, Point.Anim.IDLELOOKAROUND)));
        // Only the shooter is given shooting settings: 10 damage, a shoot point, a fire sound and
        // a muzzle flash.
        shooter.canShoot = true;
        shooter.shootDamage = 10f;
        shooter.ShootPoint = Waypoint(new Vector3(12, 0, 51), 1000f, Point.Anim.NONE);
        shooter.fireSound = shooter.gameObject.AddComponent<AudioSource>();
        shooter.MuzzleFlash = Make("MuzzleFlash", shooter.transform, new Vector3(12.3f, 1.5f, 60.5f));
        GameObject smoke = Make("Muzzle smoke");
        smoke.AddComponent<ParticleSystem>();
        // The smoke effect starts inactive and is reached only through the MultiShooter's effects
        // array.
        smoke.SetActive(false);
        Make("Shooter effects", shooter.transform).AddComponent<MultiShooter>().effects = new[] { smoke };
        PrisonerBehaviour civilian = Person("Civilian", new Vector3(-12, 0, 52), Path("Civilian path",
            Waypoint(new Vector3(-12, 0, 54), 10f, Point.Anim.CONVERSATION)));
        // The chained assignment marks both components; EnemySpawnManager reads the DamageManager
        // flag, so the civilian is neither counted nor watched for death.
        civilian.isCivilian = civilian.GetComponent<DamageManager>().isCivilian = true;
        // The civilian's panic point arrives with the MALERUN transition and plays SCARED.
        civilian.PanicPoint = Waypoint(new Vector3(-35, 0, 52), 1000f, Point.Anim.SCARED, Point.Transition.MALERUN);
        level.spawnManager = Make("EnemySpawnManager").AddComponent<EnemySpawnManager>();
        // This order decides both which person wins a name lookup in Person and the order of lines
        // in Program's status output.
        level.spawnManager.enemies = new[] { walker.gameObject, shooter.gameObject, civilian.gameObject };
        // The switch handler is given the same spawn manager that the level keeps.
        level.switchHandler.levelSpawnManager = level.spawnManager;

        GameObject screen = Make("LevelWinFail");
        // The screen is deactivated before its components and children are added, so it stays
        // hidden until HudScript.lvlComplete activates it.
        screen.SetActive(false);
        LevelWinFail result = level.resultScreen = screen.AddComponent<LevelWinFail>();
        // The HUD holds the screen object itself, which is the object lvlComplete activates.
        level.hud.levelWinFail = screen;
        result.CashReward = Label("CashReward", screen);
        result.TimeBonusText = Label("TimeBonus", screen);
        result.AccuracyText = Label("Accuracy", screen);
        result.HeadShots = Label("HeadShots", screen);
        result.TotalReward = Label("TotalReward", screen);
        result.TotalRewardGems = Label("TotalRewardGems", screen);
        result.Message = Label("Message", screen);
        result.totalKP = Label("TotalKP", screen);
        result.connectingScreenTxt = Label("Connecting", screen);
        result.WinTitle = Make("WinTitle", screen.transform);
        result.LoseTitle = Make("LoseTitle", screen.transform);
        result.MenuButton = Make("MenuButton", screen.transform);
        result.rewardedADBtn = Make("RewardedAdButton", screen.transform);
        result.bgscreenWin = Make("WinBackground", screen.transform);
        result.bgscreenFail = Make("FailBackground", screen.transform);
        result.WinContextComponents = new[] { Make("WinContext", screen.transform).transform };
        result.FailContextComponents = new[] { Make("FailContext", screen.transform).transform };
        result.HudItems = hudItems;
        result.GameItems = Make("GameItems");
        // Each panel starts at the given offset and has a single target with the same x and zero y
        // and z; for example, MainScreen slides from (0, -600, 0) up to (0, 0, 0).
        result.MainScreen = Panel("MainScreen", screen, new Vector3(0, -600, 0));
        result.BottomArea = Panel("BottomArea", screen, new Vector3(0, -200, 0));
        result.retryOnlyDialouge = Panel("RetryOnlyDialogue", screen, new Vector3(0, -600, 0));
        result.MissionCash = Panel("MissionCash", screen, new Vector3(-100, 0, 0));
        result.TimeBonusCash = Panel("TimeBonusCash", screen, new Vector3(-100, -40, 0));
        result.AccuracyCash = Panel("AccuracyCash", screen, new Vector3(-100, -80, 0));
        result.HeadShotCash = Panel("HeadShotCash", screen, new Vector3(-100, -120, 0));
        return level;
    }

    /// <summary>The gaits whose clips move the body, in units a second; every other State's clip is still.</summary>
    static readonly Point.Transition[] WalkingGaits = { Point.Transition.WALKING, Point.Transition.FEMALEWALK, Point.Transition.BriefCaseWalk,
        Point.Transition.SNEAK, Point.Transition.CAUTIOUSWALK, Point.Transition.CLIMBING, Point.Transition.DRAGBODY,
        Point.Transition.FATMANWALK, Point.Transition.THIEFWALK, Point.Transition.WALKONROPE };
    /// <summary>
    /// The numbers are animator State values, because Point.Transition numbers match them.
    /// </summary>
    static readonly Point.Transition[] RunningGaits = { Point.Transition.RUNNING, Point.Transition.FEMALERUN, Point.Transition.FREAKOUT };
    /// <summary>
    /// Walking clips move 1 unit a second and running clips 3.
    /// </summary>
    const float WalkingClipSpeed = 1f, RunningClipSpeed = 3f;

    /// <summary>
    /// A person as the level's prefabs hold one, inactive until spawned: health, hit box, capsule,
    /// navigation agent, an animated body whose gaits move it, and the point its indicator aims at.
    /// </summary>
    public static PrisonerBehaviour Person (string name, Vector3 position, GameObject path) {
        GameObject person = Make(name, null, position);
        // People start inactive; EnemySpawnManager.startSpawning activates them.
        person.SetActive(false);
        person.AddComponent<DamageManager>();
        person.AddComponent<EnemyScript>();
        person.AddComponent<CapsuleCollider>();
        person.AddComponent<NavMeshAgent>();
        Animator body = Make("Body", person.transform, position).AddComponent<Animator>();
        foreach (Point.Transition gait in WalkingGaits) {
            // The array is indexed by the transition's number; for example, WALKING is 2, so
            // clipSpeeds[2] becomes 1, and RUNNING, FEMALERUN and FREAKOUT (3, 6 and 7) become 3.
            body.clipSpeeds[(int)gait] = WalkingClipSpeed;
        }
        foreach (Point.Transition gait in RunningGaits) {
            body.clipSpeeds[(int)gait] = RunningClipSpeed;
        }
        // A child named by PointerTargetTag sits 1.7 units above the person's position, as the
        // point the indicator aims at.
        Make(PrisonerBehaviour.PointerTargetTag, person.transform, position + new Vector3(0, 1.7f, 0));
        PrisonerBehaviour behaviour = person.AddComponent<PrisonerBehaviour>();
        behaviour.TargetGO = path;
        behaviour.isShowIndicator = true;
        behaviour.Indicator = new Texture();
        behaviour.IndicatorDimension = new Vector2(32, 32);
        return behaviour;
    }

    /// <summary>A path: an object whose children hold its points, in order.</summary>
    public static GameObject Path (string name, params Point[] points) {
        GameObject path = Make(name);
        foreach (Point point in points) {
            // Reparenting in argument order adds each point as the next child, so the child order
            // is the route order.
            point.transform.parent = path.transform;
        }
        return path;
    }

    public static Point Waypoint (Vector3 position, float stayTime, Point.Anim playAnimation, Point.Transition arrive = Point.Transition.NONE) {
        // Every waypoint starts as a root object named "Point"; Path then moves it under its path.
        Point point = Make("Point", null, position).AddComponent<Point>();
        point.stayTime = stayTime;
        point.PlayAnimation = playAnimation;
        point.ArrivePointAnim = arrive;
        return point;
    }

    public static GameObject Make (string name, Transform parent = null, Vector3 position = default(Vector3)) {
        GameObject go = new GameObject(name);
        // The parent is set first and then the world position, so the position argument is always
        // in world space; for example, MuzzleFlash ends up at (12.3, 1.5, 60.5) next to the
        // shooter at (12, 0, 60).
        go.transform.parent = parent;
        go.transform.position = position;
        return go;
    }

    /// <summary>A result screen text; the scene's start at "0".</summary>
    static Text Label (string name, GameObject screen) {
        Text text = Make(name, screen.transform).AddComponent<Text>();
        // The text starts at "0", the value from which the result screen counts.
        text.text = "0";
        return text;
    }

    /// <summary>A result screen panel that slides from where it stands to its place on screen.</summary>
    static AnimateTweenUsingPositionArray Panel (string name, GameObject screen, Vector3 from) {
        AnimateTweenUsingPositionArray panel = Make(name, screen.transform, from).AddComponent<AnimateTweenUsingPositionArray>();
        // The target keeps x and zeroes y; for example, TimeBonusCash moves from (-100, -40, 0) to
        // (-100, 0, 0).
        panel.positions = new[] { new Vector3(from.x, 0, 0) };
        return panel;
    }
}
