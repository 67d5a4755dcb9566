/*
 * Runs the level and Menu scenes to check the end of a level and several extras. It covers
 * payouts, saves, stars and moving on, losing and retrying, checkpoints, the runner-matching
 * buttons, a rewarded video and the cross-promotion banner. Before any test, the static
 * constructor starts a local HTTP server on a free loopback port that serves the promo descriptor
 * or image, and publishes its address in WWW_HOST. The static fail flag switches every reply to
 * 404. GameManager.me is read again after a scene change.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    const string link = "https://play.example/game";
    /// <summary>
    /// Read by the server thread on each request; the test that sets it restores it in finally so
    /// later tests get 200 replies.
    /// </summary>
    static bool fail;

    // The promo's server: the descriptor (the link) and the image, or 404 for everything when fail is set.
    static LevelTests()
    {
        // Binding port 0 lets the OS pick a free port, and the listener is stopped at once so that
        // HttpListener can take that port.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        string host = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
        free.Stop();
        var http = new HttpListener();
        http.Prefixes.Add(host);
        http.Start();
        new Thread(() =>
        {
            while (true)
            {
                // Blocks until a request arrives; the loop runs on a background thread so it does
                // not keep the process alive.
                var c = http.GetContext();
                // A query containing IMAGE gets the fixed four bytes; any other request gets the
                // link text.
                byte[] body = c.Request.Url.Query.Contains("IMAGE") ? new byte[] { 0x89, 0x50, 0x4E, 0x47 } : Encoding.UTF8.GetBytes(link);
                c.Response.StatusCode = fail ? 404 : 200;
                // On failure only the 404 status is sent, with an empty body.
                if (!fail) c.Response.OutputStream.Write(body, 0, body.Length);
                c.Response.Close();
            }
        }) { IsBackground = true }.Start();
        System.Environment.SetEnvironmentVariable("WWW_HOST", host);
    }

    [Fact]
    public void AWonLevelPaysSavesAndGoesToTheNextLevel()
    {
        Scenes.Load("level");
        Engine.Run(1.5f);
        var hud = GameObject.Find("HUD");
        var gm = GameManager.me;
        easy.me.score = 40;
        easy.me.youwin = true;
        // A second finish call right after the first must not create another Ending, so only one
        // is found.
        easy.me.finish("win");
        easy.me.finish("again");
        Engine.Run(0.1f);
        var end = Object.FindObjectOfType<Ending>();
        Assert.Single(Object.FindObjectsOfType<Ending>());
        Assert.False(hud.activeSelf);
        Assert.False(end.menu.activeSelf);
        // Just after the finish, the HUD and the end menu are hidden and the score reads Loading;
        // 1.5 s later the menu shows the result.
        Assert.Equal("Loading", end.fin_score.text);
        Engine.Run(1.5f);
        Assert.True(end.menu.activeSelf);
        Assert.StartsWith("You Win\nLevel 0\nTime 13:", end.fin_score.text);
        int won = easy.me.score;
        // The win raises the score from 40 to between 140 and 239, and that number becomes the
        // money, the gems and level 0's best, with inlevel and ilvl at 1.
        Assert.InRange(won, 140, 239);
        Assert.EndsWith("\n" + won + "\nBest: 0", end.fin_score.text);
        Assert.Equal((won, won, won, 1, 1), (gm.money, gm.gemme, gm.lvl[0], gm.inlevel, gm.ilvl));
        Assert.Contains("AdMob stand-in: interstitial shown", Debug.history);
        // The saved inlevel is still 0 here and becomes 1 only after another 1.3 s, when exactly
        // one of the first five stars is showing.
        Assert.Equal(0, PlayerPrefs.GetInt("inlevel"));
        Engine.Run(1.3f);
        Assert.Equal(1, Enumerable.Range(0, 5).Count(i => end.GStar.transform.GetChild(i).gameObject.activeSelf));
        Assert.Equal(1, PlayerPrefs.GetInt("inlevel"));
        // Retry after a win loads the football scene, and the re-read GameManager keeps the payout
        // and level 0's star.
        end.Retry();
        Assert.Equal("football", SceneManager.GetActiveScene().name);
        gm = GameManager.me;
        Assert.False(easy.me.isfinish);
        Assert.Equal((won, won, won, 1, 1), (gm.money, gm.gemme, gm.lvl[0], gm.inlevel, gm.lvl_star[0]));
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void AWonLevelPastTheLastShowsItsStars()
    {
        Scenes.Load("level");
        Engine.Run(1.5f);
        var gm = GameManager.me;
        // Setting inlevel to the star list's length puts the finished level past the last one; the
        // win must still log the stars and store 1 star for level 0.
        gm.inlevel = gm.lvl_star.Count;
        easy.me.youwin = true;
        easy.me.finish("win");
        Engine.Run(3f);
        Assert.Contains("STARTTT 1", Debug.history);
        Assert.Equal(1, gm.lvl_star[0]);
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void ALostLevelKeepsItsLevelAndRetryWaitsForTheScreen()
    {
        Scenes.Load("level");
        Engine.Run(0.5f);
        var hud = GameObject.Find("HUD");
        var level = easy.me;
        level.finish("lost");
        Engine.Run(0.1f);
        var end = Object.FindObjectOfType<Ending>();
        // Retry right after a loss has no effect before the end screen is up, so the same level
        // object stays finished.
        end.Retry();
        Engine.Run(0.1f);
        Assert.Same(level, easy.me);
        Assert.True(level.isfinish);
        Engine.Run(2.8f);
        // The loss stays on level 0 with a score of 10 and no star, and inlevel stays 0.
        Assert.StartsWith("Good Game\nLevel 0\n", end.fin_score.text);
        Assert.EndsWith("\n10\nBest: 0", end.fin_score.text);
        Assert.Equal((0, 0, 10), (GameManager.me.inlevel, GameManager.me.lvl_star[0], GameManager.me.lvl[0]));
        Assert.False(end.GStar.transform.GetChild(0).gameObject.activeSelf);

        // With restart_level off, Retry resumes the same level object: it is no longer finished,
        // the HUD is back, the Ending is destroyed (Unity's == null) and pub_ready is set.
        end.restart_level = false;
        end.Retry();
        Engine.Step(1 / 60f);
        Assert.Same(level, easy.me);
        Assert.False(level.isfinish);
        Assert.True(hud.activeSelf);
        Assert.True(end == null);
        Assert.True(GameManager.me.pub_ready);
    }

    [Fact]
    public void CrossingTheLastCheckpointFinishesTheLevel()
    {
        Scenes.Load("level");
        var checks = Enumerable.Range(1, 3).Select(i => GameObject.Find("Check" + i)).ToArray();
        // Holding Vertical drives through the checkpoints: after 1.5 s only Check1 is gone, and
        // after another 1.5 s all three are gone and the level finishes with ALLCHECK, opening an
        // Ending.
        ETCInput.SetAxis("Vertical", 1);
        Engine.Run(1.5f);
        Assert.Equal(new[] { false, true, true }, checks.Select(c => c.activeSelf));
        Assert.False(easy.me.isfinish);
        Engine.Run(1.5f);
        Assert.DoesNotContain(checks, c => c.activeSelf);
        Assert.Contains("finish ALLCHECK", Debug.history);
        Assert.NotNull(Object.FindObjectOfType<Ending>());
    }

    // A press on the scene's button, as the event system sends it.
    static void Click(string name) { GameObject.Find(name).GetComponent<Button>().OnPointerClick(null); }

    [Fact]
    public void RunnersMatchingInLookAndSizeWinTheLevelThroughTheirButtons()
    {
        Scenes.Load("level");
        Random.InitState(3);
        Engine.Run(1.6f);
        var all = Object.FindObjectsOfType<fast_hit>();
        // Each runner's skin shows the material at its index a.
        Assert.All(all, f => Assert.Same(f.mat[f.a], f.skin.material));
        // Every runner is set to look 0 and size 1, then Runner2 to look 1 and size 2, so Runner2
        // is the only runner that differs.
        foreach (var f in all) { f.a = 0; f.z = 1; }
        var last = GameObject.Find("Runner2").GetComponent<fast_hit>();
        last.a = 1;
        last.z = 2;
        while (last.a != 0) Click("Look2");
        Assert.Same(last.mat[0], last.skin.material);
        Assert.False(easy.me.isfinish);
        int before;
        // Size2 is pressed until the level ends; before holds the score from just before the last
        // press, which must become (before + 40) * 2, so 100 would give 280, with Runner2 at scale
        // 1.5.
        do { before = easy.me.score; Click("Size2"); } while (!easy.me.isfinish);
        Assert.Equal(1.5f, last.transform.localScale.x);
        Assert.Equal((before + 40) * 2, easy.me.score);
        Assert.True(easy.me.youwin);
    }

    [Fact]
    public void ARewardedVideoPays5000OnceAfterReloads()
    {
        // Going Menu, level, Menu again checks that the ad object survives reloads; one press on
        // Video pays 5000, saves it, and leaves a video ready.
        Scenes.Load("Menu");
        Engine.Run(0.1f);
        SceneManager.LoadScene("level");
        Engine.Run(0.1f);
        SceneManager.LoadScene("Menu");
        Engine.Run(0.1f);
        Assert.True(Addme.me.IsRewardedVideoAdReady);
        GameObject.Find("Video").GetComponent<UnityEngine.UI.Button>().OnPointerClick(null);
        Assert.Equal(5000, GameManager.me.money);
        Assert.Equal(5000, PlayerPrefs.GetInt("money"));
        Assert.True(Addme.me.IsRewardedVideoAdReady);
    }

    [Fact]
    public void ThePromoShowsTheServedImageAndOpensTheServedLink()
    {
        Scenes.Load("level");
        Engine.Run(0.1f);
        var p = Object.FindObjectOfType<MyCrossPromo>();
        // After 0.1 s the image is enabled, the link has been logged, and the texture holds
        // exactly the bytes the server sent; a click opens the link.
        Assert.True(p.img.enabled);
        Assert.Contains(link, Debug.history);
        Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, ((Texture2D)p.img.texture).data);
        p.bt.OnPointerClick(null);
        Assert.Equal(link, Application.lastURL);

        // Once the level finishes to the menu, the promo is hidden. change_scene loads build index
        // 0, where it shows again. Loading level hides it, and the scene still holds a single
        // MyCrossLoad.
        easy.me.finish("menu");
        Engine.Run(2.6f);
        Assert.False(p.gameObject.activeSelf);
        Object.FindObjectOfType<Ending>().change_scene();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.True(p.gameObject.activeSelf);
        SceneManager.LoadScene("level");
        Assert.False(p.gameObject.activeSelf);
        Assert.Single(Object.FindObjectsOfType<MyCrossLoad>());
    }

    [Fact]
    public void APromoDownloadErrorHidesItUntilTheMenu()
    {
        // With fail set, two WWW errors are logged and the image stays off; loading Menu enables
        // it.
        fail = true;
        try
        {
            Scenes.Load("level");
            Engine.Run(0.1f);
            var p = Object.FindObjectOfType<MyCrossPromo>();
            Assert.Equal(2, Debug.history.Count(h => h.Contains("WWW error")));
            Assert.False(p.img.enabled);
            SceneManager.LoadScene("Menu");
            Assert.True(p.img.enabled);
        }
        finally { fail = false; }
    }
}
