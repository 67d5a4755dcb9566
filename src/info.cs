/*
 * Life and level of a fighter; every damage method ends in Hit, which lowers life, marks death at
 * zero, and ends the match through easy when this is easy's scriptplayer.
 */
using UnityEngine;

public class info : MonoBehaviour
{
    public bool bot;
    public bool dead;
    public int lvl = 1;
    public int life = 10;
    public int Energie = 100;
    public Animator meca;
    public Basic_anim dep;

    public void Hit(int dmg)
    {
        if (dead) return;
        life -= dmg;
        if (life > 0) return;
        life = 0;
        dead = true;
        // A beaten bot goes, as Ending.autre takes them; LookAt already passes it by while it stands.
        if (bot) Destroy(transform.root.gameObject, 1);
        if (easy.me != null && easy.me.scriptplayer == this) easy.me.finish("dead");
    }

    public void takedmg(info from)
    {
        // Damage is the attacker's level, at least 1; a null attacker deals 1.
        Hit(from != null ? Mathf.Max(1, from.lvl) : 1);
    }

    public void takethis(float dmg)
    {
        // Fractions round up: 2.1 deals 3.
        Hit(Mathf.CeilToInt(dmg));
    }

    public void takedmg_direct2(int dmg)
    {
        Hit(dmg);
    }

    public void Upgrade()
    {
        lvl++;
    }
}
