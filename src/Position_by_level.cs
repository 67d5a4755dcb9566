/*
 * Scatters obj in a seeded layout: the level number seeds Random, so a given level always gets the
 * same positions.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Position_by_level : MonoBehaviour 
{
	public GameObject[] obj;

	public Text txt;
	int tt;
	public bool ready;
	
	// Use this for initialization
	IEnumerator Start () 
	{
		Random.InitState (GameManager.me.inlevel);
		float last_y = 0;
		foreach (GameObject g in obj) 
		{
			Vector3 pp=g.transform.position;
			pp.x+=Random.Range(-5,5);
			// Ignores the object's own height: each object sits 1 to 5 units below the previous
			// one, and the first sits below 0.
			pp.y=last_y+Random.Range(-5,0);
			pp.z+=Random.Range(-5,5);
			last_y=pp.y;
			g.transform.position=pp;
		}
			
		yield return new WaitForSeconds(1);
	}
	
	public void ok () 
	{
	}

	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
