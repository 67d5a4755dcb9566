/*
 * Plays the "sport" scene by placing characters and the ball by hand and pressing buttons and axes
 * through ETCInput and Input. It checks possession, shots, passes, goals, the end of the match and
 * running. KickOff seeds the random generator with 1 and waits 1.6 s. It then freezes every
 * Basic_anim, so only the moves a test makes touch the ball. Possession is read from
 * sport.me.controler and from the ball's follow target.
 */
using UnityEngine;
using Xunit;

public class SportTests
{
    static Basic_anim C(string n) { return GameObject.Find(n).GetComponent<Basic_anim>(); }

    static sport KickOff()
    {
        Scenes.Load("sport");
        Random.InitState(1);
        Engine.Run(1.6f);
        // Every character must already be able to move at 1.6 s; can_move is then cleared so none
        // of them drifts on its own.
        foreach (var a in Object.FindObjectsOfType<Basic_anim>()) { Assert.True(a.can_move); a.can_move = false; }
        return sport.me;
    }

    static void Touch(Ballon ball, Basic_anim a)
    {
        // Puts the character on the ball and runs 0.05 s so contact can hand it control.
        a.transform.position = ball.transform.position;
        Engine.Run(0.05f);
    }

    [Fact]
    public void AShotIntoAGoalScoresAndResetsThePlayers()
    {
        var s = KickOff();
        var pp = s.pp;
        // With pp and the ball together at (20,1,10), pp takes control; one frame of "shoot"
        // releases it and aims the ball at equip[0].goal.
        pp.transform.position = s.ball.transform.position = new Vector3(20, 1, 10);
        Engine.Run(0.05f);
        Assert.Equal(pp, s.controler);
        ETCInput.SetButton("shoot", true);
        Engine.Step(1 / 60f);
        ETCInput.SetButton("shoot", false);
        Assert.Null(s.controler);
        Assert.Equal(s.equip[0].goal, s.ball.lookat);
        // One second later team 0 scores 1, and pp is reset to (-6,1,0) and frozen. After 1.5 s
        // more it can move, and the score text reads "1".
        Engine.Run(1);
        Assert.Equal(1, s.equip[0].score);
        Assert.Equal(0, s.equip[1].score);
        Assert.Equal(new Vector3(-6, 1, 0), pp.transform.position);
        Assert.False(pp.can_move);
        Engine.Run(1.5f);
        Assert.True(pp.can_move);
        Assert.Equal("1", s.equip[0].txt_score.text);

        // Placing the ball at (0,1,22) also puts pp back at (-6,1,0) and freezes it within 0.05 s.
        pp.transform.position = new Vector3(0, 1, 10);
        s.ball.transform.position = new Vector3(0, 1, 22);
        Engine.Run(0.05f);
        Assert.Equal(new Vector3(-6, 1, 0), pp.transform.position);
        Assert.False(pp.can_move);
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void APassReachesTheTeamMateThePasserFaces()
    {
        var s = KickOff();
        Basic_anim pp = s.pp, mate = C("Blue2");
        // The mate stands 10 units along -z from pp; the pass turns pp to face -z, and after one
        // second the mate controls the ball.
        mate.transform.position = new Vector3(-6, 1, -10);
        pp.transform.position = s.ball.transform.position = new Vector3(-6, 1, 0);
        Engine.Run(0.05f);
        Assert.Equal(pp, s.controler);
        ETCInput.SetButton("pass", true);
        Engine.Step(1 / 60f);
        ETCInput.SetButton("pass", false);
        Assert.Equal(-1, pp.transform.forward.z, 3);
        Engine.Run(1);
        Assert.Equal(mate, s.controler);
        Assert.Equal(mate.gameObject, s.ball.follow);
    }

    [Fact]
    public void TheOtherTeamTakesTheBallOverAndShootsAtItsGoal()
    {
        var s = KickOff();
        var ball = s.ball;
        Basic_anim red = C("Red1"), blue = C("Blue1");
        Touch(ball, red);
        Assert.Equal(red, s.controler);
        // A teammate touching the ball does not take it from Red1. Blue1 does take it, becomes
        // s.pp and is not a bot.
        Touch(ball, C("Red2"));
        Assert.Equal(red.gameObject, ball.follow);
        Touch(ball, blue);
        Assert.Equal(blue, s.controler);
        Assert.Equal(blue, s.pp);
        Assert.False(blue.bot);

        var red0 = C("Red0");
        Touch(ball, red0);
        Assert.Equal(red0, s.controler);
        // Red0's shot aims at equip[1].goal and clears follow. It also disables Red0's
        // SphereCollider, which is enabled again within 0.3 s.
        s.shoot();
        Assert.Equal(s.equip[1].goal, ball.lookat);
        Assert.Null(ball.follow);
        Assert.False(red0.GetComponent<SphereCollider>().enabled);
        Engine.Run(0.3f);
        Assert.True(red0.GetComponent<SphereCollider>().enabled);
    }

    [Fact]
    public void TheMatchEndsAfter45Seconds()
    {
        Scenes.Load("sport");
        Random.InitState(1);
        // Without KickOff the match runs freely: unfinished at 44.9 s, finished by 45.1 s, with
        // "finish Sport Finish" logged.
        Engine.Run(44.9f);
        Assert.False(easy.me.isfinish);
        Engine.Run(0.2f);
        Assert.True(easy.me.isfinish);
        Assert.Contains("finish Sport Finish", Debug.history);
        // After the end, a full forward axis moves nobody over one second, and shoot leaves the
        // controller unchanged.
        ETCInput.SetAxis("Vertical", 1);
        var all = Object.FindObjectsOfType<Basic_anim>();
        var at = System.Array.ConvertAll(all, a => a.transform.position);
        Engine.Run(1);
        Assert.Equal(at, System.Array.ConvertAll(all, a => a.transform.position));
        var s = sport.me;
        s.controler = C("Red0");
        s.shoot();
        Assert.Equal(C("Red0"), s.controler);
    }

    [Fact]
    public void CharactersRunByJoystickOrToTheirTarget()
    {
        var s = KickOff();
        Basic_anim pp = s.pp, bot = C("Red3");
        var spot = GameObject.Find("Red1 spawn").transform;
        pp.can_move = bot.can_move = true;
        bot.Target_move = spot.gameObject;
        // Both input sources get the same 0.5 value.
        ETCInput.SetAxis("Vertical", 0.5f);
        Input.SetAxis("Vertical", 0.5f);
        float z = pp.transform.position.z, d = Vector3.Distance(bot.transform.position, spot.position);
        Engine.Run(1);
        Assert.True(pp.OnGroud);
        // Half axis for one second moves pp 2.5 along z, and the bot closes 5 units on its spawn
        // target.
        Assert.Equal(2.5f, pp.transform.position.z - z, 1);
        Assert.Equal(1, pp.transform.forward.z, 3);
        Assert.Equal(d - 5, Vector3.Distance(bot.transform.position, spot.position), 1);
        // Boost doubles the rate: 0.5 s more brings the total to 5, so 2.5 units in half a second
        // against 2.5 per second before.
        pp.Set_Boost();
        Engine.Run(0.5f);
        Assert.Equal(5, pp.transform.position.z - z, 1);
        pp.lookme(s.equip[0].goal.gameObject);
        Assert.True(pp.transform.forward.x > 0.9f);
    }
}
