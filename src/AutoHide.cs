/*
 * Shows obj only while the Menu singleton reports igot and is not loading, and can switch its own
 * GameObject off once after a delay.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AutoHide : MonoBehaviour 
{
	public GameObject obj;
	public bool	active;
	public bool ifigot;
	public bool ifloading;
	public float after=-1;
	
	// Use this for initialization
	void Start () 
	{
		// An after of -1 disables the timed hide.
		if (after != -1) {
			Invoke("hide",after);
		}
	}

	public void hide()
	{
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Menu.me != null) {
			
			if (Menu.me.igot) {
				active = true;
			}
			else
			{
				active = false;
				
			}
			
			if (Menu.me.isloading) {
				active = false;
			}
			
			obj.SetActive (active);
		}
	}
}
