// The menu scene, as Unity's scene file would hold it: the profile, the sounds, the menu, its buttons and panels.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static partial class MenuScene
{
    /// <summary>
    /// Nine names in one order, used both for the manager's LevelTable and for the level buttons,
    /// where button i carries index i.
    /// </summary>
    public static readonly string[] levels = { "disk", "football", "volley", "sport", "jetski", "builder", "dino", "level", "arena" };

    /// <summary>
    /// A Text is added whenever text is not null, so an empty string still yields one; the Profile
    /// readout relies on this for its GetComponent&lt;Text&gt;.
    /// </summary>
    public static GameObject Ui(string name, Transform parent, string text = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        if (text != null) go.AddComponent<Text>().text = text;
        return go;
    }

    // The profile, one prefab placed in every scene: the build's levels with their best scores and stars, the
    // characters and carts, and the music source Sonman reads.
    public static GameManager Manager()
    {
        var go = new GameObject("GameManager");
        go.AddComponent<AudioSource>().volume = 0.5f;
        var g = go.AddComponent<GameManager>();
        // Clone gives the manager its own array, so changes to LevelTable leave this static list
        // as it is.
        g.LevelTable = (string[])levels.Clone();
        // One zero score and one zero star per level, so lvl and lvl_star match LevelTable's nine
        // entries.
        foreach (var l in levels) { g.lvl.Add(0); g.lvl_star.Add(0); }
        // Three default stats each for characters and carts.
        for (int i = 0; i < 3; i++) { g.perso.Add(new GameManager.stats()); g.car.Add(new GameManager.stats()); }
        return g;
    }

    static AudioSource Source(Transform parent, string name)
    {
        var s = Ui(name, parent).AddComponent<AudioSource>();
        s.clip = new AudioClip { name = name, length = 0.5f };
        return s;
    }

    // The sounds: a list of sources per Sonnore category, in the enum's order, and the one-shots; the mixer has an sfx group.
    public static Sonman Sounds()
    {
        var s = new GameObject("Sonman").AddComponent<Sonman>();
        var t = s.transform;
        s.mix = new AudioMixer();
        s.mix.groups.Add(new AudioMixerGroup { name = "sfx" });
        // One all_son per Sonnore value, in enum order; nothing gets an empty list, and every
        // other value two sources named after it with 0 and 1 appended.
        foreach (Sonnore n in Enum.GetValues(typeof(Sonnore)))
        {
            var a = new Sonman.all_son { typ = n, son = new List<AudioSource>() };
            if (n != Sonnore.nothing) for (int i = 0; i < 2; i++) a.son.Add(Source(t, n + "" + i));
            s.All.Add(a);
        }
        // The click source serves as both the push-bonus sound and the action sound.
        s.son_push_bonus = s.action = Source(t, "click");
        s.buy = Source(t, "buy");
        s.buynot = Source(t, "buynot");
        return s;
    }

    /// <summary>
    /// Bt builds an image button with an optional child label; the caller chooses what it does
    /// (doo) and how it reads its argument (by).
    /// </summary>
    static bouton Bt(string name, Transform parent, bouton.Do d, bouton.Make by, string label = null)
    {
        var go = Ui(name, parent);
        go.AddComponent<Image>();
        if (label != null) Ui("Label", go.transform, label);
        var b = go.AddComponent<bouton>();
        b.doo = d;
        b.by = by;
        return b;
    }

    public static void Build()
    {
        var g = Manager();
        Sounds();
        new GameObject("Menu").AddComponent<Menu>().igot = true;
        var canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        var c = canvas.transform;
        Ui("Title", c, "Menu");

        var link = canvas.AddComponent<LinkUi>();
        link.help = new List<string> { "levels", "characters", "shop" };
        // Three panels named from help, with only the first active; each becomes a LinkUi.control,
        // and tab i calls mask_this with its index.
        for (int i = 0; i < 3; i++)
        {
            var panel = Ui(link.help[i], c);
            panel.SetActive(i == 0);
            link.masque.Add(new LinkUi.control { list = new List<GameObject> { panel } });
            var tab = Ui("tab" + i, c).AddComponent<Button>();
            // k copies i so each listener keeps its own index; capturing the loop variable i
            // directly would give every tab the final value 3.
            int k = i;
            tab.onClick.AddListener(() => link.mask_this(k));
        }
        var lv = link.masque[0].list[0].transform;
        // The level buttons are named by index, "0" to "8", and labelled with the level names.
        for (int i = 0; i < levels.Length; i++) Bt(i.ToString(), lv, bouton.Do.GolevelNumber, bouton.Make.intt, levels[i]);
        Bt("builder", lv, bouton.Do.Golevel, bouton.Make.stringg, "Build");
        var ch = link.masque[1].list[0].transform;
        Bt("Gauche", ch, bouton.Do.Gauche, bouton.Make.stringg, "<");
        Bt("Droite", ch, bouton.Do.Droite, bouton.Make.stringg, ">");
        var shop = link.masque[2].list[0].transform;
        // One shop button per Boost_type, labelled "+" and the type's name, with that type stored
        // on the bouton.
        foreach (Menu.Boost_type b in Enum.GetValues(typeof(Menu.Boost_type)))
            Bt(b.ToString(), shop, bouton.Do.Boost, bouton.Make.boost, "+" + b).Boost_type = b;

        // The profile's readout (host): money, gems and the character in use.
        var wallet = Ui("Profile", c, "").GetComponent<Text>();
        // The text is rebuilt each fixed step; inperso is zero-based, so 0 with three characters
        // reads "character 1/3".
        Engine.FixedStep += dt => wallet.text = g.money + "$ " + g.gemme + " gems, character " + (g.inperso + 1) + "/" + g.perso.Count;
        var ads = new GameObject("Ads").AddComponent<Addme>();
        Ui("Video", c, "+5000").AddComponent<Button>().onClick.AddListener(ads.ShowRewardVideo);
        LevelScene.RegisterPromo();
        new GameObject("CrossLoad").AddComponent<MyCrossLoad>();

        var store = Ui("Store", c);
        // Offers is a sibling of Store under the canvas, while Hint is a child of Tuto; only
        // Tuto's AutoHide has after set to 3.
        store.AddComponent<AutoHide>().obj = Ui("Offers", c, "Offers");
        var tuto = Ui("Tuto", c);
        tuto.AddComponent<AutoHide>().obj = Ui("Hint", tuto.transform, "Pick a level");
        tuto.GetComponent<AutoHide>().after = 3;
    }
}
