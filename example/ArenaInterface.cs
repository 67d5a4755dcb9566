// The arena's interface, as its scene file would hold it: action buttons, the target's options, the score sound, wishes.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class ArenaScene
{
    /// <summary>
    /// Assembles the arena's on-screen controls on a new Canvas, after filling in whatever the
    /// scene still lacks: a GameManager with an AudioSource, a Sonman, a main camera, an easy with
    /// its player, and a work holder. Spr, Pad and Play are small factories that Interface uses for
    /// sprites and button-backed components. A LinkUi is reused when one exists and built with
    /// three hidden masks only when none does. In both cases mask index 1 is the Shield label,
    /// which the def button toggles through mask_inverse(1). ArenaScene.Build calls Interface as
    /// its last step.
    /// </summary>
    static Sprite Spr(string name) { return new Sprite { name = name }; }

    /// <summary>
    /// Adds Image and Button before T, so callers can reach both through T's GetComponent. The wish
    /// and def buttons rely on this for their Image field and click listeners.
    /// </summary>
    static T Pad<T>(string name, Transform parent) where T : Component
    {
        var go = MenuScene.Ui(name, parent);
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Play wraps Pad for btplay buttons and sets only pact; the atk, Jump and cheer callers set
    /// every other field after it returns.
    /// </summary>
    static btplay Play(string name, Transform parent, Paction pact)
    {
        var b = Pad<btplay>(name, parent);
        b.pact = pact;
        return b;
    }

    // A player of its own only when the arena has none yet.
    static info Player()
    {
        var go = new GameObject("Player");
        go.tag = "Player";
        var p = go.AddComponent<info>();
        p.meca = go.AddComponent<Animator>();
        p.meca.runtimeAnimatorController = new RuntimeAnimatorController();
        p.dep = go.AddComponent<Basic_anim>();
        return p;
    }

    static void Interface()
    {
        // Each of these steps first looks for an existing object and creates one only when none is
        // found.
        var gm = Object.FindObjectOfType<GameManager>() ?? MenuScene.Manager();
        if (gm.GetComponent<AudioSource>() == null) gm.gameObject.AddComponent<AudioSource>();
        if (Object.FindObjectOfType<Sonman>() == null) MenuScene.Sounds();
        if (Camera.main == null)
        {
            var cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
        }
        var e = Object.FindObjectOfType<easy>() ?? new GameObject("easy").AddComponent<easy>();
        // Order matters: scriptplayer is filled before iam because iam falls back to the player's
        // GameObject, and the work lookup below reads iam.
        if (e.scriptplayer == null) e.scriptplayer = Object.FindObjectOfType<info>() ?? Player();
        if (e.iam == null) e.iam = e.scriptplayer.gameObject;
        if (e.iam.GetComponentInChildren<work>() == null)
        {
            var w = MenuScene.Ui("work", e.iam.transform).AddComponent<work>();
            foreach (work.Do d in new[] { work.Do.atk, work.Do.boost, work.Do.bot })
                w.op.Add(new work.option { invo = d, img = Spr(d.ToString()) });
        }

        var c = new GameObject("Interface").transform;
        c.gameObject.AddComponent<Canvas>();
        var link = Object.FindObjectOfType<LinkUi>();
        // Only a freshly made LinkUi gets masks here. The three labels start inactive, and each
        // becomes a one-object entry in masque, so indices 0, 1 and 2 stand for Combo, Shield and
        // Back.
        if (link == null)
        {
            link = c.gameObject.AddComponent<LinkUi>();
            foreach (var s in new[] { "Combo", "Shield", "Back" })
            {
                var g = MenuScene.Ui(s, c, s + "!");
                g.SetActive(false);
                link.masque.Add(new LinkUi.control { list = new List<GameObject> { g } });
            }
        }

        var atk = Play("atk", c, Paction.atk);
        atk.bol = true;
        atk.cost = 5;
        atk.link = 0;
        atk.boost = true;
        var co = e.iam.GetComponent<AnimationClipOverrides>();
        // The listener reads co and e.scriptplayer.meca when clicked. It is added only when the
        // player carries AnimationClipOverrides, as the player from ArenaScene.Build does.
        if (co != null) atk.GetComponent<Button>().onClick.AddListener(() => co.Init(e.scriptplayer.meca));
        var jump = Play("Jump", c, Paction.none);
        jump.trig = true;
        jump.triggers = new[] { "jump", "CheerJump" };
        jump.action = 1;
        var cheer = Play("cheer", c, Paction.CheerJump);
        cheer.direct_play = true;
        cheer.set_random = 2;
        var def = Pad<btevent>("def", c);
        def.doo = doEvent.dodef;
        def.son = Sonnore.hit;
        def.GetComponent<Button>().onClick.AddListener(() => link.mask_inverse(1));

        var ui = MenuScene.Ui("Options", c).AddComponent<interfac>();
        for (int i = 0; i < 3; i++)
        {
            var o = MenuScene.Ui("option" + i, ui.transform);
            ui.op.Add(new interfac.Option { bb = o.AddComponent<Button>(), img = o.AddComponent<Image>(), txt_money = MenuScene.Ui("cost", o.transform, "0").GetComponent<Text>() });
        }

        var sm = MenuScene.Ui("score", c, "0").AddComponent<soundmaker>();
        sm.son = Sonnore.bonus;
        sm.son_ondisable = Sonnore.click;

        var inv = new GameObject("invo").AddComponent<invo>();
        // Each food gets a Loot whose icon is a sprite of its own name, and all_food holds what
        // Engine.Prefab returns for it.
        foreach (var f in new[] { "apple", "fish", "meat" })
        {
            var food = new GameObject(f);
            food.AddComponent<Loot>().icon = Spr(f);
            inv.all_food.Add(Engine.Prefab(food));
        }
        var wish = Pad<Iwant>("Wish", c);
        wish.img = wish.GetComponent<Image>();
        wish.Check_loot = true;
        wish.GetComponent<Button>().onClick.AddListener(wish.change);
        var look = MenuScene.Ui("Look", wish.transform).AddComponent<ChangeLook>();
        foreach (var f in new[] { "apple", "fish", "meat" }) MenuScene.Ui(f, look.transform);
        // Wish2 differs from Wish by getting a fixed list of five named sprites in spr and leaving
        // Check_loot unset.
        var wish2 = Pad<Iwant>("Wish2", c);
        wish2.img = wish2.GetComponent<Image>();
        wish2.spr = new[] { Spr("ball"), Spr("shoes"), Spr("cup"), Spr("car"), Spr("thinking") };
        wish2.GetComponent<Button>().onClick.AddListener(wish2.change);
    }
}
