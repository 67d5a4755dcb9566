/*
 * Moves a volleyball player toward an invisible Target transform that it creates, keeping Target
 * on its own side of the net: bots between x -80 and -1, humans between 1 and 80. A human charges
 * GameManager.me.wood by holding the mouse button and flags a shot on release. When the ball comes
 * within 21 units, VolleyTeam.Shoot is called. TryJump moves Target with a DOTween jump toward the
 * ball's predicted path when the other team last played.
 */
using UnityEngine;
using DG.Tweening;

public class VolleyPlayer : MonoBehaviour
{
    public VolleyPlayer friends;

    public bool iambot;
    public int team;

    [HideInInspector]
    public Rigidbody rig;

    [HideInInspector]
    public Animator meca;

    public Collider ColliderPos;
    /// <summary>
    /// Created in Start and named "T" plus the player's name; Update steers the body toward it.
    /// </summary>
    public Transform Target;

    public Vector3 last_pos;
    public Vector3 calcul_velocity;
    public float Magnitude;

    public float speed = 15;

    public string str = "magnitude";

    public Ballon ballon;
    VolleyTeam vteam;

    public Vector3 start_pos;



    // Start is called before the first frame update
    void Start()
    {
        meca = gameObject.GetComponentInChildren<Animator>();
        rig = gameObject.GetComponentInChildren<Rigidbody>();
        vteam = FindObjectOfType<VolleyTeam>();
        ballon = FindObjectOfType<Ballon>();
        Target = new GameObject().transform;
        Target.name = "T" + name;
        Target.position = transform.position;
        start_pos = transform.position;
    }

   /// <summary>
   /// Puts the body and Target back at start_pos; DOKill stops any running jump tween so it cannot
   /// drag Target away again.
   /// </summary>
   public void Resest()
    {
        transform.position = start_pos;
        Target.position = start_pos;
        Target.DOKill();
    }

    public bool shoot;
    public bool trow;
    public float Distance;
    /// <summary>
    /// Pressing resets the charge to 0 and holding adds 1 per frame up to 100, so a full charge
    /// takes 100 frames; release sets shoot for one second.
    /// </summary>
    public void Controle()
    {
         
        if (Input.GetMouseButtonDown(0))
        {
            GameManager.me.wood = 0;
        }

        if (Input.GetMouseButton(0))
        {
            GameManager.me.wood = Mathf.Clamp(GameManager.me.wood+1,0,100);
        }

        if (Input.GetMouseButtonUp(0))
        {
            shoot = true;
            Invoke("Set_False",1f);
        }

    }
    public void Set_False()
    {
        shoot = false;
    }

    /// <summary>
    /// Picks the ball path point nearest a fixed spot, (2.5,0,0) for bots and (-2.5,0,0) for
    /// humans, then clamps its x to that player's side. Points 1000 or more away, or an empty path,
    /// leave the zero vector, which the clamp turns into x -2 or 2.
    /// </summary>
    public Vector3 check_jump()
    {
        float Closer = 1000;
        Vector3 point = Vector3.zero;
        Vector3 pos = transform.position;
        if (iambot)
        {
            pos = new Vector3(2.5f, 0, 0);
        }
        else
        {
            pos = new Vector3(-2.5f, 0, 0);
        }

        foreach(Vector3 v in ballon.segments)
        {
            float C_Distance = Vector3.Distance(v, pos);
            if (C_Distance < Closer)
            {
                Closer = C_Distance;
                point = v;
            }
        }
        if (iambot)
        {
            point.x = Mathf.Clamp(point.x, -80, -2);
        }
        else
        {
            point.x = Mathf.Clamp(point.x, 2, 80);
        }
        return point;
    }

    public bool Ontime = false;
    public void after()
    {
        Ontime = false;
    }
    public void TryJump()
    {
        Vector3 ball_pos = ballon.transform.position;
        Vector3 my_pos = transform.position;
        ball_pos.y = 0;
       
        my_pos.y = 0;

        Distance = Vector3.Distance(ball_pos, my_pos);
        // Jumps only when the team is ready, the ball is within 75 units on the ground plane and
        // the last player is on the other team; Ontime blocks repeats for 1.25 seconds.
        if (vteam.ready && Distance < 75 && vteam.WhoPlay.team != team  && vteam.WhoPlay != this)
        {
            if(Ontime == false)
            {
            Debug.Log("TRY JUMMP");
            meca.Play("CheerJump");

            Vector3 pos_jump = check_jump();

            pos_jump.y = 0;

            // The tween jumps Target rather than the body, with power 300 over half a second; the
            // body follows through Update.
            Target.DOJump(pos_jump, 300, 1, 0.5f);

            Ontime = true;

            Invoke("after", 1.25f);
            }
        }
    }

    void Update()
    {
        if (easy.me.isfinish)
        {
            rig.isKinematic = true;
            return;
        }

        TryJump();

        Vector3 ball_pos = ballon.transform.position;
        Vector3 my_pos = transform.position;
        Distance = Vector3.Distance(ball_pos, my_pos);

        if (iambot == false)
        {
            Controle();
        }

        // Bots shoot whenever the ball is in range; humans shoot only once their release flag is
        // set, which is then cleared.
        if (trow==false  && Vector3.Distance(ball_pos, my_pos) < 21)
        {
            if (iambot)
            {
                vteam.Shoot(this);
            }else 
            if (shoot) 
            {
                vteam.Shoot(this);
                shoot = false;
            }
        }

        



        Vector3 pos = Target.position;
        if (iambot)
        {
            pos.x = Mathf.Clamp(pos.x,-80,-1);
        }
        else
        {
            pos.x = Mathf.Clamp(pos.x, 1f, 80f);
        }
        Target.position = pos;


        Vector3 dir = Target.position - transform.position;

       

        dir = dir.normalized;

        float distance_target = Vector3.Distance(Target.position, transform.position);
        // Within 5 units the speed drops to a fifth; e.g. speed 15 and a 0.02 s frame give 0.3, or
        // 0.06 close to the target.
        if (distance_target < 5)
        {
            rig.velocity = dir * Time.deltaTime * speed /5;
        }
        else
        {
            rig.velocity = dir * Time.deltaTime * speed;
        }

        // Speed measured from the position change since the last frame drives the animator,
        // smoothed by a lerp with factor deltaTime*35.
        calcul_velocity = (transform.position - last_pos) / Time.deltaTime;
        Magnitude = calcul_velocity.magnitude;
        last_pos = transform.position;

        meca.SetFloat(str, Mathf.Lerp(meca.GetFloat(str), Magnitude, Time.deltaTime*35));
        meca.SetFloat("Horizontal", rig.velocity.x);
        meca.SetFloat("Vertical", rig.velocity.z);
    }

    
}
