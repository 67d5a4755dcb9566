using UnityEngine;

public class fast_move : MonoBehaviour {

    public GameObject   ooo;
    public bool         meca;
    public float        after;

	// Use this for initialization
	void Awake () {
        if (ooo != null) {
            ooo.transform.position = transform.position;
            ooo.transform.rotation = transform.rotation;
            if(meca)
            ooo.GetComponentInChildren<Animator>().SetFloat("Speed", .6f);
        }
	}
	
	// Update is called once per frame
	void Update () {

	}
}
