// Stand-in for the water asset's FOceanGrid: a flat water surface at its transform's height.
using UnityEngine;

namespace FastOcean
{
    public class FOceanGrid : MonoBehaviour
    {
        public bool bSimulateReady = true;
    }
}
