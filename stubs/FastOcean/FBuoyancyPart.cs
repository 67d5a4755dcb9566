// Stand-in for the water asset's FBuoyancyPart: upward force from its depth under the surface, and its torque.
using UnityEngine;

namespace FastOcean
{
    public class FBuoyancyPart : MonoBehaviour
    {
        public float buoyancy = 10f;
        public float size = 1f;
        public float damping = 1f;
        public bool usingGravity;
        public Vector3 force;
        public Vector3 torque;

        public void UpdateForces(FOceanGrid grid, Rigidbody body)
        {
            Vector3 pos = transform.position;
            Vector3 d;
            FOcean.instance.GetSurDisplace(pos, out d, grid);
            Vector3 r = pos - body.transform.position;
            force = Vector3.zero;
            if (d.y > 0f)
            {
                // Buoyancy comes from weight, so there is none without gravity; drag on the part's own vertical speed acts either way.
                if (usingGravity) force = Vector3.up * (buoyancy * Mathf.Clamp01(d.y / size));
                force += Vector3.up * (-damping * (body.velocity + Vector3.Cross(body.angularVelocity, r)).y);
            }
            torque = Vector3.Cross(r, force);
        }
    }
}
