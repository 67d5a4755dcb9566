/*
 * Turns the Shoot and CallMount inputs into animator flags and mount actions, and shows UI group 2
 * when the level finishes or a fight ends.
 */
using UnityEngine;

public class MyPlayer : MonoBehaviour 
{
	public Animator meca;
	public cible cib;
	public GameObject boss;
	public bool incombat;
	// Use this for initialization
	void Start () 
	{
		meca=gameObject.GetComponentInChildren<Animator>();
		cib=gameObject.GetComponentInChildren<cible>();
	}

	// Update is called once per frame
	void Update () 
	{
		if (easy.me.isfinish) {
			LinkUi.me.mask_active(2);
		}
		if (ETCInput.GetButtonDown ("Shoot")) {
			meca.SetBool("atk",true);
		}
		// Releasing Shoot sets atka and clears atk; nothing here resets atka.
		if (ETCInput.GetButtonUp ("Shoot")) {
			meca.SetBool("atka",true);
			meca.SetBool("atk",false);
		}

		// Releasing CallMount disables the Stone button, and after enables it again 1.5 seconds
		// later.
		if (ETCInput.GetButtonUp ("CallMount")) {
			GameObject.FindWithTag("Stone").GetComponent<ETCButton>().activated=false;
			Invoke("after",1.5f);
		}

			if (incombat && boss==null) {
				incombat=false;
				LinkUi.me.mask_active(2);
				Debug.Log("GoOutCombat");
			}

		// Moves the car to the player only when it is more than 15 units away, and plays the boost
		// sound.
		if (ETCInput.GetButtonDown("CallMount") && Vector3.Distance(transform.position,easy.me.car.transform.position)>15) {
			easy.me.car.transform.position=transform.position;
			Sonman.me.boost.Play();
		}
	}


	public void after()
	{
		GameObject.FindWithTag("Stone").GetComponent<ETCButton>().activated=true;
	}

	public void OnTriggerEnter (Collider other)
	{
	}
	public void OnTriggerExit (Collider other)
	{
	}
	public void OnCollisionEnter (Collision other)
	{
	}
	public void OnCollisionExit (Collision other)
	{
	}
}
