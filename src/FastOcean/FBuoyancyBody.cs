/*
 * Floats the attached rigidbody by summing the force and torque from each enabled buoyancy part in
 * its children, measured against the ocean grid closest to the object. This happens every physics
 * step. Each part takes the body's gravity setting before it computes its forces.
 */
using UnityEngine;

namespace FastOcean{ 
	[ExecuteInEditMode][DisallowMultipleComponent]
	[RequireComponent(typeof(Rigidbody))]
	public class FBuoyancyBody : FObject {
		public FBuoyancyPart[] m_buoyancy;
		private Rigidbody body;
		public float maxAngularVelocity = 0.05f;

		public override void Start () {
			// Parts are gathered only here, so children added later are ignored until Start runs
			// again.
			m_buoyancy = this.GetComponentsInChildren<FBuoyancyPart> ();
			body = this.GetComponent<Rigidbody>();
			base.Start ();
		}

		void FixedUpdate(){
			if(FOcean.instance==null)return;
			if (body == null) {
				body = this.gameObject.AddComponent<Rigidbody> ();
			}
			FOceanGrid grid = FOcean.instance.ClosestGrid (this.transform);

			if (grid == null)return;
			if(!grid.bSimulateReady)return;

			Vector3 sumForce = Vector3.zero;
			Vector3 sumTorque = Vector3.zero;

			int count = m_buoyancy.Length;
			// With no parts, the body is put to sleep on every step and gets no force.
			if (count == 0) {
				body.Sleep ();
				return;
			}
			for (int i = 0; i < count; i++) {
				FBuoyancyPart part = m_buoyancy[i];
				if (part == null)continue;
				if (!part.enabled)continue;

				part.usingGravity = body.useGravity;
				part.UpdateForces (grid, body);
				sumForce += part.force;
				sumTorque += part.torque;
			}
			// The angular speed limit is reapplied on every step, so changes made in the inspector
			// take effect.
			body.maxAngularVelocity = maxAngularVelocity;
			body.AddForce (sumForce );
			body.AddTorque (sumTorque );
		}
	}
}
