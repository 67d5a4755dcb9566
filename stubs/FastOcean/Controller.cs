// Stand-in for the water asset's Controller base: its GUI text shows where the craft is and how it moves.
using UnityEngine;
using UnityEngine.UI;

namespace FastOcean
{
    public class Controller : MonoBehaviour
    {
        public Text gui;

        protected void UpdateGUI(FOceanGrid grid)
        {
            if (gui == null) return;
            Vector3 p = transform.position;
            Rigidbody rb = GetComponent<Rigidbody>();
            gui.text = "at " + p.x.ToString("0.0") + ", " + p.z.ToString("0.0") + " height " + (p.y - grid.transform.position.y).ToString("0.00")
                + " heading " + transform.eulerAngles.y.ToString("0") + " speed " + (rb ? rb.velocity.magnitude : 0f).ToString("0.0");
        }
    }
}
