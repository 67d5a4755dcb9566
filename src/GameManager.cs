/*
 * Holds the player's profile, reachable through the static me that Awake sets. Awake overwrites
 * each field from PlayerPrefs when its key exists and keeps the current value otherwise;
 * saveProgress writes every field back. Integer lists are stored as comma-joined strings, and
 * stats lists are flattened to six integers per entry in the order atk, def, speed, nitro, level,
 * best. Give_money adds gold_bonus to money and saves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    [Serializable]
    public class stats
    {
        public int atk;
        public int def;
        public int speed;
        public int nitro;
        public int level;
        public int best;
    }

    public static GameManager me { get; private set; }

    public int money;
    public int gemme;
    public int wood;
    public int food;
    public int gold_bonus;
    public int ilvl;
    public int incar;
    public int inlevel;
    public int inperso;
    public string[] LevelTable;
    public List<int> lvl = new List<int>();
    public List<int> lvl_star = new List<int>();
    public List<stats> perso = new List<stats>();
    public List<stats> car = new List<stats>();
    public bool pub_ready;

    void Awake()
    {
        me = this;
        money = Load("money", money);
        gemme = Load("gemme", gemme);
        wood = Load("wood", wood);
        food = Load("food", food);
        ilvl = Load("ilvl", ilvl);
        incar = Load("incar", incar);
        inlevel = Load("inlevel", inlevel);
        inperso = Load("inperso", inperso);
        lvl = Ints("lvl", lvl);
        lvl_star = Ints("lvl_star", lvl_star);
        perso = Stats("perso", perso);
        car = Stats("car", car);

        int Load(string k, int v) { return PlayerPrefs.HasKey(k) ? PlayerPrefs.GetInt(k) : v; }
        List<int> Ints(string k, List<int> v)
        {
            if (!PlayerPrefs.HasKey(k)) return v;
            // An empty string gives an empty list because RemoveEmptyEntries drops the blank
            // piece, while a piece that is not an integer makes int.Parse throw.
            return PlayerPrefs.GetString(k).Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
        }
        List<stats> Stats(string k, List<stats> v)
        {
            if (!PlayerPrefs.HasKey(k)) return v;
            List<int> n = Ints(k, null);
            List<stats> r = new List<stats>();
            // Only complete groups of six are read, so 13 stored numbers give 2 stats and the last
            // number is ignored.
            for (int i = 0; i + 5 < n.Count; i += 6)
                r.Add(new stats { atk = n[i], def = n[i + 1], speed = n[i + 2], nitro = n[i + 3], level = n[i + 4], best = n[i + 5] });
            return r;
        }
    }

    public void Give_money()
    {
        money += gold_bonus;
        StartCoroutine(saveProgress());
    }

    public IEnumerator saveProgress()
    {
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetInt("gemme", gemme);
        PlayerPrefs.SetInt("wood", wood);
        PlayerPrefs.SetInt("food", food);
        PlayerPrefs.SetInt("ilvl", ilvl);
        PlayerPrefs.SetInt("incar", incar);
        PlayerPrefs.SetInt("inlevel", inlevel);
        PlayerPrefs.SetInt("inperso", inperso);
        PlayerPrefs.SetString("lvl", string.Join(",", lvl));
        PlayerPrefs.SetString("lvl_star", string.Join(",", lvl_star));
        PlayerPrefs.SetString("perso", Flat(perso));
        PlayerPrefs.SetString("car", Flat(car));
        PlayerPrefs.Save();
        // StartCoroutine runs the body up to its first yield at once, so every write and the Save
        // finish during the call itself; the yield only ends the coroutine.
        yield return null;

        // The inverse of the Stats reader above: two stats entries become twelve comma-joined
        // numbers.
        string Flat(List<stats> l) { return string.Join(",", l.SelectMany(s => new[] { s.atk, s.def, s.speed, s.nitro, s.level, s.best })); }
    }
}
