/*
 * Runs a turret that turns toward a Player-tagged object inside its trigger and hits it every 0.75
 * to 1.5 s until it leaves. The hits come from aftershoot, which schedules itself again through
 * Invoke; entering the trigger starts it, and leaving the trigger or dying cancels it. takedmg
 * plays the death animation and removes the turret 1.5 s later. Update also removes the turret
 * once it is more than 25 units from easy.me.player.
 */
using UnityEngine;
using System.Linq.Expressions;
using System;
using EasyBuildSystem;
using UnityEngine.AI;
using UnityEngine.UI;

public class tourelle : MonoBehaviour {

    public bool dead;
    public Animator meca;
    public Use action;
    public GameObject Target;
    public float target_distance;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (dead) return;

        if (Target != null)
        {
           lookme(Target);
        }

        float distance = Vector3.Distance(transform.position, easy.me.player.transform.position);
        if (distance > 25) Destroy(gameObject);

    }

    public void takedmg()
    {
        if (dead) return;
        CancelInvoke("aftershoot");
        dead = true;
        meca.Play("Base Layer.dead");
        gameObject.GetComponent<SphereCollider>().enabled = false;
        // Disabling the collider stops further trigger events while the death animation plays.
        Invoke("repop", 1.5f);
    }

    public void repop()
    {
        Destroy(gameObject);
    }

    public void aftershoot()
    {
        if (dead) return;
        if (Target != null)
        {
            action.after_hit();
            Target.SendMessage("takedmg_direct2", 1, SendMessageOptions.DontRequireReceiver);
            Invoke("aftershoot", UnityEngine.Random.Range(0.75f, 1.5f));
        }

    }

    public void OnTriggerEnter(Collider other)
    {
        if (dead) return;
        if (other.gameObject.tag == "Player")
        {
            Target = other.gameObject;
            // The check keeps a second player entering the trigger from starting a parallel hit
            // chain.
            if (!IsInvoking("aftershoot")) Invoke("aftershoot", UnityEngine.Random.Range(0.75f, 1.5f));
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (dead) return;
        if (other.gameObject == Target)
        {
            CancelInvoke("aftershoot");
            Target = null;
        }


    }


    public void lookme(GameObject tt)
    {
        if (tt != null && dead == false)
        {
            Vector3 relativePos = tt.transform.position - transform.position; relativePos.y = 0;
            Quaternion rotation = Quaternion.LookRotation(relativePos);
            // A Lerp factor of 4 × deltaTime closes about 4/60 of the remaining turn per frame at
            // 60 fps.
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * 4);

            Vector3 pp = transform.position; Vector3 p = tt.transform.position; pp.y = 0; p.y = 0;
            // Distance is measured on the ground plane, ignoring height.
            target_distance = Vector3.Distance(pp, p);
        }
    }
}
