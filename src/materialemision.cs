/*
 * Pulses the object's emission in yellow: PingPong ramps from 0 to 1 and back over 2 seconds, and
 * that value is converted from linear to gamma and applied as _EmissionColor every frame.
 */
using UnityEngine;

public class materialemision : MonoBehaviour {

    public Material             mat;

	// Use this for initialization
	void Start () {
        // .material returns this renderer's own material instance, so the pulse does not affect
        // other renderers.
        mat = gameObject.GetComponent<MeshRenderer>().material;
        
	}
	
	// Update is called once per frame
	void Update () {

            float emission = Mathf.PingPong(Time.time, 1.0f);
            
            Color baseColor = Color.yellow;
            
            var     withColor   = baseColor *Mathf.LinearToGammaSpace(emission);

            mat.SetColor("_EmissionColor", withColor);
        
    }
}
