/*
 * Plays levels 2 to 6: PlayToWork couples each level's tool, closes the instruction and switches
 * the tool on, then each test feeds that level's contacts and waits, checking status, count,
 * unlock, shown panels or the camera.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelWorkTests : SceneTest
{
    /// <summary>
    /// Couples the level's tool, closes the instruction it shows and switches the tool on.
    /// </summary>
    private string PlayToWork(int level, string tool)
    {
        // The tool's name reaches the vehicle with the root tool object that LevelScene built from
        // its Tools list.
        string status = Play(level, "enter " + tool, "tap DetachPress", "wait 1");
        Assert.Contains("Instruction", Field(status, "shown").Split(','));

        status = Run("tap CloseInstruction", "wait 0.1", "tap AttachmentPress");
        Assert.DoesNotContain("Instruction", Field(status, "shown").Split(','));
        // With the tool working, the navigation arrow points at the field.
        Assert.Equal("PloughField", Field(status, "arrow"));
        return status;
    }

    [Fact]
    public void PushingTheRocksOutWinsLevelTwoTwoSecondsLater()
    {
        PlayToWork(2, "Digger");

        // At 1.5 s after the last rock leaves, the level is still undecided; the next second
        // brings the win.
        Assert.Equal("none", Field(Run("rocks-out 3", "wait 1.5"), "status"));
        string status = Run("wait 1");
        Assert.Equal("Win", Field(status, "status"));
        Assert.Contains("LevelComplete", Field(status, "shown").Split(','));
    }

    [Fact]
    public void EachPlowerCountsOnceAsItIsDestroyedAndPloughingEndsAtThree()
    {
        PlayToWork(3, "Plough");

        string status = Run("enter plower 6", "wait 2.5");
        Assert.Equal("none 4", Field(status, "status") + " " + Field(status, "count"));
        // Of the 20 plowers built, 14 are still found, so the six entered ones are gone from the
        // active scene.
        Assert.Equal(14, Object.FindObjectsOfType<Collider>().Count(c => c.gameObject.name == "plower"));

        Assert.Equal("Win", Field(Run("enter plower", "wait 2.5"), "status"));
    }

    [Fact]
    public void ASownSpotCountsOnceAndSowingEndsAtThree()
    {
        PlayToWork(4, "Seeder");

        // Each command takes the first active match, so the same Seeds object is entered twice,
        // and the count is 9 after both.
        Assert.Equal("9", Field(Run("enter Seeds", "enter Seeds"), "count"));
        Assert.Equal("Win", Field(Run("enter Seeds 7", "wait 2.5"), "status"));
    }

    [Fact]
    public void EnteringAWaterCropFramesTheCamera()
    {
        // No tool is coupled here; one WaterCrop contact is enough to set the framing.
        Play(5, "enter WaterCrop");

        RCCCarCamera camera = Object.FindObjectsOfType<RCCCarCamera>().Single();
        Assert.Equal((10f, 6f), (camera.distance, camera.height));
    }

    [Fact]
    public void HarvestingEndsTheGameAndTheUnlockStaysAtSix()
    {
        // Set to 6 first, so the win at the last level is checked to leave it there.
        Preferences.Instance.LevelUnlock = 6;
        PlayToWork(6, "Harvester");

        string status = Run("enter wheat 7", "wait 2.5");
        Assert.Equal("Win", Field(status, "status"));
        Assert.Contains("FinalComplete", Field(status, "shown").Split(','));
        Assert.Equal("6", Field(status, "unlock"));
    }
}
