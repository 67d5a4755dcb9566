using UnityEngine;

public class MyCrossLoad : MonoBehaviour {

	public GameObject promo;
	public static MyCrossLoad instance;
	
	// Awake function from Unity's MonoBehavior
	public void Awake () 
	{
		if(instance){
			DestroyImmediate(gameObject);
		}else{

			DontDestroyOnLoad (gameObject);    
			instance = this;
		}
		

	}
	
	// Use this for initialization
	void Start () 
	{
		if (FindObjectOfType<MyCrossPromo> () == null) 
		{
			promo =   (GameObject)Instantiate (Resources.Load ("Promo"));
		}
	}

	void OnLevelWasLoaded(int level)
	{
		if (level == 0) {
			if (promo != null) {
				promo.SetActive (true);
				promo.BroadcastMessage("Reactive",SendMessageOptions.DontRequireReceiver);
			}
		} else if (promo != null) {
			promo.SetActive(false);
		}
	}


	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
