/*
 * Drives the game through host commands passed to Do, which loads levels, advances time, presses
 * UI buttons and sets physics values, then checks the game's objects, saved preferences and
 * printed console lines. Most tests open a mode with a menu command, run a short time before
 * acting, then change one input and compare the result with numbers worked out from it. Each test
 * relies on the GameTest setup for a cleared save and normal time, and several reload levels
 * within one test, so controllers and cars are looked up again through Game and Player after each
 * reload.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game's jobs, through the levels as the host builds them.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void OpeningLoadsTheMenu()
    {
        // Level 0 hands over to level 1 within 0.1 s of running, and the menu level must hold an
        // object named Admob.
        Do("load 0", "run 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(GameObject.Find("Admob"));
    }

    [Fact]
    public void MenuShowsAnInterstitialOnTheFourthVisitThenEveryThird()
    {
        // Seven menu visits: the interstitial shows on visit 4 and again on visit 7, three later,
        // so 2 shows, while one load is printed per visit, 7 in all; the ad SDK counts as
        // initialised without ever printing its Init call.
        string output = string.Join("", Enumerable.Range(0, 7).Select(i => Do("load 1", "run 0.1")));
        Assert.Equal(2, Count(output, "ShowInterstitialAd"));
        Assert.Equal(7, Count(output, "LoadInterstitialAd"));
        Assert.Equal(0, Count(output, "GoogleMobileAd.Init"));
        Assert.True(GoogleMobileAd.IsInited);

        // Ending a parking run through ParkingGameOver and returning to the menu prints exactly
        // one more show.
        Do("menu Parking Time 0 1", "run 0.1", "click GameController ParkingGameOver");
        Assert.Equal(1, Count(Do("run 0.1"), "ShowInterstitialAd"));
    }

    [Fact]
    public void RunStartsInEachModeWithTheChosenCarAndSavedSettings()
    {
        // A saved value of 1 selects tilt steering and turns sound and ABS off, as the volume and
        // ABS checks below expect.
        PlayerPrefs.SetInt("OynamaSekli", 1);
        PlayerPrefs.SetInt("Ses", 1);
        PlayerPrefs.SetInt("Abs", 1);
        foreach (string mode in new[] { "Traffic", "Free", "Drift", "Career", "Parking" })
        {
            Do($"menu {mode} Time 1 2", "run 0.1");
            Transform car = GameObject.FindGameObjectWithTag("Player").transform;
            // Drift mode spawns DriftAraba1 rather than Araba1; every other mode spawns Araba1.
            Assert.Equal(mode == "Drift" ? "DriftAraba1(Clone)" : "Araba1(Clone)", car.name);
            // Career and Parking start at a fixed named point; the other modes use one of the
            // first spawn points, eight for Free and five for Traffic and Drift.
            if (mode == "Career" || mode == "Parking")
                Assert.Equal(GameObject.Find(mode == "Career" ? "CareerBaslangic" : "UretmeNoktasi").transform.position, car.position);
            else
                Assert.Contains(car.position, Game.arabaUretmeNoktasi.Take(mode == "Free" ? 8 : 5).Select(p => p.position));
            // levelAc[2] and the remaining-time text appear only in Career and Parking, and
            // trafficAcilis in every mode but Free and Drift.
            Assert.True(Game.levelAc[2].activeSelf == (mode == "Career" || mode == "Parking"));
            Assert.Equal(mode != "Free" && mode != "Drift", Game.trafficAcilis.activeSelf);
            Assert.Equal(mode == "Career" || mode == "Parking", Game.kalanZamanText.gameObject.activeSelf);
            // Tilt was saved as the steering choice, so in every mode the tilt control is on and
            // the button panel is off.
            Assert.True(Game.tilt.activeSelf && !Game.button.activeSelf);
            Assert.Equal(0f, GameObject.Find("Sound").GetComponent<AudioSource>().volume);
            Assert.False(Player<RCCCarControllerV2>().ABS);
        }
    }

    [Fact]
    public void TouchButtonsTiltAndWheelReachTheCar()
    {
        // Holding the four touch buttons for 1 s drives each input to 1; releasing them and
        // holding Sol instead gives -1 steering, with the rest back at 0.
        Do("menu Traffic Crash 0 0", "run 0.1", "down Gaz", "down Fren", "down ElFreni", "down Sag", "run 1");
        var car = Player<RCCCarControllerV2>();
        Assert.Equal(new[] { 1f, 1f, 1f, 1f }, new[] { car.gasInput, car.brakeInput, car.handbrakeInput, car.steerInput });
        Do("up Gaz", "up Fren", "up ElFreni", "up Sag", "down Sol", "run 1");
        Assert.Equal(new[] { 0f, 0f, 0f, -1f }, new[] { car.gasInput, car.brakeInput, car.handbrakeInput, car.steerInput });

        // Choice 1 is tilt: a device tilt of 0.25 is expected to give steering 0.5.
        Do("click GameController OynamaSekliSec 1", "tilt 0.25", "run 0.1");
        Assert.Equal(0.5f, car.steerInput);
        // Choice 2 is the wheel: the expected 0.75 equals the wheel's 0.25 plus the keyboard
        // axis's 0.5, so both feed the steering together.
        Do("click GameController OynamaSekliSec 2", "wheel 0.25", "axis Horizontal 0.5", "run 0.1");
        Assert.Equal(0.75f, car.steerInput);
    }

    [Fact]
    public void DashboardShowsSpeedGearAndRpm()
    {
        // 36.2 m/s is 130.32 km/h, shown as "130"; after switching units the same speed is about
        // 80.98 mph, shown as "80", and the unit label reads MP/H.
        string output = Do("menu Traffic Crash 0 0", "run 1", "velocity Player 0 0 36.2", "run 0.5", "show KMH",
            "click GameController KilometreMph", "run 0.1", "show KMH", "show KmhMphText");
        Assert.Contains("KMH: active True, text \"130\"", output);
        Assert.Contains("KMH: active True, text \"80\"", output);
        Assert.Contains("KmhMphText: active True, text \"MP/H\"", output);
        // Switching to miles is saved as 1 under Kilometre.
        Assert.Equal(1, PlayerPrefs.GetInt("Kilometre"));

        var car = Player<RCCCarControllerV2>();
        // A needle rotation of 47.5 is expected to fill the RPM image exactly half, and Vites
        // shows "1" while currentGear is still at its starting value.
        car.RPMNeedleRotation = 47.5f;
        Do("run 0.1");
        Assert.Equal("1", TextOf("Vites"));
        Assert.Equal(0.5f, GameObject.Find("RPM").GetComponent<Image>().fillAmount);
        car.currentGear = 3;
        Do("run 0.1");
        Assert.Equal("3", TextOf("Vites"));
        // A negative rpm on the front left wheel collider replaces the gear number with R.
        car.FrontLeftWheelCollider.rpm = -20;
        Do("run 0.1");
        Assert.Equal("R", TextOf("Vites"));
    }

    [Fact]
    public void HighSpeedCountsAbove120AndAbove100InDrift()
    {
        // 30 m/s is 108 km/h, below 120 km/h, so no high-speed time builds up in Traffic.
        Do("menu Traffic Crash 0 0", "run 0.1", "velocity Player 0 0 30", "run 1");
        Assert.Equal(0f, Player<CarControl>().highSpeed);
        // At 36.2 m/s (130.32 km/h) one second adds about 1, split between the car's counter and
        // the money already handed to the controller, and 130.32 becomes the saved top speed.
        Do("velocity Player 0 0 36.2", "run 1");
        Assert.InRange(Game.yuksekHizPara + Player<CarControl>().highSpeed, 0.95f, 1.05f);
        Assert.True(GameObject.Find("HighSpeedScore").GetComponent<Text>().enabled);
        Assert.Equal(130.32f, PlayerPrefs.GetFloat("MaxSpeed"), 2);
        // Stopping moves the whole counted second into yuksekHizPara.
        Do("velocity Player 0 0 0", "run 0.1");
        Assert.InRange(Game.yuksekHizPara, 0.95f, 1.05f);

        // In Drift the same 108 km/h that counted for nothing in Traffic adds about 1 per second,
        // because the threshold there is 100 km/h.
        Do("menu Drift Time 0 0", "run 0.1", "velocity Player 0 0 30", "run 1");
        Assert.InRange(Player<CarControl>().highSpeed, 0.95f, 1.05f);
    }

    [Fact]
    public void NearMissPaysOnceACooldownAndNotWhileColliding()
    {
        Do("menu Traffic Time 0 0", "run 0.1");
        Vector3 p = GameObject.FindGameObjectWithTag("Player").transform.position;
        // The traffic car sits 2.5 to the side and 0.5 ahead while the player moves at 25 m/s, so
        // within 0.5 s the pass pays 100 once and shows a floating "$100" text.
        Do($"move TrafficCar {p.x + 2.5f} 0 {p.z + 0.5f}", "velocity Player 0 0 25", "run 0.5");
        Assert.Equal(100f, Game.yakinGecmePara);
        Assert.Equal("$100", Engine.Objects.Single(g => g.name == "CombatText(Clone)").GetComponent<Text>().text);
        // 0.2 s later the cooldown has run out, and the same pass pays a second 100.
        Do("run 0.2");
        Assert.Equal(200f, Game.yakinGecmePara);
        // While the two cars are in contact no near miss pays; once they part, the next one adds
        // 100 again.
        Do("hit Player TrafficCar", "run 1");
        Assert.Equal(200f, Game.yakinGecmePara);
        Do("part Player TrafficCar", "run 0.1");
        Assert.Equal(300f, Game.yakinGecmePara);
    }

    [Fact]
    public void DollarPickupPaysOnlyTheParkingSensor()
    {
        // The pickup ignores the player's own collider, pays 50 only to the ParkSensor and is then
        // destroyed.
        Do("menu Free Crash 0 0", "run 0.1", "enter Dolar Player");
        Assert.Equal(0f, Game.yakinGecmePara);
        Do("enter Dolar ParkSensor");
        Assert.Equal(50f, Game.yakinGecmePara);
        Assert.Null(GameObject.Find("Dolar"));
        Assert.Equal("$50", TextOf("CombatText(Clone)"));
    }

    [Fact]
    public void DriftPointsComeFromSidewaysSlip()
    {
        // At 20 m/s forward, 3.2 m/s sideways earns nothing in Drift mode, while 5 m/s sideways
        // earns 60 over one second, also shown on driftScoreText.
        Do("menu Drift Time 0 0", "run 0.1", "velocity Player 3.2 0 20", "run 1");
        Assert.Equal(0f, Game.driftPara);
        Do("velocity Player 5 0 20", "run 1");
        Assert.Equal(60f, Game.driftPara);
        Assert.Equal("60", Game.driftScoreText.text);

        // Traffic mode pays for the 3.2 m/s slip that Drift ignored: 180 after one second, counted
        // by the freshly loaded controller.
        Do("menu Traffic Crash 0 0", "run 0.1", "velocity Player 3.2 0 20", "run 1");
        Assert.Equal(180f, Game.driftPara);
    }

    [Fact]
    public void InterstitialEveryNinetySecondsAfterACountdown()
    {
        // At 90.5 s the countdown reads three; three seconds later exactly one interstitial is
        // shown and the text is cleared.
        Do("menu Traffic Crash 0 0", "run 90.5");
        Assert.Equal("AD IN 3..", Game.reklamGosterText.text);
        Assert.Equal(1, Count(Do("run 3"), "ShowInterstitialAd"));
        Assert.Equal("", Game.reklamGosterText.text);
    }

    [Fact]
    public void CareerCountsDownFinishesAndPays()
    {
        // Half a second in, the start countdown shows 3 and the car is held; by 2.5 s it reads
        // GO!.
        Do("menu Career Time 1 3", "run 0.5");
        Assert.Equal("3", Game.ucIkiBirGo.text);
        Assert.False(Player<CarControl>().oyunBaslar);
        Do("run 2");
        Assert.Equal("GO!", Game.ucIkiBirGo.text);
        // Reaching the finish at 4 s pays 620–640 into ToplamPara, saves 3 stars under the key
        // ending in the menu's level number (3) and raises CareerAc to 4, one past that level.
        Do("run 1.5", "enter CareerFinishNokta ParkSensor");
        float reward = PlayerPrefs.GetFloat("ToplamPara");
        Assert.True(Game.careerMenu.activeSelf);
        Assert.InRange(reward, 620, 640);
        Assert.Equal("" + (int)reward, Game.careerKazanilanPara.text);
        Assert.Equal(3, PlayerPrefs.GetInt("CareerYildiz3"));
        Assert.Equal(4, PlayerPrefs.GetInt("CareerAc"));

        // Doubling adds the reward a second time, updates the shown amount and hides the doubling
        // button.
        Do("click GameController CareerBitisCarpiIki");
        Assert.Equal(2 * reward, PlayerPrefs.GetFloat("ToplamPara"), 1);
        Assert.Equal("" + (int)(2 * reward), Game.careerKazanilanPara.text);
        Assert.False(Game.ikiyleCarpButtonCareer.activeSelf);

        // Level 13 shows no game over by 28 s but does by 28.5 s, without the finish being
        // reached.
        Do("menu Career Time 0 13", "run 28");
        Assert.False(Game.gameOverMenu.activeSelf);
        Do("run 0.5");
        Assert.True(Game.gameOverMenu.activeSelf);
    }

    [Fact]
    public void PauseResumeRestartAndMainMenu()
    {
        // Pausing stops time and mutes the listener; the default Fantastic quality is labelled
        // High.
        Do("menu Traffic Crash 0 0", "run 0.1", "click GameController PauseMenu");
        Assert.True(Game.pauseMenu1.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("High", TextOf("QualityText"));

        Do("click GameController ResumeMenu");
        Assert.False(Game.pauseMenu1.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        // Resuming restores a time scale of 1 and lets the car start.
        Assert.True(Player<CarControl>().oyunBaslar);

        GameController before = Game;
        // After Restart the earlier controller compares equal to null because it was destroyed,
        // and level 2 is the loaded level.
        Do("click GameController RestartMenu");
        Assert.True(before == null);
        Assert.Equal(2, Application.loadedLevel);

        // Main menu goes back to level 1 once time runs.
        Do("click GameController MainMenu", "run 0.1");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void SettingsToggleAndSave()
    {
        // Each setting is pressed once from its default; the asserts then read every effect and
        // the six saved flags.
        Do("menu Traffic Crash 0 0", "run 0.1", "click GameController SesAc", "click GameController EffectAc", "click GameController AbsAc",
            "click GameController AsrAc", "click GameController OynamaSekliSec 2", "click GameController QualityButton",
            "click GameController KameraDegis", "click GameController RepairNowButon");
        var car = Player<RCCCarControllerV2>();
        Assert.Equal(0f, GameObject.Find("Sound").GetComponent<AudioSource>().volume);
        Assert.False(Game.musicChechImage.enabled);
        Assert.True(car.effectKapali && !car.ABS && !car.ASR && car.repairNow);
        Assert.Equal(0f, car.maxEngineSoundVolume);
        Assert.True(Game.steer.activeSelf && Game.direksiyon.enabled && !Game.button.activeSelf);
        Assert.Equal(2, Player<CarControl>().oynamaSekli);
        // One press of QualityButton moves from Fantastic to Simple, labelled Low and saved as
        // QualityScore 1.
        Assert.Equal(QualityLevel.Simple, QualitySettings.currentLevel);
        Assert.Equal("Low", TextOf("QualityText"));
        // KameraDegis leaves the camera manager in mode 1.
        Assert.Equal(1, GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCamManager>().cameraMode);
        Assert.Equal(new[] { 1, 1, 1, 1, 2, 1 }, new[] { "Ses", "Effect", "Abs", "Asr", "OynamaSekli", "QualityScore" }.Select(PlayerPrefs.GetInt));

        // Pressing SesAc a second time turns the sound back on at 0.25 volume, not 1.
        Do("click GameController SesAc");
        Assert.Equal(0.25f, GameObject.Find("Sound").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void FallingOffTheRoadRestarts()
    {
        Do("menu Free Crash 0 0", "run 0.1");
        GameController before = Game;
        // Entering AsagiDusme reloads the level: the old controller is destroyed and a new one is
        // found.
        Do("enter AsagiDusme Player");
        Assert.True(before == null);
        Assert.NotNull(Game);
    }

    [Fact]
    public void PaintingTurnsOnlyThisCarBlue()
    {
        // RenkDegis paints the renderer's own copy of its material blue, so the shared material
        // keeps no colour set.
        Do("menu Free Crash 0 0", "run 0.1", "click Player RenkDegis");
        var paint = Player<Renderer>();
        Assert.Equal(Color.blue, paint.material.GetColor("_BaseColor"));
        Assert.Equal(default(Color), paint.sharedMaterial.GetColor("_BaseColor"));
    }

    [Fact]
    public void TrafficCarsBrakeLightFollowsItsBrakeAndItsSideSensorLogsObstacles()
    {
        // Full brake input lights the traffic car's brake light at intensity 1, with no exception
        // and no side-sensor log while nothing is beside it.
        string output = Do("menu Traffic Crash 0 0", "run 0.1", "set TrafficCar RCCCarControllerV2.brakeInput 1", "run 0.1", "get TrafficCar CarControl.frenIsik");
        Assert.Contains("TrafficCar CarControl.frenIsik: _Intensity 1", output);
        Assert.DoesNotContain("Exception", output);
        Assert.DoesNotContain("Şuan Giren", output);
        // Reversing keeps the light at 1 even with the brake released.
        Do("set TrafficCar RCCCarControllerV2.reversing True", "set TrafficCar RCCCarControllerV2.brakeInput 0", "run 0.1");
        Assert.Equal(1f, GameObject.Find("TrafficCar").GetComponent<CarControl>().frenIsik.GetFloat("_Intensity"));

        // Placing the player at x = 5.7 and then at x = -5.7, at the same z, gives a different
        // side-sensor log line for each side.
        Assert.Contains("log: Şuan Giren: AAAAAAAAA", Do("move Player 5.7 0 508.2", "run 0.1"));
        Assert.Contains("log: Şuan Giren: BBBBBBBBBBB", Do("move Player -5.7 0 508.2", "run 0.1"));
    }
}
