/*
 * Checkpoint that tags itself "Fast" and hides itself when a Player root enters. Once no active
 * "Fast" objects remain, it calls finish("ALLCHECK").
 */
using UnityEngine;

public class EndCheck : MonoBehaviour
{
	private void Start()
	{
		base.transform.tag = "Fast";
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.transform.root.tag == "Player")
		{
			base.gameObject.SetActive(false);

			if(GameObject.FindGameObjectsWithTag("Fast").Length == 0 ) { 
				easy.me.finish("ALLCHECK"); 
			}
		}
	}
}
