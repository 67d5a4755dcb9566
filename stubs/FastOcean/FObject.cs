// Stand-in for the water asset's FObject base class.
using UnityEngine;

namespace FastOcean
{
    public class FObject : MonoBehaviour
    {
        public virtual void Start() { }
    }
}
