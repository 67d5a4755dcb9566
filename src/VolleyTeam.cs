/*
 * Runs a volley rally. Start gathers players and serves into the next team's zone. Shoot runs when
 * a player touches the ball and sends it onward with a boost and angle set by that player's
 * height. Update moves the nearest player's target to the ball's hit point and sends the others
 * back to their starts. reset clears the rally.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class VolleyTeam : MonoBehaviour 
{
	[System.Serializable]
	public class team
	{
		public GameObject[] obj;
		public Collider Zone;
	}
	private List<GameObject> allplayer=new List<GameObject> ();
	public bool ready;
	private List<VolleyPlayer> volley_Player=new List<VolleyPlayer> ();
	public VolleyPlayer WhoPlay;
	public bool TeamPlay;
	public int teamplay;
	public team[] tt;
	public Transform Pos;
	public int atk=3;
	public Ballon ballon;

	// Use this for initialization
	IEnumerator Start () 
	{
		foreach (team t in tt) 
		{
			foreach (GameObject g in t.obj) {
				allplayer.Add (g);
			}
		}

		ballon = GameObject.FindObjectOfType<Ballon> ();
		volley_Player = FindObjectsOfType<VolleyPlayer> ().ToList ();
		yield return new WaitForSeconds (.5f);
		// Aims at the zone after teamplay and wraps with modulo; with two teams, teamplay 0
		// targets tt[1].
		Vector3 rndpos = random_pos_in_bounds (tt [(teamplay + 1) % (tt.Length)].Zone);
		Pos.transform.position = rndpos;
		ballon.Shoot ();
		WhoPlay.meca.Play ("start");
		// atk cycles through 0, 1 and 2, so a starting value of 3 becomes 1; the serving team
		// advances whenever atk reaches 0.
		atk = (atk+1) %3;
		if (atk == 0) {
			teamplay = (teamplay + 1) % (tt.Length);
		}
	}

	public void  Shoot(VolleyPlayer player)
	{
		Debug.Log ("Shoot "+player.name);
		
		// A second touch by the same player in a row is ignored.
		if (ballon.Last_Player_Shoot != player.gameObject) 
		{
			WhoPlay=player;
			ready = true;
			ballon.ready = true;
			player.meca.Play ("HandsUp");
			ballon.follower = true;
			if(player.iambot)
			{
			// Bots get a boost of 5 to 7 and an angle by height band: from 5 to 10 it is 150 minus
			// 50 to 99, above 10 it is 100 minus 50 to 99, lower it is 150 plus 50 to 99.
			if (	player.transform.position.y>5 && player.transform.position.y<=10 )
			{
				ballon.boost=5+Random.Range(0,3);
				ballon.offset_rotation.y=150 - Random.Range(50,100);
			}

	else if (	player.transform.position.y>10 )
						{
							ballon.boost=5+Random.Range(0,3);
							ballon.offset_rotation.y=100 - Random.Range(50,100);
						}

			else {
				ballon.boost=5+Random.Range(0,3);
				ballon.offset_rotation.y=150 +Random.Range(50,100);
			}
			}else
			{
				if (	player.transform.position.y>5 && player.transform.position.y<=10 )
				{
					// Human players use GameManager.me.wood instead: for example, wood 50 gives
					// boost 7 and angle 100 in this band.
					ballon.boost=5+GameManager.me.wood/25;
					ballon.offset_rotation.y=150 - GameManager.me.wood;
				}
				else if (	player.transform.position.y>10 )
				{
					ballon.boost=5+GameManager.me.wood/25;
					ballon.offset_rotation.y=100 - GameManager.me.wood;
				}
				else {
					ballon.boost=5+GameManager.me.wood/25;
					ballon.offset_rotation.y=150 +GameManager.me.wood;
				}
			}

			string zone_name = tt [(player.team + 1) % (tt.Length)].Zone.name;
			Debug.Log ("Zone Shoot Name"+zone_name);
			Vector3 rndpos = random_pos_in_bounds (tt [(player.team + 1) % (tt.Length)].Zone);
			Pos.transform.position = rndpos;
			ballon.Last_Player_Shoot = player.gameObject;
			ballon.Shoot ();
		}
	}

	public void reset()
	{
		ballon.Last_Player_Shoot=null;
		ready = false;
		ballon.ready = false;
		teamplay = 0;
		atk = (atk+1) %3;
			Vector3 rndpos = random_pos_in_bounds (tt [(teamplay + 1) % (tt.Length)].Zone);
		Pos.transform.position = rndpos;
		ballon.simulatePath ();
		foreach (VolleyPlayer v in volley_Player) 
		{
			v.Resest ();
		}
		
	}

	public Vector3 random_pos_in_bounds(Collider c)
	{
		Vector3 rndpos = Vector3.zero;
		Bounds bound = c.bounds;
		Debug.Log (bound.max.x );
		rndpos.x += UnityEngine.Random.Range (bound.min.x, bound.max.x) ;
		rndpos.y += UnityEngine.Random.Range (bound.min.y, bound.max.z) ;
		rndpos.z += UnityEngine.Random.Range (bound.min.z, bound.max.z) ;
		// y is forced to 0, so the result is a random x,z inside the collider's bounds on the
		// ground plane.
		rndpos.y = 0;
		return rndpos;
	}

	// Update is called once per frame
	void Update () 
	{
		if (ready) {
			foreach (VolleyPlayer v in volley_Player) {
				if (!v.Ontime) {
					v.Target.transform.position = v.start_pos;
				}
			}

			// Only the player nearest the ball's hit point chases it; every player without Ontime
			// set is sent back to start_pos first.
			GameObject nearest = easy.me.proche (allplayer, ballon.hit_point);
			nearest.GetComponent<VolleyPlayer> ().Target.transform.position = ballon.hit_point;
		}
	}
}
