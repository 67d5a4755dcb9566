// Stand-in for the water asset's FOcean manager (no rendering: finds grids; flat water at each grid's height).
using UnityEngine;

namespace FastOcean
{
    public class FOcean : MonoBehaviour
    {
        public static FOcean instance;
        public FEnvParameters envParam = new FEnvParameters();
        public FLayerDefinition layerDef = new FLayerDefinition();

        void Awake() { instance = this; }

        public FOceanGrid ClosestGrid(Transform t)
        {
            FOceanGrid best = null;
            float bestDist = float.MaxValue;
            foreach (FOceanGrid g in Object.FindObjectsOfType<FOceanGrid>())
            {
                float d = Vector3.Distance(g.transform.position, t.position);
                if (d < bestDist) { bestDist = d; best = g; }
            }
            return best;
        }

        public bool GetSurDisplace(Vector3 worldPoint, out Vector3 d, FOceanGrid grid)
        {
            if (grid == null) { d = Vector3.zero; return false; }
            // Flat water here: the displacement is only the depth under the grid's height, with
            // none of the waves the water asset simulates.
            d = new Vector3(0f, grid.transform.position.y - worldPoint.y, 0f);
            return true;
        }
    }
}
