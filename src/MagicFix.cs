using UnityEngine;

[ExecuteInEditMode]
public class MagicFix : MonoBehaviour 
{
	public LayerMask canBuildLayers;
	public float off =1.5f;

	public void OnEnable ()
	{
		RaycastHit hit;
		//Cast a ray down to see if we are hitting something
		Vector3 downDir = Vector3.down;
		if( Physics.Raycast(transform.position, downDir, out hit, Mathf.Infinity, canBuildLayers) )
		{
			//If we hit something, set our rotation to that angle, all at once!
			transform.rotation = Quaternion.FromToRotation(Vector3.up,hit.normal );
			//Automatically update our position based on the hit point and our offset!
			transform.position = hit.point - transform.up * off;

		}
	}

	// Use this for initialization
	void Start () 
	{
		
	}
}
