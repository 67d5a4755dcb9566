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
        GameObject go = Instantiate(dinos[iam * 4 + lvl - 1], position, Quaternion.identity);
        unit u = go.GetComponent<unit>();
        if (u != null)
        {
            u.iam = iam;
            u.lvl = lvl;
            if (Canvas_unit != null && Canvas_info != null) u.create_gui();
        }
        return go;
    }

    public void chance_loot(Vector3 position)
    {
        if (invo.me == null || invo.me.all_food.Count == 0 || Random.value > 0.1f) return;
        Instantiate(invo.me.all_food[Random.Range(0, invo.me.all_food.Count)], position, Quaternion.identity);
    }

    public void play_sound()
    {
        if (son_atk != null) son_atk.Play();
    }
}
