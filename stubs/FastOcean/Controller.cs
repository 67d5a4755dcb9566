// Stand-in for the water asset's Controller base (its GUI text is not shown by anything here).
using UnityEngine;

namespace FastOcean
{
    public class Controller : MonoBehaviour
    {
        protected void UpdateGUI(FOceanGrid grid) { }
    }
}
