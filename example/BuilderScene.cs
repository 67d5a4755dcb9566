// The builder scene, as Unity's scene file would hold it: raised ground and a low strip seen from above, the
// building kinds, the shop, an enemy turret and the player.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Lays out the builder level in code: two collider slabs, a top-down camera, the player and cart,
/// a soldier prefab with two Respawn points, a Sonman with one AudioSource per Sonnore value, the
/// Builder with three building prefabs, a four-button shop and a turret. Go always sets world
/// position, so Ui children start at their parent's world position. The Builder's mask 1 &lt;&lt; 8
/// = 256 matches the slabs' layer 8, while buildings sit on layer 9. Shop gives each button common
/// defaults, and Build then sets the per-entry fields.
/// </summary>
public static class BuilderScene
{
    static GameObject Go(string name, Vector3 at, Transform parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name);
        go.tag = tag;
        if (parent != null) go.transform.SetParent(parent);
        go.transform.position = at;
        return go;
    }

    static AudioSource Sound(Transform parent, string name)
    {
        var a = Go(name, Vector3.zero, parent).AddComponent<AudioSource>();
        a.clip = new AudioClip { name = name, length = 0.5f };
        return a;
    }

    static void Box(string name, Vector3 at, Vector3 size, int layer)
    {
        var go = Go(name, at);
        go.layer = layer;
        go.AddComponent<BoxCollider>().size = size;
    }

    static T Ui<T>(string name, Transform parent) where T : Component
    {
        var go = Go(name, parent.position, parent);
        go.AddComponent<CanvasRenderer>();
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Each building is tagged Player, put on layer 9 and given an info, plus an InfoCanvas child
    /// three units up with sell, upgrade and level widgets. The caller receives what Engine.Prefab
    /// returns.
    /// </summary>
    static GameObject Building(string name)
    {
        var go = Go(name, Vector3.zero, null, "Player");
        go.layer = 9;
        go.AddComponent<BoxCollider>().size = new Vector3(2, 3, 2);
        go.AddComponent<info>();
        var c = Go("InfoCanvas", new Vector3(0, 3, 0), go.transform);
        c.AddComponent<Canvas>();
        var ic = c.AddComponent<InfoCanvas>();
        ic.offset = new Vector3(0, 3, 0);
        ic.sell = Ui<Button>("Sell", c.transform);
        ic.upgrade = Ui<Button>("Upgrade", c.transform);
        ic.txt_lvl = Ui<Text>("txt_lvl", c.transform);
        return Engine.Prefab(go);
    }

    /// <summary>
    /// The label is both the button's GameObject name and its child Text. tt, bonus and
    /// broadcast_to_player start at defaults that the entries in Build override as needed.
    /// </summary>
    static BuyBt Shop(Transform shop, string label, float time)
    {
        var b = Ui<BuyBt>(label, shop);
        b.gameObject.AddComponent<Button>();
        b.gameObject.AddComponent<Image>();
        Ui<Text>("shop", b.transform).text = label;
        b.FinishTime = time;
        b.tt = Tagg._null;
        b.bonus = new BuyBt.Bonus();
        b.broadcast_to_player = "";
        return b;
    }

    public static void Build()
    {
        // Ground spans y 0 to 2 and z -14 to 6, and Shore spans y -1 to 1 and z 6 to 20. The strip
        // past z 6 therefore sits one unit lower, and both slabs are on layer 8.
        Box("Ground", new Vector3(0, 1, -4), new Vector3(30, 2, 20), 8);
        Box("Shore", new Vector3(0, 0, 13), new Vector3(30, 2, 14), 8);
        var cam = Go("Main Camera", new Vector3(0, 12, 0), null, "MainCamera");
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        cam.AddComponent<Camera>().fieldOfView = 90;

        var player = Go("Player", new Vector3(0, 3, 0), null, "Player");
        player.AddComponent<CharacterController>();
        player.AddComponent<info>();
        var cart = Engine.Prefab(Go("Cart", Vector3.zero));
        var soldier = Go("Soldier", Vector3.zero, null, "Player");
        soldier.AddComponent<info>();
        Engine.Prefab(soldier);
        Go("Respawn", new Vector3(-4, 3, -8), null, "Respawn");
        Go("Respawn", new Vector3(4, 3, -8), null, "Respawn");
        Go("Garage", new Vector3(0, 3, -12), null, "Finish");

        MenuScene.Manager();
        var e = Go("easy", Vector3.zero).AddComponent<easy>();
        LevelScene.EndScreen(e);
        e.player = e.iam = player;
        e.scriptplayer = player.GetComponent<info>();
        e.car = cart;

        var son = Go("Sonman", Vector3.zero).AddComponent<Sonman>();
        son.mix = new AudioMixer();
        son.mix.groups.Add(new AudioMixerGroup { name = "sfx" });
        // Every Sonnore value gets exactly one AudioSource named after it, so a new enum value
        // gets a source here with no other change.
        foreach (Sonnore s in System.Enum.GetValues(typeof(Sonnore)))
            son.All.Add(new Sonman.all_son { typ = s, son = new List<AudioSource> { Sound(son.transform, s.ToString()) } });
        son.son_bonus = Sound(son.transform, "bonus");
        son.son_best = Sound(son.transform, "best");

        var fx = Go("FX", Vector3.zero);
        fx.AddComponent<ParticleSystem>();
        var b = Go("Builder", Vector3.zero).AddComponent<Builder>();
        b.Selection = new[] { Building("Tower"), Building("Farm"), Building("Sawmill") };
        b.obj_fx_create = Engine.Prefab(fx);
        b.layer = 1 << 8;
        b.mini_distance = 2;
        b.canvas_parent = Go("Preview", new Vector3(50, 0, 50)).transform;

        var shop = Go("Shop", Vector3.zero);
        shop.AddComponent<Canvas>();
        var bt = Shop(shop.transform, "Soldier 10$ 5 wood", 1);
        // The soldier entry costs 10 money and 5 wood, with obj set to the soldier and tt set to
        // Respawn, the tag of the two Respawn objects above.
        bt.money = 10; bt.wood = 5; bt.obj = soldier; bt.tt = Tagg.Respawn; bt.destroy_pos = true;
        bt = Shop(shop.transform, "Boost 2 gems", 1);
        bt.gemme = 2;
        bt.bonus = new BuyBt.Bonus { perso_atk = 2, perso_speed = 1, car_speed = 3 };
        bt.us = Sound(shop.transform, "whoosh").gameObject.AddComponent<Use>();
        bt.obj_active = Go("Boosted", Vector3.zero, shop.transform);
        bt.obj_active.SetActive(false);
        bt = Shop(shop.transform, "Cart 5 food", 2);
        bt.food = 5; bt.max = 2; bt.pselect = PSelect.car; bt.tt = Tagg.Finish; bt.broadcast_to_player = "Upgrade";
        bt = Shop(shop.transform, "Next building", 0.5f);
        // The last entry sets no cost fields and only wires Builder.Canvas_Build into its action
        // event.
        bt.action.AddListener(b.Canvas_Build);

        var t = Go("Turret", new Vector3(2.5f, 3, 2.5f));
        // The trigger sphere of radius 3 is centred at (2.5, 3, 2.5), about 3.54 units from the
        // player's start at (0, 3, 0), so the player begins just outside it.
        var ctl = new RuntimeAnimatorController { defaultState = "idle" };
        t.AddComponent<Animator>().runtimeAnimatorController = ctl;
        t.AddComponent<SphereCollider>().radius = 3;
        t.GetComponent<SphereCollider>().isTrigger = true;
        var tu = t.AddComponent<tourelle>();
        tu.meca = t.GetComponent<Animator>();
        tu.action = Sound(t.transform, "shot").gameObject.AddComponent<Use>();
    }
}
