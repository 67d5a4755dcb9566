/*
 * Mirrors the work component of the currently selected object (easy.me.iam) onto a fixed list of
 * UI buttons. Update notices when iam changes and calls Change_target, which first clears the
 * listeners of every button slot. For each slot that has a matching work option, it sets the
 * sprite and wires the click to log, call setdo with that index, and Invoke the method named by
 * the option's invo.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class interfac : MonoBehaviour {
    [System.Serializable]
    public class Option {
        public    UnityEngine.UI.Button   bb;
        public    UnityEngine.UI.Image    img;
        public    UnityEngine.UI.Text     txt_money;
    }

    [SerializeField]
    public       System.Collections.Generic.List<interfac.Option> op;
    public       work wow;
    public GameObject old_target;

	// Use this for initialization
	void Start () {
	}

    public void Change_target() {
        Debug.Log("change_interface");

        for (var i=0; i<op.Count; i++) {

            wow = old_target.GetComponentInChildren<work>();
            // Every slot is cleared, so a slot beyond the new wow.op count keeps no listeners but
            // still shows its previous sprite.
            op[i].bb.onClick.RemoveAllListeners();
            if (wow.op.Count > i) {
                // Copying i into cc gives each lambda its own index; capturing the shared loop
                // variable would make every listener see the final value.
                var cc = i;
                
                
                Debug.Log(cc+" do "+wow.op[cc].invo.ToString());
                op[cc].img.sprite = wow.op[cc].img;
                op[cc].bb.onClick.AddListener(() => {
                    Debug.Log(cc);
                });
                op[cc].bb.onClick.AddListener(() => {
                    wow.setdo(cc);
                });
                op[cc].bb.onClick.AddListener(()=> {
                    wow.Invoke(wow.op[cc].invo.ToString(), 0f);
                });
            }

            else
            {
            }
        }
        
    }



    // Update is called once per frame
    void Update ()
    {
	    if (easy.me.iam != null)
	    {
	        if (easy.me.iam != old_target)
	        {
	            old_target = easy.me.iam;
	            Change_target();
	        }
	    }
	    else
	    {
	        // Clearing old_target means that reselecting the same object later triggers a rebuild.
	        old_target = null;
	    }
	}
}
