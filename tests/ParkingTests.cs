/*
 * Parks the car by entering all four ParkGiris markers with the ParkSensor, then checks the green
 * lights, the finish or game-over menu, the reward, and the stars and unlock saved for level 2.
 * Each test runs at least 3 s after loading before touching the markers. It then steps time in
 * small runs around the 2 s hold and the end of the level clock.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Parking: four markers held 2 s before the 20 s clock runs out.</summary>
public class ParkingTests : GameTest
{
    /// <summary>
    /// One host command per marker, ParkGiris0 to ParkGiris3, each entered by ParkSensor.
    /// </summary>
    static readonly string[] EnterAll = Enumerable.Range(0, 4).Select(i => $"enter ParkGiris{i} ParkSensor").ToArray();

    static bool[] Lights => Game.parkingYesil.Select(l => l.activeSelf).ToArray();

    [Fact]
    public void FourMarkersHeldTwoSecondsFinishTheLevel()
    {
        Do("menu Parking Time 0 2", "run 3");
        Do(EnterAll);
        Do("run 1.5");
        // After 1.5 s of holding, two of the three green lights are on and the level is not
        // finished; at 2.5 s all three are on and the finish menu opens.
        Assert.Equal(new[] { true, true, false }, Lights);
        Assert.False(Game.parkFinishMenu.activeSelf);
        Do("run 1");

        float reward = PlayerPrefs.GetFloat("ToplamPara");
        Assert.True(Game.parkFinishMenu.activeSelf);
        Assert.Equal(new[] { true, true, true }, Lights);
        // The reward of 660–700 is saved into ToplamPara, all stars show, 3 is stored for level 2,
        // and ParkingAc rises to 3.
        Assert.InRange(reward, 660, 700);
        Assert.Equal("" + (int)reward, Game.parkKazanilanPara.text);
        Assert.True(Game.yildiz.All(s => s.enabled));
        Assert.Equal(3, PlayerPrefs.GetInt("ParkingYildiz2"));
        Assert.Equal(3, PlayerPrefs.GetInt("ParkingAc"));

        Do("click GameController ParkingCarpiIki");
        Assert.Equal(2 * reward, PlayerPrefs.GetFloat("ToplamPara"), 1);
        Assert.Null(GameObject.Find("Carpi2"));
    }

    [Fact]
    public void LeavingAMarkerPutsTheLightsOutAndTheClockEndsTheLevel()
    {
        Do("menu Parking Time 0 2", "run 3");
        Do(EnterAll);
        // Leaving one marker turns all three lights off.
        Do("run 1.5", "exit ParkGiris2 ParkSensor", "run 0.1");
        Assert.Equal(new[] { false, false, false }, Lights);

        // 21.6 s after loading the level is still running; at 22.6 s the clock has ended it with
        // game over, time stopped and nothing unlocked.
        Do("run 17");
        Assert.False(Game.gameOverMenu.activeSelf);
        Do("run 1");
        Assert.True(Game.gameOverMenu.activeSelf && !Game.parkFinishMenu.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0, PlayerPrefs.GetInt("ParkingAc"));
    }

    [Fact]
    public void ParkFinishedWithUnderOneAndAHalfSecondsLeftSavesNoStars()
    {
        // A stored 3 for this level is overwritten with 0 when the finish comes at 21.6 s.
        PlayerPrefs.SetInt("ParkingYildiz2", 3);
        Do("menu Parking Time 0 2", "run 19.5");
        Do(EnterAll);
        Do("run 2.1");
        Assert.True(Game.parkFinishMenu.activeSelf);
        Assert.DoesNotContain(Game.yildiz, s => s.enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("ParkingYildiz2"));
    }
}
