/*
 * Plays level 1 from its start and checks the status line and log: winning the tutorial and
 * unlocking, running out of time, an unlock already higher, removed ads, and pause reporting.
 */
using System.Linq;
using Xunit;

public class LevelSceneTests : SceneTest
{
    [Fact]
    public void TheTutorialIsWonAfterItsFiveStepsAndUnlocksLevelTwo()
    {
        // With no LevelUnlock stored, Preferences gives 1.
        Assert.Equal("1", Field(Play(1), "unlock"));

        string status = Run(Tutorial);

        Assert.Equal("Win", Field(status, "status"));
        Assert.Contains("LevelComplete", Field(status, "shown").Split(','));
        Assert.Equal(1, LogCount("ShowInterstitial"));
        Assert.Equal("2", Field(status, "unlock"));
    }

    [Fact]
    public void TheTimerRunningOutEndsInGameOverWithTheVehicleOff()
    {
        // 101 seconds is 1010 frames of 0.1 s.
        string status = Play(1, "wait 101");

        Assert.Equal("Loose", Field(status, "status"));
        // GameOver is the last panel LevelScene creates, so it comes last in shown whenever it is
        // shown.
        Assert.Equal("GameOver", Field(status, "shown").Split(',').Last());
        Assert.Equal("off", Field(status, "vehicle"));
    }

    [Fact]
    public void WinningALevelBelowTheHighestUnlockedLeavesTheUnlock()
    {
        Preferences.Instance.LevelUnlock = 3;

        Assert.Equal("3", Field(Play(1, Tutorial), "unlock"));
    }

    [Fact]
    public void RemovedAdsStopTheInterstitial()
    {
        UnityEngine.PlayerPrefs.SetInt(AppsConsts.REMOVE_ADS, 1);

        Assert.Equal("Win", Field(Play(1, Tutorial), "status"));
        Assert.Equal(0, LogCount("ShowInterstitial"));
    }

    [Fact]
    public void OnlyAResumeAfterAPauseIsReported()
    {
        // The first resume comes before any pause and must leave no GameResume line.
        Play(1, "resume", "pause", "resume");

        Assert.Equal(new[] { "GamePaused", "GameResume" },
            log.ToString().Split('\n').Where(l => l.Contains("GamePaused") || l.Contains("GameResume")).Select(l => l.Split(' ').Last()));
    }
}
