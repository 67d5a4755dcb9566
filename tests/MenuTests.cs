/*
 * Drives the menu and arena scenes and checks what presses, tab clicks and state flags do to the
 * player, sounds, saved prefs and panels. Each test loads a scene with Scenes.Load and advances
 * time with Engine.Run or Engine.Step so start-up code finishes. It then calls UI handlers
 * directly instead of sending real input. The helpers find objects by GameObject name and read
 * shared singletons such as Sonman.me, GameManager.me, LinkUi.me and easy.me, so names like "1",
 * "atk" or "tab2" must match the scene hierarchy. Random.InitState is called before steps that
 * depend on random picks.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Takes the first component of type T whose GameObject has this name; LINQ First throws when
    /// nothing matches, so a renamed object fails at lookup rather than at an assertion.
    /// </summary>
    static T Named<T>(string name) where T : Component { return Object.FindObjectsOfType<T>().First(c => c.name == name); }
    /// <summary>
    /// Finds any MonoBehaviour on the named object, takes its IPointerDownHandler and calls it with
    /// a null event, so a handler that dereferences its event argument would throw here.
    /// </summary>
    static void Press(string name) { Named<MonoBehaviour>(name).GetComponent<IPointerDownHandler>().OnPointerDown(null); }
    /// <summary>
    /// True when any AudioSource in the category indexed by the Sonnore value is playing; the cast
    /// relies on Sonman.All being ordered like the enum.
    /// </summary>
    static bool Sounds(Sonnore s) { return Sonman.me.All[(int)s].son.Any(a => a.isPlaying); }
    /// <summary>
    /// Clicks the Button named "tab" plus the index, e.g. Tab(2) clicks "tab2".
    /// </summary>
    static void Tab(int i) { Named<UnityEngine.UI.Button>("tab" + i).OnPointerClick(null); }
    /// <summary>
    /// Read again on every access, so it follows whatever player script easy.me holds at that
    /// moment.
    /// </summary>
    static Animator Meca { get { return easy.me.scriptplayer.meca; } }

    [Fact]
    public void AGolevelNumberButtonLoadsThatLevel()
    {
        Scenes.Load("Menu");
        // A tenth of a second lets start-up run before any button is pressed.
        Engine.Run(0.1f);
        var sounds = Sonman.me;
        Press("1");
        Assert.True(sounds.son_push_bonus.isPlaying);
        Assert.True(Menu.me.isloading);
        Assert.Equal("football", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("inlevel"));
        // The Sonman instance must survive the switch to "football" rather than being replaced by
        // a new one.
        Assert.Same(sounds, Sonman.me);
    }

    [Fact]
    public void ALevelFromTheMenuEndsPaysAndItsMenuButtonGoesBackToTheProfile()
    {
        Scenes.Load("Menu");
        Engine.Run(0.1f);
        Press("7");
        // Nineteen seconds of simulated time carry level 7 through to its ending screen.
        Engine.Run(19);
        var end = Object.FindObjectOfType<Ending>();
        Assert.StartsWith("Good Game\nLevel 7\n", end.fin_score.text);
        // After level 7, money is 10, lvl[7] is 10 and ilvl is 1.
        Assert.Equal((10, 10, 1), (GameManager.me.money, GameManager.me.lvl[7], GameManager.me.ilvl));
        Named<UnityEngine.UI.Button>("Menu").OnPointerClick(null);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // Going back to build index 0 leaves money and the level 7 score unchanged, with three
        // entries in perso.
        Assert.Equal((10, 10, 3), (GameManager.me.money, GameManager.me.lvl[7], GameManager.me.perso.Count));
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void MenuButtonsStepTheCharacterBoostItAndShowPanels()
    {
        Scenes.Load("Menu");
        Engine.Run(0.1f);
        var g = GameManager.me;
        Tab(1);
        // With tab 1 open, "Gauche" sets inperso to 2, and two "Droite" presses then leave it at
        // 1.
        Press("Gauche");
        Assert.Equal(2, g.inperso);
        Press("Droite");
        Press("Droite");
        Assert.Equal(1, g.inperso);
        // Opening tab 2 hides panel 0 and shows panel 2 in LinkUi.masque.
        Tab(2);
        var link = LinkUi.me;
        Assert.False(link.masque[0].list[0].activeSelf);
        Assert.True(link.masque[2].list[0].activeSelf);
        // Pressing "def" raises perso[1].def to 1 and saves it; the eighth comma-separated field
        // of the "perso" pref holds that value.
        Press("def");
        Assert.Equal(1, g.perso[1].def);
        Assert.Equal("1", PlayerPrefs.GetString("perso").Split(',')[7]);
        // After mask_inverse(1) and mask_active(0), panels 0 and 1 are shown together, so
        // mask_active does not hide the others. mask_hide(0) then hides panel 0, and mask_all
        // leaves panels 1 and 2 hidden.
        link.mask_inverse(1);
        link.mask_active(0);
        Assert.True(link.masque[0].list[0].activeSelf && link.masque[1].list[0].activeSelf);
        link.mask_hide(0);
        Assert.False(link.masque[0].list[0].activeSelf);
        link.mask_all();
        Assert.False(link.masque[1].list[0].activeSelf || link.masque[2].list[0].activeSelf);
        Tab(0);
        Assert.Equal(0, Engine.errors);
        Press("builder");
        Assert.Equal("builder", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AutoHideFollowsTheMenuState()
    {
        Scenes.Load("Menu");
        Engine.Run(0.1f);
        var offers = Named<AutoHide>("Store").obj;
        Assert.True(offers.activeSelf);
        // Each flag change shows up after a single 1/60 s step. Offers stay visible only while
        // isloading is false and igot is true.
        Menu.me.isloading = true;
        Engine.Step(1 / 60f);
        Assert.False(offers.activeSelf);
        Menu.me.isloading = false;
        Menu.me.igot = false;
        Engine.Step(1 / 60f);
        Assert.False(offers.activeSelf);
        Menu.me.igot = true;
        Engine.Step(1 / 60f);
        Assert.True(offers.activeSelf);
        var tuto = Named<AutoHide>("Tuto").gameObject;
        // The tutorial object is still shown at 2.5 s and is hidden by 3.0 s.
        Engine.Run(2.5f);
        Assert.True(tuto.activeSelf);
        Engine.Run(0.5f);
        Assert.False(tuto.activeSelf);
    }

    [Fact]
    public void ABtplayPressDrivesThePlayer()
    {
        Scenes.Load("arena");
        // 1.1 s is past the point where the buttons accept presses; compare the 0.5 s case in the
        // next test.
        Engine.Run(1.1f);
        var p = easy.me.scriptplayer;
        int energy = p.Energie, got = -1;
        var atk = Named<btplay>("atk");
        Assert.True(atk.bt.interactable);
        btplay.Resest h = n => got = n;
        // The static event is unsubscribed right after the press, so the local handler does not
        // stay attached for later tests.
        btplay.OnResest += h;
        atk.sevent = 4;
        Press("atk");
        btplay.OnResest -= h;
        // One press sets the "atk" animator bool, costs 5 energy, raises OnResest with sevent (4)
        // and shows panel 0; OnPointerUp clears the bool.
        Assert.True(Meca.GetBool("atk"));
        Assert.Equal(energy - 5, p.Energie);
        Assert.Equal(4, got);
        Assert.True(LinkUi.me.masque[0].list[0].activeSelf);
        atk.OnPointerUp(null);
        Assert.False(Meca.GetBool("atk"));

        // Seed 2 fixes the random pick. After Jump the animator float "random" is 1, and after
        // cheer it is 2 in the CheerJump state.
        Random.InitState(2);
        Press("Jump");
        Assert.True(Meca.GetCurrentAnimatorStateInfo(0).IsName("jump") || Meca.GetCurrentAnimatorStateInfo(0).IsName("CheerJump"));
        Assert.Equal(1f, Meca.GetFloat("random"));
        Press("cheer");
        Assert.True(Meca.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.CheerJump"));
        Assert.Equal(2f, Meca.GetFloat("random"));
    }

    [Fact]
    public void ButtonsWaitUntilFullAndForEnergy()
    {
        Scenes.Load("arena");
        Engine.Run(0.5f);
        var p = easy.me.scriptplayer;
        int energy = p.Energie, got = -1;
        System.Action<int> h = n => got = n;
        easy.ondef += h;
        // At 0.5 s both presses are ignored: no animation, no energy spent and no ondef call.
        Press("atk");
        Press("def");
        Assert.False(Meca.GetBool("atk"));
        Assert.Equal(energy, p.Energie);
        Assert.Equal(-1, got);

        Engine.Run(0.6f);
        var atk = Named<btplay>("atk");
        // Once the 1.1 s mark is reached, disabling the Button component still blocks the atk
        // press.
        atk.bt.enabled = false;
        Press("atk");
        Assert.Equal(energy, p.Energie);
        atk.bt.enabled = true;
        Press("atk");
        // def raises ondef with 0, plays a hit sound and shows panel 1; one frame later the def
        // button is no longer interactable.
        Press("def");
        easy.ondef -= h;
        Assert.Equal(0, got);
        Assert.True(Sounds(Sonnore.hit));
        Assert.True(LinkUi.me.masque[1].list[0].activeSelf);
        Engine.Step(1 / 60f);
        Assert.False(Named<btevent>("def").bt.interactable);

        // With 3 energy, atk stays non-interactable after 1.1 s; raising it to 5 makes it
        // interactable again on the next frame.
        p.Energie = 3;
        Engine.Run(1.1f);
        Assert.False(atk.bt.interactable);
        p.Energie = 5;
        Engine.Step(1 / 60f);
        Assert.True(atk.bt.interactable);
    }

    [Fact]
    public void AnOptionRunsItsAction()
    {
        Scenes.Load("arena");
        Engine.Step(1 / 60f);
        var ui = Object.FindObjectOfType<interfac>();
        var w = easy.me.iam.GetComponentInChildren<work>();
        // After one frame, interface option slot 1 shows the sprite of the work component's option
        // 1.
        Assert.Same(w.op[1].img, ui.op[1].img.sprite);
        int got = -1;
        System.Action<int> h = n => got = n;
        easy.onboost += h;
        // The click sets ido to 1, and onboost is raised with 1 once a frame has run.
        ui.op[1].bb.OnPointerClick(null);
        Engine.Step(1 / 60f);
        easy.onboost -= h;
        Assert.Equal(1, w.ido);
        Assert.Equal(1, got);

        // Swaps easy.me.iam for a work object with a single boost option; clicking slot 2, past
        // that list, leaves ido at 0.
        var few = new GameObject("few").AddComponent<work>();
        few.op.Add(new work.option { img = w.op[0].img, invo = work.Do.boost });
        easy.me.iam = few.gameObject;
        Engine.Step(1 / 60f);
        ui.op[2].bb.OnPointerClick(null);
        Assert.Equal(0, few.ido);
    }

    [Fact]
    public void ASoundmakerPlaysOnANumberChange()
    {
        Scenes.Load("arena");
        // At 1.6 s no bonus sound is playing yet. Setting the score text to "3" plays one on the
        // next frame.
        Engine.Run(1.6f);
        var sm = Named<soundmaker>("score");
        Assert.False(Sounds(Sonnore.bonus));
        sm.txt.text = "3";
        Engine.Step(1 / 60f);
        Assert.True(Sounds(Sonnore.bonus));
        // The click sound starts during SetActive(false) itself, without a frame step.
        sm.gameObject.SetActive(false);
        Assert.True(Sounds(Sonnore.click));
    }

    [Fact]
    public void SoundsArePickedFromTheirCategory()
    {
        Scenes.Load("Menu");
        Random.InitState(3);
        Engine.Step(1 / 60f);
        var s = Sonman.me;
        // Every AudioSource under Sonman is routed to the mixer group named "sfx".
        Assert.All(s.GetComponentsInChildren<AudioSource>(), a => Assert.Equal("sfx", a.outputAudioMixerGroup.name));
        var hit = s.All[(int)Sonnore.hit].son;
        // Ten plays start every source in the hit category, each with pitch 0.9 to 1.1 and volume
        // 0.6 to 0.8.
        for (int i = 0; i < 10; i++) s.play_sound(Sonnore.hit);
        Assert.All(hit, a => Assert.True(a.isPlaying && a.pitch >= 0.9f && a.pitch <= 1.1f && a.volume >= 0.6f && a.volume <= 0.8f));
        var pitch = hit.Select(a => a.pitch).ToArray();
        // With all sources already playing, ten more plays leave their pitches unchanged. After
        // force_play is set, the next ten plays change them.
        for (int i = 0; i < 10; i++) s.play_sound(Sonnore.hit);
        Assert.Equal(pitch, hit.Select(a => a.pitch));
        s.force_play = true;
        for (int i = 0; i < 10; i++) s.play_sound(Sonnore.hit);
        Assert.NotEqual(pitch, hit.Select(a => a.pitch));
        s.play_sound(Sonnore.nothing);
        // oneshot(buynot) plays the buynot source and not buy.
        s.oneshot(sonone.buynot);
        Assert.True(s.buynot.isPlaying && !s.buy.isPlaying);
    }

    [Fact]
    public void WishesChange()
    {
        Scenes.Load("arena");
        Random.InitState(5);
        Engine.Run(0.2f);
        var loot = Named<Iwant>("Wish");
        var food = invo.me.all_food.Select(f => f.GetComponent<Loot>().icon).ToList();
        // Wish shows the food icon at index need from invo.me.all_food, while Wish2 shows
        // spr[need].
        Assert.Equal(food[loot.need], loot.img.sprite);
        var wish = Named<Iwant>("Wish2");
        Assert.Equal(wish.spr[wish.need], wish.img.sprite);
        // Clicking Wish makes exactly one of the first three ChangeLook children active, the one
        // at index need.
        loot.GetComponent<UnityEngine.UI.Button>().OnPointerClick(null);
        var look = loot.GetComponentInChildren<ChangeLook>().transform;
        Assert.True(look.GetChild(loot.need).gameObject.activeSelf);
        Assert.Equal(1, Enumerable.Range(0, 3).Count(i => look.GetChild(i).gameObject.activeSelf));
        // change() shows spr[4]; after six seconds the sprite is back among spr[0] to spr[3].
        wish.change();
        Assert.Equal(wish.spr[4], wish.img.sprite);
        Engine.Run(6f);
        Assert.Contains(wish.img.sprite, wish.spr.Take(4));
    }
}
