/*
 * Checks the tractor's tool controls through the shared scene helpers: the detach button swaps a
 * loose tool in reach for the tractor-mounted copy and back, the attachment button switches the
 * coupled tool on, and field entries count only while that tool is on. Each test plays a level,
 * then reads status fields and which objects are present.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TractorControlTests : SceneTest
{
    private static bool Shown(string name)
    {
        // Unity's FindObjectsOfType skips inactive objects, so a hidden object counts as not
        // shown.
        return Object.FindObjectsOfType<Transform>().Any(t => t.gameObject.name == name);
    }

    [Fact]
    public void TheDetachButtonCouplesTheToolInReachAndPutsItBack()
    {
        string status = Play(3, "enter Plough", "tap DetachPress", "wait 1");

        Assert.Equal("Plough True", Field(status, "tool") + " " + Field(status, "coupled"));
        Assert.Contains("Attachment_Btn", Field(status, "shown").Split(','));
        Assert.Equal("1", Field(status, "objectives"));
        // Coupling hides the loose Plough and shows Tractor_Plough instead.
        Assert.True(Shown("Tractor_Plough") && !Shown("Plough"));

        status = Run("tap DetachPress", "wait 1");

        Assert.Equal("none False", Field(status, "tool") + " " + Field(status, "coupled"));
        Assert.True(!Shown("Tractor_Plough") && Shown("Plough"));
    }

    [Fact]
    public void TheAttachmentButtonSwitchesTheCoupledToolOn()
    {
        Play(4, "enter Seeder", "tap DetachPress", "wait 1", "tap AttachmentPress", "wait 1");

        // Single fails unless the scene holds exactly one Animator.
        Assert.True(Object.FindObjectsOfType<Animator>().Single().GetBool("Seeder"));
    }

    [Fact]
    public void FieldWorkCountsOnlyWithTheToolOnAndThePedalsPlayTheParticles()
    {
        string status = Play(3, "enter Plough", "tap DetachPress", "wait 1", "enter plower");

        // The warning holds spaces, so it is split out whole rather than read with Field.
        Assert.Equal("ACTIVATE THE ATTACHED UTILITY !", status.Split(" warning=")[1]);
        // Entering with the tool off leaves the count at 10.
        Assert.Equal("10", Field(status, "count"));

        status = Run("tap AttachmentPress", "enter plower");
        Assert.Equal("9", Field(status, "count"));
        Assert.DoesNotContain("Particle_Utility", Field(status, "shown"));

        status = Run("tap AccleratePress", "enter plower");
        Assert.Equal("8", Field(status, "count"));
        Assert.Contains("Particle_Utility", Field(status, "shown"));

        Assert.DoesNotContain("Particle_Utility", Field(Run("tap AcclerateRelease", "enter plower"), "shown"));
    }
}
