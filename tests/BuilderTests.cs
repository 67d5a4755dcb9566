/*
 * xUnit checks of the builder scene: building, selecting, buying, upgrading, selling and the
 * turret. Taps are turned from ground coordinates into mouse presses and fed through the engine
 * one frame at a time. Buttons are triggered by calling OnPointerDown or OnPointerClick with null,
 * which works because the stub Button ignores its event data. Results are read back from
 * GameManager.me's resources, from Debug.history and easy.me.info, and from the objects the scene
 * has spawned.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class BuilderTests
{
    static GameManager G { get { return GameManager.me; } }

    static void Load()
    {
        Scenes.Load("builder");
        EventSystem.pointerOverUI = false;
        Engine.Step(1 / 60f);
    }

    // A finger on the ground at (x, z), through the camera looking down from 10 above it.
    static void Tap(float x, float z)
    {
        // The screen is 1080 by 1920, with ground x from -5.625 to 5.625 and z from -10 to 10;
        // 5.625 is 10 times 1080/1920. For example, (-3, -5) gives the pixel (252, 480).
        Input.mousePosition = new Vector3((x / 5.625f + 1) * 540, (z / 10 + 1) * 960, 0);
        Input.SetMouseButton(0, true);
        Engine.Step(1 / 60f);
        Input.SetMouseButton(0, false);
        Engine.Step(1 / 60f);
    }

    /// <summary>
    /// Only names made of the kind plus "(", which is how Unity names a clone such as Tower(Clone),
    /// so the buttons themselves never match.
    /// </summary>
    static info[] Built(string kind) { return Object.FindObjectsOfType<info>().Where(i => i.name.StartsWith(kind + "(")).ToArray(); }

    /// <summary>
    /// Built objects stand at height 2 above the tapped ground point.
    /// </summary>
    static bool At(info i, float x, float z) { return Vector3.Distance(i.transform.position, new Vector3(x, 2, z)) < 0.01f; }

    static BuyBt Bt(string label) { return Object.FindObjectsOfType<BuyBt>().First(b => b.name.StartsWith(label)); }

    /// <summary>
    /// Matches on the name of the clip the source last played, as long as that source is still
    /// playing.
    /// </summary>
    static bool Played(string clip) { return Sonman.me.GetComponentsInChildren<AudioSource>().Any(a => a.isPlaying && a.lastClip.name == clip); }

    [Fact]
    public void AClickBuildsForTwentyFiveAndAClickNearItSelectsIt()
    {
        Load();
        // A tower costs 25, which takes the money from 100 down to 75, and it makes exactly one FX
        // object.
        Tap(-3, -5);
        var tower = Built("Tower").Single();
        Assert.True(At(tower, -3, -5));
        Assert.Equal(75, G.money);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("FX"));
        // A tap one unit away from the tower selects it instead of building, and leaves the money
        // as it was.
        Tap(-3, -4);
        Assert.Equal(tower.gameObject, easy.me.player);
        Assert.Equal("can't build here", easy.me.info);
        Assert.Equal(75, G.money);
    }

    [Fact]
    public void NoBuildingWithoutMoneyOnLowGroundOrUnderTheUi()
    {
        Load();
        // One less than the price of a tower.
        G.money = 24;
        Tap(-3, -5);
        Assert.Equal("No More Money", easy.me.info);
        G.money = 100;
        // (0, 8) is ground where building is refused even though there is enough money.
        Tap(0, 8);
        Assert.Equal("can't build here", easy.me.info);
        EventSystem.pointerOverUI = true;
        Tap(-3, -5);
        EventSystem.pointerOverUI = false;
        Assert.Contains("Clicked on the UI", Debug.history);
        Assert.Empty(Built("Tower"));
        Assert.Equal(100, G.money);
    }

    [Fact]
    public void APurchasePaysSpawnsAndAppliesItsBonus()
    {
        Load();
        // Two seconds give the buy buttons time to become ready; the Boost tried at the start of
        // the next test sells nothing.
        Engine.Run(2);
        G.perso[0].atk = 9;
        // Boost costs 2 gems, bringing them from 25 to 23, and raises the first perso's attack
        // from 9 to 10.
        Bt("Boost").OnPointerDown(null);
        Assert.Equal(23, G.gemme);
        Assert.Equal(new[] { 10, 1, 3 }, new[] { G.perso[0].atk, G.perso[0].speed, G.car[0].speed });
        Assert.True(GameObject.Find("Boosted").activeSelf);
        Assert.True(GameObject.Find("whoosh").GetComponent<AudioSource>().isPlaying);
        Assert.True(Played("buy"));

        Bt("Soldier").OnPointerDown(null);
        Engine.Step(1 / 60f);
        Assert.Equal(new[] { 90, 45 }, new[] { G.money, G.wood });
        var left = GameObject.FindGameObjectsWithTag("Respawn").Single();
        // The soldier appears at the mirror image in x of the single Respawn object.
        Assert.Equal(-left.transform.position.x, Built("Soldier").Single().transform.position.x);

        Bt("Cart").OnPointerDown(null);
        Assert.Equal(5, G.food);
        Assert.Equal(new Vector3(0, 3, -12), GameObject.Find("Cart(Clone)").transform.position);
        // The Cart also raises the selected building's level to 2.
        Assert.Equal(2, easy.me.player.GetComponent<info>().lvl);

        // Next moves the preview on to a Farm, placed under canvas_parent with its InfoCanvas
        // turned off, and the following tap builds that farm.
        Bt("Next").OnPointerDown(null);
        var preview = Builder.me.presentation;
        Assert.StartsWith("Farm", preview.name);
        Assert.Equal(Builder.me.canvas_parent, preview.transform.parent);
        Assert.False(preview.GetComponentInChildren<InfoCanvas>().enabled);
        Tap(-3, -5);
        Assert.Contains(Built("Farm"), f => At(f, -3, -5));
    }

    [Fact]
    public void ABoostPaysWhenTheSelectedBuildingHasNoCart()
    {
        Load();
        // With the third cart gone, Next twice lands on incar 2, and Boost is paid for all the
        // same.
        G.car.RemoveAt(2);
        Engine.Run(2);
        Bt("Next").OnPointerDown(null);
        Engine.Run(1);
        Bt("Next").OnPointerDown(null);
        Assert.Equal(2, G.incar);
        Bt("Boost").OnPointerDown(null);
        Assert.Equal(23, G.gemme);
        Assert.True(GameObject.Find("Boosted").activeSelf);
    }

    [Fact]
    public void AButtonNotReadyUnaffordableOrUsedUpSellsNothing()
    {
        Load();
        Bt("Boost").OnPointerDown(null);
        Assert.True(Played("buynot"));
        Assert.Equal(25, G.gemme);
        G.gemme = 1;
        G.food = 100;
        Engine.Run(2);
        Assert.False(Bt("Boost").GetComponent<Button>().interactable);
        // Two carts bought 2.1 seconds apart cost 5 food each, taking it from 100 to 90; after
        // that the Cart button can no longer be pressed.
        for (int i = 0; i < 2; i++) { Bt("Cart").OnPointerDown(null); Engine.Run(2.1f); }
        Assert.False(Bt("Cart").GetComponent<Button>().interactable);
        Assert.Equal(90, G.food);
    }

    [Fact]
    public void AnUpgradeCostsAGemAndRaisesTheLevelAndSellRemoves()
    {
        Load();
        Tap(-3, -5);
        Tap(-3, -4);
        // After 1.1 seconds the level text of the selected building is fully shown.
        Engine.Run(1.1f);
        var ic = Object.FindObjectOfType<InfoCanvas>();
        Assert.Equal(1, ic.txt_lvl.GetComponent<CanvasRenderer>().GetAlpha());
        ic.upgrade.OnPointerClick(null);
        Engine.Step(1 / 60f);
        Assert.Equal(24, G.gemme);
        Assert.Equal("2", ic.txt_lvl.text);
        G.gemme = 0;
        // With no gems left the upgrade changes nothing, so the level stays at 2.
        ic.upgrade.OnPointerClick(null);
        Assert.Equal(2, Built("Tower")[0].lvl);
        // A tap on empty ground lets go of the selection, and 1.1 seconds later the level text has
        // faded to 0; sell still removes the tower after that.
        Tap(0, 0);
        Engine.Run(1.1f);
        Assert.Equal(0, ic.txt_lvl.GetComponent<CanvasRenderer>().GetAlpha());
        ic.sell.OnPointerClick(null);
        Engine.Step(1 / 60f);
        Assert.Empty(Built("Tower"));
    }

    [Fact]
    public void TheTurretShootsThePlayerInRangeThenDiesOrLeaves()
    {
        // Seeds Random before the load, and the damage allowed to the player is a range from 7 to
        // 9.
        Random.InitState(1);
        Load();
        var t = Object.FindObjectOfType<tourelle>();
        var p = easy.me.player;
        Engine.Run(3);
        Assert.Equal(p, t.Target);
        int life = p.GetComponent<info>().life;
        Assert.InRange(life, 7, 9);
        Assert.True(Vector3.Angle(t.transform.forward, new Vector3(-1, 0, -1)) < 10);
        // Moved this far away, the player is out of the turret's range: the target clears and the
        // player's life stops dropping.
        p.transform.position = new Vector3(0, 3, -5);
        Engine.Run(2);
        Assert.Null(t.Target);
        Assert.Equal(life, p.GetComponent<info>().life);
        t.takedmg();
        Assert.True(t.meca.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.dead"));
        Assert.False(t.GetComponent<SphereCollider>().enabled);
        Engine.Run(1.6f);
        // Unity's overloaded ==, which is true once the object has been destroyed.
        Assert.True(t == null);

        Load();
        t = Object.FindObjectOfType<tourelle>();
        // Thirty away along z, the turret is gone after just one step, which is the "leaves" case.
        easy.me.player.transform.position = new Vector3(0, 3, -30);
        Engine.Step(1 / 60f);
        Assert.True(t == null);
    }
}
