// The sport scene, as Unity's scene file would hold it: blue (team 0, x < 0) shoots at the goal Team1 (x = 30), red at Team2 (x = -30).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class SportScene
{
    /// <summary>
    /// Every tag except "Ground" makes a trigger, so the ground is the only solid box.
    /// </summary>
    static GameObject Box(string name, string tag, Vector3 at, Vector3 size)
    {
        var go = new GameObject(name);
        go.tag = tag;
        go.transform.position = at;
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = tag != "Ground";
        return go;
    }

    /// <summary>
    /// A spawn marker is placed at the same point, tagged Respawn for team 0 and Finish for any
    /// other team; the 1.2 m trigger sphere marks the character's reach.
    /// </summary>
    public static Basic_anim Character(string name, int team, Vector3 at, bool bot)
    {
        var spawn = new GameObject(name + " spawn");
        spawn.tag = team == 0 ? "Respawn" : "Finish";
        spawn.transform.position = at;
        var go = new GameObject(name);
        go.transform.position = at;
        go.AddComponent<CharacterController>();
        var reach = go.AddComponent<SphereCollider>();
        reach.isTrigger = true;
        reach.radius = 1.2f;
        var a = go.AddComponent<Basic_anim>();
        a.team = team;
        a.bot = bot;
        return a;
    }

    static sport.Team Team(string name, GameObject goal)
    {
        return new sport.Team { txt_score = new GameObject(name).AddComponent<Text>(), basic = new List<Basic_anim>(), obj = new List<GameObject>(), goal = goal.transform };
    }

    public static void Build()
    {
        MenuScene.Manager();
        LevelScene.EndScreen(new GameObject("easy").AddComponent<easy>());
        DiskScene.PlayState();
        Box("Ground", "Ground", new Vector3(0, -0.5f, 0), new Vector3(80, 1, 60));
        // Both goals are 4 by 4 by 8 triggers standing 1 m up, tagged "but".
        var team1 = Box("Team1", "but", new Vector3(30, 1, 0), new Vector3(4, 4, 8));
        var team2 = Box("Team2", "but", new Vector3(-30, 1, 0), new Vector3(4, 4, 8));
        // Four out triggers frame a 68 by 44 field, with ends at x = ±34 and sides at z = ±22,
        // inside the 80 by 60 ground.
        Box("Out", "out", new Vector3(34, 1, 0), new Vector3(2, 4, 44));
        Box("Out", "out", new Vector3(-34, 1, 0), new Vector3(2, 4, 44));
        Box("Out", "out", new Vector3(0, 1, 22), new Vector3(68, 4, 2));
        Box("Out", "out", new Vector3(0, 1, -22), new Vector3(68, 4, 2));

        var go = new GameObject("Ballon");
        go.transform.position = new Vector3(0, 0.45f, 0);
        go.AddComponent<Rigidbody>().drag = 1;
        go.AddComponent<SphereCollider>();
        var ball = go.AddComponent<Ballon>();
        ball.lookat = team1.transform;
        ball.speed = 250;
        ball.boost = 4;
        ball.wait_for_start = 1.5f;
        // b1 and b2 follow equip's order: first Blue's target goal, then Red's.
        ball.b1 = team1.GetComponent<Collider>();
        ball.b2 = team2.GetComponent<Collider>();

        // The spots are mirrored across x: blue at x = -6, -15, -15, -25 and red at the positive
        // values, with z at 0, 8, -8, 0.
        float[,] spots = { { 6, 0 }, { 15, 8 }, { 15, -8 }, { 25, 0 } };
        for (int i = 0; i < 4; i++)
        {
            // i > 0 leaves Blue0 as the only player that is not a bot, and every Red is a bot.
            Character("Blue" + i, 0, new Vector3(-spots[i, 0], 1, spots[i, 1]), i > 0);
            Character("Red" + i, 1, new Vector3(spots[i, 0], 1, spots[i, 1]), true);
        }

        var s = new GameObject("sport").AddComponent<sport>();
        s.ball = ball;
        // Each Team's goal is the one it shoots at: Team1 for Blue, Team2 for Red.
        s.equip = new List<sport.Team> { Team("Blue", team1), Team("Red", team2) };
        s.son_shoot = s.gameObject.AddComponent<AudioSource>();
        s.son_but = s.gameObject.AddComponent<AudioSource>();
        s.Select = new GameObject("Select");
        s.SelectBall = new GameObject("SelectBall");
    }
}
