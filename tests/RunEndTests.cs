/*
 * Drives whole runs through scripted steps (menu choice, elapsed time, collisions, clicks) and
 * checks how each mode ends: Traffic after its third crash, Free and Drift on a 90-second clock.
 * Then it checks the saved money and per-mode best scores, and the two rewarded actions, doubling
 * the money and continuing with a countdown and a shield.
 */
using UnityEngine;
using Xunit;

/// <summary>How Traffic, Free and Drift runs end, and the rewarded ads that follow.</summary>
public class RunEndTests : GameTest
{
    /// <summary>
    /// Recomputes the run's money from its four counters weighted 1, 2, 5 and 1; the tests compare
    /// it with the shown total and the saved ToplamPara.
    /// </summary>
    static float Earned => Game.driftPara + Game.timePara * 2 + Game.yuksekHizPara * 5 + Game.yakinGecmePara;

    [Fact]
    public void CrashRunEndsOnTheThirdCrashAndSavesWhatItEarned()
    {
        Do("menu Traffic Crash 0 0", "run 1", "hit Player TrafficCar", "part Player TrafficCar", "run 1");
        // One hit leaves the lives text at 2 and the game-over panel hidden.
        Assert.Equal("2", TextOf("KalanCan"));
        Assert.False(Game.trafficGameOver.activeSelf);
        Do("hit Player TrafficCar", "run 1", "hit Player TrafficCar");

        // Traffic shows its own panel and the shared Traffic/Free one, but not the Drift one.
        Assert.True(Game.trafficGameOver.activeSelf && Game.trafficFreeGameOver.activeSelf && !Game.driftGameOver.activeSelf);
        Assert.InRange(Earned, 5.9f, 6.1f);
        // The shown total is truncated by the int cast, so 6.05 would read "6".
        Assert.Equal("" + (int)Earned, Game.totalMoney.text);
        Assert.Equal(Earned, PlayerPrefs.GetFloat("ToplamPara"), 3);
        Assert.Equal(Game.score, PlayerPrefs.GetFloat("BestScoreTraffic"));
        Assert.Equal("Best Score", Game.finishScoreText.text);
    }

    [Fact]
    public void TimedRunsEndWhenTheClockRunsOutAndAContinueAddsNinetySeconds()
    {
        Do("menu Free Time 0 0", "run 89.9");
        Assert.False(Game.trafficGameOver.activeSelf);
        Do("run 0.2");
        Assert.True(Game.trafficFreeGameOver.activeSelf);
        // Free Time saves under its own key, leaving the plain Free best score at 0.
        Assert.True(PlayerPrefs.GetFloat("BestScoreFreeTime") > 0 && PlayerPrefs.GetFloat("BestScoreFree") == 0);

        Do("menu Drift Crash 0 0", "run 89.9");
        Assert.False(Game.driftGameOver.activeSelf);
        Do("run 0.2");
        Assert.True(Game.driftGameOver.activeSelf && !Game.trafficFreeGameOver.activeSelf);
        Assert.Equal(Game.score, PlayerPrefs.GetFloat("BestScoreDrift"));
        Assert.Equal("Best Score", Game.finishScoreText2.text);

        Do("click GameController OyunaKaldiginYerdenDevam", "run 3");
        Assert.False(Game.driftGameOver.activeSelf);
        // The clock is back at 90 and has barely moved during the three seconds after continuing.
        Assert.InRange(Private<float>(Game, "kalanZaman"), 89f, 90f);
        Do("run 90");
        Assert.True(Game.driftGameOver.activeSelf);
    }

    [Fact]
    public void RewardedAdsDoubleTheMoneyAndContinueWithLivesAndAShield()
    {
        Do("menu Traffic Crash 0 0", "run 1", "hit Player TrafficCar", "hit Player TrafficCar", "hit Player TrafficCar", "run 2");
        float earned = PlayerPrefs.GetFloat("ToplamPara");
        Assert.InRange(Game.parayiIkiyleCarpGeriSayim.fillAmount, 0.6f, 0.7f);
        Assert.True(Game.ikiyleCarpButton.activeSelf);
        Do("run 3.5");
        Assert.False(Game.ikiyleCarpButton.activeSelf);
        Do("click GameController ParayiIkiyleCarp");
        Assert.Equal(2 * earned, PlayerPrefs.GetFloat("ToplamPara"), 3);
        Assert.Equal("" + (int)(2 * earned), Game.totalMoney.text);

        Do("click GameController OyunaKaldiginYerdenDevam", "run 0.5");
        Assert.False(Game.trafficGameOver.activeSelf);
        Assert.Equal(2, Player<CarControl>().kalanGuc);
        Assert.Equal("2", TextOf("KalanCan"));
        Assert.Equal("3", Game.ucIkiBirGo.text);
        Assert.Equal(0.001f, Time.timeScale);
        Do("run 2");
        Assert.Equal("GO!", Game.ucIkiBirGo.text);
        Assert.Equal(1f, Time.timeScale);
        // Straight after GO a hit costs no life, while four seconds later the shield is gone and a
        // hit costs one.
        Do("hit Player TrafficCar");
        Assert.Equal(2, Player<CarControl>().kalanGuc);
        Do("run 4", "hit Player TrafficCar");
        Assert.False(Player<CarControl>().kalkan);
        Assert.Equal(1, Player<CarControl>().kalanGuc);
    }
}
