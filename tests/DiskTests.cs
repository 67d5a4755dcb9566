/*
 * Drives the disk scene on the test engine's clock. It checks that the disk leaves the bot, is
 * caught by the human's follower, and flies back toward the bot after a mouse press and release. A
 * second case checks that the bot does not catch its own throw again straight away. Scenes, input
 * and static fields are process-wide, so the assembly runs its tests one at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DiskTests
{
    /// <summary>
    /// Picks the first DiskPlayer whose ibot flag matches; First throws if no player matches.
    /// </summary>
    static DiskPlayer Find(bool bot) { return Object.FindObjectsOfType<DiskPlayer>().First(p => p.ibot == bot); }

    [Fact]
    public void TheDiskGoesBackAndForth()
    {
        Scenes.Load("disk");
        var human = Find(false);
        var bot = Find(true);
        var disk = Object.FindObjectOfType<Ballon>();
        Engine.Run(0.1f);
        Assert.Null(disk.follow);
        // After 0.1 s the bot has let go of the disk (follow is null) and is marked as throwing;
        // the distance taken next is the baseline for checking that the disk moves away.
        Assert.True(bot.trow);
        float before = Vector3.Distance(disk.transform.position, bot.transform.position);
        Engine.Run(0.3f);
        Assert.True(Vector3.Distance(disk.transform.position, bot.transform.position) > before);
        Engine.Run(1.5f);
        Assert.Equal(human.follower.gameObject, disk.follow);

        // The human's LineRenderer must hold a path of more than five points, starting within 1.5
        // units of the human.
        var line = human.GetComponent<LineRenderer>();
        Assert.True(line.positions.Count > 5);
        Assert.True(Vector3.Distance(line.positions[0], human.transform.position) < 1.5f);

        // A press and a release across two 1/60 s steps make the human throw: the disk stops
        // following and then closes on the bot within 0.3 s.
        Input.SetMouseButton(0, true);
        Engine.Step(1 / 60f);
        Input.SetMouseButton(0, false);
        Engine.Step(1 / 60f);
        Assert.Null(disk.follow);
        float start = Vector3.Distance(disk.transform.position, bot.transform.position);
        Engine.Run(0.3f);
        Assert.True(Vector3.Distance(disk.transform.position, bot.transform.position) < start);
    }

    [Fact]
    public void AThrownDiskIsNotCaughtAgainAtOnce()
    {
        Scenes.Load("disk");
        var bot = Find(true);
        var disk = Object.FindObjectOfType<Ballon>();
        Engine.Run(0.1f);
        Assert.True(bot.trow);
        // Calling the trigger directly while trow is set must not attach the disk again, and 0.3 s
        // later the throwing flag has cleared.
        bot.OnTriggerStay(disk.GetComponent<Collider>());
        Assert.Null(disk.follow);
        Engine.Run(0.3f);
        Assert.False(bot.trow);
    }
}
