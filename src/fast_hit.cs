/*
 * Randomizes this object's material, scale, animator state and agent speed, storing each pick as
 * an integer (a, z, b, c), then waits 1.5 seconds in Start before setting ready. Once ready is
 * set, each re-roll plays a sound and runs check_all, which scans every fast_hit in the scene and
 * adds score for each other object whose material or scale pick matches this one. When all objects
 * share both picks, check_all doubles the score and finishes the game as a win. hitme sends hit
 * code 2 to a material re-roll and code 4 to a scale re-roll.
 */
using UnityEngine;
using System.Collections;

public class fast_hit : MonoBehaviour {

    public Material[] mat;
    public Basic_anim bb;
    public SkinnedMeshRenderer skin;
    public Animator meca;
    public UnityEngine.AI.NavMeshAgent nav;
    /// <summary>
    /// Index into mat chosen by change_mat, compared against the same field on every other instance
    /// in check_all.
    /// </summary>
    public int a;
    public int b;
    public int c;
    public int z;
    /// <summary>
    /// Stays false during the Start delay, so the first round of randomization neither plays sounds
    /// nor scores.
    /// </summary>
    public bool ready;

       // Use this for initialization
     IEnumerator Start () {
         skin                = this.gameObject.GetComponentInChildren<SkinnedMeshRenderer> ();
         bb                  = this.gameObject.GetComponent<Basic_anim> ();
         meca                = this.gameObject.GetComponentInChildren<Animator> ();
         nav                 = this.gameObject.GetComponentInChildren<UnityEngine.AI.NavMeshAgent> ();
         change_mat ();
        rand_scale ();   
         rand_move ();
         rand_speed ();
        yield return new WaitForSeconds(1.5f);
        ready = true;
     }
    
    // Update is called once per frame
    void Update () {
        
    }

    public void change_mat(){
        var id = Random.Range (0, mat.Length);
        this.skin.material = mat [id];
        this.a = id;
        if (ready) {
            Sonman.me.son_best.Play ();
        }
        this.check_all ();
    }

    public void rand_scale(){
        // Integer Random.Range excludes its upper bound, so scale is 1..4: z=1 gives a local scale
        // of 1.5 on each axis and z=4 gives 3.
        var scale = Random.Range (1, 5);
        this.z = scale;
        transform.localScale = new Vector3 (scale*.5f + 1, scale*.5f + 1, scale*.5f + 1);
        if (ready) {
            Sonman.me.son_bonus.Play ();
        }
        this.check_all ();
    }

    public void rand_move(){
        // Picks 1..3, which is played as animator state "up.1" to "up.3".
        var move = Random.Range (1, 4);

            if (move == 1) {
            } else if (move == 2) {
            } else if (move == 3) {
            }
            this.meca.Play ("up."+move);
        if (ready) {
            Sonman.me.son_push_bonus.Play ();
        }
        this.b = move;
        this.check_all ();
    }

    public void rand_speed(){
           
        if (ready) {
            Sonman.me.son_take_bonus.Play ();
        }
        // Picks 1..4: a pick of 1 sets agent speed 3, 2 or 3 set 9, and 4 leaves the agent's
        // current speed as it is.
        var speed = Random.Range (1, 5);
        this.c = speed;
            if (speed == 1) {
            this.nav.speed = 3;
            } else if(speed == 2){
            this.nav.speed = 9;
            } else if(speed == 3){
            this.nav.speed = 9;
        }
        this.check_all ();

    }

    public void check_all(){
        if (!ready) {
            return;
        }
        fast_hit[] all = FindObjectsOfType<fast_hit> ();
        
        int ka  = 0;
        int kb  = 0;
        int kc  = 0;
        int kz  = 0;
        foreach (var one in all) {
            if (one != this) {
                if (a == one.a) {
                    ka++;
                }
                if (b == one.b) {
                    kb++;
                }
                if (c == one.c) {
                    kc++;
                }
                if(z == one.z)
                {
                    kz++;
                }
            }
        }

        // Each other object sharing this scale or material adds 10; for example, 2 material
        // matches and 1 scale match give +30.
        easy.me.score+=kz*10;
        easy.me.score+=ka*10;
        int done=0;
        
        // done reaches 2 only when every other instance matched on material and then on scale; a
        // scale mismatch resets it to 0 even after a material match.
        if (ka+1 == all.Length) {
            done++;
        }

        else
        {
            done = 0;
        }

        if (kz+1 == all.Length)
        {
            done++;
        }

        else
        {
            done = 0;
        }

        Debug.Log(kz + "zz "+all.Length);
        if (done == 2)  {
            easy.me.score *= 2;
            easy.me.youwin = true;
            easy.me.finish("Fast Hit");
        }
    }

    /// <summary>
    /// Only codes 2 (material) and 4 (scale) change anything; every other code is just logged.
    /// </summary>
    public void hitme(int iam) {
        Debug.Log("hitby"+iam);
        if (iam == 1) {}
        else if (iam == 2)
        {
            change_mat();
        }
        else if (iam == 3) { }
        else if (iam == 4) {
            rand_scale();
        }
    }

}
