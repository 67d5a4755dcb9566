/*
 * xUnit checks of the arena scenes, each starting from a fresh load through Scenes.Load, which
 * resets the engine first, so nothing carries over between tests. A test drives the scene the way
 * a player would, by holding ETCInput buttons and axes or moving objects directly, then advances
 * time with Engine.Step or Engine.Run. Afterwards it reads positions, lives, sounds and the Debug
 * history. The helpers look objects up afresh on every call, so they always reach the copies made
 * by the latest load rather than ones held from an earlier scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ArenaTests
{
    static GameObject Go(string name) { return GameObject.Find(name); }
    /// <summary>
    /// Read through easy.me on every use, so it gives the player of whichever scene was loaded
    /// last.
    /// </summary>
    static Transform Player { get { return easy.me.iam.transform; } }
    static info Fighter(string name) { return Go(name).GetComponent<info>(); }

    /// <summary>
    /// The single step after loading gives the scene one frame before the test acts on it.
    /// </summary>
    static void Load(string scene = "arena")
    {
        Scenes.Load(scene);
        Engine.Step(1 / 60f);
    }

    /// <summary>
    /// Steps one frame, so two calls in a row give exactly one frame held down and then one frame
    /// released.
    /// </summary>
    static void Press(string button, bool on)
    {
        ETCInput.SetButton(button, on);
        Engine.Step(1 / 60f);
    }

    [Fact]
    public void TheCamerasFollowThePlayer()
    {
        Load();
        var cam = Camera.main.transform;
        float start = Vector3.Distance(cam.position, Player.position);
        ETCInput.SetAxis("Horizontal", 1);
        // With the axis held at 1 for three seconds, the player has to end beyond x = 14.
        Engine.Run(3);
        Assert.Equal(0, Engine.errors);
        Assert.True(Player.position.x > 14);
        float d = Vector3.Distance(cam.position, Player.position);
        Assert.True(d < start && d < 14, "camera " + d + " away");
        Assert.True(cam.position.x < Player.position.x - 8);
        // Precision 0 compares after rounding, so the camera must sit 5 above the player, give or
        // take half a unit.
        Assert.Equal(5, cam.position.y - Player.position.y, 0);
        Assert.True(Vector3.Dot(cam.forward, Player.position - cam.position) > 0);
        Assert.True(Go("BackCam").transform.position.x < Player.position.x - 8);
        // Across the first frame and three seconds of play, the map camera is allowed 29 or 30
        // renders, which is roughly ten a second.
        Assert.InRange(Go("MapCam").GetComponent<Camera>().renderCount, 29, 30);
        Assert.Equal(Go("Goal0"), easy.me.objend);
    }

    [Fact]
    public void TheCameraJumpsBackBesideThePlayerOnlyBeyond25()
    {
        Load();
        var cam = Camera.main.transform;
        Engine.Step(1 / 60f);
        Assert.True(Vector3.Distance(cam.position, Player.position) > 20);
        // Puts the player 30 away along z in one move; a single step later the camera must be
        // within 5 of it.
        Player.position = new Vector3(0, 0, 30);
        Engine.Step(1 / 60f);
        Assert.True(Vector3.Distance(cam.position, Player.position) < 5);
    }

    [Fact]
    public void HoldingShootStrikesAnEnemyBeside()
    {
        Load();
        var en = Fighter("Enemy0");
        // Enemy0 stands 1.5 along z from the origin, inside the reach this test expects of the
        // strike.
        en.transform.position = new Vector3(0, 0, 1.5f);
        Press("Shoot", true);
        Engine.Run(2);
        // Holding Shoot for two seconds takes Enemy0 from 10 down to 8; another second after
        // release leaves it at 8 and brings mecaenable back to 0.
        Assert.Equal(8, en.life);
        Assert.True(Player.GetComponent<mecaenable>().value > 0.9f);
        Press("Shoot", false);
        Engine.Run(1);
        Assert.Equal(8, en.life);
        Assert.Equal(0, Player.GetComponent<mecaenable>().value);
    }

    [Fact]
    public void TheFlameBurnsAnEnemyAndPushesTheBarrel()
    {
        Load();
        var barrel = Go("Barrel").transform;
        var en = Fighter("Enemy1");
        // No input is given at all: within one second the barrel has moved below z = 8.5 while
        // Enemy1 is still untouched at 10.
        Engine.Run(1);
        Assert.True(barrel.position.z < 8.5f);
        Assert.Equal(10, en.life);
        Engine.Run(2);
        Assert.Equal(0, en.life);
        Assert.Equal(10, Fighter("Enemy0").life);
    }

    [Fact]
    public void TheSwordSparesItsOwnSide()
    {
        Load();
        var en = Fighter("Enemy0");
        var mount = Fighter("Mount");
        en.transform.position = new Vector3(0.5f, 0, 1.5f);
        mount.transform.position = new Vector3(-0.5f, 0, 1.5f);
        // SendMessage calls ready_to_fight at once, with no frame stepped, so the lives checked
        // right after reflect that single call.
        Player.gameObject.SendMessage("ready_to_fight", true);
        Assert.Equal(9, en.life);
        Assert.Equal(10, mount.life);
        Assert.Equal(10, easy.me.scriptplayer.life);
        Player.gameObject.SendMessage("ready_to_fight", false);
        Assert.Equal(9, en.life);
    }

    [Fact]
    public void AJumpOnTheBossHitsItOnce()
    {
        Load("arena_mijump");
        Player.position = new Vector3(0, 0, 11);
        var boss = Fighter("Boss");
        var mj = Player.GetComponent<mijump>();
        // One frame down and one frame up; move_to must already hold the boss's position before
        // any further time passes.
        Press("jump", true);
        Press("jump", false);
        Assert.Equal(boss.transform.position, mj.move_to);
        Engine.Run(0.5f);
        Assert.True(Player.position.y > 2);
        Engine.Run(1.5f);
        Assert.False(mj.inair);
        Assert.Equal(19, boss.life);
        Assert.True(Vector3.Distance(Player.position, boss.transform.position) < 2.5f);
    }

    [Fact]
    public void TheBossLastLifeTakesThePlayerOutOfCombat()
    {
        Load("arena_mijump");
        Player.position = new Vector3(0, 0, 11);
        Fighter("Boss").life = 1;
        Press("jump", true);
        Press("jump", false);
        Engine.Run(3);
        Assert.Null(Go("Boss"));
        // Expects exactly one entry equal to GoOutCombat, so a repeated log of it would fail the
        // test.
        Assert.Single(Debug.history, "GoOutCombat");
        Assert.False(Player.GetComponent<MyPlayer>().incombat);
    }

    [Fact]
    public void APickupGives150AndDropsItsParts()
    {
        Load();
        ETCInput.SetAxis("Horizontal", 1);
        // 1.2 seconds of moving right is enough to reach the pickup, which adds 150 to the score.
        Engine.Run(1.2f);
        Assert.Equal(150, easy.me.score);
        Assert.NotNull(Sonman.me.action.lastClip);
        Assert.Null(Go("Pickup").GetComponent<Rigidbody>());
        var part = Go("part0").GetComponent<Rigidbody>();
        Assert.False(part.isKinematic);
        Assert.True(part.useGravity);
    }

    [Fact]
    public void TheMountComesOnlyFromBeyond15()
    {
        Load();
        var mount = easy.me.car.transform;
        var stone = GameObject.FindWithTag("Stone").GetComponent<ETCButton>();
        Assert.Equal(-20, mount.position.x);
        // Ten from the origin counts as too close: pressing CallMount leaves the mount where it
        // is.
        mount.position = new Vector3(10, 0, 0);
        Press("CallMount", true);
        Assert.Equal(10, mount.position.x);
        Press("CallMount", false);
        Assert.False(stone.activated);
        // The stone stays off right after the release and only comes back on within 1.6 seconds.
        Engine.Run(1.6f);
        Assert.True(stone.activated);
        mount.position = new Vector3(-20, 0, 0);
        // From x = -20 the call succeeds and brings the mount onto the player, within 0.01.
        Press("CallMount", true);
        Assert.True(Vector3.Distance(mount.position, Player.position) < 0.01f);
        Assert.True(Sonman.me.boost.isPlaying);
    }

    [Fact]
    public void ThePropsStandOnTheGround()
    {
        Load();
        var rock = Go("Rock").transform;
        Assert.Equal(-0.25f, rock.position.y, 3);
        // Turning the rock off and back on must not shift its resting height.
        rock.gameObject.SetActive(false);
        rock.gameObject.SetActive(true);
        Assert.Equal(-0.25f, rock.position.y, 3);
        Engine.Step(1 / 60f);
        Assert.Equal(new Vector3(0, 0, -5), Go("Boulder").GetComponent<Rigidbody>().velocity);
        Assert.Equal(0, Vector3.Angle(rock.up, Vector3.up), 1);
        var ys = Enumerable.Range(0, 3).Select(k => Go("Platform" + k).transform.position.y).ToArray();
        // The three platforms must be at or below 0, each one no higher than the one before.
        Assert.True(ys[0] <= 0 && ys[1] <= ys[0] && ys[2] <= ys[1]);
        Assert.Equal(0.6f, easy.me.car.GetComponent<Animator>().GetFloat("Speed"));
    }
}
