/*
 * Eases value toward 1 while layer 0 of the animator is in the state named "atk", and toward 0
 * otherwise. It moves at 3 per second, so a full swing takes about a third of a second.
 */
using UnityEngine;

public class mecaenable : MonoBehaviour {

    public MonoBehaviour        mono;
    public Animator             meca;
    public string               str;
    public  float                value;
    // Use this for initialization
    void Start () {
        meca = gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {


        var id = meca.GetCurrentAnimatorStateInfo(0).shortNameHash;
       if(id == Animator.StringToHash("atk")){
            value = Mathf.MoveTowards(value, 1, Time.deltaTime*3f);
        }
       else{
            value = Mathf.MoveTowards(value, 0, Time.deltaTime*3f);
        }
    }
}
