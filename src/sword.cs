/*
 * Deals melee damage when an animation calls ready_to_fight(true). Every info on objects within
 * size of the blade is gathered, and each one whose bot flag differs from the owner's takes a hit
 * from the owner's info.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using EasyBuildSystem;
using UnityEngine.AI;
using UnityEngine.UI;

public class sword : MonoBehaviour
{

    public bool ready; // Si l'attack commence
    public info action;
    public bool bot; // Savoir si c'est un bot
    public bool d; // Cheat pour le rapide changement
    public bool security; // penser utile ?
    public bool check; 

   

    public List<info> all; // Obj vers lesquels ont apllique les damages
    public List<Transform> lobj;
    public List<Basic_anim> basic;

    public bool check_team;

    public float size = 1.5f;

    // Use this for initialization

    void Start()
    {
        // The owner's info is found from the root, so the sword can sit anywhere in the owner's
        // hierarchy.
        action = gameObject.transform.root.GetComponentInChildren<info>();
        bot = action.bot;

        InvokeRepeating("systemd", 0.1f, 0.1f);

    }

    public void systemd() // Cheat to set d existing ...
    {
        d = true;
    }

    void Update()
    {




    }

    void ready_to_fight(bool read) // via  Animation
    {
        ready = read;

        Debug.Log(transform.root.name + "ready_to_fight");

        if (read == true)
        {
            
            List<Collider> targets = Physics.OverlapSphere(transform.position, size).ToList();

            int i = 0;
            all.Clear();
            // Several colliders on one root give the same info; Distinct leaves one, so each
            // target is hit once per swing.
            foreach (Collider col in targets)
            {
                if (col.transform.root.GetComponentInChildren<info>() != null)
                {
                    all.Add(col.transform.root.GetComponentInChildren<info>());
                }
            }
            all = all.Distinct().ToList();
            for (; i < all.Count; i++)
            {
                // Skips the owner and anyone sharing its bot flag, so bots only hit non-bots and
                // the reverse.
                if ((all[i] != action) && (all[i].bot != bot))
                {
                    all[i].takedmg(action);
                }

            }

        }
    }

    IEnumerator after(bool read)
    {
        // Sets ready and clears lobj 0.15 s after it starts.
        yield return new WaitForSeconds(0.15f);
        ready = read;
        lobj.Clear();
    }
}
