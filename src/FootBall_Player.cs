/*
 * Drives one football player in a Unity scene by switching on the state held in ff. Each frame
 * Update measures the distance to the ball. In Runne, the player selected by the team reads input
 * into Target, and every other player calls best_place to choose one. FixedUpdate then moves the
 * Rigidbody toward Target through Move, or plays a set-piece animation and, past a set point of
 * the clip, hands off to the team's pass or shoot call and team.Set_All(foot.Runne). Start must
 * run first, because it fills team, ballon and Target, which every other method uses.
 */
using UnityEngine;
using System;
using System.Linq;
using DG.Tweening;

public class FootBall_Player : MonoBehaviour {
    public bool debug;

    /// <summary>
    /// FixedUpdate branches on this state each physics step, and Update only steers the player
    /// while it is Runne.
    /// </summary>
    public foot ff;
    public float speed = 15;
    public float speed_rotation = 15;

    public delegate void AnimationHandle();

    public AnimationHandle animationState;

    public bool iambot = false;
    public int int_team;
    [HideInInspector]
    public Rigidbody rig;
    [HideInInspector]
    public Animator meca;
    public Collider ColliderPos;
    public Transform Target;
    public float boost;

    public Vector3 last_pos;
    public Vector3 calcul_velocity;
    public float Magnitude;
    public string str="magnitude";
    public Ballon ballon;
    /// <summary>
    /// The one FootBall_Team found in Start; it supplies select, last_team_hit, tt and the pass and
    /// shoot actions.
    /// </summary>
    FootBall_Team team;
    public Vector3 start_pos;
    public bool force_atk=false;
    public bool force_pass = false;
    /// <summary>
    /// Clears force_pass, which otherwise makes best_place put the attacking target on the ball.
    /// </summary>
    public void After_Pass()
    {
        force_pass = false;
    }
    public float Facteur_atk = 0;

    public Vector3 Offset;
    public float Distance_Atk;
    public bool shoot = false;
    public bool trow = false;
    public float Distance;
    public float bh;
    public float bv;
    public Vector3 input_directionVector;
    public bool atk = false;
    // Use this for initialization
    void Start()
    {
        // The components are looked up among children, so the Animator and Rigidbody may sit on
        // child objects; Move and Resest need both.
        meca = this.gameObject.GetComponentInChildren<Animator>();
        rig = this.gameObject.GetComponentInChildren<Rigidbody>();
        team = FindObjectOfType<FootBall_Team>();
        ballon = FindObjectOfType<Ballon>();
        // Target is a new empty object placed at the player; input, best_place and Resest write
        // its position and Move follows it.
        Target = new GameObject().transform;
        Target.name = "T" + this.name;
        Target.position = this.transform.position;
        start_pos = this.transform.position;
        // The random 1.5–3 s delay staggers the self-rescheduling Repeat loop between players.
        Invoke("Repeat", UnityEngine.Random.Range(1.5f, 3f));
    }
    public void Repeat()
    {
        // Offset is a random flat point within 30 units that best_place adds to the attacking
        // target.
        Offset = UnityEngine.Random.insideUnitSphere * 30;
        Offset.y = 0;
        // With int arguments Random.Range excludes the top, so this gives 5 to 14; best_place
        // compares Distance with it to decide whether to go for the ball.
        Distance_Atk = UnityEngine.Random.Range(5, 15);
        if (this.iambot)
        {
            // A bot holding the ball passes it on each tick of the loop.
            if (ballon.follow == this.gameObject)
            {
               team.passe(this.gameObject);
            }
        }
        Invoke("Repeat", UnityEngine.Random.Range(1.5f, 3f));
    }
    public void Resest()
    {
        ff = foot.Wait;
        this.transform.position = start_pos;
        Target.position = start_pos;
        // DOKill(false) stops any tween on Target without completing it, so no tween moves Target
        // after the reset.
        Target.DOKill(false);
        rig.velocity = Vector3.zero;
        rig.angularVelocity = Vector3.zero;
        meca.SetFloat("magnitude", 0);
    }
    public void Controle()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Pressing resets wood; each frame the button is held adds 1, up to 100, so holding
            // for 40 frames leaves 40.
            GameManager.me.wood = 0;
           
        }
        if (Input.GetMouseButton(0))
        {

            GameManager.me.wood = Mathf.Clamp(GameManager.me.wood + 1, 0, 100);
        }
        if (Input.GetMouseButtonUp(0))
        {
            // Releasing sets shoot for one second, after which Set_False clears it.
            shoot = true;
            Invoke("Set_False",1);
        }
    }
    public void Set_False()
    {
        shoot = false;
    }
    public void Get_Input()
    {
        if (team.ff != foot.Runne)
        {
            return;
        }

        // On-screen and keyboard axes are summed, so either source steers and the sum can exceed
        // 1.
        bh = ETCInput.GetAxis("Horizontal")+ Input.GetAxis("Horizontal");
        bv = ETCInput.GetAxis("Vertical") + Input.GetAxis("Vertical");
        input_directionVector = new Vector3(bh, 0, bv);
        // The input is turned into camera space and the target is set 5 units along it; Move later
        // flattens y.
        input_directionVector = Camera.main.transform.TransformDirection(input_directionVector);
        Target.transform.position = this.transform.position+input_directionVector*5;
       
        
       
    }
    void FixedUpdate()
    {
        AnimatorStateInfo animation = meca.GetCurrentAnimatorStateInfo(0);

        // NoMove, Goalkick, Penalty and Special do nothing here.
        if (ff == foot.NoMove)
        {

        }
        else
        if (ff == foot.Runne)
        {
            Move();
        }
        else
        if (ff == foot.Centre)
        {
            // Centre plays "start" until it is the current state, then past half of the clip
            // switches to Runne, passes and sets all players to Runne.
            if (animation.IsName("Base Layer.start")==true)
            {
                if (animation.normalizedTime > 0.5f)
                {
                   
                    ff =foot.Runne;
                    team.passe(this.gameObject);
                    team.Set_All(foot.Runne);
                }
            }
            else
            {
                meca.Play("start");
            }
        }
        else
        if (ff == foot.Corner)
        {
            // Corner shoots past half of the Shoot clip; this branch does not assign ff itself.
            if (animation.IsName("Base Layer.Shoot") == true)
            {
                if (animation.normalizedTime > 0.5f)
                {
                    team.simple_shoot(this.gameObject);
                    team.Set_All(foot.Runne);

                }
            }
            else
            {
                meca.Play("Shoot");
            }
        }
        else
        if (ff == foot.Goalkick)
        {

        }
        else
        if (ff == foot.Penalty)
        {

        }
        else
        if (ff == foot.Special)
        {

        }
        else
        if (ff == foot.Touche)
        {
            // Touche fires the "lunch" trigger until SoccerThrow plays, then passes past half of
            // it.
            if (animation.IsName("Base Layer.SoccerThrow") == true)
            {
                if (animation.normalizedTime > 0.5f)
                {
                    team.passe(this.gameObject);
                    team.Set_All(foot.Runne);

                }
            }
            else
            {
                meca.SetTrigger("lunch");
            }
        }
        else
        if (ff == foot.tacle)
        {
            Move();
            // Secure_Tacle is armed once and, a second later, returns the player to Runne if the
            // team is in Runne, even if the tacle clip never plays.
            if (IsInvoking("Secure_Tacle") == false)
            {
                Invoke("Secure_Tacle", 1f);
            }
            
            if (animation.IsName("Base Layer.tacle") == true)
            {
                // Boost is held at 100 while tackling, and Move decays it afterwards.
                boost = 100;
                // Only the 0.35–0.65 part of the clip can knock down an opponent, and only the one
                // easy.me.proche_forward returns, and only within 2.5 units.
                if (animation.normalizedTime > 0.35f && animation.normalizedTime < 0.65f)
                {
                    GameObject opponent = easy.me.proche_forward(teamb().obj.ToList(), this.transform);
                    if (opponent != null)
                    {
                        if (Vector3.Distance(opponent.transform.position, this.transform.position) < 2.5f)
                        {
                            if (opponent.GetComponent<FootBall_Player>() != null)
                            {
                                opponent.GetComponent<FootBall_Player>().ff = foot.down;
                            }
                        }
                    }
                }
                if (animation.normalizedTime > 0.88f)
                {
                    ff = foot.Runne;
                }
            }
            else
            {
                meca.SetTrigger("tacle");
            }
        }
        else
        if (ff == foot.down)
        {
            if (animation.IsName("Base Layer.SoccerTrip") == true)
            {
                if (animation.normalizedTime > 0.77f)
                {
                   ff = foot.Runne;

                }
            }
            else
            {
                // Falling releases the ball if this player holds it; after 77% of SoccerTrip the
                // player runs again.
                if (ballon.follow == this.gameObject)
                {
                    ballon.follow = null;
                }
                meca.SetTrigger("down");
            }
        }

    }
    public void Secure_Tacle()
    {
        if (team.ff == foot.Runne)
        {
            ff = foot.Runne;
        }
    }
    public void Move()
    {
        Vector3 p = Target.transform.position;
        // Target is kept within x ±60 and z ±45 at y 0, and the clamped position is written back.
        p.x = Mathf.Clamp(p.x, -60, 60);
        p.y = 0f;
        p.z = Mathf.Clamp(p.z, -45, 45);
        Target.position = p;
        Vector3 velocity = Target.position - this.transform.position;
        velocity = velocity.normalized;
        float d = Vector3.Distance(Target.position, this.transform.position);
        if (d > .5f)
        {
            
            // Speed scales with deltaTime: speed 15, boost 0 and a 0.02 step give 0.3; within 0.5
            // units the velocity is halved each step instead.
            rig.velocity = velocity * Time.deltaTime * (speed+boost);
        }
        else
        {
            rig.velocity /= 2;
        }
        // Boost decays by deltaTime·3 of its value per step, so with a 0.02 step, 100 becomes 94.
        boost = Mathf.Lerp(boost,0, Time.deltaTime*3);
        // Speed is measured from the real displacement since last_pos, which is updated after, so
        // the first call measures from the origin.
        calcul_velocity = (this.transform.position - last_pos) / Time.deltaTime;
        Magnitude = calcul_velocity.magnitude;
        Look_at_Velocity();
        last_pos = this.transform.position;
        // The animator float named by str eases toward the measured speed.
        meca.SetFloat(str, Mathf.Lerp(meca.GetFloat(str), Magnitude, Time.deltaTime*35));
        meca.SetFloat("boost", boost);
        meca.SetFloat("Horizontal", rig.velocity.x);
        meca.SetFloat("Vertical", rig.velocity.z);
    }
    public void Look_at_Velocity()
    {


        Vector3 dir = this.transform.position;
        Vector3 direction = rig.velocity;
        dir.y = 0;
        direction.y = 0;
        // A velocity under 0.15 does not turn the player.
        if (direction.magnitude > .15f)
        {
            Quaternion rotation = Quaternion.LookRotation(direction);
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation,
            Time.deltaTime * speed_rotation);
        }
    }
    public FootBall_Team.team teamb()
    {
        // The index wraps: with two entries and int_team 1, (1+1)%2 gives 0.
        return team.tt[(int_team + 1) % team.tt.Length];
    }
    public FootBall_Team.team teammy()
    {
        return team.tt[int_team];
    }

    public void best_place()
    {
        
        // Whether this player's team hit the ball last decides between attacking and defending
        // placement.
        if (team.last_team_hit == int_team)
        {
            atk = true;
            Vector3 fin = Target.transform.position;
            Vector3 reel = ballon.transform.position;
            Vector3 atk_pos = teammy().But.transform.position;
            Vector3 def = teamb().But.transform.position;
            // Above 0.5 the target lies 55% of the way from the ball toward teamb's But, otherwise
            // toward teammy's, plus Offset; z is then pulled toward start_pos.z, and reaches it
            // fully at Facteur_atk 1.
            if (Facteur_atk > 0.5f)
            {
                fin = Vector3.Lerp(reel, def, .55f);
                fin += Offset;
            }
            else
            {
                fin = Vector3.Lerp(reel, atk_pos, .55f);
                fin += Offset;
                
            }
            fin.z = Mathf.Lerp(fin.z, start_pos.z, Facteur_atk);
            if (force_pass == true)
            {
                // A Lerp weight of 0 returns the ball position.
                fin = Vector3.Lerp(reel, def, 0f);
            }
            fin.x = Mathf.Clamp(fin.x, -50f, 50f);
            Target.transform.position = fin;
            if(iambot && ballon.follow==this.gameObject)
            {
                // A bot carrying the ball shoots once it is within 30 units of teamb's But.
                if(Vector3.Distance(def, this.transform.position) < 30)
                {
                    team.Shoot(this.gameObject);
                }
            }
        }
        else
         if (team.last_team_hit != int_team)
        {
            atk = false;
            if (force_atk == true)
            {
                Target.transform.position = ballon.transform.position;
                
            }
           else
            {
                Vector3 fin = Target.transform.position;
                Vector3 reel = ballon.transform.position;
                // Within Distance_Atk a defender targets the ball, and a player that is not
                // selected starts a tacle.
                if (Distance < Distance_Atk)
                {
                    
                    fin = reel;
                    fin.y = 0;
                    if (team.select != this)
                  { 
                        if (Distance < Distance_Atk)
                        {
                            ff = foot.tacle;
                            Debug.Log(" tacle");
                        }
                   
                  }
                }
                else
                {
                   
                    Vector3 def = teammy().But.transform.position;
                    // Farther away the defender lerps from the ball toward teammy's But;
                    // Facteur_atk 0 keeps it on the ball.
                    fin = Vector3.Lerp(reel, def, Facteur_atk);
                    fin.y = 0;
                    fin.z = Mathf.Lerp(fin.z, start_pos.z, Facteur_atk);
                }
                // This ±50 x limit is narrower than Move's ±60.
                fin.x = Mathf.Clamp(fin.x, -50f, 50f);
                Target.transform.position = fin;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        
        if (debug)
        {
            easy.me.info = ff.ToString();
        }
        // At the finish the body becomes kinematic and steering stops; FixedUpdate still runs.
        if (easy.me.isfinish)
        {
            rig.isKinematic = true;
            return;
        }
        Vector3 reel = ballon.transform.position;
        Vector3 me = this.transform.position;
        // best_place reads this distance in the same frame.
        Distance = Vector3.Distance(reel, me);
        
        if (ff == foot.Runne)
        {

            
            if (team.select == this)
            {
               
                Get_Input();
            }
            else
            {
                
                best_place();
            }
        }
    }

    public Vector3 check_jump()
    {
        // Points 1000 or more units away are never chosen; if there are no segments, the zero
        // vector is clamped, so bots get x -2 and others get 2.
        float closest = 1000;
        Vector3 trouve = Vector3.zero;
        Vector3 fin = this.transform.position;
        // The reference is a fixed point, (2.5,0,0) for bots and (-2.5,0,0) otherwise, and it
        // replaces the position assigned above.
        if (iambot)
        {
            fin = new Vector3(2.5f, 0, 0f);
        }
        else
        {
            fin = new Vector3(-2.5f, 0, 0f);

        }
        foreach (Vector3 i in ballon.segments)
        {
            float d = Vector3.Distance(i, fin);
            if (d < closest)
            {
                closest = d;
                trouve = i;
            }
        }
        if (iambot)
        {
            // Bots keep x within -80..-2 and others within 2..80.
            trouve.x = Mathf.Clamp(trouve.x, -80, -2f);
        }
        else
        {
            trouve.x = Mathf.Clamp(trouve.x, 2, 80f);
        }
        return trouve;
    }
    public void after()
    {
        // Clears Ontime.
        Ontime = false;
    }
    public bool Ontime = false;
}
