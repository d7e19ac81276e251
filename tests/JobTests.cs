/*
 * Plays the game through typed command lines, such as scene loads, handler names, waits, drives,
 * key presses and trigger hits, then checks scene objects, UI text, slider values and PlayerPrefs.
 * Each test clears the stored preferences and starts the program again before any line runs. Small
 * helpers look objects up by name, so a hidden object reads as absent. Launch runs the assembly
 * holding Program as a separate dotnet process with piped input, so a test can compare two
 * launches. Output captures the console lines the game prints during an in-process play.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of the game played as a player would: through the example's scenes, by the same
/// typed lines of button presses, keys, driving and trigger hits. Every test starts a fresh launch.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one. DeleteAll must
    /// come before Start so that Start meets empty preferences and writes the first-launch
    /// defaults.
    /// </summary>
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        Program.Start();
    }

    static void Play(params string[] lines)
    {
        // Lines run in order, one at a time. A wait line is how a test lets timed effects run
        // before the next check.
        foreach (string line in lines) Program.Run(line);
    }

    /// <summary>
    /// Under default prefs this lands in Env1; later tests read env1bestScore after it.
    /// </summary>
    static void EnterLevel() { Play("load LevelSelection", "LevelSelectionUIController.Play"); }
    static GameObject Find(string name) { return GameObject.Find(name); }
    /// <summary>
    /// GameObject.Find only returns active objects, so a hidden dialog or button counts as not
    /// shown.
    /// </summary>
    static bool Shown(string name) { return GameObject.Find(name) != null; }
    /// <summary>
    /// Find returns null for an inactive object, so TextOf and ValueOf are only called on objects
    /// that are shown.
    /// </summary>
    static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }
    static float ValueOf(string name) { return Find(name).GetComponent<Slider>().value; }
    /// <summary>
    /// GetInt gives 0 for a key that was never set, which is why unset flags and achievements
    /// compare equal to 0.
    /// </summary>
    static int Pref(string key) { return PlayerPrefs.GetInt(key); }
    /// <summary>
    /// Engine.Objects also holds hidden objects, so the activeInHierarchy filter is what makes a
    /// picked-up bottle drop out of the count.
    /// </summary>
    static int Bottles() { return Engine.Objects.Count(o => o.tag == "Petrol" && o.activeInHierarchy); }

    static string Launch(string folder, params string[] lines)
    {
        // Each launch gets its own process. The test below runs two launches in the same folder
        // and expects the second to see what the first saved.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location)
        {
            WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true
        };
        using (Process example = Process.Start(start))
        {
            example.StandardInput.Write(string.Join("\n", lines));
            // Closing input tells the process no more lines are coming, so it can finish. Without
            // it, ReadToEnd would wait for a process that is still waiting for input.
            example.StandardInput.Close();
            // All output is read before WaitForExit, so a full output pipe cannot stall the child
            // while the parent waits on it.
            string output = example.StandardOutput.ReadToEnd();
            example.WaitForExit();
            return output;
        }
    }

    /// <summary>
    /// Console output is swapped for a buffer and restored in finally. A failing play then still
    /// leaves the real console in place for later tests.
    /// </summary>
    static string Output(Action play)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { play(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    [Fact]
    public void FirstLaunchWritesTheDefaultsAndALaterLaunchKeepsProgress()
    {
        // The keys are listed in the same order as the expected values: car0 is owned and the
        // start balance is 200 coins.
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 200, 0, 0, 0 },
            new[] { Constants.car0, Constants.car1, Constants.car2, Constants.car3, Constants.car4, Constants.totalCoins,
                Constants.totalWinTroffy, Constants.env2Unlock, Constants.env3Unlock }.Select(Pref));
        // Achievement keys are built as "Achievement1" through "Achievement10", and each must
        // still read 0.
        Assert.All(Enumerable.Range(1, 10), n => Assert.Equal(0, Pref("Achievement" + n)));

        // A fresh temporary folder makes sure no earlier launch's progress is present.
        string folder = Directory.CreateTempSubdirectory().FullName;
        // The coins line is shown before the bottle pickup, so it reads 200. The pickup then adds
        // 100.
        string first = Launch(folder, "load VehicleSelection", "show", "load Env1", "hit Petrol");
        Assert.Contains("set preferances", first);
        Assert.Contains("coinsText \"200 $\"", first);
        // The later launch must not write the defaults again, and it shows 200 + 100 = 300 from
        // the first launch's pickup.
        string later = Launch(folder, "load VehicleSelection", "show");
        Assert.DoesNotContain("set preferances", later);
        Assert.Contains("coinsText \"300 $\"", later);
    }

    [Fact]
    public void BrowsingShowsOneCarAtATimeWithItsPriceAndHidesTheArrowsAtTheEnds()
    {
        Play("load VehicleSelection");
        // Car 0 is first and already owned, so the left arrow and the buy button both stay hidden.
        Assert.True(Shown("carModels0") && Shown("carSpecs0") && Shown("rightButton"));
        Assert.False(Shown("leftButton") || Shown("buyButton"));
        Assert.Equal("200 $", TextOf("coinsText"));
        Assert.Equal("0", TextOf("troffyText"));

        Play("VehicleSelection.RightPressed", "wait 0.1");
        Assert.False(Shown("carModels0") || Shown("carSpecs0"));
        Assert.True(Shown("carModels1") && Shown("carSpecs1") && Shown("leftButton") && Shown("buyButton"));
        // Car 1 is locked and costs 2500 coins or 13 trophies.
        Assert.Equal("2500", TextOf("buyButtonCoinsText"));
        Assert.Equal("13", TextOf("buyButtonTroffyText"));

        // Four more presses move from car 1 to car 4, the last car, so the right arrow hides.
        Play("VehicleSelection.RightPressed", "VehicleSelection.RightPressed", "VehicleSelection.RightPressed",
            "VehicleSelection.RightPressed", "wait 0.1");
        Assert.True(Shown("carModels4"));
        Assert.False(Shown("rightButton"));
        Assert.Equal("8000", TextOf("buyButtonCoinsText"));
        Assert.Equal("40", TextOf("buyButtonTroffyText"));

        // Four presses bring car 4 back to car 0. The fifth press at the left end changes nothing,
        // and selectedCar stays 0.
        Play("VehicleSelection.LeftPressed", "VehicleSelection.LeftPressed", "VehicleSelection.LeftPressed",
            "VehicleSelection.LeftPressed", "VehicleSelection.LeftPressed");
        Assert.True(Shown("carModels0"));
        Assert.False(Shown("leftButton") || Shown("buyButton") || Shown("carModels1"));
        Assert.Equal(0, Constants.selectedCar);
    }

    [Fact]
    public void ACarUnlockedWithCoinsIsStoredAndPaidFor()
    {
        // 3000 is at least the 2500 price, so the unlock dialog opens instead of the low-funds
        // one.
        PlayerPrefs.SetInt(Constants.totalCoins, 3000);
        Play("load VehicleSelection", "VehicleSelection.RightPressed", "VehicleSelection.Unlock");
        Assert.True(Shown("UnlockDialogue"));
        Assert.False(Shown("notEnoughCashDialogue"));
        Assert.Equal("ScaleAnimGeneral", Find("UnlockDialoguePanel").GetComponent<Animation>().playing);

        Play("VehicleSelection.BuyCarCoins");
        Assert.Equal(1, Pref(Constants.car1));
        // 3000 − 2500 = 500 coins left.
        Assert.Equal(500, Pref(Constants.totalCoins));
        Assert.False(Shown("UnlockDialogue") || Shown("buyButton"));
        // While a dialog is open the camera animation is disabled; closing the dialog enables it
        // again.
        Assert.True(Find("camera").GetComponent<Animation>().enabled);
    }

    [Fact]
    public void ACarBoughtWithTrophiesSpendsOnlyTrophies()
    {
        PlayerPrefs.SetInt(Constants.totalWinTroffy, 20);
        // Two presses select car 2. The trophy total falls from 20 to 1, so the trophy price is
        // 19, while coins and car 1 stay untouched.
        Play("load VehicleSelection", "VehicleSelection.RightPressed", "VehicleSelection.RightPressed", "VehicleSelection.BuyCarTroffy");
        Assert.Equal(1, Pref(Constants.car2));
        Assert.Equal(1, Pref(Constants.totalWinTroffy));
        Assert.Equal(200, Pref(Constants.totalCoins));
        Assert.Equal(0, Pref(Constants.car1));
    }

    [Fact]
    public void WithoutFundsTheLowFundsDialogOpensNothingIsBoughtAndCancelClosesTheDialogsAfterAFifthOfASecond()
    {
        // The default 200 coins are below car 1's 2500, so the low-funds dialog opens.
        Play("load VehicleSelection", "VehicleSelection.RightPressed", "VehicleSelection.Unlock");
        Assert.True(Shown("notEnoughCashDialogue"));
        Assert.False(Shown("UnlockDialogue"));
        Assert.False(Find("camera").GetComponent<Animation>().enabled);

        // Both buy attempts fail with nothing spent, and StoreOpen opens the store above the
        // low-funds dialog.
        Play("VehicleSelection.BuyCarCoins", "VehicleSelection.BuyCarTroffy", "VehicleSelection.StoreOpen");
        Assert.Equal(new[] { 0, 200, 0 }, new[] { Constants.car1, Constants.totalCoins, Constants.totalWinTroffy }.Select(Pref));
        Assert.True(Shown("storeDialogue"));

        Play("VehicleSelection.CancelDialogue");
        AnimationState closing = Find("storeDialoguePanel").GetComponent<Animation>()["StoreAnim"];
        // A speed of −1 plays the store animation backwards. Both dialogs stay shown until the 0.2
        // second wait has passed.
        Assert.Equal(-1, closing.speed);
        Assert.True(Shown("storeDialogue") && Shown("notEnoughCashDialogue"));
        Play("wait 0.2");
        Assert.False(Shown("storeDialogue") || Shown("notEnoughCashDialogue"));
        Assert.True(Find("camera").GetComponent<Animation>().enabled);
    }

    [Fact]
    public void PlayLeavesOnlyWithAnOwnedCarAndBackReturnsToTheMainMenu()
    {
        // Car 1 is not owned, so Play keeps the scene. Going left to the owned car 0 lets Play
        // move on.
        Play("load VehicleSelection", "VehicleSelection.RightPressed", "VehicleSelection.Play");
        Assert.Equal("VehicleSelection", Engine.Scene);
        Play("VehicleSelection.LeftPressed", "VehicleSelection.Play");
        Assert.Equal("LevelSelection", Engine.Scene);
        Play("load VehicleSelection", "VehicleSelection.Back");
        Assert.Equal("MainMenu", Engine.Scene);
    }

    [Fact]
    public void ThePointerFlagIsSetWhilePressed()
    {
        Play("load VehicleSelection", "CarSelection.PointerDown");
        // The flag lives in the static Constants, so a press in the scene is visible here.
        Assert.True(Constants.pointerDown);
        Play("CarSelection.PointerUp");
        Assert.False(Constants.pointerDown);
    }

    [Fact]
    public void Env2UnlockedWithCoinsIsPlayedAndShowsItsOwnBestDistance()
    {
        PlayerPrefs.SetInt(Constants.totalCoins, 2500);
        // Env 2 is still locked, so Play leaves the scene unchanged.
        Play("load LevelSelection", "LevelSelectionUIManager.SelectEnv 2", "LevelSelectionUIController.Play");
        Assert.Equal("LevelSelection", Engine.Scene);
        Play("LevelSelectionUIController.UnlockPressed");
        Assert.True(Shown("unlockDialogue"));
        Play("LevelSelectionUIController.UnlockViaCoins");
        Assert.Equal(1, Pref(Constants.env2Unlock));
        // 2500 − 500 shows that Env 2 costs 2000 coins.
        Assert.Equal(500, Pref(Constants.totalCoins));
        Assert.False(Shown("unlockDialogue"));

        Play("LevelSelectionUIController.Play");
        Assert.Equal("Env2", Engine.Scene);
        // The run ends at 120 metres. The best distance is stored per environment, so
        // env2bestScore takes 120 and env1bestScore stays 0.
        Play("drive 120", "hit DeadTrigger");
        Assert.Equal("120", TextOf("bestDistanceText"));
        Assert.Equal(120f, PlayerPrefs.GetFloat(Constants.env2bestScore));
        Assert.Equal(0f, PlayerPrefs.GetFloat(Constants.env1bestScore));

        // Back from level selection goes to vehicle selection, not to the main menu.
        Play("load LevelSelection", "LevelSelectionUIController.Back");
        Assert.Equal("VehicleSelection", Engine.Scene);
    }

    [Fact]
    public void AnUnlockRefusedForWantOfTrophiesOrCoinsLeavesThePrefsAsTheyWere()
    {
        // With the defaults of 200 coins and 0 trophies, both ways of unlocking Env 3 are refused
        // and the dialog stays open.
        Play("load LevelSelection", "LevelSelectionUIManager.SelectEnv 3", "LevelSelectionUIController.UnlockPressed",
            "LevelSelectionUIController.UnlockViaTroffy", "LevelSelectionUIController.UnlockViaCoins");
        Assert.Equal(new[] { 0, 200, 0 }, new[] { Constants.env3Unlock, Constants.totalCoins, Constants.totalWinTroffy }.Select(Pref));
        Assert.True(Shown("unlockDialogue"));
        // Closing the dialog does not unlock anything, so Play still stays on the locked Env 3.
        Play("LevelSelectionUIController.CrossDialogue", "LevelSelectionUIController.Play");
        Assert.False(Shown("unlockDialogue"));
        Assert.Equal("LevelSelection", Engine.Scene);
    }

    [Fact]
    public void TheBoostButtonStartsTheRaceAndLightsTheFlamesUntilReleaseOrThreeSeconds()
    {
        EnterLevel();
        Assert.False(Shown("controls") || Constants.racePressed);
        Play("fireParticlesPlay.ButtonPress");
        Assert.True(Shown("controls") && Constants.racePressed && Shown("Flamethrower") && Shown("NitroGroup"));
        Assert.True(Find("flames").GetComponent<ParticleSystem>().isPlaying);
        Play("fireParticlesPlay.ButtonUp");
        Assert.False(Shown("Flamethrower") || Shown("NitroGroup"));

        // A held boost still shows flames at 2.5 seconds and has stopped them by 3.1 seconds.
        Play("fireParticlesPlay.ButtonPress", "wait 2.5");
        Assert.True(Shown("Flamethrower"));
        Play("wait 0.6");
        Assert.False(Shown("Flamethrower") || Shown("NitroGroup"));
    }

    [Fact]
    public void FuelDrainsOnceTheRaceStartsAndAnEmptyTankEndsTheGameSixSecondsLater()
    {
        EnterLevel();
        // Before the race starts the fuel holds at 50.
        Play("wait 1");
        Assert.Equal(50, ValueOf("PetrolSlider"));
        Play("fireParticlesPlay.ButtonPress", "wait 1");
        // One second of racing drains between one and two units.
        Assert.InRange(ValueOf("PetrolSlider"), 48, 49);
        // Escape sets Time.timeScale to 0 (see the pause test), so the five paused seconds drain
        // nothing.
        Play("key Escape", "wait 5");
        Assert.InRange(ValueOf("PetrolSlider"), 48, 49);
        Play("_GameUIController.Resume", "wait 41");
        // About 42 unpaused seconds of racing empty the 50-unit tank.
        Assert.Equal(0, ValueOf("PetrolSlider"));
        // An empty tank does not end the game at once; the game-over dialog appears within the
        // next 6.5 seconds.
        Assert.False(Shown("gameOverDialogue"));
        Play("wait 6.5");
        Assert.True(Shown("gameOverDialogue"));
    }

    [Fact]
    public void ABottlePickedUpWithinSixSecondsOfAnEmptyTankCancelsTheGameOver()
    {
        EnterLevel();
        // The tank is empty after 43 seconds. The bottle's 30 units refill it to just under 30
        // after the small drain since pickup.
        Play("fireParticlesPlay.ButtonPress", "wait 43", "hit Petrol");
        Assert.InRange(ValueOf("PetrolSlider"), 29, 30);
        Play("wait 7");
        Assert.False(Shown("gameOverDialogue"));
    }

    [Fact]
    public void AFuelBottleGivesFuelAndCoinsCountsTheCoinsAndComesBackAfterFifteenSeconds()
    {
        EnterLevel();
        Play("hit Petrol");
        // The bottle adds 30 fuel (50 → 80), 100 coins (200 → 300) and one to the stored bottle
        // count.
        Assert.Equal(80, ValueOf("PetrolSlider"));
        Assert.Equal(300, Pref(Constants.totalCoins));
        Assert.Equal(1, Pref(Constants.totalBottles));
        Assert.True(Shown("coinsCounterBg") && Shown("pickupParticles"));
        // Env1 starts with five active bottles; the one picked up is hidden.
        Assert.Equal(4, Bottles());
        Play("wait 1");
        // The counter climbs from 0 toward the 100 collected, so after one second it is somewhere
        // in between.
        Assert.InRange(int.Parse(TextOf("coinsCounterText")), 30, 70);
        Play("wait 1.5");
        Assert.False(Shown("coinsCounterBg"));
        // Once the counter hides, the level's coin total shows the 100 collected.
        Assert.Equal("100", TextOf("levelsWinCoinsText"));
        Assert.True(Shown("pickupParticles"));
        Play("wait 1");
        Assert.False(Shown("pickupParticles"));
        Play("wait 12");
        // After 1 + 1.5 + 1 + 12 = 15.5 seconds the picked bottle is shown again.
        Assert.Equal(5, Bottles());
    }

    [Fact]
    public void ABottleShownAgainIsPickedUpAgain()
    {
        EnterLevel();
        // The reference is kept so the test can check that the same bottle comes back and is
        // hidden again.
        GameObject bottle = GameObject.FindGameObjectWithTag("Petrol");
        Play("hit Petrol", "wait 15.1");
        Assert.True(bottle.activeSelf);
        Play("hit Petrol");
        Assert.False(bottle.activeSelf);
        // Two pickups of 100 each on top of 200 coins.
        Assert.Equal(400, Pref(Constants.totalCoins));
    }

    [Fact]
    public void ACrashTakesTheHealthShowsTheHurtImageAndEndsTheGame()
    {
        EnterLevel();
        // The health slider starts full at 1, and one traffic car hit empties it.
        Assert.Equal(1, ValueOf("healthSprite"));
        Assert.False(Shown("healthAnimImage"));
        Play("hit TrafficCar");
        Assert.Equal(0, ValueOf("healthSprite"));
        Assert.True(Shown("healthAnimImage") && Shown("gameOverDialogue"));
    }

    [Fact]
    public void AfterACrashNoHitCountsForFiveSeconds()
    {
        EnterLevel();
        Slider health = Find("healthSprite").GetComponent<Slider>();
        // Raising health to 4 leaves room for several hits. The hurdle takes it to 2, and the
        // traffic car hit right after is ignored.
        health.maxValue = 4;
        health.value = 4;
        Play("hit Hurdle", "hit TrafficCar");
        Assert.Equal(2, health.value);
        Play("wait 5.1");
        Assert.False(Shown("healthAnimImage"));
        // After the five seconds have passed, hits count again; this one empties health and ends
        // the game.
        Play("hit TrafficCar");
        Assert.Equal(0, health.value);
        Assert.True(Shown("gameOverDialogue"));
    }

    [Fact]
    public void DrivingCountsMetresGivesATrophyAtEachThousandAndWarnsWhenDrivingBack()
    {
        PlayerPrefs.SetFloat(Constants.env1bestScore, 300);
        EnterLevel();
        Play("wait 2");
        // The stored best of 300 for Env1 is shown after the level starts.
        Assert.Equal("300", TextOf("bestDistanceText"));
        Assert.Equal("0", TextOf("levelsWinTrophyText"));

        // Passing 1000 metres gives one trophy, which is also added to the stored total.
        Play("drive 1010");
        Assert.Equal("1010", TextOf("distanceText"));
        Assert.Equal("1", TextOf("levelsWinTrophyText"));
        Assert.Equal(1, Pref(Constants.totalWinTroffy));
        Assert.False(Shown("wrongwayText"));
        // Backing off 9.8 metres neither shows the warning nor gives another trophy for crossing
        // 1000 again.
        Play("drive -9.8", "wait 3");
        Assert.Equal("1", TextOf("levelsWinTrophyText"));

        Play("drive -30");
        Assert.True(Shown("wrongwayText"));
        // The back wall stands just behind the furthest point reached, 1010, not at the car's
        // current spot about 970.
        Assert.InRange(Find("BackWall").transform.position.z, 990, 1000);
    }

    [Fact]
    public void FastDrivingTurnsTheSpeedLabelGreenAndUnlocksTheDistanceAndSpeedRunAchievements()
    {
        EnterLevel();
        Text label = Find("KMHLabel").GetComponent<Text>();
        Play("drive 100 50");
        // At this drive the label keeps its plain look: white at size 40.
        Assert.Equal(Color.white, label.color);
        Assert.Equal(40, label.fontSize);
        Assert.Equal(1, Pref(Constants.Achievement1));

        Play("drive 2010");
        Assert.Equal(Color.green, label.color);
        Assert.Equal(60, label.fontSize);
        Assert.True(Shown("achievementDistanceText"));
        // After 2110 metres in all, achievements 5 and 8 are stored while 4 and 10 are not.
        Assert.Equal(new[] { 1, 1, 0, 0 }, new[] { Constants.Achievement5, Constants.Achievement8, Constants.Achievement4, Constants.Achievement10 }.Select(Pref));
        Assert.InRange(ValueOf("achSlider"), 2990, 3000);
        Play("drive 19200 1000");
        // The further 19200 metres bring the total to 21310.
        Assert.Equal(1, Pref(Constants.Achievement3));
    }

    [Fact]
    public void AchievementsUnlockOnlyOnce()
    {
        // At 199 bottles, the first pickup reaches 200. The second pickup and the restarted drive
        // must not print either unlock line again.
        PlayerPrefs.SetInt(Constants.totalBottles, 199);
        string output = Output(() =>
        {
            EnterLevel();
            Play("drive 150", "hit Petrol", "hit Petrol", "_GameUIController.Restart", "drive 150");
        });
        Assert.Single(output.Split('\n'), l => l.Contains("unlock achievement 1"));
        Assert.Single(output.Split('\n'), l => l.Contains("unlock achievement 2"));
        Assert.Equal(1, Pref(Constants.Achievement2));
    }

    [Fact]
    public void EscapePausesAndTheMenuButtonsResumeRestartAndLeave()
    {
        EnterLevel();
        Play("drive 50", "key Escape");
        Assert.True(Shown("pausedDialogue"));
        // Pausing stops game time.
        Assert.Equal(0, Time.timeScale);
        Play("_GameUIController.Resume");
        Assert.False(Shown("pausedDialogue"));
        Assert.Equal(1, Time.timeScale);

        Play("_GameUIController.GamePaused", "_GameUIController.Restart");
        Assert.Equal("Env1", Engine.Scene);
        // Restart reloads Env1 with the car back at the start and time running again.
        Assert.Equal(0, Find("PlayerCar").transform.position.z);
        Assert.Equal(1, Time.timeScale);

        Play("_GameUIManagers.Setting");
        Assert.True(Shown("settingDialogue"));
        // The settings dialog also pauses. Leaving for vehicle selection restores a time scale of
        // 1, so the next scene is not frozen.
        Assert.Equal(0, Time.timeScale);
        Play("_GameUIManagers.VehicleSelection");
        Assert.Equal("VehicleSelection", Engine.Scene);
        Assert.Equal(1, Time.timeScale);

        EnterLevel();
        Play("_GameUIController.Home");
        Assert.Equal("MainMenu", Engine.Scene);
    }

    [Fact]
    public void GameOverSavesAndSubmitsOnlyABetterDistanceAndTheCameraStopsFollowing()
    {
        EnterLevel();
        string output = Output(() => Play("drive 500", "hit DeadTrigger"));
        // The game prints its submitted score, which is why the output is captured.
        Assert.Contains("submit score 500", output);
        Assert.True(Shown("gameOverDialogue") && Shown("highScoreImage") && Constants.gameOver);
        Assert.Equal(500f, PlayerPrefs.GetFloat(Constants.env1bestScore));
        // The camera's player car is cleared at game over, so it stops following.
        Assert.Null(Find("carCam").GetComponent<RCCCarCamera>().playerCar);
        Assert.Equal("gameFailSound", Find("_GameUIManagers").GetComponent<AudioSource>().clip.name);

        // 300 is below the stored 500, so no high-score image is shown and the stored best is
        // kept.
        Play("_GameUIController.Restart", "drive 300", "hit DeadTrigger");
        Assert.True(Shown("gameOverDialogue"));
        Assert.False(Shown("highScoreImage"));
        Assert.Equal(500f, PlayerPrefs.GetFloat(Constants.env1bestScore));
    }

    [Fact]
    public void TheShakingElementShakesUntilGameOver()
    {
        EnterLevel();
        Transform shaken = Find("PetrolSlider").transform;
        // Five samples 0.05 seconds apart must differ and stay within 3 percent of 1.
        float[] scales = Enumerable.Range(0, 5).Select(i => { Play("wait 0.05"); return shaken.localScale.x; }).ToArray();
        Assert.True(scales.Distinct().Count() > 1);
        Assert.All(scales, s => Assert.InRange(s, 0.97f, 1.03f));
        Play("hit DeadTrigger");
        // After game over the scale must stop changing.
        float frozen = shaken.localScale.x;
        Play("wait 1");
        Assert.Equal(frozen, shaken.localScale.x);
    }

    [Fact]
    public void TrafficTyresTurnOnlyWhileTheTrafficCarMoves()
    {
        EnterLevel();
        Transform tyre = Find("tyre").transform;
        float before = tyre.eulerAngles.x;
        Play("wait 0.5");
        // The tyre turns on its own during the first half second.
        Assert.NotEqual(before, tyre.eulerAngles.x);
        // After st is set on the traffic car's splineMove, the tyre angle must hold still for the
        // next half second.
        Find("TrafficCar").GetComponent<SWS.splineMove>().st = true;
        before = tyre.eulerAngles.x;
        Play("wait 0.5");
        Assert.Equal(before, tyre.eulerAngles.x);
    }
}
