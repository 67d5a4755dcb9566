/*
 * Scene-wide match state reached through me: it measures the pointer's drag each frame, ends the
 * match once, finds nearest objects, returns one of three scene objects by PSelect, spawns prefabs
 * and relays four kinds of action through static events. Each do coroutine raises its event and
 * ends in its first step, so StartCoroutine delivers it at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class easy : MonoBehaviour
{
    [Serializable]
    public class control
    {
        public int score;
    }

    public static easy me { get; private set; }

    public static event Action<int> onatk;
    public static event Action<int> ondef;
    public static event Action<int> onboost;
    public static event Action<int> onbot;

    public GameObject ending;
    public GameObject iam;
    public GameObject player;
    public GameObject car;
    public GameObject objend;
    public global::info scriptplayer;
    public List<control> inpot = new List<control>();
    public bool isfinish;
    public bool youwin;
    public float invoke_finish;
    public int score;
    public int score_distance;
    public int combo;
    public int bot_nombre;
    public string info;
    public Vector2 Drag_vector;
    Vector2 last;

    void Awake()
    {
        me = this;
    }

    void Start()
    {
        // Zero turns the timer off; any other value is the delay in seconds before finish is
        // called with time.
        if (invoke_finish != 0) Invoke("ffinish", invoke_finish);
    }

    void Update()
    {
        Vector2 mp = Input.mousePosition;
        // Setting last on the press frame makes that frame's drag zero instead of a jump from
        // where the last press ended.
        if (Input.GetMouseButtonDown(0)) last = mp;
        if (Input.GetMouseButton(0))
        {
            Drag_vector = mp - last;
            last = mp;
        }
        else Drag_vector = Vector2.zero;
    }

    public void finish(string why)
    {
        // Only the first call acts, so a later reason, such as dead after time, makes no second
        // ending.
        if (isfinish) return;
        isfinish = true;
        Debug.Log("finish " + why);
        if (ending != null) Instantiate(ending);
    }

    void ffinish()
    {
        finish("time");
    }

    public GameObject proche(List<GameObject> list, Vector3 point)
    {
        GameObject best = null;
        float d = float.MaxValue;
        foreach (GameObject go in list)
        {
            // Destroyed or inactive entries are skipped; if none is left, or the list is empty,
            // the result is null.
            if (go == null || !go.activeInHierarchy) continue;
            float dd = Vector3.Distance(go.transform.position, point);
            if (dd < d) { d = dd; best = go; }
        }
        return best;
    }

    public GameObject proche_forward(List<GameObject> list, Transform from)
    {
        List<GameObject> ahead = new List<GameObject>();
        foreach (GameObject go in list)
        {
            // Only objects with a positive dot product against from.forward count as ahead, so
            // those exactly beside or behind are dropped.
            if (go != null && Vector3.Dot(from.forward, go.transform.position - from.position) > 0) ahead.Add(go);
        }
        return proche(ahead, from.position);
    }

    public GameObject Select_Obj(PSelect s)
    {
        switch (s)
        {
            case PSelect.iam: return iam;
            case PSelect.player: return player;
            case PSelect.car: return car;
        }
        return null;
    }

    public void Create_new(GameObject prefab, Vector3 pos, Quaternion rot, bool use_rot)
    {
        if (prefab == null) return;
        // With use_rot false, rot is ignored and the prefab's own rotation is used.
        Instantiate(prefab, pos, use_rot ? rot : prefab.transform.rotation);
    }

    public IEnumerator doatk(int i)
    {
        if (onatk != null) onatk(i);
        yield break;
    }

    public IEnumerator dodef(int i)
    {
        if (ondef != null) ondef(i);
        yield break;
    }

    public IEnumerator doboost(int i)
    {
        if (onboost != null) onboost(i);
        yield break;
    }

    public IEnumerator dobot(int i)
    {
        if (onbot != null) onbot(i);
        yield break;
    }
}
