/*
 * Plays Sonnore sounds on start, disable and destroy, and whenever the attached Text shows a new
 * number. The one-second ready delay keeps early changes silent, and a finished level turns it
 * off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class soundmaker : MonoBehaviour 
{
	public Text txt;
	public bool ready;
	public Sonnore son_ondestroy;
	public Sonnore son_ondisable;
	public Sonnore son;
	public int old;

	// Use this for initialization
	IEnumerator Start () 
	{
		txt = GetComponent <Text>();
		Sonman.me.play_sound (son,transform.position);
		yield return new WaitForSeconds (1);
		ready = true;
	}

	void OnDestroy () 
	{
		if (ready) {
			Sonman.me.play_sound (son_ondestroy,transform.position);
		}
	}
	
	void OnDisable () 
	{
		if (ready) {
			Sonman.me.play_sound (son_ondisable,transform.position);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if (txt != null) {
			// int.Parse throws if the text is not a whole number.
			int n = int.Parse(txt.text);
			if (n != old && ready) {
				Sonman.me.play_sound (son,transform.position);
			}
			old = n;
		}
		
		if (easy.me.isfinish) {
			ready=false;
		
		}
	}
}
