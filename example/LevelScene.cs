// The level scene, as Unity's scene file would hold it: the player, checkpoints, a timer, fast_hit runners and their buttons, managers, ads and the cross promo.
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class LevelScene
{
    /// <summary>
    /// Passing false to SetParent keeps the new object's local transform at zero, so the child
    /// starts at its parent's origin.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// Returns the Text, so a caller can turn the label into a button through its gameObject.
    /// </summary>
    static Text Label(GameObject parent, string name, string text)
    {
        var t = Child(parent, name).AddComponent<Text>();
        t.text = text;
        return t;
    }

    // Resources/Promo: a canvas with the promo's image and button.
    public static void RegisterPromo()
    {
        // An early return when Promo is already in Resources; both the level and menu builds call
        // this, and the prefab is registered only once.
        if (Resources.Load("Promo") != null) return;
        var go = new GameObject("Promo");
        go.AddComponent<Canvas>();
        go.AddComponent<RawImage>();
        go.AddComponent<Button>();
        go.AddComponent<MyCrossPromo>();
        Resources.Register("Promo", Engine.Prefab(go));
    }

    // The end screen prefab held by easy, with the ads it shows: every scene whose game can finish holds both.
    public static void EndScreen(easy e)
    {
        // The ending prefab goes on e.ending, and an Addme object is placed in the scene beside
        // it.
        e.ending = Ending();
        new GameObject("Ads").AddComponent<Addme>();
    }

    static GameObject Ending()
    {
        var go = new GameObject("Ending");
        go.AddComponent<Canvas>();
        var e = go.AddComponent<Ending>();
        e.fin_score = Label(go, "score", "");
        e.menu = Child(go, "menu");
        // Retry and Menu are labels given a Button, whose clicks call Ending's Retry and
        // change_scene.
        Label(e.menu, "Retry", "Retry").gameObject.AddComponent<Button>().onClick.AddListener(e.Retry);
        Label(e.menu, "Menu", "Menu").gameObject.AddComponent<Button>().onClick.AddListener(e.change_scene);
        e.GStar = Child(go, "stars").AddComponent<GroupUi>();
        // Five star children under the GroupUi, each starting inactive.
        for (int i = 0; i < 5; i++) Child(e.GStar.gameObject, "star").AddComponent<Image>().gameObject.SetActive(false);
        e.Audio_star = go.AddComponent<AudioSource>();
        e.son_win = go.AddComponent<AudioSource>();
        e.son_los = go.AddComponent<AudioSource>();
        e.wait = 1;
        e.ilvl = 1;
        // The chained assignment sets all three flags to true.
        e.txt_level = e.txt_score = e.SuperStar = true;
        e.Random_Bonus = new Vector2(100, 200);
        // Ending keeps the prefab from Engine.Prefab, not the object built here.
        return Engine.Prefab(go);
    }

    public static void Build()
    {
        RegisterPromo();
        MenuScene.Manager();

        var son = new GameObject("Sonman").AddComponent<Sonman>();
        son.mix = new AudioMixer { groups = { new AudioMixerGroup { name = "sfx" } } };
        son.son_best = son.gameObject.AddComponent<AudioSource>();
        son.son_bonus = son.gameObject.AddComponent<AudioSource>();
        son.son_push_bonus = son.gameObject.AddComponent<AudioSource>();
        son.son_take_bonus = son.gameObject.AddComponent<AudioSource>();

        new GameObject("CrossLoad").AddComponent<MyCrossLoad>();
        // The countdown starts at 15 s, the same value as easy's invoke_finish set below.
        new GameObject("Timer").AddComponent<CountdownTimer>().start = 15;
        var hud = new GameObject("HUD");
        hud.AddComponent<Canvas>();
        Label(hud, "goal", "Reach the checkpoints");

        var ground = new GameObject("Ground");
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);

        var player = new GameObject("Player");
        player.tag = "Player";
        player.transform.position = new Vector3(0, 1, 0);
        player.AddComponent<CharacterController>();
        var me = player.AddComponent<info>();
        me.dep = player.AddComponent<Basic_anim>();

        // Three checkpoint triggers at z = 5, 10 and 15 ahead of the player at z = 0, each 10 m
        // wide, 4 m tall and 1 m deep.
        for (int i = 1; i <= 3; i++)
        {
            var c = new GameObject("Check" + i);
            c.transform.position = new Vector3(0, 1, 5 * i);
            var box = c.AddComponent<BoxCollider>();
            box.size = new Vector3(10, 4, 1);
            box.isTrigger = true;
            c.AddComponent<EndCheck>();
        }

        // One material per name, and all three runners share this same array.
        var mats = new[] { "red", "green", "blue" }.Select(n => new Material { name = n }).ToArray();
        for (int i = 0; i < 3; i++)
        {
            var r = new GameObject("Runner" + i);
            // x = 4i - 4 lines the runners up at x = -4, 0 and 4, all at z = 20.
            r.transform.position = new Vector3(4 * i - 4, 0, 20);
            r.AddComponent<SkinnedMeshRenderer>();
            r.AddComponent<Animator>();
            r.AddComponent<NavMeshAgent>();
            // hit is declared inside the loop, so each button's lambda calls its own runner.
            var hit = r.AddComponent<fast_hit>();
            hit.mat = mats;
            // The scene's buttons on this runner: a new look, a new size.
            Child(hud, "Look" + i).AddComponent<Button>().onClick.AddListener(() => hit.hitme(2));
            Child(hud, "Size" + i).AddComponent<Button>().onClick.AddListener(() => hit.hitme(4));
        }

        var e = new GameObject("easy").AddComponent<easy>();
        EndScreen(e);
        // player and iam are the same object, and scriptplayer is that object's info component.
        e.player = e.iam = player;
        e.scriptplayer = me;
        e.invoke_finish = 15;
    }
}
