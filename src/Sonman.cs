/*
 * Central sound player reached through me and kept across scenes. play_sound picks a random source
 * from the list for a Sonnore value, oneshot maps sonone values to fixed sources, and Start routes
 * every child AudioSource to the first mixer group that matches sfx.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Audio;

public class Sonman : MonoBehaviour 
{
	
	[System.Serializable]
	public class all_son
	{
		public Sonnore typ;
		public List<AudioSource> son; 
	}	
	
	public List<all_son> All;
	public static Sonman me{ get ; private set;}
	public AudioMixer mix;
	AudioSource musique;
	public float musique_volume;
	public Vector2 range_volume;
	public Vector2 range_pitch;
	
	[Header("Sound")]
	public AudioSource son_take_bonus;
	public AudioSource son_push_bonus;
	public AudioSource son_bonus;
	public AudioSource son_best;
	public AudioSource action;
	public AudioSource buy;
	public AudioSource buynot;
	public AudioSource boost;
	public List<AudioSource> sonatk;
	public List<AudioSource> sonhit;
	public List<AudioSource> sonbonus;
	public List<AudioSource> sonclick;
	
	public bool force_play=false;
	public bool debug;

	void Awake()
	{
		me = this;
		DontDestroyOnLoad (this);
	}

	// Use this for initialization
	void Start () 
	{
		musique = GameManager.me.gameObject.GetComponent<AudioSource>();
		// The music volume is read from GameManager's AudioSource, so GameManager.me must exist by
		// Start.
		musique_volume=musique.volume;
		
		
		AudioSource[] all = gameObject.GetComponentsInChildren<AudioSource>();
		for (int i = 0; i < all.Length; i++) 
		{
			all [i].outputAudioMixerGroup = mix.FindMatchingGroups ("sfx") [0];
		}
	}
	
	public void oneshot (sonone so) 
	{
		AudioSource source= null;
		// Both click and money use action; any other value leaves source null and plays nothing.
		if (so == sonone.click) {
			source = action;
		}
		
		if (so == sonone.buy) {
			source = buy;
		}
		
		if (so == sonone.buynot) {
			source = buynot;
		}
		
		if (so == sonone.money) {
			source = action;
		}
		
		if (source != null) {
			source.Play ();
		}
		
	}

	void sample()
	{
		me.play_sound(Sonnore.atk,transform.position);
		me.play_sound(Sonnore.bonus,transform.position);
		me.play_sound(Sonnore.click,transform.position);
		me.play_sound(Sonnore.hit,transform.position);
	}
	
	void Update () 
	{
		
	}

	public void sound_click()
	{
		if (son_push_bonus != null) {
			son_push_bonus.Play ();
		}
	}

	public void play_sound(Sonnore so,Vector3 pp=new Vector3())
	{
		if (so == Sonnore.nothing) {
			return;
		}

		List<AudioSource> all = null;
		AudioSource son=null;
		// All is indexed by the enum's integer value, so its order must match Sonnore. For
		// example, if Sonnore.hit is 3, All[3] must hold the hit sources.
		int index = (int)so;

		all = All [index].son;

		if (all.Count == 0) {
			return;
		}

		son = all[ Random.Range(0,all.Count) ];

		// A source that is already playing is skipped unless force_play is set; pitch varies from
		// 0.9 to 1.1 and volume from 0.6 to 0.8 on each play.
		if (!son.isPlaying || force_play) {
			son.pitch = (UnityEngine.Random.Range(0.9f, 1.1f));
			son.volume = (UnityEngine.Random.Range(0.6f, 0.8f));
			son.PlayOneShot (son.clip);
		}

	}
}
