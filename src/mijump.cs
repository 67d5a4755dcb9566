/*
 * Performs tweened jumps. Try_Jump can retarget move_to to the nearest object carrying the tag in
 * tag, then tweens a hidden helper transform t along an arc to move_to over durer seconds. While
 * inair is set, Update drives the CharacterController toward t, so the body trails the arc. During
 * the jump, the first contact with a "GameController" object that has an info component applies
 * one Hit, and after durer seconds after clears both flags. With bt_easy set, the jump button
 * starts a jump 5 units forward.
 */
using UnityEngine;
using System.Collections;

using DG.Tweening;
using DG;
using UnityEngine.AI;
using System.Linq;

public class mijump : MonoBehaviour {

    public float            hauteur = 5;
    public float            speed = 5;
    public bool             bt_easy;
    public Vector3          move_to;
    public float            durer;
    public bool destroy;
    public Animator            meca;
    public CharacterController          car;
    /// <summary>
    /// Helper transform created in Start and destroyed in OnDestroy; the tween moves this helper,
    /// not the character.
    /// </summary>
    Transform                           t;
    public Transform                    transform_pos;
    public DG.Tweening.Ease eas;
    public  Tagg             tag;
    public  float            last_time;
    public  bool             inair;
    public          bool    send_dmg;
    public float magnitude_y;

    // Use this for initialization
    IEnumerator Start () {
        t   = new GameObject().transform;
        meca = gameObject.GetComponentInChildren<Animator>();
        if (gameObject.GetComponentInChildren<CharacterController>() != null) {
            
            car = gameObject.GetComponentInChildren<CharacterController>();
        }
        yield return new WaitForSeconds(durer);
    }
	
    public  void Try_Jump() {
        Debug.Log("Send_Jump");
        if (tag != Tagg.none) {
            var targets = GameObject.FindGameObjectsWithTag(tag.ToString()).ToList();
            // The nearest target is measured from transform_pos, which can differ from this
            // object's own position.
            var nearest = easy.me.proche(targets, transform_pos.position);
            move_to = nearest.transform.position;
        }     
        

        
        
        meca.SetBool("jump", true);
        // Resetting the helper to the current pose on each jump makes the arc start where the
        // character stands.
        t.transform.position = this.transform.position;
        t.transform.rotation = this.transform.rotation;
        DOTween.Init();
        var     my = DOTween.Sequence();
        my.SetEase(eas);
        my.Append(
            t.DOJump(move_to, hauteur, 1, durer)
        
        );
        my.SetLoops(0);
        my.Play();

        // Both flags are cleared after durer seconds whether or not the character has landed.
        Invoke("after", durer);
        inair           = true;
        send_dmg        = true;
        last_time = Time.time;
    }
    void OnDestroy() {
        if (t != null) Destroy(t.gameObject);
    }

    public  void after() {
        inair           = false;
        send_dmg        = false;
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Contacts within 0.5 seconds of takeoff, such as the ground being left, don't end the
        // jump; any later contact does.
        if (Time.time > last_time + .5f) {
            inair           = false;
        }
        if (send_dmg == false) {
            return;
        }
    
        if (hit.transform.tag == "GameController" && hit.collider.gameObject.GetComponent<info>() != null ) {
            info boss = hit.collider.gameObject.GetComponent<info>();
            boss.Hit(1);
            // Clearing the flag limits damage to one Hit per jump.
            send_dmg                = false;
        }
    }

    void Update()
    {
        
        if (inair == true) 
        {
            Vector3 lookPos      = t.transform.position - transform.position;
            // Moves speed*deltaTime of the remaining gap each frame; for example, a gap of 2 with
            // speed 5 and a 0.02 second frame moves 0.2 units.
            Vector3 velocity     = lookPos*speed*Time.deltaTime;
            
            car.Move(velocity);
            // Low-pass filter that shifts 1% of the way toward the current vertical velocity each
            // frame.
            magnitude_y = Mathf.Lerp(magnitude_y, car.velocity.y, .01f);
        }
        else
        {

        }

        // Requiring inair to be false blocks a second jump until a late contact or after ends the
        // current one.
        if (bt_easy == true && inair == false) {
            if (ETCInput.GetButton("jump")) {
                move_to = transform.position + transform.forward * 5;
                Try_Jump();
            }
        }
    }
}
