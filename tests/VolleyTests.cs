/*
 * Plays the "volley" scene with one human and two bots, and checks serving, returns, charged hits
 * and scoring on a dropped ball. VolleyTeam.Pos tells which side is in play by the sign of x, and
 * Ballon.Last_Player_Shoot records the last hitter. Loops step one frame at a time with a cap, so
 * a stalled rally fails an assert instead of hanging.
 */
using UnityEngine;
using Xunit;

public class VolleyTests
{
    static VolleyPlayer P(string n) { return GameObject.Find(n).GetComponent<VolleyPlayer>(); }

    [Fact]
    public void AServeIsReturnedByTheOtherSide()
    {
        Scenes.Load("volley");
        Random.InitState(3);
        var vt = Object.FindObjectOfType<VolleyTeam>();
        var ball = Object.FindObjectOfType<Ballon>();
        var human = P("Human");
        Engine.Run(0.6f);
        Assert.True(ball.ready);
        // After 0.6 s the ball is ready and play sits on the negative-x side.
        Assert.True(vt.Pos.position.x < 0);
        // Waits at most 300 frames, five seconds at 1/60 s, for the first hit.
        for (int i = 0; i < 300 && ball.Last_Player_Shoot == null; i++) Engine.Step(1 / 60f);
        var bot = ball.Last_Player_Shoot.GetComponent<VolleyPlayer>();
        Assert.True(bot.iambot);
        Assert.Equal(bot, vt.WhoPlay);
        // The returning hitter is a bot and becomes WhoPlay, and both Pos and the hit point move
        // to positive x.
        Assert.True(vt.Pos.position.x > 0 && ball.hit_point.x > 0);
        Engine.Step(1 / 60f);
        Assert.True(human.Ontime);
        // Only the human chases the ball's hit point; Bot1 and Bot2 keep their start positions as
        // targets.
        Engine.Run(0.6f);
        Assert.Equal(ball.hit_point, human.Target.position);
        Assert.Equal(P("Bot1").start_pos, P("Bot1").Target.position);
        Assert.Equal(P("Bot2").start_pos, P("Bot2").Target.position);

        // reset clears both ready flags and the last hitter, and puts players back on their start
        // positions.
        vt.reset();
        Assert.False(vt.ready || ball.ready);
        Assert.Null(ball.Last_Player_Shoot);
        Assert.Equal(human.start_pos, human.transform.position);
        Assert.Equal(bot.start_pos, bot.transform.position);
        Assert.Equal(0, Engine.errors);

        var zone = vt.tt[1].Zone;
        zone.transform.position = new Vector3(-40, 0, 40);
        var p = vt.random_pos_in_bounds(zone);
        // y is overwritten with the zone's centre height, so only the x and z of the random point
        // are checked against the bounds.
        p.y = zone.bounds.center.y;
        Assert.True(zone.bounds.Contains(p));
    }

    [Fact]
    public void AChargedHitSetsBoostAndLiftAndIsNotRepeated()
    {
        Scenes.Load("volley");
        Random.InitState(1);
        var vt = Object.FindObjectOfType<VolleyTeam>();
        var ball = Object.FindObjectOfType<Ballon>();
        var human = P("Human");
        Input.SetMouseButton(0, true);
        // Holding the mouse for one second leaves wood at 60.
        Engine.Run(1f);
        Assert.Equal(60, GameManager.me.wood);
        // Releasing with the ball 25 units above the human registers no hit; at 5 units above it
        // does, with boost 7 and a y offset of 210.
        ball.transform.position = human.transform.position + new Vector3(0, 25, 0);
        Input.SetMouseButton(0, false);
        Engine.Step(1 / 60f);
        Assert.Null(ball.Last_Player_Shoot);
        ball.transform.position = human.transform.position + new Vector3(0, 5, 0);
        Engine.Step(1 / 60f);
        Assert.Equal(human.gameObject, ball.Last_Player_Shoot);
        Assert.Equal(7, ball.boost);
        Assert.Equal(210, ball.offset_rotation.y);
        Assert.True(vt.Pos.position.x < 0);

        GameManager.me.wood = 100;
        // A second Shoot by the same last hitter leaves boost at 7 even with wood at 100.
        vt.Shoot(human);
        Assert.Equal(7, ball.boost);
        ball.Last_Player_Shoot = null;
        // Once the last hitter is cleared, raising the human by 8 gives boost 9 and a y offset of
        // 50.
        human.transform.position += new Vector3(0, 8, 0);
        vt.Shoot(human);
        Assert.Equal(9, ball.boost);
        Assert.Equal(50, ball.offset_rotation.y);
    }

    [Fact]
    public void ABallLeftToFallScoresForTheOtherSideAndGoesBackToTheServer()
    {
        Scenes.Load("volley");
        Random.InitState(3);
        var vt = Object.FindObjectOfType<VolleyTeam>();
        var ball = Object.FindObjectOfType<Ballon>();
        var human = P("Human");
        // Waits at most 900 frames, 15 seconds, for the second score text to read "1". The ball is
        // then placed at (30,4,0), the team is not ready, and the human is back at its start.
        for (int i = 0; i < 900 && ball.T2.text != "1"; i++) Engine.Step(1 / 60f);
        Assert.Equal("1", ball.T2.text);
        Assert.Equal("0", ball.T1.text);
        Assert.Equal(new Vector3(30, 4, 0), ball.transform.position);
        Assert.False(vt.ready);
        Assert.Equal(human.start_pos, human.transform.position);

        // A press and release over two frames makes the human serve from the negative-x side, and
        // half a second later the ball has left (30,4,0).
        Input.SetMouseButton(0, true);
        Engine.Step(1 / 60f);
        Input.SetMouseButton(0, false);
        Engine.Step(1 / 60f);
        Assert.Equal(human.gameObject, ball.Last_Player_Shoot);
        Assert.True(vt.Pos.position.x < 0);
        Engine.Run(0.5f);
        Assert.NotEqual(new Vector3(30, 4, 0), ball.transform.position);
        Assert.Equal(0, Engine.errors);
    }
}
