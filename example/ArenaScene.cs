// The arena scene, as Unity's scene file would hold it: the player and its mount, enemies and a boss, posts, pickups, cameras and props.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class ArenaScene
{
    /// <summary>
    /// Builds the whole arena in code: ground, a player with animator events and jump components, a
    /// mount with a spawner, two bots and a boss, buttons, posts, goals, physics props, three
    /// cameras, a canvas and an easy, then the HUD texts and Interface's controls. Obj, Box, Anim,
    /// Fighter and Source are factories shared by Build, and Set writes private fields by
    /// reflection. Both public entry points run Build(bool), which differs only in bt_easy and in
    /// whether superjump is added. Ground is the floor's layer index; MagicFix's canBuildLayers
    /// reuses it as the mask 1 &lt;&lt; 8 = 256.
    /// </summary>
    const int Ground = 8;

    /// <summary>
    /// Parent is set before localPosition, so at is relative to the parent when one is given and in
    /// world space when parent is null.
    /// </summary>
    static GameObject Obj(string name, Vector3 at, Transform parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name);
        go.tag = tag;
        go.transform.SetParent(parent);
        go.transform.localPosition = at;
        return go;
    }

    // A box standing on the object's origin.
    static void Box(GameObject go, Vector3 size)
    {
        var b = go.AddComponent<BoxCollider>();
        b.size = size;
        // The center lifts the box by half its height, so a bumper of height 2 spans y 0 to 2
        // above its origin.
        b.center = new Vector3(0, size.y / 2, 0);
    }

    // A private [SerializeField] as the scene file sets it.
    static void Set(object o, string field, object v) { o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, v); }

    static Animator Anim(GameObject go)
    {
        var a = go.AddComponent<Animator>();
        a.runtimeAnimatorController = new RuntimeAnimatorController();
        return a;
    }

    /// <summary>
    /// Bots get the GameController tag, which the Lives HUD searches for. Enemy0, Enemy1 and Boss
    /// are listed there, and the untagged mount is not.
    /// </summary>
    static info Fighter(string name, Vector3 at, bool bot, float size)
    {
        var go = Obj(name, at, null, bot ? "GameController" : "Untagged");
        Box(go, new Vector3(size, size, size));
        var i = go.AddComponent<info>();
        i.bot = bot;
        i.meca = Anim(go);
        return i;
    }

    static AudioSource Source(GameObject go)
    {
        var s = go.AddComponent<AudioSource>();
        s.clip = new AudioClip { length = 0.5f };
        return s;
    }

    /// <summary>
    /// The default arena passes false, so bt_easy stays off and superjump is added beside mijump.
    /// </summary>
    public static void Build() { Build(false); }

    // The second arena: the player carries mijump on the jump button in place of superjump.
    public static void BuildMijump() { Build(true); }

    static void Build(bool mijump)
    {
        var gr = Obj("Ground", new Vector3(0, -1, 0));
        gr.layer = Ground;
        Box(gr, new Vector3(400, 1, 400));
        MenuScene.Manager().inlevel = 1;
        var son = MenuScene.Sounds();
        son.boost = Source(Obj("boost", Vector3.zero, son.transform));

        var pl = Obj("Player", Vector3.zero, null, "Player");
        var cc = pl.AddComponent<CharacterController>();
        cc.center = new Vector3(0, 1, 0);
        var me = pl.AddComponent<info>();
        me.meca = Anim(pl);
        // The player's controller maps the atk bool and schedules two ready_to_fight events on
        // atk: true at 0.3 and false at 0.8.
        me.meca.runtimeAnimatorController.bools["atk"] = "atk";
        me.meca.runtimeAnimatorController.events["atk"] = new[] { (0.3f, "ready_to_fight", (object)true), (0.8f, "ready_to_fight", (object)false) };
        me.dep = pl.AddComponent<Basic_anim>();
        var mp = pl.AddComponent<MyPlayer>();
        var mj = pl.AddComponent<mijump>();
        mj.tag = Tagg.GameController;
        mj.transform_pos = pl.transform;
        mj.durer = 1;
        // mijump is added in both arenas; the flag only sets bt_easy and decides whether superjump
        // joins it.
        mj.bt_easy = mijump;
        if (!mijump) pl.AddComponent<superjump>();
        pl.AddComponent<mecaenable>();
        var co = pl.AddComponent<AnimationClipOverrides>();
        // AnimationClipOverride is a non-public nested type, so its one entry is built through
        // reflection. The entry pairs clipNamed atk with a clip named atk_heavy, goes into a
        // one-element array of that type, and is written into the private clipOverrides field.
        var ct = typeof(AnimationClipOverrides).GetNestedType("AnimationClipOverride", BindingFlags.NonPublic);
        var one = Activator.CreateInstance(ct);
        ct.GetField("clipNamed").SetValue(one, "atk");
        ct.GetField("overrideWith").SetValue(one, new AnimationClip { name = "atk_heavy" });
        var arr = Array.CreateInstance(ct, 1);
        arr.SetValue(one, 0);
        Set(co, "clipOverrides", arr);
        pl.AddComponent<sword>();
        Obj("cible", new Vector3(0, 2, 0), pl.transform).AddComponent<cible>();

        var mount = Fighter("Mount", Vector3.zero, false, 1);
        var spawn = Obj("MountSpawn", new Vector3(-20, 0, 0)).AddComponent<fast_move>();
        spawn.ooo = mount.gameObject;
        spawn.meca = true;
        for (int k = 0; k < 2; k++)
        {
            // k * 8 - 4 places the two enemies at x -4 and x 4, at z 6. Each gets a camera-facing
            // bar two units up and a LookAt head at 1.5.
            var en = Fighter("Enemy" + k, new Vector3(k * 8 - 4, 0, 6), true, 1);
            var bar = Obj("bar", new Vector3(0, 2, 0), en.transform).AddComponent<fastlook>();
            bar.use_cam = true;
            bar.Speed = 10;
            Obj("head", new Vector3(0, 1.5f, 0), en.transform).AddComponent<LookAt>();
        }
        var boss = Fighter("Boss", new Vector3(0, 0, 15), true, 2);
        boss.life = 20;
        mp.boss = boss.gameObject;
        mp.incombat = true;

        foreach (var b in new[] { "Shoot", "jump", "CallMount" })
            Obj(b, Vector3.zero, null, b == "CallMount" ? "Stone" : "Untagged").AddComponent<ETCButton>().buttonName = b;
        Obj("Post0", new Vector3(-10, 4, -10), null, "Weapon");
        Obj("Post1", new Vector3(10, 4, -10), null, "Weapon");
        Obj("Goal0", new Vector3(40, 0, 0), null, "Finish");
        Obj("Goal1", new Vector3(-40, 0, 30), null, "Finish");
        Obj("Sign", new Vector3(3, 0, -3)).AddComponent<fastlook>().iny = true;

        // The pickup carries a solid unit box plus a smaller trigger sphere of radius 0.3 centred
        // half a unit up, with gravity off on its Rigidbody.
        var pick = Obj("Pickup", new Vector3(6, 0.5f, 0));
        pick.AddComponent<Rigidbody>().useGravity = false;
        Box(pick, Vector3.one);
        var sc = pick.AddComponent<SphereCollider>();
        sc.isTrigger = true;
        sc.radius = 0.3f;
        sc.center = new Vector3(0, 0.5f, 0);
        pick.AddComponent<MeshRenderer>().material = new Material();
        pick.AddComponent<materialemision>();
        pick.AddComponent<hit>();
        for (int k = 0; k < 2; k++)
        {
            // k * 0.4 - 0.2 puts the two kinematic parts at local x -0.2 and 0.2.
            var rb = Obj("part" + k, new Vector3(k * 0.4f - 0.2f, 0.5f, 0), pick.transform).AddComponent<Rigidbody>();
            rb.isKinematic = true;
            rb.useGravity = false;
        }

        var bump = Obj("Bumper", new Vector3(-10, 0, -5));
        Box(bump, new Vector3(2, 2, 1));
        bump.AddComponent<OnCollider>().brodcast = "after_hit";
        var rock = Obj("Boulder", new Vector3(-10, 1, 5));
        rock.AddComponent<Rigidbody>().useGravity = false;
        rock.AddComponent<SphereCollider>();
        rock.AddComponent<fastvelocity>().velocity = new Vector3(0, 0, -5);
        Source(rock);
        rock.AddComponent<Use>();
        var fl = Obj("Flame", new Vector3(4, 0.5f, 12));
        // Turned 180 degrees about y, the flame at z 12 faces -z, toward the barrel at z 9.
        fl.transform.rotation = Quaternion.Euler(0, 180, 0);
        var ps = fl.AddComponent<ParticleSystem>();
        var main = ps.main;
        main.loop = true;
        main.startLifetime = 2;
        var barrel = Obj("Barrel", new Vector3(4, 0, 9));
        Box(barrel, Vector3.one);
        barrel.AddComponent<Rigidbody>().drag = 2;
        var pc = fl.AddComponent<Parcticule_Collision>();
        pc.dmg = 2;
        pc.rig_boost = true;
        // ~0 sets every bit of the mask, so particle collisions count on all layers.
        pc.layerMask = ~0;

        var rockfix = Obj("Rock", new Vector3(5, 1.5f, -5)).AddComponent<MagicFix>();
        rockfix.transform.rotation = Quaternion.Euler(20, 0, 10);
        rockfix.canBuildLayers = 1 << Ground;
        rockfix.off = 0.25f;
        Obj("Crate", new Vector3(-5, 0.5f, -5)).AddComponent<fixrotation>();
        var mill = Obj("Mill", new Vector3(0, 3, -8)).AddComponent<fastvelocity>();
        mill.value_rotation = new Vector3(0, 90, 0);
        mill.ignoreTimescale = true;
        var chaser = Obj("Chaser", new Vector3(-20, 2, -4)).AddComponent<follow>();
        chaser.target = pl;
        chaser.offset = new Vector3(0, 2, -4);
        var wave = Obj("Wave", new Vector3(-30, 0, 0)).AddComponent<fastvelocity>();
        wave.grow = true;
        wave.value_transform = new Vector3(1, 0, 0);
        wave.mono = chaser;
        var lv = Obj("Platforms", new Vector3(0, 0, 30)).AddComponent<Position_by_level>();
        // Three platforms go to x 0, 6 and 12 along z 30.
        lv.obj = new GameObject[3];
        for (int k = 0; k < 3; k++) lv.obj[k] = Obj("Platform" + k, new Vector3(k * 6, 0, 30));
        Obj("SpeedTest", Vector3.zero).AddComponent<SpeedTest>();

        var cam = Obj("Main Camera", new Vector3(0, 10, -20), null, "MainCamera");
        cam.AddComponent<Camera>();
        var fc = cam.AddComponent<MyFuckingCam>();
        // rotationDamping and heightDamping are private fields on the camera script, so they are
        // written through Set.
        Set(fc, "rotationDamping", 3f);
        Set(fc, "heightDamping", 2f);
        fc.look_offset = new Vector3(0, 1, 0);
        fc.use_super = true;
        var back = Obj("BackCam", new Vector3(0, 5, -10));
        back.AddComponent<Camera>();
        back.AddComponent<Cam_follow>();
        var map = Obj("MapCam", new Vector3(0, 40, 0));
        map.transform.rotation = Quaternion.Euler(90, 0, 0);
        map.AddComponent<move_cam>();
        // The RenderTexture assigned to fake.tex is also the one the canvas's RawImage shows
        // below.
        var fake = map.AddComponent<UpdateFake_RenderTexture>();
        fake.cam = map.AddComponent<Camera>();
        fake.tex = new RenderTexture();

        var ui = Obj("Canvas", Vector3.zero);
        ui.AddComponent<Canvas>();
        ui.AddComponent<RawImage>().texture = fake.tex;
        var arrow = new GameObject("Arrow", typeof(RectTransform));
        arrow.transform.SetParent(ui.transform);
        arrow.AddComponent<Image>();
        arrow.AddComponent<flechelook>().look_all = true;
        // This LinkUi exists before Interface runs, so Interface finds it and adds no masks of its
        // own.
        var link = ui.AddComponent<LinkUi>();
        foreach (var s in new[] { "Combo", "Shield", "Back" })
        {
            var g = Obj(s, Vector3.zero, ui.transform);
            g.AddComponent<Text>().text = s;
            g.SetActive(false);
            link.masque.Add(new LinkUi.control { list = new List<GameObject> { g } });
        }

        var e = Obj("easy", Vector3.zero).AddComponent<easy>();
        e.iam = e.player = pl;
        e.scriptplayer = me;
        e.car = mount.gameObject;
        LevelScene.EndScreen(e);

        // The run's readout (host): where the player, the camera and the map camera are, its atka once Shoot is let go, and the bots' lives.
        var hud = Obj("Player at", Vector3.zero, ui.transform).AddComponent<Text>();
        // The handler captures pl, cam, map and me, so it reads their current state on every
        // FixedStep call rather than once.
        Engine.FixedStep += dt => hud.text = pl.transform.position + ", camera at " + cam.transform.position + ", map at x " + map.transform.position.x + (me.meca.GetBool("atka") ? ", atka" : "");
        var lives = Obj("Lives", Vector3.zero, ui.transform).AddComponent<Text>();
        // Every GameController-tagged object must carry info for this line. Here those are the two
        // enemies and the boss, whose life starts at 20.
        Engine.FixedStep += dt => lives.text = string.Join(", ", GameObject.FindGameObjectsWithTag("GameController").Select(g => g.name + " " + g.GetComponent<info>().life));
        // Interface runs last so that it finds this scene's easy, player, LinkUi and Main Camera
        // instead of making its own.
        Interface();
    }
}
