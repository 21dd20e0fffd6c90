// A short test for each thing a player does, through the scenes that example/ builds and the typed
// commands a player gives, then the rules those rest on. The engine stand-in is global state.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test begins with Play, which resets the shared engine and redirects the console, so the
/// assembly attribute above that turns off parallel tests is required; two tests at once would
/// share one engine, one set of prefs and one console writer.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test gets its own writer, but within a test it
    /// only grows: Do returns the whole transcript since Play, and a test that wants just the
    /// newest text must cut it by a recorded length, as the ad-removal test does.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// A clean engine in the scene, "levelno" set as level selection leaves it, then the commands.
    /// </summary>
    string Play(int scene, int levelno, params string[] commands)
    {
        // Reset runs first so objects left by an earlier test cannot answer Find or receive
        // commands in this one.
        Engine.Reset();
        Console.SetOut(output);
        Scenes.Register();
        // The level number is stored before the scene loads so the scene's start-up code reads the
        // value the test chose.
        PlayerPrefs.SetInt("levelno", levelno);
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        // Commands are given only after the scene has loaded and the engine has run, so they act
        // on a started scene.
        Engine.Run(Engine.Step);
        return Do(commands);
    }

    string Do(params string[] commands)
    {
        // Commands run strictly in the given order, so a "wait" between two commands advances
        // engine time before the next one.
        Array.ForEach(commands, Program.Command);
        return output.ToString();
    }

    static GameObject Find(string path)
    {
        return Program.Find(path);
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Allows a distance of up to 0.01 between the vectors and reports the actual components on
        // failure.
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"{actual.x} {actual.y} {actual.z}");
    }

    [Fact]
    public void LoadingScreenLoadsGameplay()
    {
        // Waiting 0.1 seconds is enough for the loading screen to load scene 1, and level number 1
        // leaves only Level1 active.
        Assert.Contains("scene 1 loaded", Play(0, 1, "LoadingScreen SetActive true", "wait 0.1"));
        Assert.True(Find("Level1").activeSelf);
    }

    [Fact]
    public void LevelSelectionSelectsHighestUnlocked()
    {
        // With no unlocked total stored yet, opening the panel selects level 1.
        Play(0, 0, "LevelSelection SetActive true");
        Assert.Equal(1, PlayerPrefs.GetInt("levelno"));
        PlayerPrefs.SetInt("totallevels", 3);
        // The panel is turned off and on again so the selection reruns with the new total of 3,
        // which then marks only Level3.
        Do("LevelSelection SetActive false", "LevelSelection SetActive true");
        Assert.Equal(3, PlayerPrefs.GetInt("levelno"));
        Assert.Equal(new[] { 3 }, Enumerable.Range(1, 10).Where(i => Find($"Level{i}/Marker").activeSelf));
        Assert.True(Find("UnlockButton").GetComponent<Button>().interactable);
    }

    [Fact]
    public void RewardedAdUnlocksNextLevel()
    {
        // Starting with nothing stored, one rewarded ad unlocks level 2.
        Assert.Contains("ad: unity rewarded video", Play(0, 0, "LevelSelection SetActive true", "LevelSelection UnlockLevel"));
        Assert.Equal(2, PlayerPrefs.GetInt("totallevels"));
    }

    [Fact]
    public void RewardStopsAtTenAndOnlyWhilePanelEnabled()
    {
        Play(0, 0, "LevelSelection SetActive true");
        PlayerPrefs.SetInt("totallevels", 9);
        // Two unlocks from 9 end at 10, not 11, so the total is capped at ten levels.
        Do("LevelSelection UnlockLevel", "LevelSelection UnlockLevel");
        Assert.Equal(10, PlayerPrefs.GetInt("totallevels"));
        PlayerPrefs.SetInt("totallevels", 5);
        // Once the panel is disabled, an unlock leaves the total at 5.
        Do("LevelSelection SetActive false", "LevelSelection UnlockLevel");
        Assert.Equal(5, PlayerPrefs.GetInt("totallevels"));
    }

    /// <summary>
    /// Columns are level, goal object name, player index and timer minutes; index 1 means Player2,
    /// the only player that gets the extinguisher button instead of speed-up. Example: level 3
    /// starts at Spawn3 with Player2 aiming at Fire1 and two minutes.
    /// </summary>
    [Theory]
    [InlineData(1, "PickPoint", 0, 1)]
    [InlineData(2, "Victim", 0, 3)]
    [InlineData(3, "Fire1", 1, 2)]
    [InlineData(4, "Victim", 0, 2)]
    [InlineData(5, "Fire1", 1, 2)]
    [InlineData(6, "Fire1", 1, 2)]
    [InlineData(7, "Victim", 0, 2)]
    [InlineData(8, "Fire1", 1, 2)]
    [InlineData(9, "Fire1", 1, 2)]
    [InlineData(10, "PickPoint", 0, 2)]
    public void LevelStartsWithItsGoal(int level, string goal, int player, float minutes)
    {
        Play(1, level);
        Assert.Equal(new[] { level }, Enumerable.Range(1, 10).Where(i => Find("Level" + i).activeSelf));
        Assert.Same(Find($"Level{level}/Goals/{goal}"), LookingTarget._instance.target);
        Assert.True(Find("Player" + (player + 1)).activeSelf);
        Near(Find("Spawn" + level).transform.position, Find("Player" + (player + 1)).transform.position);
        Assert.Equal(player == 1, Find("ExtinguisherButton").activeSelf);
        Assert.Equal(player != 1, Find("SpeedUp").activeSelf);
        Assert.Equal(minutes, Find("Timer").GetComponent<Timer>().minutes);
    }

    [Fact]
    public void ArrowHintShowsForFiveSecondsInLevelOne()
    {
        // The hint is still shown at 4.9 seconds and gone by 5.1.
        Play(1, 1, "wait 4.9");
        Assert.True(Find("ArrowHint").activeSelf);
        Do("wait 0.2");
        Assert.False(Find("ArrowHint").activeSelf);
    }

    [Fact]
    public void TimerCountsDownAndFailsAtZero()
    {
        // Skipping the objective hides its panel and starts the one-minute count; 2.5 seconds
        // later the output holds 0:59, 0:58 and 0:57 in that order. Carriage returns are removed
        // so the expected "\n" text matches on every platform.
        string shown = Play(1, 1, "GamePlayUI skipObjective", "wait 2.5");
        Assert.False(Find("ObjectivePanel").activeSelf);
        Assert.Contains("Timer: 0:59\ntext GamePlayUI/Timer: 0:58\ntext GamePlayUI/Timer: 0:57\n", shown.Replace("\r", ""));
        // After 58.5 seconds no fail panel has shown yet; one more second reaches 0:0, followed
        // directly by the fail sound and the fail panel.
        Assert.DoesNotContain("FailPanel", Do("wait 56"));
        Assert.Contains("Timer: 0:0\nsound: fail (volume 1)\nshown: GamePlayUI/FailPanel", Do("wait 1").Replace("\r", ""));
    }

    [Fact]
    public void TimerRollsOverAndFailsOnce()
    {
        // Level 3 counts two minutes, so after 121 seconds the display has gone from 1:0 to 0:59.
        string shown = Play(1, 3, "GamePlayUI skipObjective", "wait 121");
        Assert.Contains("Timer: 1:0\ntext GamePlayUI/Timer: 0:59\n", shown.Replace("\r", ""));
        // Time scale is set back to 1 so the next wait moves the timer on; the display then goes
        // below zero to 0:-1, while the fail sound appears only once in the whole output.
        Time.timeScale = 1f;
        Assert.Contains("Timer: 0:-1", Do("wait 1.5"));
        Assert.Single(Regex.Matches(output.ToString(), "sound: fail"));
    }

    [Fact]
    public void ExtinguisherButtonSpraysAndStops()
    {
        // Holding the button shows the three spraying objects, hides the carried extinguisher and
        // sets isSpray on Player2; releasing reverses all of it.
        Play(1, 5, "ExtinguisherButton buttonDown");
        string[] spraying = { "SpraySound", "WaterSpray", "ExtinguisherSpraying" };
        Assert.All(spraying, name => Assert.True(Find(name).activeSelf));
        Assert.False(Find("ExtinguisherCarried").activeSelf);
        Assert.True(Find("Player2").GetComponent<Animator>().GetBool("isSpray"));
        Do("ExtinguisherButton buttonUp");
        Assert.All(spraying, name => Assert.False(Find(name).activeSelf));
        Assert.True(Find("ExtinguisherCarried").activeSelf);
        Assert.False(Find("Player2").GetComponent<Animator>().GetBool("isSpray"));
    }

    [Fact]
    public void FiresGoOutAndLevelCompletes()
    {
        // In level 5, 2.1 seconds of spraying puts out Fire1: it loses its tag and box collider,
        // its figure goes idle and the guide target moves on to Fire2.
        Play(1, 5, "ExtinguisherButton buttonDown", "wait 2.1");
        GameObject fire = Find("Level5/Goals/Fire1");
        Assert.Equal("Untagged", fire.tag);
        Assert.Null(fire.GetComponent<BoxCollider>());
        Assert.True(Find("Level5/Goals/Fire1/Figure2").GetComponent<Animator>().GetBool("isIdle"));
        Assert.Same(Find("Level5/Goals/Fire2"), LookingTarget._instance.target);
        // Six more seconds finish the level; both the level number and the unlocked total become
        // 6, one above level 5.
        Assert.Contains("shown: GamePlayUI/SuccessPanel", Do("wait 6"));
        Assert.Contains("sound: success", output.ToString());
        Assert.Equal(6, PlayerPrefs.GetInt("levelno"));
        Assert.Equal(6, PlayerPrefs.GetInt("totallevels"));
    }

    [Fact]
    public void FireInLevelThreeLeadsToPickPoint()
    {
        // In level 3 a put-out fire leads to the pick point instead, and its figure does not go
        // idle.
        Play(1, 3, "ExtinguisherButton buttonDown", "wait 2.1");
        Assert.Same(Find("Level3/Goals/PickPoint"), LookingTarget._instance.target);
        Assert.False(Find("Level3/Goals/Fire1/Figure1").GetComponent<Animator>().GetBool("isIdle"));
    }

    [Theory]
    [InlineData(5, 8, 8)]
    [InlineData(10, 10, 10)]
    public void LevelCompleteRaisesTotalOnlyToHigherLevel(int level, int total, int expected)
    {
        Play(1, level);
        PlayerPrefs.SetInt("totallevels", total);
        // The completion coroutine is started directly by name, so the test needs no goals to be
        // met. Example rows: level 5 with total 8 gives level number 6 but keeps 8; level 10 with
        // total 10 gives 11 and keeps 10.
        GamePlaymanager._instance.StartCoroutine("levelComplete");
        Do("wait 1.1");
        Assert.Equal(level + 1, PlayerPrefs.GetInt("levelno"));
        Assert.Equal(expected, PlayerPrefs.GetInt("totallevels"));
    }

    [Fact]
    public void GuideArrowFacesTargetAndSlidesForOneSecond()
    {
        // Two seconds in, the arrow faces the pick point and the pointer has come to rest at (0,
        // -1, 0).
        Play(1, 1, "wait 2");
        Transform arrow = Find("GuideArrow").transform;
        Near((Find("Level1/Goals/PickPoint").transform.position - arrow.position).normalized, arrow.forward);
        Near(new Vector3(0f, -1f, 0f), Find("Pointer").transform.position);
    }

    [Fact]
    public void PauseMenu()
    {
        string shown = Play(1, 1, "GamePlayUI pause");
        // Pausing gives a click sound, an interstitial ad, the pause panel and then a video ad, in
        // that order, and nearly stops time.
        Assert.Contains("sound: click (volume 1)\nad: chartboost interstitial\nshown: GamePlayUI/PausePanel\nad: video", shown.Replace("\r", ""));
        Assert.True(Time.timeScale < 0.001f);
        Do("GamePlayUI resume", "GamePlayUI ActiveInfo");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Find("PausePanel").activeSelf);
        Assert.True(Find("InfoScreen").activeSelf);
        // Restarting from the pause panel puts the time scale back to 1 and reloads scene 1; the
        // main-menu button loads scene 0.
        Do("GamePlayUI deActiveInfo", "GamePlayUI pause", "GamePlayUI pauseRestart", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("scene 1 loaded", output.ToString());
        Assert.Contains("scene 0 loaded", Do("GamePlayUI pauseMainMenu", "wait 0.1"));
    }

    [Fact]
    public void LevelEndButtons()
    {
        // Starting from level number 6, both restart buttons reload with Level5 active; "next"
        // stores levelselection 1 so scene 0 opens on level selection.
        Play(1, 6, "GamePlayUI levelCompRestart", "wait 0.1");
        Assert.True(Find("Level5").activeSelf);
        Do("GamePlayUI levelFailRestart", "wait 0.1");
        Assert.True(Find("Level5").activeSelf);
        Do("GamePlayUI next", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("levelselection"));
        Assert.NotNull(Find("LevelSelection"));
        Play(1, 1, "GamePlayUI levelEndMainMenu", "wait 0.1");
        Assert.NotNull(Find("LevelSelection"));
    }

    [Fact]
    public void RateUs()
    {
        // Rating opens one store page and hides the panel; "no" hides the panel without opening
        // anything, so only one URL appears in total.
        Assert.Contains("open url: https://play.google.com/store/apps/details?id=com.example.app01", Play(1, 1, "GamePlayUI rateUS"));
        Assert.False(Find("RateUsPanel").activeSelf);
        Find("RateUsPanel").SetActive(true);
        Do("GamePlayUI no");
        Assert.False(Find("RateUsPanel").activeSelf);
        Assert.Single(Regex.Matches(output.ToString(), "open url"));
    }

    [Fact]
    public void GamePlayUIPromotionsOpenTheirGames()
    {
        string[] buttons = { "ImpossibleTracks", "USTruck", "PoliceHorse", "CoastGuardBeachRescue", "WaterSurfer", "MonsterHero", "SuperSpider", "CrimeFighter" };
        // Range(2, 8) gives suffixes 2 to 9, one for each of the eight buttons in the listed
        // order.
        string shown = Play(1, 1, buttons.Select(b => "GamePlayUI promotion" + b).ToArray());
        Assert.Equal(Enumerable.Range(2, 8).Select(i => "com.example.app0" + i), Regex.Matches(shown, @"id=(\S+)").Select(m => m.Groups[1].Value));
    }

    [Fact]
    public void BannersRotateAndTryNowOpensShownGame()
    {
        // After 5.1 seconds the banner has moved from the first to the second game; TryNow then
        // opens that game, and its scale is no longer 1 because it is being animated.
        Play(0, 0, "wait 5.1");
        Assert.Equal("Ad2", Find("BannerPromotion").GetComponent<Image>().sprite.name);
        Assert.True(Find("Banner2/Marker").activeSelf);
        Assert.False(Find("Banner1/Marker").activeSelf);
        Assert.Contains("id=com.sa.usarmy.commando.training.courses.special.forces", Do("BannerPromotion OnButtonClick TryNow"));
        Assert.NotEqual(1f, Find("TryNow").transform.localScale.x);
    }

    [Fact]
    public void BannerArrowsWrapAround()
    {
        // Left from the first banner wraps to the fifth, and right from the fifth wraps back to
        // the first.
        Play(0, 0, "BannerPromotion OnButtonClick LeftArrow");
        Assert.Equal("Ad5", Find("BannerPromotion").GetComponent<Image>().sprite.name);
        Assert.True(Find("Banner5/Marker").activeSelf);
        Do("BannerPromotion OnButtonClick RightArrow");
        Assert.Equal("Ad1", Find("BannerPromotion").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void IconsAreDistinctAndRedrawnAndOpenTheirGames()
    {
        // Fifty seconds give at least 45 icon draws; Chunk(5) assumes they come in whole sets of
        // five in order, each set holding five distinct ads.
        string[] draws = Regex.Matches(Play(0, 0, "wait 50"), @"Icon\d: (Ad\d+)").Select(m => m.Groups[1].Value).ToArray();
        Assert.True(draws.Length >= 45);
        Assert.All(draws.Chunk(5), draw => Assert.Equal(5, draw.Distinct().Count()));
        Assert.Matches(@"details\?id=com\.sa\.\S+\s*$", Do("IconPromotion OnButtonClick IconPromotion/Icon3"));
    }

    [Fact]
    public void FullScreenPromotion()
    {
        // DownloadNow opens its game and hides the panel; TryLater only hides it, so one URL is
        // opened in total.
        Play(0, 0, "FullScreenPromotion OnButtonClick DownloadNow");
        Assert.Contains("id=com.sa.panther.superhero.rescue.mission.crime.city.battle", output.ToString());
        Assert.False(Find("FullScreenPromotion").activeSelf);
        Do("FullScreenPromotion SetActive true", "FullScreenPromotion OnButtonClick TryLater");
        Assert.False(Find("FullScreenPromotion").activeSelf);
        Assert.Single(Regex.Matches(output.ToString(), "open url"));
    }

    [Fact]
    public void GamePromotionIconsOpenTheirGames()
    {
        // Each of the three icons opens a different game.
        string shown = Play(0, 0, "GamePromotion OnClick GamePromotion/Icon1", "GamePromotion OnClick GamePromotion/Icon2", "GamePromotion OnClick GamePromotion/Icon3");
        Assert.Equal(3, Regex.Matches(shown, @"id=com\.tt\.\S+").Select(m => m.Value).Distinct().Count());
    }

    [Fact]
    public void InGameAdsShowOneAndOpenGames()
    {
        Play(1, 1);
        Assert.True(Find("AdContainer").activeSelf);
        // Exactly one of the three ads inside the container is shown.
        Assert.Single(Enumerable.Range(1, 3), i => Find("AdContainer/Ad" + i).activeSelf);
        string shown = Do("InGameAds OnClick Icon1", "InGameAds OnClick Get3");
        Assert.Contains("id=com.tt.modern.fps.strike.war.hero.counter.attack.combat", shown);
        Assert.Contains("id=com.tt.firing.squad.survival.war.free.fire.battlegrounds", shown);
        // The cross on Ad2 hides both that ad and the whole container.
        Do("InGameAds OnClick AdContainer/Ad2/Cross");
        Assert.False(Find("AdContainer").activeSelf);
        Assert.False(Find("AdContainer/Ad2").activeSelf);
    }

    [Fact]
    public void RemoveAdsIsDeclinedUnpaidAndOnlyItsProductRemovesAds()
    {
        // A purchase started without payment is declined and leaves RemoveAds empty; only a
        // processed purchase of tt.removeads sets it to "Yes", while another product changes
        // nothing.
        Assert.Contains("store: purchase of tt.removeads declined (unpaid)", Play(0, 0, "Store BuyNonConsumable tt.removeads"));
        Assert.Equal("", PlayerPrefs.GetString("RemoveAds"));
        Purchaser store = Find("Store").GetComponent<Purchaser>();
        store.ProcessPurchase(new PurchaseEventArgs(new Product("tt.other")));
        Assert.Equal("", PlayerPrefs.GetString("RemoveAds"));
        store.ProcessPurchase(new PurchaseEventArgs(new Product("tt.removeads")));
        Assert.Equal("Yes", PlayerPrefs.GetString("RemoveAds"));
        // The output length is recorded so that only text from the later loading and pausing is
        // checked for ad lines.
        int before = output.ToString().Length;
        Assert.DoesNotContain("ad: ", Do("LoadingScreen SetActive true", "wait 0.1", "GamePlayUI pause").Substring(before));
    }

    [Fact]
    public void SoundManagerPlaysEachEffect()
    {
        string[] effects = { "playGenralButtonSound", "playHumanHitButtonSound", "playHumenDeath", "playPickup", "playTypeWriter", "playLevelSuccess", "playLevelFail" };
        // Each effect writes one sound line in call order; only the typewriter plays at half
        // volume. The pattern accepts both line endings.
        string shown = Play(1, 0, effects.Select(e => "SoundManager " + e).ToArray());
        string[] heard = { "click (volume 1)", "hit (volume 1)", "death (volume 1)", "pickup (volume 1)", "typewriter (volume 0.5)", "success (volume 1)", "fail (volume 1)" };
        Assert.Equal(heard, Regex.Matches(shown, @"sound: (.+?)\r?\n").Select(m => m.Groups[1].Value));
    }

    [Fact]
    public void EnemyWalksWaypointsInOrder()
    {
        // Twenty seconds must log at least five waypoints; Zip pairs each entry with the one
        // before it, which must be one higher modulo 4, e.g. 3 then 0.
        int[] reached = Regex.Matches(Play(1, 0, "wait 20"), @"log: (\d)\r?\n").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
        Assert.True(reached.Length >= 5);
        Assert.All(reached.Skip(1).Zip(reached), pair => Assert.Equal((pair.Second + 1) % 4, pair.First));
    }

    [Fact]
    public void HealthBarFillsToCurrentOverMaximum()
    {
        // A current value of 30 over a maximum of 120 fills a quarter of the bar.
        Play(1, 0, "HealthBar showCurrentHealth 30 120");
        Assert.Equal(0.25f, Find("HealthBar").GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void BoatWakeFollowsSpeed()
    {
        // At rest the boat leaves one or two wake rings in 3 seconds; at speed 5 it leaves eight
        // to eleven.
        Play(1, 0, "wait 3");
        Assert.InRange(Engine.Objects.Count(o => o.name == "WaterRing(Clone)"), 1, 2);
        Do("Boat speed 5", "wait 3");
        Assert.InRange(Engine.Objects.Count(o => o.name == "WaterRing(Clone)"), 8, 11);
    }

    [Fact]
    public void BoatSideCollidersFollowKinematic()
    {
        // Side colliders are active exactly while the boat is kinematic, checked after each
        // change.
        Play(1, 0, "Boat isKinematic true", "wait 0.1");
        Assert.True(Find("SideColliders").activeSelf);
        Do("Boat isKinematic false", "wait 0.1");
        Assert.False(Find("SideColliders").activeSelf);
    }

    [Fact]
    public void BillboardFacesMainCamera()
    {
        Play(1, 0);
        Transform camera = Find("MainCamera").transform;
        // After the camera turns to look along (1, -1, 1), the billboard faces the opposite way
        // and shares the camera's up direction.
        camera.rotation = Quaternion.LookRotation(new Vector3(1f, -1f, 1f), Vector3.up);
        Do("wait 0.1");
        Transform billboard = Find("Billboard").transform;
        Near(-camera.forward, billboard.forward);
        Near(camera.up, billboard.up);
    }
}
