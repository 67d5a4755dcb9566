// The football scene, as Unity's scene file would hold it: five players and a keeper a side, the ball, goals, out-of-play zones, screen texts and buttons.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the football match in code: ground, goals and out-of-play boxes, four corner posts with
/// disabled cameras, a following main camera, five players and a keeper per side, the ball, the
/// team controller and its buttons. ctl is one shared controller filled at the start of Build, so
/// every Body call, which each player and keeper goes through, must come after that. Team 0 is
/// blue, not a bot and tagged Player, while team 1 is red, a bot and tagged GameController. Ballon
/// and FootBall_Team are wired to the goals, labels, keepers and a shared Pos transform.
/// </summary>
public static class FootballScene
{
    /// <summary>
    /// Being static, ctl holds the controller from the latest Build call.
    /// </summary>
    static RuntimeAnimatorController ctl;

    static GameObject Body(string name, int team, Vector3 at)
    {
        var go = new GameObject(name);
        go.tag = team == 0 ? "Player" : "GameController";
        go.transform.position = at;
        // Team 0 faces -x and team 1 faces +x; blue's keeper stands at x 58 and red's at -58.
        go.transform.rotation = Quaternion.LookRotation(new Vector3(team == 0 ? -1 : 1, 0, 0));
        var box = go.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 1, 0);
        box.size = new Vector3(0.6f, 2, 0.6f);
        go.AddComponent<Rigidbody>();
        go.AddComponent<Animator>().runtimeAnimatorController = ctl;
        return go;
    }

    static FootBall_Player Player(int team, int n, float x, float z, float atk)
    {
        var p = Body((team == 0 ? "Blue" : "Red") + n, team, new Vector3(x, 0, z)).AddComponent<FootBall_Player>();
        p.int_team = team;
        p.iambot = team == 1;
        p.speed = 350;
        p.Facteur_atk = atk;
        return p;
    }

    static FootBall_Gardien Keeper(int team, float x)
    {
        var go = Body("Keeper" + team, team, new Vector3(x, 0, 0));
        go.AddComponent<Fast_Replace>();
        var k = go.AddComponent<FootBall_Gardien>();
        k.int_team = team;
        k.iambot = team == 1;
        k.ff = foot.Runne;
        k.speed = 200;
        k.act_simple = new FootBall_Gardien.action { Animation = "Idle" };
        return k;
    }

    // A box collider; "zone" ones sit at the origin with the box offset, as random_pos_in_bounds expects.
    static BoxCollider Box(string name, string tag, Vector3 at, Vector3 size, bool zone = false)
    {
        var go = new GameObject(name);
        go.tag = tag;
        var b = go.AddComponent<BoxCollider>();
        b.size = size;
        // Every box except the Ground-tagged one is a trigger.
        b.isTrigger = tag != "Ground";
        if (zone) b.center = at; else go.transform.position = at;
        return b;
    }

    static Text Label(Transform canvas, string name, string text)
    {
        var go = new GameObject(name);
        go.transform.SetParent(canvas);
        var t = go.AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static void Build()
    {
        ctl = new RuntimeAnimatorController();
        // Three triggers map to clip names, and eight states exit back to Idle, the same state the
        // keepers' act_simple names.
        ctl.triggers["lunch"] = "SoccerThrow";
        ctl.triggers["down"] = "SoccerTrip";
        ctl.triggers["tacle"] = "tacle";
        foreach (var s in new[] { "start", "Shoot", "SoccerThrow", "SoccerTrip", "tacle", "touch", "SoccerPassHeavy", "CheerJump" })
            ctl.exits[s] = "Idle";

        // Ground sits at y -5 with height 10, so its top is at y 0, where the players stand.
        Box("Ground", "Ground", new Vector3(0, -5, 0), new Vector3(200, 10, 200));
        var goal1 = Box("Goal1", "Goal1", new Vector3(62, 1.5f, 0), new Vector3(4, 3, 9));
        var goal2 = Box("Goal2", "Goal2", new Vector3(-62, 1.5f, 0), new Vector3(4, 3, 9));
        // The TOUCHE boxes at z ±47 and the Corner boxes at x ±65 enclose the pitch; the goals at
        // x ±62 are 9 wide along z.
        Box("TOUCHE", "Untagged", new Vector3(0, 25, 47), new Vector3(140, 60, 4));
        Box("TOUCHE", "Untagged", new Vector3(0, 25, -47), new Vector3(140, 60, 4));
        Box("Corner1", "Untagged", new Vector3(-65, 25, 0), new Vector3(10, 60, 100));
        Box("Corner2", "Untagged", new Vector3(65, 25, 0), new Vector3(10, 60, 100));
        for (int i = 0; i < 4; i++)
        {
            var post = new GameObject("Corner post");
            post.tag = "Easy";
            // i < 2 picks the x side and i % 2 the z side, so the posts land at all four corners
            // (±59.5, ±44.5). Each turns toward the centre, with its camera 3 up and 4 behind.
            post.transform.position = new Vector3(i < 2 ? -59.5f : 59.5f, 0.2f, i % 2 == 0 ? -44.5f : 44.5f);
            post.transform.LookAt(new Vector3(0, 0.2f, 0));
            var cam = new GameObject("Corner camera");
            cam.transform.SetParent(post.transform);
            cam.transform.localPosition = new Vector3(0, 3, -4);
            cam.AddComponent<Camera>();
            cam.SetActive(false);
        }

        var main = new GameObject("Main Camera");
        main.tag = "MainCamera";
        main.transform.position = new Vector3(11.5f, 5, 0);
        main.AddComponent<Camera>();
        var fol = main.AddComponent<follow>();
        // offset and move_offset share one vector, (10, 5, 0). The camera starts at x 11.5, which
        // is 10 units past blue0 at x 1.5 and 5 up.
        fol.offset = fol.move_offset = new Vector3(10, 5, 0);

        var managers = new GameObject("Managers");
        var ez = managers.AddComponent<easy>();
        MenuScene.Manager();
        LevelScene.EndScreen(ez);

        // Blue's players are kept in an array because ez.iam and the team's WhoPlay and select
        // take blue0.
        var blue = new[] { Player(0, 0, 1.5f, 0, 0.6f), Player(0, 1, 1, 10, 0.1f), Player(0, 2, 1, -10, 0.1f), Player(0, 3, 20, 8, 0.2f), Player(0, 4, 20, -8, 0.05f) };
        Player(1, 0, -10, 0, 0.6f); Player(1, 1, -12, 12, 0.7f); Player(1, 2, -12, -12, 0.7f); Player(1, 3, -30, 8, 0.3f); Player(1, 4, -30, -8, 0.2f);
        var k0 = Keeper(0, 58);
        var k1 = Keeper(1, -58);
        ez.iam = blue[0].gameObject;

        var canvas = new GameObject("Canvas").AddComponent<Canvas>().transform;
        var pos = new GameObject("Pos").transform;
        var ballGo = new GameObject("Ball");
        ballGo.transform.position = new Vector3(0, 0.2f, 0);
        ballGo.AddComponent<SphereCollider>().radius = 0.2f;
        ballGo.AddComponent<Rigidbody>().drag = 1;
        var ball = ballGo.AddComponent<Ballon>();
        ball.speed = 1500;
        ball.boost = 0.85f;
        ball.lookat = pos;
        ball.b1 = goal1;
        ball.b2 = goal2;
        ball.T1 = Label(canvas, "T1", "0");
        ball.T2 = Label(canvas, "T2", "0");
        ball.Son_Hit = ballGo.AddComponent<AudioSource>();
        ball.Son_Shoot = ballGo.AddComponent<AudioSource>();
        ball.Son_Goal = ballGo.AddComponent<AudioSource>();
        ball.Image_But = Label(canvas, "Goal", "GOAL!").gameObject;
        ball.Image_But.SetActive(false);
        ball.action_resest.AddListener(k0.Resest);
        ball.action_resest.AddListener(k1.Resest);

        var team = new GameObject("Team").AddComponent<FootBall_Team>();
        team.infotext = Label(canvas, "Last touch", "0");
        team.Pos = pos;
        team.WhoPlay = team.select = blue[0];
        team.boom = Engine.Prefab(new GameObject("Boom"));
        team.tt = new[]
        {
            new FootBall_Team.team { But = goal1, gardien = k0, Zone = Box("Zone0", "Untagged", new Vector3(-47, 1, 0), new Vector3(14, 2, 30), true) },
            new FootBall_Team.team { But = goal2, gardien = k1, Zone = Box("Zone1", "Untagged", new Vector3(47, 1, 0), new Vector3(14, 2, 30), true) },
        };
        // Each tuple names a button and the team method its click invokes.
        foreach (var (name, call) in new (string, UnityAction)[] { ("Shoot", team.Button_Shoot), ("Pass", team.Button_Pass), ("Run", team.Button_Run), ("Camera", team.Change_Camera) })
        {
            var b = new GameObject(name);
            b.transform.SetParent(canvas);
            b.AddComponent<Button>().onClick.AddListener(call);
        }
    }
}
