using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each physics step traces the disk path from this transform along ball.direction, bouncing off
/// hits on the given layer.
/// </summary>
public class Calcul_trajectoire : MonoBehaviour
{
	private Collider _hitObject;
	public int segmentCount = 20;
	public float segmentScale = 1f;
	public Vector3[] segments = new Vector3[0];
	public LineRenderer sightLine;
	public float Strength;
	public bool use_gravity;
	public Ballon ball;
	public int Max_Collide;
    public LayerMask layer;

	public Collider hitObject
	{
		get
		{
			return this._hitObject;
		}
	}

	private void FixedUpdate()
	{
		this.simulatePath();
	}

	private void simulatePath()
	{
		// Reallocated every step. segmentCount must be at least 1, or the assignment to index 0
		// throws.
		this.segments = new Vector3[this.segmentCount];
		this.segments[0] = base.transform.position;
		// Time.deltaTime inside FixedUpdate returns the fixed step.
		Vector3 segVelocity = this.ball.direction * this.Strength * Time.deltaTime;
		this._hitObject = null;
		int hits = 0;
		List<Vector3> points = new List<Vector3>();
		for (int i = 1; i < this.segmentCount; i++)
		{
			// segTime is the time a segment takes, so each segment covers about segmentScale. For
			// example, segmentScale 1 at speed 4 gives segTime = 0.25. Zero speed gives segTime = 0,
			// and the path stays put.
			float segTime = (segVelocity.sqrMagnitude != 0f) ? (this.segmentScale / segVelocity.magnitude) : 0f;
			Vector3 force = Physics.gravity;
			if (!this.use_gravity)
			{
				force = Vector3.zero;
			}
			segVelocity += force * segTime;
			RaycastHit hit;
			if (Physics.Raycast(this.segments[i - 1], segVelocity, out hit, this.segmentScale, layer))
			{
				this._hitObject = hit.collider;
				hits++;
				this.segments[i] = this.segments[i - 1] + segVelocity.normalized * hit.distance;
				// Points are kept while the hit count has not passed Max_Collide. With 0, the path is
				// drawn from the player up to the first hit.
				if (hits <= this.Max_Collide)
				{
					points.Add(this.segments[i]);
				}
				// Removes the gravity for the part of the segment not travelled before the hit,
				// then mirrors the velocity off the surface normal.
				segVelocity -= force * (this.segmentScale - hit.distance) / segVelocity.magnitude;
				segVelocity = Vector3.Reflect(segVelocity, hit.normal);
			}
			else
			{
				this.segments[i] = this.segments[i - 1] + segVelocity * segTime;
				if (hits <= this.Max_Collide)
				{
					points.Add(this.segments[i]);
				}
			}
		}
		if (this.sightLine != null)
		{
			Color green = Color.green;
			Color blue = Color.blue;
			green.a = 1f;
			blue.a = 0f;
			this.sightLine.SetColors(green, blue);
			this.sightLine.SetVertexCount(points.Count);
			for (int j = 0; j < points.Count; j++)
			{
				this.sightLine.SetPosition(j, points[j]);
			}
		}
	}
}
