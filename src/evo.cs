/*
 * Spawns dino prefabs by kind and level, lets the pointer drag Player-tagged objects across the z
 * = 0 plane and drop them, and sometimes drops food from invo's list; Awake publishes the instance
 * through me.
 */
using System.Linq;
using UnityEngine;

public class evo : MonoBehaviour
{
    public static evo me { get; private set; }

    public GameObject[] dinos;
    public GameObject[] bigone;
    public int[] biglife;
    public int[] bigdef;
    public int[] cost_buy;
    public GameObject[] block_pos;
    public GameObject[] dino_pos;
    public unit bigboss;
    public GameObject Canvas_info;
    public GameObject Canvas_unit;
    public GameObject explo;
    public GameObject magi;
    public GameObject test;
    public GameObject Select;
    public GameObject Last_Big_Select;
    public AudioSource son_atk;
    public int count_oeuf;
    public int create_time;

    void Awake()
    {
        me = this;
    }

    public GameObject create_dino(int iam, int lvl, Vector3 position)
    {
        // Four prefabs per kind, levels 1 to 4: iam 2 with lvl 3 takes dinos[2 * 4 + 3 - 1], which
        // is dinos[10].
        GameObject go = Instantiate(dinos[iam * 4 + lvl - 1], position, Quaternion.identity);
        unit u = go.GetComponent<unit>();
        if (u != null)
        {
            u.iam = iam;
            u.lvl = lvl;
            u.gopos = position;
            // A level-4 unit builds its GUI only while its kind has no bigone entry.
            if (lvl == 4 && bigone[iam] == null) u.create_gui();
        }
        return go;
    }

    // The player's touch: the pointer picks the egg or dino under it, drags it on the field's plane and drops it on release.
    void Update()
    {
        if (Camera.main == null) return;
        Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Steps along the ray to where z is 0: from z = -10 with direction z 0.5 it moves 20
        // units.
        Vector3 p = r.origin - r.direction * (r.origin.z / r.direction.z);
        if (Input.GetMouseButtonDown(0))
        {
            GameObject g = easy.me.proche(GameObject.FindGameObjectsWithTag("Player").ToList(), p);
            // Only the nearest Player-tagged object within one unit of the pointer is picked.
            if (g != null && Vector3.Distance(g.transform.position, p) < 1) Select = g;
        }
        if (Select == null) return;
        if (Input.GetMouseButton(0)) Select.transform.position = p;
        else if (Input.GetMouseButtonUp(0))
        {
            Select.SendMessage("drop");
            Select = null;
        }
    }

    public void chance_loot(Vector3 position)
    {
        // Food falls about one time in ten, and only when invo exists with food prefabs.
        if (invo.me == null || invo.me.all_food.Count == 0 || Random.value > 0.1f) return;
        Instantiate(invo.me.all_food[Random.Range(0, invo.me.all_food.Count)], position, Quaternion.identity);
    }

    public void play_sound()
    {
        AudioSource a = GetComponent<AudioSource>();
        if (a != null) a.Play();
    }
}
