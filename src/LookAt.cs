/*
 * Turns this object toward target every frame and falls back to easy.me.iam when there is none.
 * Check_target picks the nearest living info whose bot flag differs from this object's.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class LookAt : MonoBehaviour 
{
public	bool auto_look_player;
public	float speed_look = 15f;
public	bool fix_y =true;
	public info inf;
	public GameObject target;
	public GameObject child;

	// Use this for initialization
	void Start () 
	{
		inf = transform.root.GetComponentInChildren<info>();
	}
	
	public void Check_target () 
	{
		List<info> l = FindObjectsOfType<info>().ToList();
		l.Remove(inf);
		// This object's own info was removed first; this step drops any info with the same bot
		// flag and any dead one.
		l = l.Where(item=>item.bot!=inf.bot && item.dead==false ).ToList();
		List<GameObject> lg = new List<GameObject>();
		lg.AddRange( l.Select(item => item.gameObject) );
		if (lg.Count!=0) {
		target = easy.me.proche(lg,transform.position);
		}
	}


	// Update is called once per frame
	void Update () 
	{
		if (target != null) {
		
			Vector3 newv = target.transform.position+(new Vector3(0,1,0));
			if(fix_y)
			{
				// With fix_y the look point keeps this object's height, so it turns only around Y.
				newv.y=transform.position.y;
			}
			if (Vector3.Distance (target.transform.position, transform.position) > 30) {
				
				transform.LookAt (newv);
			} else {
				
				transform.LookAt (newv);
			}
		} else {
			target=easy.me.iam;
		}
	}
}
