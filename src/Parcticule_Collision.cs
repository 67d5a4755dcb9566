/*
 * Applies dmg, and optionally a push, to objects hit by this particle system. Each time it is
 * enabled, its collisions are limited to layerMask.
 */
using UnityEngine;
using System.Collections.Generic;

public class Parcticule_Collision : MonoBehaviour
{
	public float dmg=1;
	public bool	rig_boost;
	private List<ParticleCollisionEvent> collisionEvents;
	
	private ParticleSystem ps;
	public LayerMask layerMask;

	void Start()
	{

	ps = GetComponent<ParticleSystem>();
		collisionEvents = new List<ParticleCollisionEvent>();
	}

	void OnEnable()
	{
		ps = GetComponent<ParticleSystem>();
		if(ps != null){
			ParticleSystem.CollisionModule collision = ps.collision;
			collision.collidesWith = layerMask ;
		}
	}
	
	void OnParticleCollision(GameObject other)
	{
		// Fills the reused list with the events for other. Each event deals dmg again, so three
		// particles hitting in one call deal three times dmg.
		int numCollisionEvents = ps.GetCollisionEvents(other, collisionEvents);
		int i = 0;
		while (i < numCollisionEvents) 
		{
			if (other.GetComponent <info>()  != null	) {
				Debug.Log("Info"+other.name);
				other.GetComponent <info>().takethis(dmg);
			}
			
			if (rig_boost) {
				Rigidbody rb = other.GetComponent<Rigidbody> ();
				if (rb) {
					Vector3 pos = collisionEvents[i].intersection;
					Vector3 force = collisionEvents[i].velocity.normalized * 50;
					rb.AddForceAtPosition (force, pos);
				}
			}
			i++;

		}
	}
}
