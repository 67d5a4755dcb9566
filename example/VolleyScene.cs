// The volley scene, as Unity's scene file would hold it: a net at x = 0, the human's side x > 0, the bots' side x < 0.
using UnityEngine;
using UnityEngine.UI;

public static class VolleyScene
{
    public static GameObject Player(string name, Vector3 at, bool bot)
    {
        var go = new GameObject(name);
        go.transform.position = at;
        go.AddComponent<Rigidbody>().useGravity = false;
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(2, 4, 2);
        box.center = new Vector3(0, 2, 0);
        go.AddComponent<Animator>();
        var p = go.AddComponent<VolleyPlayer>();
        p.iambot = bot;
        p.team = bot ? 1 : 0;
        p.speed = 1500;
        return go;
    }

    public static Collider Zone(string name, float x)
    {
        var box = new GameObject(name).AddComponent<BoxCollider>();
        box.center = new Vector3(x, 0, 0);
        box.size = new Vector3(30, 10, 30);
        box.isTrigger = true;
        return box;
    }

    public static void Build()
    {
        MenuScene.Manager();
        new GameObject("easy").AddComponent<easy>();
        var ground = new GameObject("Ground");
        ground.tag = "Ground";
        ground.layer = 8;
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
        // A ball that lands on a side scores for the other: Goal1 is the human's floor, Goal2 the bots'.
        // They reach 2 m up: a ball moves up to 1.7 m a physics step, and its path turns back above the ground.
        foreach (var (tag, x) in new[] { ("Goal1", 500f), ("Goal2", -500f) })
        {
            var floor = new GameObject(tag).AddComponent<BoxCollider>();
            floor.tag = tag;
            floor.transform.position = new Vector3(x, 0, 0);
            floor.size = new Vector3(1000, 4, 1000);
            floor.isTrigger = true;
        }

        var human = Player("Human", new Vector3(30, 0, 0), false);
        var vt = new GameObject("VolleyTeam").AddComponent<VolleyTeam>();
        vt.tt = new[]
        {
            new VolleyTeam.team { obj = new[] { human }, Zone = Zone("Zone0", 30) },
            new VolleyTeam.team { obj = new[] { Player("Bot1", new Vector3(-22, 0, -10), true), Player("Bot2", new Vector3(-38, 0, 10), true) }, Zone = Zone("Zone1", -30) },
        };
        vt.WhoPlay = human.GetComponent<VolleyPlayer>();
        vt.Pos = new GameObject("Pos").transform;

        var go = new GameObject("Ballon");
        go.transform.position = new Vector3(30, 4, 0);
        go.AddComponent<Rigidbody>().useGravity = false;
        go.AddComponent<SphereCollider>();
        var ball = go.AddComponent<Ballon>();
        ball.lookat = vt.Pos;
        ball.speed = 600;
        ball.boost = 5;
        ball.segmentScale = 1.5f;
        ball.use_gravity = true;
        ball.Gravity = new Vector3(0, -1, 0);
        ball.offset_rotation = new Vector3(0, 200, 0);
        ball.layer = 1 << 8;
        ball.b1 = vt.tt[0].Zone;
        ball.b2 = vt.tt[1].Zone;
        ball.T1 = new GameObject("T1").AddComponent<Text>();
        ball.T2 = new GameObject("T2").AddComponent<Text>();
        ball.T1.text = ball.T2.text = "0";
        ball.Son_Goal = go.AddComponent<AudioSource>();
        ball.Image_But = new GameObject("Point");
        ball.Image_But.SetActive(false);
        ball.action_resest.AddListener(vt.reset);
        // The play state, whose team Ballon's Reset resets, needs the ball.
        DiskScene.PlayState().ballon = ball;
    }
}
