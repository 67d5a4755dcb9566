/*
 * Plays the football scene on a fixed random seed and checks the kick-off pass, shots and goals,
 * out-of-play restarts, the end of the match at ten goals, the keeper's dive rate and random
 * points in a zone. Load reloads the scene, reseeds, and caches the ball and the static team
 * instance in fields that every test and helper reads. Exit imitates the ball leaving play. Most
 * events are observed through lines written to Debug.history.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FootballTests
{
    /// <summary>
    /// Reassigned by each Load, so these always refer to the most recently loaded scene.
    /// </summary>
    static Ballon ball;
    static FootBall_Team team;

    static void Load()
    {
        Scenes.Load("football");
        // Seeding after the scene load makes the random choices during play repeat from run to
        // run.
        Random.InitState(3);
        ball = Object.FindObjectOfType<Ballon>();
        team = FootBall_Team.me;
    }

    static GameObject Find(string name) { return Object.FindObjectsOfType<Transform>().First(t => t.name == name).gameObject; }

    // Puts the loose ball into a zone and steps one physics frame, as a ball crossing a line would.
    static void Exit(string zone, Vector3 at)
    {
        ball.follow = null;
        ball.transform.position = at;
        Engine.Step(0.02f);
        // The trigger log line has two spaces before the zone name; the assertion fails if the
        // stepped frame did not register the entry.
        Assert.Contains("BALL OnTriggerEnter  " + zone, Debug.history);
    }

    [Fact]
    public void TheKickOffPassesAShotScoresAndPlayStartsAgain()
    {
        Load();
        Engine.Run(1.2f);
        Assert.Contains("passe Blue0", Debug.history);
        // After 1.2 s the kick-off pass to Blue0 has happened, the team state is Runne, and no
        // player is left in Wait.
        Assert.Equal(foot.Runne, team.ff);
        Assert.DoesNotContain(Object.FindObjectsOfType<FootBall_Player>(), p => p.ff == foot.Wait);
        Engine.Run(1f);

        var me = team.select;
        // Puts the selected player at x -50 with the ball just ahead and attached to them, so
        // Shoot fires from close to the goal.
        me.transform.position = new Vector3(-50, 0, 0);
        ball.transform.position = new Vector3(-50.75f, 0.25f, 0);
        ball.follow = me.gameObject;
        Find("Shoot").GetComponent<Button>().OnPointerClick(null);
        Assert.Contains("Shoot " + me.name, Debug.history);
        // The shot moves the team's Pos marker to x -61.
        Assert.Equal(-61, team.Pos.position.x);
        // Steps at most 180 frames of 1/60 s, which is three seconds, and stops as soon as scor1
        // becomes non-zero.
        for (int i = 0; i < 180 && ball.scor1 == 0; i++) Engine.Step(1 / 60f);
        Assert.Equal(1, ball.scor1);
        Assert.Equal("1", ball.T1.text);
        Assert.Equal("0", ball.T2.text);
        Assert.True(ball.Image_But.activeSelf);
        Assert.Equal(foot.Wait, team.ff);

        // Remembers the history length so that the next pass check only looks at entries written
        // after the goal.
        int at = Debug.history.Count;
        Engine.Run(1.2f);
        Assert.Contains("passe Blue0", Debug.history.Skip(at));
        Assert.Equal(foot.Runne, team.ff);
        Assert.False(ball.Image_But.activeSelf);
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void EachExitGivesItsRestartAndPlayResumes()
    {
        Load();
        Engine.Run(2f);
        var red = Find("Red0");
        var blue = Find("Blue3");

        // Last_Hit decides who restarts: with a red player last to touch, the throw-in goes to
        // Blue0 and the ball is placed at z 44.5.
        team.Last_Hit = red;
        Exit("TOUCHE", new Vector3(10, 0.2f, 46));
        Assert.Equal(foot.Touche, team.ff);
        Assert.Equal("Blue0", team.WhoPlay.name);
        Assert.Equal(44.5f, ball.transform.position.z);
        Engine.Run(1.5f);
        Assert.Equal(foot.Runne, team.ff);

        team.Last_Hit = blue;
        // A blue last touch past Corner1 gives a goal kick: the team and team tt[1]'s keeper both
        // enter Goalkick, the ball goes to x -50, and the keeper shoots once play resumes.
        Exit("Corner1", new Vector3(-61, 0.2f, 20));
        Assert.Equal(foot.Goalkick, team.ff);
        Assert.Equal(foot.Goalkick, team.tt[1].gardien.ff);
        Assert.Equal(-50, ball.transform.position.x);
        Engine.Run(1.5f);
        Assert.Equal(foot.Runne, team.ff);
        Assert.Contains("Shoot Keeper1", Debug.history);

        team.Last_Hit = blue;
        // A blue last touch past Corner2 gives a corner: the ball goes to about (59.5, 0.2,
        // -44.5), and Camera.main is null until play resumes and the main camera is found again.
        Exit("Corner2", new Vector3(61, 0.2f, -20));
        Assert.Equal(foot.Corner, team.ff);
        Assert.Null(Camera.main);
        Assert.True(Vector3.Distance(new Vector3(59.5f, 0.2f, -44.5f), ball.transform.position) < 0.01f);
        Engine.Run(1.5f);
        Assert.Equal(foot.Runne, team.ff);
        Assert.Equal("Main Camera", Camera.main.name);
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void AShotAfterAGoalSetsEveryoneRunning()
    {
        Load();
        Engine.Run(2f);
        // A ball in Goal2 puts the team in Wait; pressing Shoot with the ball on the selected
        // player must move every player out of Wait.
        Exit("Goal2", new Vector3(-61, 1, 0));
        Assert.Equal(foot.Wait, team.ff);
        var me = team.select;
        ball.follow = me.gameObject;
        Find("Shoot").GetComponent<Button>().OnPointerClick(null);
        Assert.Contains("Shoot " + me.name, Debug.history);
        Assert.DoesNotContain(Object.FindObjectsOfType<FootBall_Player>(), p => p.ff == foot.Wait);
    }

    [Fact]
    public void ARandomPointFallsInsideAZoneAwayFromTheOrigin()
    {
        Load();
        var zone = team.tt[0].Zone;
        // Moving the zone away from the origin checks that the point follows the zone's bounds; y
        // is set to the center's height so only x and z are tested.
        zone.transform.position = new Vector3(-40, 0, 40);
        var p = team.random_pos_in_bounds(zone);
        p.y = zone.bounds.center.y;
        Assert.True(zone.bounds.Contains(p));
    }

    [Fact]
    public void TheFirstSideToTenEndsTheMatch()
    {
        Load();
        Engine.Run(2f);
        // Each half starts one goal short: the tenth goal for side 2 (into Goal1) ends the match
        // as a loss, and the tenth for side 1 (into Goal2) ends it as a win.
        ball.scor2 = 9;
        Exit("Goal1", new Vector3(61, 1, 0));
        Assert.True(easy.me.isfinish);
        Assert.False(easy.me.youwin);
        Assert.Contains("finish fun", Debug.history);

        Load();
        Engine.Run(2f);
        ball.scor1 = 9;
        Exit("Goal2", new Vector3(-61, 1, 0));
        Assert.True(easy.me.isfinish);
        Assert.True(easy.me.youwin);
    }

    [Fact]
    public void TheKeeperDivesOncePerSecondAndAQuarter()
    {
        Load();
        Engine.Run(1.2f);
        var keeper = Find("Keeper1").GetComponent<FootBall_Gardien>();
        team.WhoPlay = team.select;
        team.ready = true;
        // Puts the ball ten units in front of the keeper with a play in progress so the first
        // TryJump dives; the second, immediate call must not log another try.
        ball.transform.position = keeper.transform.position + new Vector3(-10, 0.25f, 0);
        Vector3 from = keeper.Target.position;
        keeper.TryJump();
        keeper.TryJump();
        Assert.Single(Debug.history, "TRY JUMMP");
        // 0.6 s after the dive the keeper's target has moved; 1.3 s after the first try, a new try
        // is logged.
        Engine.Run(0.6f);
        Assert.NotEqual(from, keeper.Target.position);
        Engine.Run(0.7f);
        keeper.TryJump();
        Assert.Equal(2, Debug.history.Count(l => l == "TRY JUMMP"));
    }
}
