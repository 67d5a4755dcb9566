using UnityEngine;

public class OnCollider : MonoBehaviour 
{
	public string brodcast;
	public bool onetime;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void OnCollisionEnter(Collision o)
	{
		if (onetime) {
			return;
		}
		onetime = true;
		Debug.Log ("OnCollisionEnter");
		o.transform.root.BroadcastMessage (brodcast, SendMessageOptions.DontRequireReceiver);
	}
}
