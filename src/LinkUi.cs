/*
 * Keeps groups of UI objects (masque) and toggles them by index, reached through the static me set
 * in Awake. Start flattens every group into all, so mask_all and mask_this can hide everything.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LinkUi : MonoBehaviour 
{
	[System.Serializable]
	public class control
	{
		public List<GameObject> list;
	}
	public static LinkUi me{ get ; private set;}
	public List<string> help;
	public List<control> masque;
	
	public List<GameObject> all;

	// Use this for initialization
	void Awake () 
	{
		me = this;
	}

	// Use this for initialization
	void Start () 
	{
		// Rebuilds all from scratch so Inspector entries are not added twice.
		all.Clear ();
		for (int i = 0; i < masque.Count; i++) 
		{
			all.AddRange(masque[i].list);
		}
	}

	public void mask_all()
	{
		foreach (GameObject g in all) {
			g.SetActive(false);
		
		}
	}
	public void mask_inverse(int t)
	{
		foreach (GameObject g in masque[t].list) {
			g.SetActive(!g.activeSelf);
			
		}
	}
	public void mask_hide(int t)
	{
		foreach (GameObject g in masque[t].list) {
			g.SetActive(false);
			
		}
	}
	
	/// <summary>
	/// Hides everything, then shows group t, so t ends up as the only visible group; a t outside
	/// masque throws.
	/// </summary>
	public void mask_this(int t)
	{
		foreach (GameObject g in all) {
			g.SetActive(false);
			
		}
		foreach (GameObject g in masque[t].list) {
			g.SetActive(true);
			
		}
	}
	public void mask_active(int t)
	{
		foreach (GameObject g in masque[t].list) {
			g.SetActive(true);
			
		}
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
}
