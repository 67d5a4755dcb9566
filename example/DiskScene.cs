// The disk throw scene, as Unity's scene file would hold it: two players facing each other and the disk.
using UnityEngine;

/// <summary>
/// Builds the disk-throw scene in code: two players facing each other, the disk as a Ballon, and a
/// trajectory line on the human. Player turns each body toward the centre at its own height and
/// adds a follower point one unit up and one ahead. Each player's botTarget points at the other,
/// and the disk's b1 and b2 are the players' trigger boxes. ball.speed and the trajectory's
/// Strength are both 500.
/// </summary>
public static class DiskScene
{
    public static DiskPlayer Player(string name, Vector3 at, bool bot)
    {
        var go = new GameObject(name);
        go.tag = bot ? "GameController" : "Player";
        go.transform.position = at;
        // Looking at the centre at the player's own y keeps each player level: the human at z -6
        // faces +z and the bot at z 6 faces -z.
        go.transform.LookAt(new Vector3(0, at.y, 0));
        go.AddComponent<BoxCollider>().size = new Vector3(2, 3, 4);
        go.GetComponent<BoxCollider>().isTrigger = true;
        var follower = new GameObject("follower");
        follower.transform.SetParent(go.transform);
        follower.transform.localPosition = new Vector3(0, 1, 1);
        var p = go.AddComponent<DiskPlayer>();
        p.ibot = bot;
        p.follower = follower.transform;
        return p;
    }

    // Ballon's trigger rules read FootBall_Team.me.ff: each ball game's scene holds a disabled one in play.
    public static FootBall_Team PlayState()
    {
        var ft = new GameObject("FootBall_Team").AddComponent<FootBall_Team>();
        ft.ff = foot.Runne;
        ft.enabled = false;
        return ft;
    }

    public static void Build()
    {
        MenuScene.Manager();
        PlayState();
        var human = Player("Human", new Vector3(0, 0, -6), false);
        var bot = Player("Bot", new Vector3(0, 0, 6), true);
        human.botTarget = bot.transform;
        bot.botTarget = human.transform;

        var disk = new GameObject("Disk");
        disk.tag = "Loot";
        disk.transform.position = new Vector3(0, 1, 5);
        disk.AddComponent<Rigidbody>().useGravity = false;
        disk.AddComponent<SphereCollider>().isTrigger = true;
        var ball = disk.AddComponent<Ballon>();
        var ahead = new GameObject("lookat");
        ahead.transform.SetParent(disk.transform);
        // The lookat child sits 10 units along the disk's local z.
        ahead.transform.localPosition = new Vector3(0, 0, 10);
        ball.lookat = ahead.transform;
        ball.speed = 500;
        ball.ready = true;
        ball.b1 = human.GetComponent<Collider>();
        ball.b2 = bot.GetComponent<Collider>();

        var line = human.gameObject.AddComponent<LineRenderer>();
        var path = human.gameObject.AddComponent<Calcul_trajectoire>();
        path.ball = ball;
        path.sightLine = line;
        path.Strength = 500;
    }
}
