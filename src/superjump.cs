/*
 * Makes the character leap forward. JJ tweens a hidden helper object along a jump arc 25 units
 * ahead and 7.5 high over 0.75 s. While injump is set, Update steers the character toward the
 * helper and blocks normal movement.
 */
using UnityEngine;
using System.Linq;
using System.Linq.Expressions;
using EasyBuildSystem;
using UnityEngine.AI;
using UnityEngine.UI;
using DG.Tweening;


public class superjump : MonoBehaviour
{
    public Basic_anim action;
    public Use start_jump;
    public Use end_jump;
    public Sequence my;
    public GameObject[] target;
    public GameObject Help;
    public float speed = 15;
    public bool injump;
	// Use this for initialization
	void Start () {
        
        DOTween.Init();
        action = gameObject.GetComponent<Basic_anim>();
        Help = new GameObject();

    }

    public void JJ()
    {
        Debug.Log("Jumps");
        Help.transform.position = transform.position;
        Help.transform.rotation = transform.rotation;
        my = DOTween.Sequence();
        // The arc starts from the character's position and facing taken at the moment of the
        // press.
        my.Append(Help.transform.DOJump(transform.position + transform.forward*25, 7.5f, 1, 0.75f, false));
        my.SetLoops(0);
        my.Play();
        injump = true;
        // Cancelling first keeps a still-pending after from an earlier jump from ending the new
        // one early.
        CancelInvoke("after");
        Invoke("after", 0.75f);
    }

    void OnDestroy()
    {
        if (Help != null) Destroy(Help);
    }

    void after()
    {
        injump = false;
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
    }

    void Update()
    {
        if (ETCInput.GetButtonDown("jump") && action.OnGroud)
        {
            JJ();
        }

        if (injump)
        {
            Vector3 dir = Help.transform.position - transform.position;
            transform.LookAt(Help.transform.position);
            // Covers a fraction of the gap each frame: at speed 15 and 60 frames per second, about
            // 25% per frame.
            action.car.Move(dir * speed * Time.deltaTime);
            action.can_move = false;
        }
        else
        {
            action.can_move = true;
        }

    }

}
