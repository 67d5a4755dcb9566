/*
 * Rotates a UI arrow image so it points toward easy.me.objend as seen from the main camera, and
 * hides the image when there is no target or no easy.me.iam. With look_all set, it picks the
 * nearest "Finish"-tagged object to iam as objend twice per second.
 */
using UnityEngine;
using System.Linq;

public class flechelook : MonoBehaviour {

    public RectTransform rec;
    public UnityEngine.UI.Image          img;
    public string na;
    public  bool check_boss;
    public bool look_all;
	// Use this for initialization
	void Start () {
        rec = gameObject.GetComponent<RectTransform>();
        img = gameObject.GetComponent<UnityEngine.UI.Image>();

        if (look_all) {
            // The first check runs after 0.5 seconds, and then every 0.5 seconds after that.
            InvokeRepeating("check", .5f, .5f);
        }
	}

    void check() {
        if (easy.me.iam == null) return;
        easy.me.objend = easy.me.proche(GameObject.FindGameObjectsWithTag("Finish").ToList(), easy.me.iam.transform.position);
        if (easy.me.objend != null) na = easy.me.objend.name;
    }


	// Update is called once per frame
	void LateUpdate ()
	{
	    if (easy.me.objend && easy.me.iam != null)
	    {
	        Vector3 start = rec.eulerAngles;

	        Vector3 target_pos = easy.me.objend.transform.position;
	        Vector3 local_pos  = Camera.main.gameObject.transform.InverseTransformPoint(target_pos);
	        // Atan2(x, z) in camera space gives 0 for a target dead ahead and 90 for one directly
	        // to the right. The angle is negated because UI z-rotation is counterclockwise, so the
	        // arrow turns clockwise to point right.
	        var     angle      = Mathf.Atan2(local_pos.x, local_pos.z) * Mathf.Rad2Deg;
	        start.z    = -angle;
	        rec.eulerAngles = start;
	        

	        img.enabled = true;
	    }
	    else
	    {
	        img.enabled = false;
	    }
	}
}
