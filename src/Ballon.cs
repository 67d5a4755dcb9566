/*
 * Drives a football through its Rigidbody. Shoot aims the ball at lookat and builds a path of
 * points with simulatePath, by stepping a velocity under optional gravity and curve offsets and
 * bouncing off raycast hits. FixedUpdate then steers the ball toward the point after the nearest
 * one. A character carrying Basic_anim who touches the ball becomes follow, and the ball is pulled
 * to a spot just ahead of them; with neither a path nor a carrier, normal gravity takes over.
 * Trigger volumes report throw-ins, corners, goal kicks, goals and outs to FootBall_Team, sport
 * and easy. A goal bumps a score and calls Reset, which either hands off to easy.me.finish at 10
 * or puts the ball back and calls restart.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class Ballon : MonoBehaviour {

    /// <summary>
    /// Seconds Start waits, and the delay restart gives before goreadytrue sets ready back to true.
    /// </summary>
    public float wait_for_start;
    public bool debug;
    public  float speed = 5f;
    /// <summary>
    /// Sphere collider fetched in Awake; it is the ball's side of every IgnoreCollision pair.
    /// </summary>
    public Collider collide;
    /// <summary>
    /// Player collider currently ignored by the ball; OnCollisionEnter swaps it and secure_collider
    /// restores it once nothing carries the ball.
    /// </summary>
    public Collider Last_Collide;
    /// <summary>
    /// Object carrying the ball; while set, FixedUpdate pulls the ball toward it and path following
    /// is off.
    /// </summary>
    public GameObject follow;
    public Vector3 off;

    public int segmentCount = 20;
    public float segmentScale = 1F;

    /// <summary>
    /// Path points written by simulatePath and read by FixedUpdate; it stays empty until the first
    /// shot, so the follower loop finds nothing.
    /// </summary>
    public Vector3[] segments = new Vector3[0];

    /// <summary>
    /// True while the ball steers along segments; cleared at the last point, on a Ground hit, by
    /// Pass and while follow is set.
    /// </summary>
    public bool follower = true;
    /// <summary>
    /// FixedUpdate does nothing while this is false; Shoot and goreadytrue set it and restart
    /// clears it.
    /// </summary>
    public bool ready;

    
    /// <summary>
    /// velo is the launch vector Pass uses; Gravity is the force simulatePath applies per step when
    /// use_gravity is on.
    /// </summary>
    public Vector3 velo, Gravity;

    [HideInInspector]
    public Rigidbody rig;

    //UI
    public UnityEngine.UI.Text T1;
    public UnityEngine.UI.Text T2;


    //sons
    public int Last_hit;
    public GameObject Image_But;
    
    public AudioSource Son_Hit;
    public AudioSource Son_Shoot;
    public AudioSource Son_Goal;
    
    public GameObject bot;
    private Vector3 start_pos;
    private Quaternion start_rot;

    /// <summary>
    /// Multiplier on both the path-steering velocity and the Pass velocity.
    /// </summary>
    public float boost;
    public float start_boost;

    /// <summary>
    /// Signed yaw in degrees from the ball's forward to b1 and b2, recomputed each physics step
    /// while ready.
    /// </summary>
    public float angle1, angle2;

    public GameObject Instance_on_Shoot;
    public UnityEvent action_shoot;
    public UnityEvent action_resest;
    

    //curve
    public Vector3 direction;
    public AnimationCurve CurveX;
    public AnimationCurve CurveY;
    public AnimationCurve CurveZ;

    public Collider b1, b2;
    /// <summary>
    /// scor2 is counted by Goal1 triggers and scor1 by Goal2; Reset stops normal play when either
    /// equals exactly 10.
    /// </summary>
    [HideInInspector]
    public int scor1, scor2;

    public GameObject instance_When_Goal;
    public Vector3 avgnormal;

    [Space]
    [Header("TRAJECToire")]
    public LayerMask layer;

    public LineRenderer sightLine;

    public bool use_gravity;
    public bool use_Curve;

    /// <summary>
    /// Raycast hits allowed before points stop going to sightLine; with 0, the drawn line ends at
    /// the last point before the first hit, while segments still keeps every point.
    /// </summary>
    public int Max_Collide = 0;

    public Collider _HitObject;

    

    public Vector3 hit_point;

    public int FollowPath;

    /// <summary>
    /// Shoot aims at this plus offset_rotation, and its distance sets how many points simulatePath
    /// makes.
    /// </summary>
    public Transform lookat;
    public Vector3 offset_rotation;

    public GameObject Last_Player_Shoot;

    public ParticleSystem partile;

    /// <summary>
    /// Two points per unit of distance plus one: a target 7.3 units away gives (int)14.6 + 1 = 15
    /// points.
    /// </summary>
    public void simulatePath()
    {
        float dis = Vector3.Distance(transform.position, lookat.position);
        segmentCount = (int)(dis*2) + 1;

        if (debug)
        {
            Debug.Log("Seg" + segmentCount);
        }


        segments = new Vector3[segmentCount];



        segments[0] = transform.position;
        

        // Starting velocity is direction scaled by speed and the frame time; with speed 5 and a
        // 0.02 s step, a unit direction gives magnitude 0.1.
        Vector3 segVelocity = direction * speed * Time.deltaTime;
        int hits = 0;
        System.Collections.Generic.List<Vector3> points = new System.Collections.Generic.List<Vector3>();

        Vector3 force = Physics.gravity;

        force = Gravity;

        for (int i = 1; i < segmentCount; i++)
        {
            // Step time makes each segment about segmentScale long: segmentScale 1 and speed 0.5
            // give 2. A zero velocity gives 0, which avoids dividing by zero and leaves the point
            // in place.
            float segTime = (segVelocity.sqrMagnitude != 0) ? segmentScale / segVelocity.magnitude : 0;

            // Once use_gravity is off, force stays zero for the rest of the loop.
            if (use_gravity == false)
                force = Vector3.zero;

            segVelocity = segVelocity + force * segTime;

            RaycastHit hit;
            
            // A hit within one segment length, on the layer mask, counts as a bounce at this step.
            if (Physics.Raycast(segments[i - 1], segVelocity , out hit, segmentScale,layer))
            {
                _HitObject = hit.collider;
                
                hits++;

                hit_point = hit.point;

                // The point is placed exactly at the hit distance, so it sits on the surface.
                segments[i] = segments[i - 1] + segVelocity.normalized * hit.distance;

                if (use_Curve)
                {
                    // Curve offsets are sampled at i / segmentCount, e.g. 3 / 15 = 0.2. They shift
                    // the stored point only, not the velocity used for the next step.
                    segments[i].x += CurveX.Evaluate((1f / segmentCount) * i);
                    segments[i].y += CurveY.Evaluate((1f / segmentCount) * i);
                    segments[i].z += CurveZ.Evaluate((1f / segmentCount) * i);
                    
                }

                //anti surtout lol
                segments[i].y = Mathf.Clamp(segments[i].y, 0.25f, 150);

                // Only points up to the Max_Collide-th hit reach the drawn line.
                if (hits <= Max_Collide)
                    points.Add(segments[i]);
                
                // Removes the gravity for the part of the segment left after the hit, then mirrors
                // the velocity about the surface normal to bounce.
                segVelocity = segVelocity - force * (segmentScale - hit.distance) / segVelocity.magnitude;
                segVelocity = Vector3.Reflect(segVelocity, hit.normal);
            }
            else
            {
                // Free step: moves by velocity times step time, about one segmentScale.
                segments[i] = segments[i - 1] + segVelocity * segTime;

                if (use_Curve)
                {
                    float _t = (1f / segmentCount)*i;

                    segments[i].x += CurveX.Evaluate(_t);
                    segments[i].y += CurveY.Evaluate(_t);
                    segments[i].z += CurveZ.Evaluate(_t);

                }

                //anti surtout lol
                segments[i].y = Mathf.Clamp(segments[i].y, 0.25f, 150);

                if (hits <= Max_Collide)
                    points.Add(segments[i]);
            }
        }


        if (sightLine != null)
        {
            // The line gets only the collected points; segments[0], the ball's own position, is
            // never drawn.
            sightLine.SetVertexCount(points.Count);

            for (int i = 0; i < points.Count; i++)
            {
                sightLine.SetPosition(i, points[i]);
            }
        }


    }

    void Awake() {

        // The cached collider must be present before any collision, since IgnoreCollision uses it.
        rig = gameObject.GetComponent<Rigidbody>();
        collide = this.gameObject.GetComponent<SphereCollider>();


    }



    /// <summary>
    /// Records the pose that Reset and restart return to, and the initial direction.
    /// </summary>
    IEnumerator Start() {
        start_pos = transform.position;
        start_rot = transform.rotation;

        direction = transform.forward;
        yield return new WaitForSeconds(wait_for_start);

    }

    /// <summary>
    /// Order matters: LookAt must come before direction is read and simulatePath runs, or the path
    /// is built from the old facing.
    /// </summary>
    public void Shoot() {
        if (Son_Shoot != null) {
            Son_Shoot.pitch = Random.Range(0.9f, 1.1f);
            Son_Shoot.volume = Random.Range(0.6f, 0.8f);
            Son_Shoot.Play();
        }

        follower = true;

        ready = true;
        rig.isKinematic = false;

        if (Instance_on_Shoot != null)
        {
            Instantiate(Instance_on_Shoot, transform.position, Quaternion.identity);
        }

        action_shoot.Invoke();

        transform.LookAt(lookat.transform.position+offset_rotation);
        direction = transform.forward;
        simulatePath();
	}

	public void Update() {
    }

    /// <summary>
    /// Drops path following and throws with velo; on the next physics step gravity is switched back
    /// on if nothing carries the ball.
    /// </summary>
    public void Pass() {
        follower = false;
        rig.velocity = velo * Time.deltaTime * speed * boost;
    }

    /// <summary>
    /// Re-enables contact with the last ignored player only once no carrier remains.
    /// </summary>
    public void secure_collider()
    {
        if (follow == null && Last_Collide != null)
        {
            Physics.IgnoreCollision(collide, Last_Collide, false);
            Last_Collide = null;
        }
           
    }

    void FixedUpdate() {

        

        // While not ready, even the angles and the gravity switching are skipped.
        if (ready == false)
            return;

        // Target converted to ball space; Atan2(x, z) gives 0 straight ahead and 90 for a point
        // directly to the right.
        Vector3 localTarget = transform.InverseTransformPoint(b1.transform.position);
        angle1 = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg;

        localTarget = transform.InverseTransformPoint(b2.transform.position);
        angle2 = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg;

        // Carry spot is the carrier's position plus 0.75 forward and 0.25 up; the velocity is
        // blended 85% of the way toward offset × deltaTime × speed each step.
        if (follow != null)
        {
            follower = false;
            rig.useGravity = false;
            Vector3 dis = follow.gameObject.transform.position - transform.position;
            dis += follow.gameObject.transform.forward * 0.75f + new Vector3(0f,0.25f,0f);
            Vector3 vv = dis * Time.deltaTime * speed;
            rig.velocity = Vector3.Lerp(rig.velocity, (vv), 0.85f);
        }

        if (follower)
        {
            rig.useGravity = false;
            // Nearest-point search; points 1000 or more away never win, which leaves t at 0.
            float distance = 1000;
            Vector3 point = Vector3.zero;
            Vector3 position = transform.position;
            int number = 0;
            int t = 0;

            foreach (Vector3 newpoint in segments)
            {
                float newDistance = Vector3.Distance(newpoint, position);
                if (newDistance < distance)
                {
                    distance = newDistance;
                    point = newpoint;
                    t = number;

                }
                number++;
            }

            // Ends following within 0.25 of the last point. Otherwise the ball heads for the point
            // after the nearest, so it always aims one ahead; if the nearest is the last point but
            // is still farther than 0.25, the velocity is left as it was.
            if (segments.Length != 0 && Vector3.Distance(transform.position, segments[segments.Length - 1]) < 0.25f)
                follower = false;
            else if (t + 1 < segments.Length)
            {
                Vector3 next_path = segments[t + 1];

                Vector3 vv = next_path - transform.position;
                vv = vv.normalized;

                // Speed along the path is fixed at deltaTime × speed × boost, whatever the
                // distance left.
                rig.velocity = vv * Time.deltaTime * speed* boost;
                
            }
        }
        else
        {
            // Gravity returns only when the ball is neither following a path nor carried.
            if (follow == null)
            {
                rig.useGravity = true;
            }
        }
    }

    /// <summary>
    /// At exactly 10 for either side, sets youwin if scor1 is the 10 and calls finish, without
    /// repositioning anything.
    /// </summary>
    public void Reset() {


        if (scor1 == 10 || scor2 == 10)
        {
            if (scor1 == 10)
            {
                easy.me.youwin = true;
            }


            easy.me.finish("fun");

            return;
        }

        transform.position = start_pos;
        transform.rotation = start_rot;
        rig.isKinematic = true;
        rig.velocity = Vector3.zero;
        rig.angularVelocity = Vector3.zero;
        action_resest.Invoke();
        Son_Goal.Play();
        // The goal image is shown for 0.5 s and hidden again by after.
        Image_But.SetActive(true);

        Invoke("after", 0.5f);
        T1.text = scor1.ToString();
        T2.text = scor2.ToString();

        // restart clears ready and follow and schedules goreadytrue; isKinematic stays true until
        // the next Shoot.
        restart();

        rig.mass = 1;

        // Every Fast_Replace is replaced before the team reset.
        foreach (Fast_Replace ss in FindObjectsOfType<Fast_Replace>())
        {
            ss.Replace();
        }

        FindObjectOfType<FootBall_Team>().reset();
    }

    public void after() {
        Image_But.SetActive(false);
    }

    /// <summary>
    /// Puts the ball back without changing isKinematic, then blocks FixedUpdate for wait_for_start
    /// seconds.
    /// </summary>
    public void restart() {
        transform.position = start_pos;
        transform.rotation = start_rot;
        rig.velocity = Vector3.zero;
        rig.angularVelocity = Vector3.zero;
        direction = transform.forward;
        ready = false;
        follow = null;
        Invoke("goreadytrue", wait_for_start);
    }

    public void goreadytrue() {
        ready = true;
    }

    /// <summary>
    /// Ignored unless the game state ff is foot.Runne. The checks below have no else between them,
    /// so a collider matching several runs each one.
    /// </summary>
    public void OnTriggerEnter(Collider Other) {

        if (FootBall_Team.me.ff != foot.Runne)
            return;

        Debug.Log("BALL OnTriggerEnter  "+Other.name);


        if (Other.name == "TOUCHE") {
            FootBall_Team.me.intouche();
        }

        if (Other.name == "Corner1") {
            // Corner1 gives a goal kick if a Player touched last, otherwise a corner; Corner2
            // mirrors this with GameController.
            if (FootBall_Team.me.Last_Hit.tag == "Player")
                FootBall_Team.me.SixMetre();
            else
                FootBall_Team.me.incorner();
        }

        if (Other.name == "Corner2") {
            if (FootBall_Team.me.Last_Hit.tag == "GameController")
                FootBall_Team.me.SixMetre();
            else
                FootBall_Team.me.incorner();

        }

        // Reset runs before the random score bonus and but(), so the ball is already back when
        // those run.
        if (Other.transform.tag == "Goal1") {
            if (instance_When_Goal != null) {
                Instantiate(instance_When_Goal, transform.position, transform.rotation);
            }
            scor2++;
            Reset();

            easy.me.score += Random.Range(1000,2500);

            FootBall_Team.me.but();



        }

        if (Other.transform.tag == "Goal2") {
            if (instance_When_Goal != null) {
                Instantiate(instance_When_Goal, transform.position, transform.rotation);
            }
            scor1++;
            Reset();

            

            easy.me.score += Random.Range(1000, 2500);

            FootBall_Team.me.but();
        }

        

        // Reported when nothing carries the ball, or when the carrier's z is strictly between -2
        // and 2.
        if (Other.tag == "but") {
            if (follow == null)
                sport.me.but(Other.name);

            if (follow != null)
            {
                if (follow.transform.position.z < 2)
                    if (follow.transform.position.z  > -2)
                        sport.me.but(Other.name);
            }

                
        }

        if (Other.tag == "out") {
            sport.me.StartCoroutine("resest");
        }

        
        // First contact picks the ball up. While it is carried, only a character from another team
        // takes it, and same-team touches change nothing; a new carrier on team 0 is also stored
        // in sport.me.pp.
        if (Other.transform.gameObject.GetComponent<Basic_anim>() != null) {

            if (follow == null)
            {
                follow = Other.gameObject;
                sport.me.controler = Other.transform.gameObject.GetComponent<Basic_anim>();
            }
            else
            {
                if (follow.gameObject.GetComponent<Basic_anim>().team != Other.transform.gameObject.GetComponent<Basic_anim>().team)
                {
                    follow = Other.gameObject;
                    sport.me.controler = Other.transform.gameObject.GetComponent<Basic_anim>();
                    if (follow.gameObject.GetComponent<Basic_anim>().team == 0)
                    {
                        sport.me.pp = follow.gameObject.GetComponent<Basic_anim>();
                    }
                }
            }

            
            

            
        }
    }

    /// <summary>
    /// Plays the hit sound on every contact. A touching player is ignored from then on and the
    /// previous one is restored, so the ball passes through only the most recent toucher.
    /// </summary>
    public void OnCollisionEnter(Collision Other) {


        if (Son_Hit != null) {
            Son_Hit.pitch = Random.Range(0.9f, 1.1f);
            Son_Hit.volume = Random.Range(0.6f, 0.8f);
            Son_Hit.Play();
        }

        if (Other.transform.root.tag == "Ground") {
            follower = false;
        }

        if (Other.transform.root.tag == "Player" || Other.transform.root.tag == "GameController")
        {
            if (Last_Collide != null)
            {
                Physics.IgnoreCollision(collide, Last_Collide,false);
            }

            Physics.IgnoreCollision(collide, Other.collider,true);
            Last_Collide = Other.collider;

            Debug.Log("Collision Player " + Other.gameObject.name);

            FootBall_Team.me.Ball_Collision(Other);


        }

    }
}
