// The start's scene: what Unity's editor scene would hold for the game, built in code. Only what
// the scripts look up or hold; textures and clips are blank placeholders with names.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Scene
{
    /// <summary>The prefabs of the last loaded scene, by name.</summary>
    public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

    /// <summary>Destroys the earlier scene, builds this one and wakes it. The user's Desktop folder, where
    /// screenshots go, is made first where it is missing, as on the desktop machines the game runs on.</summary>
    public static void Load()
    {
        // CreateDirectory does nothing when the folder already exists, so every Load can call it.
        Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Desktop"));
        World.Load(Build);
    }

    /// <summary>
    /// The parent is set before the position, so x and y are local to the parent. z is always 0,
    /// and a null tag leaves the tag unset.
    /// </summary>
    static GameObject Make(string name, float x, float y, string tag = null, GameObject parent = null)
    {
        var theObject = new GameObject(name);
        if (tag != null) theObject.tag = tag;
        if (parent != null) theObject.transform.parent = parent.transform;
        theObject.transform.localPosition = new Vector3(x, y, 0);
        return theObject;
    }

    /// <summary>
    /// Stores the prefab under the root's name, replacing any earlier entry with that name, and
    /// returns what World.MakePrefab gives so callers can put it straight into a field.
    /// </summary>
    static GameObject Prefab(GameObject root) => Prefabs[root.name] = World.MakePrefab(root);

    /// <summary>
    /// Only the name is set; the GUI stub records that name with each label or slider drawn in this
    /// style.
    /// </summary>
    static GUIStyle Style(string name) => new GUIStyle { name = name };

    /// <summary>
    /// The clip takes the given name and a length in seconds, which is how long the AudioSource
    /// stub counts it as playing.
    /// </summary>
    static AudioSource Sound(GameObject o, string clip, float length, bool playOnAwake = false)
    {
        var theSource = o.AddComponent<AudioSource>();
        theSource.clip = new AudioClip(clip, length);
        theSource.playOnAwake = playOnAwake;
        return theSource;
    }

    /// <summary>
    /// Depth is 2 unless a caller gives one, as for the enemies and the cannon body.
    /// </summary>
    static Collider Box(GameObject o, float width, float height, float depth = 2)
    {
        var theCollider = o.AddComponent<Collider>();
        theCollider.size = new Vector3(width, height, depth);
        return theCollider;
    }

    /// <summary>
    /// Reads Texts/&lt;name&gt;.txt next to the executable and cuts trailing whitespace and
    /// newlines; if the file is missing, File.ReadAllText throws and the build stops.
    /// </summary>
    static TextAsset Text(string name) =>
        new TextAsset(name, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Texts", name + ".txt")).TrimEnd());

    /// <summary>An explosion, crash or firework: its sound plays on awake and it goes when the sound has ended.</summary>
    static GameObject Explosion(string name, float length)
    {
        var theObject = Make(name, 0, 0);
        theObject.AddComponent<ExplosionAction>();
        // The object's name doubles as its clip name, so Bom plays the clip Bom, and the length
        // sets how long the object lives.
        Sound(theObject, name, length, true);
        return Prefab(theObject);
    }

    static GameObject Sphere(string name, string title, float x, GameObject explosion)
    {
        // Spheres stand at y 16, one unit above the camera's centre; callers give x.
        var theObject = Make(name, x, 16);
        var theAction = theObject.AddComponent<MenuSphereAction>();
        theAction.itsTitle = title;
        theAction.itsTitleStyle = Style("SphereTitle");
        theAction.itsExplosion = explosion;
        var theEmitter = theObject.AddComponent<ParticleEmitter>();
        theEmitter.rndVelocity = new Vector3(2, 2, 0);
        // Equal minimum and maximum fix each particle's energy at 0.5 and the emission at 40
        // instead of drawing them from a range.
        theEmitter.minEnergy = theEmitter.maxEnergy = 0.5f;
        theEmitter.minEmission = theEmitter.maxEmission = 40;
        Box(theObject, 4, 4, 4);
        theObject.AddComponent<Renderer>();
        return Prefab(theObject);
    }

    static GameObject Enemy<TMotor>(string name, int level, int life, GameObject explosion, GameObject bom, GameObject crash) where TMotor : Component
    {
        var theObject = Make(name, 0, 0, "Enemies");
        // The motor is added before the life control, the reverse of the order in Tentacle below.
        theObject.AddComponent<TMotor>();
        var theLife = theObject.AddComponent<EnemyLifeControl>();
        (theLife.itsLevel, theLife.itsLife, theLife.itsExplosion, theLife.itsBom, theLife.itsCrash) = (level, life, explosion, bom, crash);
        Box(theObject, 1.5f, 1.5f);
        theObject.AddComponent<Renderer>();
        Sound(theObject, "Hit", 0.2f);
        return Prefab(theObject);
    }

    static GameObject Tentacle<TMotor>(string name, GameObject explosion, GameObject bom, GameObject crash) where TMotor : Component
    {
        var theObject = Make(name, 0, 0, "Enemies");
        // Every tentacle gets level 3 and life 6, whatever its motor; only the motor type differs
        // among the three.
        var theControl = theObject.AddComponent<EnemyTentacleControl>();
        (theControl.itsLevel, theControl.itsLife, theControl.itsExplosion, theControl.itsBom, theControl.itsCrash) = (3, 6, explosion, bom, crash);
        theObject.AddComponent<EnemyTentacleSwing>().itsAmp = 0.1f;
        theObject.AddComponent<TMotor>();
        Box(theObject, 0.3f, 0.3f);
        theObject.AddComponent<Renderer>();
        return Prefab(theObject);
    }

    static GameObject HelpButton<TAction>(string name, float x, GameObject screen) where TAction : Component
    {
        // The button is made as a child of the screen and is not registered in Prefabs. The five
        // buttons stand 3 apart, from x -6 to 6, at local y -0.21.
        var theObject = Make(name, x, -0.21f, null, screen);
        theObject.AddComponent<TAction>();
        theObject.AddComponent<HelpButtonMotor>();
        Box(theObject, 1, 1);
        theObject.AddComponent<Renderer>();
        return theObject;
    }

    static void Build()
    {
        // Cleared first so that a second Load does not keep prefabs from the earlier scene.
        Prefabs.Clear();

        // Scene objects.
        var theCamera = Make("Main Camera", 0, 15, "MainCamera");
        // Make left z at 0; moving the camera back to z -10 gives objects at z 0 a depth of 10 in
        // WorldToScreenPoint.
        theCamera.transform.position = new Vector3(0, 15, -10);
        // A half-height of 15 around y 15 shows the band from y 0 to y 30.
        theCamera.AddComponent<Camera>().orthographicSize = 15;

        var theBackdrop = Make("BackdropPlane", 0, 15);
        theBackdrop.AddComponent<Renderer>();
        theBackdrop.AddComponent<MeshFilter>();
        theBackdrop.AddComponent<PlaneToSquare>();
        theBackdrop.AddComponent<BackdropMotor>().itsRepeatTime = 60;

        var theMeteors = Make("MeteorGenerator", 0, 0);
        theMeteors.AddComponent<MeteorController>();
        theMeteors.AddComponent<ParticleEmitter>();
        // Five keys over a particle's life: alpha rises from 0 to 1, holds, falls to 0.5 and then
        // to 0, so particles fade in and out.
        theMeteors.AddComponent<ParticleAnimator>().colorAnimation = new[]
        {
            new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), new Color(1, 1, 1, 1), new Color(1, 1, 1, 0.5f), new Color(1, 1, 1, 0)
        };

        var theCannon = Make("Cannon", 0, 1, "Player");
        var theMotor = theCannon.AddComponent<CannonMotor>();
        (theMotor.itsCannonMoveSpeed, theMotor.itsCannonMoveRange) = (8, 18);
        var theControl = theCannon.AddComponent<CannonEmitterControl>();
        (theControl.itsMaximumPower, theControl.itsEmission) = (100, 600);
        (theControl.itsInfoStyle, theControl.itsInfoMdStyle, theControl.itsInfoLoStyle) = (Style("Info"), Style("InfoMd"), Style("InfoLo"));
        var theBeam = theCannon.AddComponent<ParticleEmitter>();
        // Beam particles rise at 40 units a second in world space, with random sideways speed set
        // by 1.5.
        theBeam.worldVelocity = new Vector3(0, 40, 0);
        theBeam.rndVelocity = new Vector3(1.5f, 0, 0);
        theCannon.AddComponent<WorldParticleCollider>();
        Sound(theCannon, "Beam", 1);
        // The collider and Rigidbody sit on the child CannonBody, not on Cannon, which carries the
        // motor, emitter and sound.
        var theBody = Make("CannonBody", 0, 0, null, theCannon);
        Box(theBody, 2, 1);
        theBody.AddComponent<Rigidbody>();
        theBody.AddComponent<Renderer>();

        var theGround = Make("Ground", 0, -2);
        Box(theGround, 200, 2, 4);
        theGround.AddComponent<Rigidbody>();

        var theRecords = Make("RecordManager", 0, 0, "RecordManager").AddComponent<RecordManagerAction>();
        (theRecords.itsBackPicture, theRecords.itsHiscoreStyle, theRecords.itsHighlightStyle) = (new Texture("RecordBoard"), Style("Hiscore"), Style("Highlight"));
        Make("ScreenManager", 0, 0).AddComponent<ScreenManager>();
        // This binds to the game's global ScreenCapture component, because global names are found
        // before names from using UnityEngine; the static UnityEngine class could not be a type
        // argument anyway.
        Make("ScreenCapture", 0, 0).AddComponent<ScreenCapture>();

        var theTitle = Make("TitleScreen", 0, 15);
        var theTitleAction = theTitle.AddComponent<TitleScreenAction>();
        theTitle.AddComponent<Renderer>();
        Sound(theTitle, "Title", 1.5f);

        // Prefabs: explosions first, then what holds them.
        GameObject theExplosion = Explosion("Explosion", 1.5f), theBom = Explosion("Bom", 1), theEcho = Explosion("Echo", 2),
            theCrash = Explosion("Crash", 1.5f), theSphereExplosion = Explosion("SphereExplosion", 1);

        var theMenu = Make("MenuController", 0, 0);
        var theMenuAction = theMenu.AddComponent<GameMenuControllerAction>();
        Sound(theMenu, "Menu", 0.5f);
        // The menu is registered here, before the fields below are filled on theMenuAction. The
        // title, the help screen and the game world hold theMenu itself, not the value Prefab
        // returned.
        Prefab(theMenu);
        // The three spheres, at x -10, 0 and 10, share the one sphere explosion.
        theMenuAction.itsQuitSphere = Sphere("QuitSphere", "終了", -10, theSphereExplosion);
        theMenuAction.itsStartSphere = Sphere("StartSphere", "スタート", 0, theSphereExplosion);
        theMenuAction.itsHelpSphere = Sphere("HelpSphere", "ヘルプ", 10, theSphereExplosion);
        theTitleAction.itsMenuController = theMenu;

        var theBye = Make("ByeScreen", 0, 15);
        theBye.AddComponent<ByeScreenAction>().itsMessageStyle = Style("Message");
        theBye.AddComponent<Renderer>();
        theMenuAction.itsByeScreen = Prefab(theBye);

        var theHelp = Make("HelpScreen", 0, 15);
        var theHelpAction = theHelp.AddComponent<HelpScreenAction>();
        theHelpAction.itsHelpText = new[] { Text("Help1"), Text("Help2"), Text("Help3") };
        theHelpAction.itsMenuController = theMenu;
        Sound(theHelp, "Click", 0.1f);
        // The text sits 2 above the help screen's own position, and the buttons sit 0.21 below it.
        var theHelpText = Make("HelpText", 0, 2, null, theHelp);
        theHelpText.AddComponent<TextMesh>();
        theHelpText.AddComponent<Renderer>();
        HelpButton<HelpTopAction>("TopButton", -6, theHelp);
        HelpButton<HelpPrevAction>("PrevButton", -3, theHelp);
        HelpButton<HelpCloseAction>("CloseButton", 0, theHelp);
        HelpButton<HelpNextAction>("NextButton", 3, theHelp);
        HelpButton<HelpLastAction>("LastButton", 6, theHelp);
        theMenuAction.itsHelpScreen = Prefab(theHelp);

        theMenuAction.itsSignBoardPicture = new Texture("SignBoard");
        (theMenuAction.itsBackdropOffPicture, theMenuAction.itsBackdropOnPicture) = (new Texture("BackdropOff"), new Texture("BackdropOn"));
        (theMenuAction.itsVolumeOffPicture, theMenuAction.itsVolumeOnPicture) = (new Texture("VolumeOff"), new Texture("VolumeOn"));
        theMenuAction.itsVersionText = Text("Version");
        (theMenuAction.itsVersionStyle, theMenuAction.itsSliderAreaStyle, theMenuAction.itsSliderThumbStyle) = (Style("Version"), Style("SliderArea"), Style("SliderThumb"));

        // The enemies: four kinds, then the final pair with its trunk, tentacles and star.
        var theMother = Make("EnemyMother", 0, 0).AddComponent<EnemyMotherAction>();
        // Level follows the kind, 1 to 4, and life grows by 5 per kind, from 10 to 25; all four
        // share the same three explosions.
        theMother.itsEnemy1 = Enemy<Enemy1Motor>("Enemy1", 1, 10, theExplosion, theBom, theCrash);
        theMother.itsEnemy2 = Enemy<Enemy2Motor>("Enemy2", 2, 15, theExplosion, theBom, theCrash);
        theMother.itsEnemy3 = Enemy<Enemy3Motor>("Enemy3", 3, 20, theExplosion, theBom, theCrash);
        theMother.itsEnemy4 = Enemy<Enemy4Motor>("Enemy4", 4, 25, theExplosion, theBom, theCrash);
        theMother.itsPeriodTime = 15;

        // Unlike the Enemy ones, the star gets an energy of 3, no crash, a 0.8 square collider and
        // no hit sound.
        var theStar = Make("Star", 0, 0, "Enemies");
        var theStarControl = theStar.AddComponent<EnemyStarControl>();
        (theStarControl.itsLevel, theStarControl.itsLife, theStarControl.itsExplosion, theStarControl.itsBom, theStarControl.itsEnergy) = (5, 10, theExplosion, theBom, 3);
        theStar.AddComponent<Enemy5xMotor>();
        Box(theStar, 0.8f, 0.8f);
        theStar.AddComponent<Renderer>();

        // The trunk has life 40 and three tentacles, each with a different motor type under the
        // same tentacle control.
        var theTrunk = Make("Trunk", 0, 0, "Enemies");
        var theTrunkControl = theTrunk.AddComponent<EnemyTrunkControl>();
        (theTrunkControl.itsLevel, theTrunkControl.itsLife, theTrunkControl.itsExplosion, theTrunkControl.itsBom, theTrunkControl.itsCrash) = (5, 40, theExplosion, theBom, theCrash);
        theTrunkControl.itsTentacle1 = Tentacle<Enemy5eMotor>("Tentacle1", theExplosion, theBom, theCrash);
        theTrunkControl.itsTentacle2 = Tentacle<Enemy5cMotor>("Tentacle2", theExplosion, theBom, theCrash);
        theTrunkControl.itsTentacle3 = Tentacle<Enemy5dMotor>("Tentacle3", theExplosion, theBom, theCrash);
        theTrunk.AddComponent<Enemy5bMotor>();
        Box(theTrunk, 1.2f, 0.6f);
        theTrunk.AddComponent<Renderer>();

        // The boss motor is added before its control. Its fields also take an echo explosion, and
        // Trunk and Star go into Prefabs during that assignment.
        var theBoss = Make("Enemy5", 0, 0, "Enemies");
        theBoss.AddComponent<Enemy5aMotor>();
        var theBossControl = theBoss.AddComponent<EnemyBossControl>();
        (theBossControl.itsLevel, theBossControl.itsLife, theBossControl.itsExplosion, theBossControl.itsEcho) = (5, 60, theExplosion, theEcho);
        (theBossControl.itsBom, theBossControl.itsCrash, theBossControl.itsTrunk, theBossControl.itsStar) = (theBom, theCrash, Prefab(theTrunk), Prefab(theStar));
        Box(theBoss, 2, 1.5f);
        theBoss.AddComponent<Renderer>();
        Sound(theBoss, "Hit", 0.2f);
        // The boss prefab fills the mother's fifth field, the last one set before the mother is
        // registered below.
        theMother.itsEnemy5 = Prefab(theBoss);

        // The game world is built last, once the mother holds all five enemies.
        var theWorld = Make("GameWorldController", 0, 0, "GameWorld");
        var theWorldAction = theWorld.AddComponent<GameWorldControllerAction>();
        (theWorldAction.itsMenuController, theWorldAction.itsEnemyMother) = (theMenu, Prefab(theMother.gameObject));
        (theWorldAction.itsEndSoundClip, theWorldAction.itsEndSoundVolune) = (new AudioClip("End", 2), 1);
        var theCounter = theWorld.AddComponent<GameScoreCounter>();
        (theCounter.itsClearSoundClip, theCounter.itsClearSoundVolume) = (new AudioClip("Clear", 3), 1);
        (theCounter.itsSaluteFire1, theCounter.itsSaluteFire2) = (Explosion("SaluteFire1", 2.5f), Explosion("SaluteFire2", 2.5f));
        (theCounter.itsInfoStyle, theCounter.itsAlartStyle, theCounter.itsResultStyle, theCounter.itsStatusStyle) = (Style("Info"), Style("Alart"), Style("Result"), Style("Status"));
        theWorld.AddComponent<AudioSource>();
        theMenuAction.itsGameWorldController = Prefab(theWorld);
    }
}
