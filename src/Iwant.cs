/*
 * Picks a random wanted item and stats after a short delay, then shows its icon: either a food
 * icon from the invo singleton or one of the spr sprites. change re-rolls the item.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Iwant : MonoBehaviour 
{
	public int need;
	public int atk;
	public int def;
	public int speed;
	public int nitro;
	public string str;
	public Image img;
	public Sprite[] spr;
	public bool Check_loot;
	
	// Use this for initialization
	IEnumerator Start () 
	{
		yield return new WaitForSeconds (0.1f);
		// Integer Random.Range excludes the max, so need is 0 to 4 and the stats are 0 to 49; spr
		// must therefore hold at least five sprites.
		need=Random.Range(0,5);
		atk=Random.Range(0,50);
		def=Random.Range(0,50);
		speed=Random.Range(0,50);
		nitro=Random.Range(0,50);

		if (Check_loot) 
		{
			need=Random.Range(0,invo.me.all_food.Count);
			img.sprite=invo.me.all_food[need].GetComponent<Loot>().icon;
		} else {
			if (img != null) {
				img.sprite=spr[need];
			}
		}
	} 

	public void After()
	{
		// Cycles through spr[0] to spr[3] every 3 to 5 seconds (integer range) and reschedules
		// itself; only change shows spr[4].
		need=Random.Range(0,4);
		img.sprite=spr[need];
		Invoke ("After",Random.Range(3,6));
	}

	public void change()
	{
		if (Check_loot) 
		{
			need=Random.Range(0,invo.me.all_food.Count);
			img.sprite=invo.me.all_food[need].GetComponent<Loot>().icon;
			if (gameObject.GetComponentInChildren<ChangeLook> () != null) {
				gameObject.GetComponentInChildren<ChangeLook>().refresh();
			}
		} else {
			img.sprite=spr[4];
			CancelInvoke("After");
			Invoke ("After",Random.Range(3,6));
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
