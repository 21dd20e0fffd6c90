// The host's part: builds the game's two scenes as its Unity scenes hold them, every script on an
// object, its public fields wired, and the children and tags that the scripts look up.
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each entry is a builder keyed by build index; Engine.Load clears the old scene's objects and
    /// then runs it, so index 0 (Menu) is the scene that Program loads first and 1 is Gameplay.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes[0] = Menu;
        Engine.Scenes[1] = Gameplay;
    }

    /// <summary>
    /// The parent is set before SetActive, so an object made inactive under a parent already has
    /// its full path; an active one needs no call, since a new GameObject starts active and
    /// SetActive(true) returns at once.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Returns the added component rather than the object, so callers wire the component directly
    /// and use its gameObject when a second component is needed.
    /// </summary>
    static T Child<T>(string name, GameObject parent) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Scene 0: store, level selection, loading screen and the promotion screens.
    /// </summary>
    static void Menu()
    {
        Make("Store").AddComponent<Purchaser>();
        // The selection starts hidden, so everything under it stays out of activeInHierarchy and
        // out of the frame loop until it is shown.
        GameObject selection = Make("LevelSelection", null, false);
        selection.AddComponent<LevelSelection>();
        GameObject levels = Make("Levels", selection);
        Make("Title", levels);
        // Title is child 0 of Levels, so Level i is child i; each holds a Label and a Marker that
        // starts hidden.
        for (int i = 1; i <= 10; i++)
        {
            GameObject level = Make("Level" + i, levels);
            Make("Label", level);
            Make("Marker", level, false);
        }
        // The button sits under Unlock, and Program.Find also matches by the end of the path, so
        // "UnlockButton" alone finds it.
        Child<Button>("UnlockButton", Make("Unlock", selection));
        Make("LoadingScreen", null, false).AddComponent<AsynchLoading>();

        GameObject banner = Make("BannerPromotion");
        banner.AddComponent<Image>().sprite = Resources.Load<Sprite>("GFX/GamesPromotion/Banners/Ad1");
        for (int i = 1; i <= 5; i++)
        {
            // Five slots, and only Banner1's Marker is active at the start (i == 1).
            Make("Marker", Make("Banner" + i, banner), i == 1);
        }
        // These come after the five banners, so Banner1 to Banner5 are children 0 to 4 and TryNow,
        // RightArrow and LeftArrow are children 5 to 7.
        foreach (string name in new[] { "TryNow", "RightArrow", "LeftArrow" })
        {
            Child<Button>(name, banner);
        }
        banner.AddComponent<BannerPromotion>();

        GameObject icons = Make("IconPromotion");
        Make("Title", icons);
        for (int i = 1; i <= 5; i++)
        {
            // Title is child 0, so Icon i is child i; each icon carries both an Image and a
            // Button.
            Child<Image>("Icon" + i, icons).gameObject.AddComponent<Button>();
        }
        icons.AddComponent<IconPromotion>();

        GameObject fullScreen = Make("FullScreenPromotion");
        fullScreen.AddComponent<FullScreenPromotion>();
        Child<Button>("DownloadNow", fullScreen);
        Child<Button>("TryLater", fullScreen);
        GameObject games = Make("GamePromotion");
        games.AddComponent<GamePromotion>();
        for (int i = 1; i <= 3; i++)
        {
            Make("Icon" + i, games);
        }
    }

    /// <summary>
    /// Scene 1: the ten levels, their characters and goals, the level's UI, sounds, an enemy, a
    /// boat, a billboard and the in-game ads.
    /// </summary>
    static void Gameplay()
    {
        GameObject camera = Make("MainCamera");
        // The tag lets GameObject.FindGameObjectWithTag("MainCamera") reach this camera, since it
        // returns the first active object with that tag.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        GameObject ui = Make("GamePlayUI");
        GamePlayUI gamePlayUI = ui.AddComponent<GamePlayUI>();
        // Only ObjectivePanel, SpeedUp and SpeedDown start shown; the timer, the end panels,
        // pause, info and the extinguisher button start hidden.
        gamePlayUI.timer = Make("Timer", ui, false);
        Timer timer = gamePlayUI.timer.AddComponent<Timer>();
        // The Text sits on the same object as the Timer, so hiding the timer hides its text too.
        timer.timerTxt = gamePlayUI.timer.AddComponent<Text>();
        timer.minutes = 2;
        gamePlayUI.successPanel = Make("SuccessPanel", ui, false);
        // Active itself but under the hidden SuccessPanel, so it appears only when the success
        // panel is shown.
        gamePlayUI.rateUsPanel = Make("RateUsPanel", gamePlayUI.successPanel);
        gamePlayUI.failPanel = Make("FailPanel", ui, false);
        gamePlayUI.pausePanel = Make("PausePanel", ui, false);
        gamePlayUI.objectivPanel = Make("ObjectivePanel", ui);
        gamePlayUI.infoscreen = Make("InfoScreen", ui, false);
        gamePlayUI.su = Make("SpeedUp", ui);
        gamePlayUI.sd = Make("SpeedDown", ui);
        gamePlayUI.fireExting = Make("ExtinguisherButton", ui, false);
        FireExtinguisher extinguisher = gamePlayUI.fireExting.AddComponent<FireExtinguisher>();

        GameObject sound = Make("SoundManager");
        SoundManager sounds = sound.AddComponent<SoundManager>();
        sounds.soundManagerAudioSource = Child<AudioSource>("Effects", sound);
        sounds.generalButtonAudioSource = Child<AudioSource>("Buttons", sound);
        // Each clip is a new AudioClip set apart from the others only by its name.
        sounds.generalButtonClip = new AudioClip { name = "click" };
        sounds.typewriter = new AudioClip { name = "typewriter" };
        sounds.humanHit = new AudioClip { name = "hit" };
        sounds.humanDeath = new AudioClip { name = "death" };
        sounds.pickup = new AudioClip { name = "pickup" };
        sounds.success = new AudioClip { name = "success" };
        sounds.fail = new AudioClip { name = "fail" };

        GamePlaymanager manager = Make("GamePlaymanager").AddComponent<GamePlaymanager>();
        // All three characters start hidden; only players[1] gets an Animator and the extinguisher
        // models, matching GamePlaymanager's use of it as the carrier.
        manager.players = new[] { Make("Player1", null, false), Make("Player2", null, false), Make("Player3", null, false) };
        manager.players[1].AddComponent<Animator>();
        manager.feCarrying = Make("ExtinguisherCarried", manager.players[1]);
        manager.feAction = Make("ExtinguisherSpraying", manager.players[1], false);
        extinguisher.waterSpraySound = Make("SpraySound", manager.players[1], false);
        // The spray and its sound hang under Player2 hidden, so SprayHits on WaterSpray runs its
        // Update only while both WaterSpray and Player2 are active.
        extinguisher.waterSprayEmitter = Make("WaterSpray", manager.players[1], false);
        extinguisher.waterSprayEmitter.AddComponent<SprayHits>();
        manager.arrowtext = Make("ArrowHint", ui, false);

        GameObject arrow = Make("GuideArrow");
        arrow.AddComponent<LookingTarget>();
        Child<ArrowPointing>("Pointer", arrow);

        // Every level holds the same goals: a victim, a pick point and three fires.
        LevelsManager levels = Make("LevelsManager").AddComponent<LevelsManager>();
        // Index i holds Level(i + 1) and its spawn point; the arrays must stay ten long to match
        // the loop.
        levels.levels = new GameObject[10];
        levels.characterSpawnPoint = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            levels.levels[i] = Make("Level" + (i + 1), null, false);
            // The child order of Goals is Victim 0, Fire1 1, PickPoint 2, Fire2 3 and Fire3 4,
            // which the GetChild calls below rely on.
            GameObject goals = Make("Goals", levels.levels[i]);
            Make("Victim", goals).tag = "victim";
            Fire(goals, 1);
            Make("PickPoint", goals).tag = "pickpoint";
            Fire(goals, 2);
            Fire(goals, 3);
            // Positions are plain world values, so every level puts the Victim at (5, 0, 0), the
            // PickPoint at (-5, 0, 0) and Fire n at (0, 0, 5n); the hidden levels keep their
            // copies out of tag lookups.
            goals.transform.GetChild(0).position = new Vector3(5f, 0f, 0f);
            goals.transform.GetChild(2).position = new Vector3(-5f, 0f, 0f);
            levels.characterSpawnPoint[i] = Make("Spawn" + (i + 1), levels.levels[i]);
            // Spawn i + 1 stands at (i, 0, -5), so Spawn3 is at (2, 0, -5); it is child 1 of its
            // level, after Goals.
            levels.characterSpawnPoint[i].transform.position = new Vector3(i, 0f, -5f);
        }

        GameObject enemy = Make("Enemy");
        enemy.AddComponent<NavMeshAgent>();
        EnemyAI ai = enemy.AddComponent<EnemyAI>();
        ai.target = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            ai.target[i] = Make("Waypoint" + (i + 1));
            // The four waypoints are, in order, (20,0,20), (30,0,20), (30,0,30) and (20,0,30), the
            // corners of a 10 by 10 square.
            ai.target[i].transform.position = new Vector3(i == 1 || i == 2 ? 30f : 20f, 0f, i < 2 ? 20f : 30f);
        }
        // The health bar is a child of the enemy carrying both an Image and the EnemyHealth
        // script.
        Child<Image>("HealthBar", enemy).gameObject.AddComponent<EnemyHealth>();

        GameObject boat = Make("Boat");
        boat.AddComponent<RCC_CarControllerV3>();
        boat.AddComponent<Rigidbody>();
        BaotWakes wakes = boat.AddComponent<BaotWakes>();
        wakes.waterRingEffect = Make("WaterRing", null, false);
        wakes.spawnpos = Make("WakePoint", boat);
        // SideColliders starts hidden under the boat; BaotWakes spawns from WakePoint and uses the
        // hidden root WaterRing.
        boat.AddComponent<BoatSiderCollider>().sideColliders = Make("SideColliders", boat, false);

        Make("Billboard").AddComponent<CameraFacing>();

        InGameAds ads = Make("InGameAds").AddComponent<InGameAds>();
        // The container and all three ads start hidden; each ad holds IconN, GetN and Cross in
        // that order.
        ads.ad = Make("AdContainer", null, false);
        for (int i = 1; i <= 3; i++)
        {
            GameObject ad = Make("Ad" + i, ads.ad, false);
            Make("Icon" + i, ad);
            Make("Get" + i, ad);
            Make("Cross", ad);
        }
    }

    /// <summary>
    /// A burning fire with its collider and the two figures in it, farther away the higher n.
    /// </summary>
    static void Fire(GameObject goals, int n)
    {
        GameObject fire = Make("Fire" + n, goals);
        // The "fire" tag is what SprayHits and the tag lookups search for.
        fire.tag = "fire";
        fire.transform.position = new Vector3(0f, 0f, 5f * n);
        ParticleSystem.MainModule main = fire.AddComponent<ParticleSystem>().main;
        main.startSize = 0.5f;
        fire.AddComponent<BoxCollider>();
        // This script receives the OnParticleCollision that SprayHits sends to the nearest fire.
        fire.AddComponent<ParicleColliderDetection>();
        // Figure1 and Figure2 are children 0 and 1 of the fire.
        Child<Animator>("Figure1", fire);
        Child<Animator>("Figure2", fire);
    }
}

/// <summary>
/// The engine's particle collisions: while the water spray is active, each frame one hit on the
/// nearest fire still tagged "fire".
/// </summary>
public class SprayHits : MonoBehaviour
{
    void Update()
    {
        // Only active fires count, so fires in hidden levels or already switched off drop out;
        // with the spray at the origin, Fire1 at distance 5 is hit before Fire2 at 10, and a tie
        // goes to whichever object was created first.
        GameObject fire = Engine.Objects.Where(o => o.tag == "fire" && o.activeInHierarchy).OrderBy(o => Vector3.Distance(o.transform.position, transform.position)).FirstOrDefault();
        // FirstOrDefault gives null when no fire is left, and then nothing is sent.
        fire?.SendMessage("OnParticleCollision", gameObject);
    }
}
