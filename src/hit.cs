/*
 * When the player enters the trigger, this removes the object's own Rigidbody and SphereCollider
 * and makes every child rigidbody dynamic with gravity, so the pieces fall. Each physical
 * collision with the player adds 150 to the score and plays a click sound, so repeated contacts
 * score again.
 */
using UnityEngine;
using System.Collections;

public class hit : MonoBehaviour {

    public float Life = 5f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    IEnumerator after() {
        yield return new WaitForSeconds(5f);
    }

    void OnTriggerEnter(Collider Other) {
        if (Other.gameObject.tag == "Player") {
            Destroy(gameObject.GetComponent<Rigidbody>());
            Destroy(gameObject.GetComponent<SphereCollider>());
            foreach (var rb in gameObject.GetComponentsInChildren<Rigidbody>()) {
                rb.useGravity  = true;
                rb.isKinematic = false;
            }
        }
    }

    void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.tag == "Player") {
            easy.me.score += 150;
            Sonman.me.oneshot(sonone.click);
        }
    }
}
