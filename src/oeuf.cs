/*
 * An egg that adds itself to evo.me.count_oeuf in Start. On drop it removes itself from that
 * count, asks evo.me to create a level-1 dino of type iam at its position, roll for loot and play
 * a sound. It then plays "hatch" and is destroyed one second later.
 */
using DG.Tweening;
using UnityEngine;

public class oeuf : MonoBehaviour
{
    public Animation anime;
    public int      iam;
    public bool     create;
    public Vector3  fix_rot;
    public Vector3  fix_scale;

    // Use this for initialization
    void Start()
    {
        evo.me.count_oeuf++;
        anime              = this.gameObject.GetComponentInChildren<Animation>();
        transform.eulerAngles = fix_rot;
        transform.localScale = fix_scale;
        // The random uniform scale of 1 to 2 replaces the fix_scale value set just above.
        float scale = Random.Range(1f,2f);
        
        transform.localScale = new Vector3(scale, scale, scale);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void drop()
    {
        Debug.Log("drop oeuf");
        evo.me.count_oeuf--;
        evo.me.create_dino(iam, 1, transform.position);
        evo.me.chance_loot(transform.position);
        evo.me.play_sound();
        // Untagging takes the egg out of tag-based lookups during the second before it is
        // destroyed.
        gameObject.tag = "Untagged";
        anime.Play("hatch");
        Destroy(gameObject, 1);
    }
}
