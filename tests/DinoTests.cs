/*
 * xUnit checks of the dino scene: hatching eggs, merging two alike, giants fighting the boss, and
 * holding units in place. Every test loads afresh, seeds Random with 7 after the load, and runs a
 * tenth of a second before doing anything. The finger is simulated by drags, each made of three
 * frames through world-to-screen conversion. Units are created with evo.me.create_dino and picked
 * out by level and type.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DinoTests
{
    static evo Load()
    {
        Scenes.Load("dino");
        // Seeding after Scenes.Load means the engine reset done by the load doesn't come after the
        // seed.
        Random.InitState(7);
        Engine.Run(0.1f);
        return evo.me;
    }

    // The pointer on screen over a point of the field (the camera looks down +z from 10 away).
    static Vector3 Screen(Vector3 w)
    {
        // tan(30°) times 10 is about 5.774, the half-height of the field seen from 10 away; the
        // half-width is that times 1080/1920, about 3.248. For example, (0, -4) gives the pixel
        // (540, about 295).
        float t = (float)System.Math.Tan(System.Math.PI / 6) * 10;
        return new Vector3((w.x / (t * 1080 / 1920f) + 1) * 540, (w.y / t + 1) * 960, 0);
    }

    static void Drag(GameObject go, Vector3 to) { Drag(go.transform.position, to); }

    /// <summary>
    /// Press at the start point, move while held in a second frame, and release in a third.
    /// </summary>
    static void Drag(Vector3 from, Vector3 to)
    {
        Input.mousePosition = Screen(from);
        Input.SetMouseButton(0, true);
        Engine.Step(1 / 60f);
        Input.mousePosition = Screen(to);
        Engine.Step(1 / 60f);
        Input.SetMouseButton(0, false);
        Engine.Step(1 / 60f);
    }

    static unit[] Dinos(int lvl) { return Object.FindObjectsOfType<unit>().Where(u => u.lvl == lvl && u.typ == unit.type.dino).ToArray(); }

    static unit Dino(int iam, int lvl, Vector3 at) { return evo.me.create_dino(iam, lvl, at).GetComponent<unit>(); }

    [Fact]
    public void DroppingAnEggHatchesIt()
    {
        var e = Load();
        Assert.Equal(9, e.count_oeuf);
        var egg = Object.FindObjectsOfType<oeuf>().First(o => o.iam == 1);
        // A drag that starts on empty field and ends on the egg picks nothing up and doesn't count
        // as a drop.
        Drag(new Vector3(0, -4, 0), egg.transform.position);
        Assert.Null(e.Select);
        Assert.Equal(9, e.count_oeuf);
        Drag(egg.gameObject, new Vector3(0, -1, 0));
        Assert.Contains("drop oeuf", Debug.history);
        // Dropping the egg uses one of the 9 and hatches a level-1 dino with the egg's iam exactly
        // at the drop point.
        Assert.Equal(8, e.count_oeuf);
        Assert.Equal("hatch", egg.anime.lastClip);
        Assert.True(e.GetComponent<AudioSource>().isPlaying);
        var d = Assert.Single(Dinos(1));
        Assert.Equal(1, d.iam);
        Assert.True(Vector3.Distance(new Vector3(0, -1, 0), d.transform.position) < 0.01f);
        Engine.Run(1);
        Assert.True(egg == null);
        Assert.Equal(d.size, d.transform.localScale.y, 3);
        Assert.True(d.GetComponent<SpriteRenderer>().sortingOrder > e.bigboss.GetComponent<SpriteRenderer>().sortingOrder);
        Engine.Run(5);
        // After five more seconds the dino stands inside block_pos at the index equal to its iam,
        // which is 1.
        Assert.True(e.block_pos[1].GetComponent<Collider>().bounds.Contains(d.transform.position));
    }

    [Fact]
    public void TwoAlikeMakeOneOfTheNextLevel()
    {
        Load();
        var a = Dino(0, 2, new Vector3(-2, -1, 0));
        var b = Dino(0, 2, new Vector3(2, -1, 0));
        var other = Dino(1, 2, new Vector3(0, -2, 0));
        var small = Dino(0, 1, new Vector3(0, 0, 0));
        Engine.Run(1);
        // Moving a dino of another kind and a smaller dino doesn't merge them, so there are still
        // three at level 2.
        Drag(other.gameObject, new Vector3(1, -2, 0));
        Drag(small.gameObject, new Vector3(1, 0, 0));
        Assert.Equal(3, Dinos(2).Length);
        Drag(b.gameObject, new Vector3(1, -1, 0));
        Engine.Step(1 / 60f);
        Assert.True(a == null && b == null);
        var c = Assert.Single(Dinos(3));
        Assert.Equal(0, c.iam);
        // The merged level-3 dino has iam 0 and stands at the drop point's x, within one decimal.
        Assert.Equal(1, c.transform.position.x, 1);
        Assert.True(other != null && small != null);
    }

    [Fact]
    public void AGiantBeatsTheBoss()
    {
        var e = Load();
        Dino(0, 3, new Vector3(-1, -1, 0));
        var b = Dino(0, 3, new Vector3(1, -1, 0));
        Engine.Run(1);
        Drag(b.gameObject, new Vector3(0, -1, 0));
        Engine.Run(4);
        var g = Assert.Single(Dinos(4));
        Assert.Equal(g.gameObject, e.bigone[0]);
        Assert.Equal(e.dino_pos[0].transform.position, g.transform.position);
        // The giant made from two level-3s takes the first bigone slot and dino_pos[0], with
        // attack 3, life 4 and defence 1.
        Assert.Equal((3, 4, 1), (g.atk, g.vie, g.def));
        Assert.Equal("4", g.txt_life.text);
        Assert.Equal(g.transform.position + new Vector3(0, 1, 0), g.myui.transform.position);

        for (int i = 0; i < 2; i++)
        {
            // Two attacks, each dropped one unit to the right of the boss, beat it, and the giant
            // ends at life 0 with the game won.
            Drag(g.gameObject, e.bigboss.transform.position + Vector3.right);
            Engine.Run(1.2f);
        }
        Assert.True(e.bigboss.vie <= 0);
        Assert.Equal(0, g.vie);
        Assert.True(easy.me.youwin && easy.me.isfinish);
        Assert.Contains("finish BOSS", Debug.history);
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void AHeldDinoIsNotPulledAway()
    {
        var e = Load();
        var d = Dino(0, 2, new Vector3(0, -1, 0));
        Engine.Run(2);
        Assert.True(d.canmove);
        // Setting Select directly stands in for a held finger; for half a second the dino must
        // stay exactly where it was put.
        e.Select = d.gameObject;
        d.transform.position = new Vector3(3, -2, 0);
        Engine.Run(0.5f);
        Assert.Equal(new Vector3(3, -2, 0), d.transform.position);
    }

    [Fact]
    public void ASecondGiantOfAKindAddsLife()
    {
        var e = Load();
        var g = Dino(1, 4, new Vector3(0, 2, 0));
        Engine.Run(0.1f);
        var h = Dino(1, 4, new Vector3(0, 2, 0));
        Engine.Run(1.5f);
        // The second giant of kind 1 is destroyed, the first keeps its attack and life at 4, and
        // biglife[1] becomes 5.
        Assert.Equal(g.gameObject, e.bigone[1]);
        Assert.True(h == null);
        Assert.Single(Object.FindObjectsOfType<WorldPositionUI>());
        Assert.Equal(4, g.atk);
        Assert.Equal(4, g.vie);
        Assert.Equal(5, e.biglife[1]);
    }

    [Fact]
    public void DamageIsNeverNegativeAndTheBeatenShrinkAway()
    {
        var e = Load();
        var g = Dino(0, 4, new Vector3(0, 3.5f, 0));
        Engine.Run(0.1f);
        g.atk = 0;
        // Attack 0 against the boss's defence 3 leaves the boss at 4, and the giant still goes
        // from 2 to 1 against attack 0.
        g.vie = 2;
        e.bigboss.atk = 0;
        e.bigboss.def = 3;
        g.drop();
        Engine.Run(0.6f);
        Assert.Equal(4, e.bigboss.vie);
        Assert.Equal(1, g.vie);
        e.bigboss.atk = 5;
        g.drop();
        Engine.Run(0.6f);
        Assert.True(g.vie <= 0);
        // A beaten giant loses its tag at once and is destroyed within another 0.6 seconds,
        // without ending the game.
        Assert.Equal("Untagged", g.tag);
        Engine.Run(0.6f);
        Assert.True(g == null);
        Assert.False(easy.me.isfinish);
    }
}
