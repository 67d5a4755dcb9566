/*
 * Menu actions on the shared GameManager: raising the selected character's stats, stepping that
 * selection left or right with wrap-around, and loading scenes. Each change to saved progress
 * starts GameManager's saveProgress coroutine on the GameManager, and isloading is set before any
 * scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public enum Boost_type { atk, def, speed, nitro, level, best }
    public enum Money_type { money, gemme, wood, food }

    public static Menu me { get; private set; }

    public bool igot;
    public bool isloading;

    void Awake()
    {
        me = this;
    }

    public void Boost(Boost_type type)
    {
        GameManager g = GameManager.me;
        // An index at or past the list's end, as with an empty list, changes and saves nothing.
        if (g.inperso >= g.perso.Count) return;
        GameManager.stats s = g.perso[g.inperso];
        switch (type)
        {
            // Each stat rises by one but stays within 0 to 10.
            case Boost_type.atk: s.atk = Mathf.Clamp(s.atk + 1, 0, 10); break;
            case Boost_type.def: s.def = Mathf.Clamp(s.def + 1, 0, 10); break;
            case Boost_type.speed: s.speed = Mathf.Clamp(s.speed + 1, 0, 10); break;
            case Boost_type.nitro: s.nitro = Mathf.Clamp(s.nitro + 1, 0, 10); break;
            case Boost_type.level: s.level = Mathf.Clamp(s.level + 1, 0, 10); break;
            case Boost_type.best: s.best = Mathf.Clamp(s.best + 1, 0, 10); break;
        }
        g.StartCoroutine(g.saveProgress());
    }

    public void Golevel(string name)
    {
        isloading = true;
        SceneManager.LoadScene(name);
    }

    public void GolevelNumber(int n)
    {
        GameManager g = GameManager.me;
        g.inlevel = n;
        g.StartCoroutine(g.saveProgress());
        isloading = true;
        // n wraps over the table: with five scene names, n = 7 loads entry 2.
        SceneManager.LoadScene(g.LevelTable[n % g.LevelTable.Length]);
    }

    public void Gauche()
    {
        GameManager g = GameManager.me;
        if (g.perso.Count == 0) return;
        // Adding Count keeps the index nonnegative before the modulo: with three characters, 0
        // steps to 2.
        g.inperso = (g.inperso - 1 + g.perso.Count) % g.perso.Count;
        g.StartCoroutine(g.saveProgress());
    }

    public void Droite()
    {
        GameManager g = GameManager.me;
        if (g.perso.Count == 0) return;
        g.inperso = (g.inperso + 1) % g.perso.Count;
        g.StartCoroutine(g.saveProgress());
    }
}
