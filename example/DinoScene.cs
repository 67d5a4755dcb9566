// The dino scene, as Unity's scene file would hold it: the merge game's controller and prefabs, the fields, the boss and an egg nest in the screen's bottom-left corner.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the dino merge scene in code: a camera, the manager, an easy handed to EndScreen, one
/// food prefab, the evo controller, a boss unit and nine eggs. Obj always sets local position, Zone
/// makes trigger boxes, Unit sizes and tags each unit by level and type, and Fx turns a particle
/// object into a prefab. evo is the hub, and the dino prefabs, zones, posts, effects, canvases and
/// boss all end up in its fields.
/// </summary>
public static class DinoScene
{
    static GameObject Obj(string name, Vector3 at, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = at;
        return go;
    }

    static GameObject Zone(string name, Vector3 at, Vector3 size)
    {
        var go = Obj(name, at);
        go.AddComponent<BoxCollider>().size = size;
        go.GetComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    static unit Unit(string name, Vector3 at, unit.type typ, int iam, int lvl)
    {
        var go = Obj(name, at);
        go.tag = typ == unit.type.boss ? "GameController" : "Player";
        // Scale grows by 0.25 per level from 0.5: level 1 gives 0.75, level 4 gives 1.5, and the
        // level 0 boss stays at 0.5.
        go.transform.localScale = Vector3.one * (0.5f + 0.25f * lvl);
        go.AddComponent<SpriteRenderer>();
        var u = go.AddComponent<unit>();
        u.typ = typ;
        u.iam = iam;
        u.lvl = lvl;
        return u;
    }

    static GameObject Fx(string name)
    {
        var go = Obj(name, Vector3.zero);
        go.AddComponent<ParticleSystem>();
        return Engine.Prefab(go);
    }

    static Text Label(string name, Transform parent) { return Obj(name, Vector3.zero, parent).AddComponent<Text>(); }

    public static void Build()
    {
        var cam = Obj("Main Camera", new Vector3(0, 0, -10));
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        MenuScene.Manager();
        LevelScene.EndScreen(new GameObject("easy").AddComponent<easy>());
        var food = Obj("meat", Vector3.zero);
        food.AddComponent<Loot>();
        new GameObject("invo").AddComponent<invo>().all_food.Add(Engine.Prefab(food));

        var go = new GameObject("evo");
        go.AddComponent<AudioSource>().clip = new AudioClip();
        var e = go.AddComponent<evo>();
        e.son_atk = Obj("son_atk", Vector3.zero, go.transform).AddComponent<AudioSource>();
        e.son_atk.clip = new AudioClip();
        e.dinos = new GameObject[8];
        // dinos is filled by kind, then by level. The index k * 4 + l - 1 puts kind 0 levels 1 to
        // 4 at 0 to 3 and kind 1 at 4 to 7; for example, kind 1 level 2 lands at 5.
        for (int k = 0; k < 2; k++)
            for (int l = 1; l <= 4; l++) e.dinos[k * 4 + l - 1] = Engine.Prefab(Unit("dino" + k + "_" + l, Vector3.zero, unit.type.dino, k, l).gameObject);
        e.bigone = new GameObject[2];
        // biglife, cost_buy and bigdef hold one value per kind, matching the two bigone slots.
        e.biglife = new[] { 3, 3 };
        e.cost_buy = new[] { 3, 4 };
        e.bigdef = new[] { 1, 2 };
        // The nest box, centred at (-2.5, -5), covers x -3.25 to -1.75 and y -5.75 to -4.25, which
        // holds every egg centre laid out below.
        e.block_pos = new[] { Zone("nest", new Vector3(-2.5f, -5, 0), new Vector3(1.5f, 1.5f, 1)), Zone("field", new Vector3(0, -1.5f, 0), new Vector3(6, 4, 1)), Zone("giants", new Vector3(0, 2.5f, 0), new Vector3(6, 2, 1)) };
        e.dino_pos = new[] { Obj("post0", new Vector3(-1.5f, 2.5f, 0)), Obj("post1", new Vector3(1.5f, 2.5f, 0)) };
        e.test = Obj("test", Vector3.zero);
        e.explo = Fx("explo");
        e.magi = Fx("magi");
        e.Canvas_info = Obj("Canvas_info", Vector3.zero);
        e.Canvas_info.AddComponent<Canvas>();

        var ui = Obj("Canvas_unit", Vector3.zero);
        var w = ui.AddComponent<WorldPositionUI>();
        w.offset = new Vector3(0, 1, 0);
        w.txt_star = Label("star", ui.transform);
        w.txt_life = Label("life", ui.transform);
        w.txt_def = Label("def", ui.transform);
        Obj("slider", Vector3.zero, ui.transform).AddComponent<Slider>();
        var pips = Obj("lifes", Vector3.zero, ui.transform);
        pips.AddComponent<GroupUi>();
        for (int i = 0; i < 3; i++) Obj("pip", Vector3.zero, pips.transform);
        ui.SetActive(false);
        e.Canvas_unit = Engine.Prefab(ui);

        var boss = Unit("boss", new Vector3(0, 4.5f, 0), unit.type.boss, 0, 0);
        boss.vie = 5;
        boss.atk = 2;
        boss.def = 1;
        boss.speed = 0;
        e.bigboss = boss;

        // The nest sits where the pointer rests (screen 0,0), so `tap` hatches its eggs: nine in rows, eight of one kind (enough for a giant).
        for (int i = 0; i < 9; i++)
        {
            // i % 3 gives the column and i / 3 the row, so the eggs sit 0.5 apart at x -3 to -2
            // and y -5.5 to -4.5. Only the middle egg, 4, has iam 1.
            var egg = Obj("oeuf" + i, new Vector3(-3 + 0.5f * (i % 3), -5.5f + 0.5f * (i / 3), 0));
            egg.tag = "Player";
            var o = egg.AddComponent<oeuf>();
            o.iam = i == 4 ? 1 : 0;
            o.fix_scale = Vector3.one;
            Obj("shell", Vector3.zero, egg.transform).AddComponent<Animation>();
        }
    }
}
