/*
 * Runs a football match. It sorts tagged objects into two teams, tracks the match phase in ff, and
 * turns button presses, ball collisions and out-of-play events into kicks, passes and restarts.
 * The restart methods (but, intouche, incorner, SixMetre) freeze bodies, move players and the
 * ball, and set players to Wait while one player gets the restart phase. The next Shoot,
 * simple_shoot or passe then switches everyone back to Runne. The methods share the ball's follow
 * and ready flags, Last_Hit and last_team_hit (written by Ball_Collision), and the Pos transform
 * that each kick uses as its aim point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;

public class FootBall_Team : MonoBehaviour
{
    public Text infotext;
    public GameObject MainCamera;
    /// <summary>
    /// Corner camera turned on by incorner; each kick method turns it off, re-enables MainCamera
    /// and clears this field.
    /// </summary>
    GameObject last_camera;

    /// <summary>
    /// Set in Awake, so it points at the instance whose Awake ran last.
    /// </summary>
    public static FootBall_Team me { get; private set; }

    [System.Serializable]
    public class team
    {
        public GameObject[] obj;
        public List<FootBall_Player> script = new List<FootBall_Player>();
        public Collider Zone;
        public Collider But;
        public FootBall_Gardien gardien;
        public GameObject Penalty;
    }

    public foot ff;
    public delegate void AnimationHandle();
    public AnimationHandle animationState;

    public follow camfollow;
    public bool ready;
    public FootBall_Player WhoPlay;
    public FootBall_Player select;
    

    public GameObject Last_Hit;
    public int last_team_hit;

    public bool TeamPlay;

    public GameObject Center;
    public GameObject[] corner_pos;

    /// <summary>
    /// Index 0 holds objects tagged "Player" and index 1 objects tagged "GameController"; Start
    /// writes both, so the array needs at least two entries.
    /// </summary>
    public team[] tt;
    /// <summary>
    /// Aim point for the ball; the kick methods move it before calling ballon.Shoot.
    /// </summary>
    public Transform Pos;
    public Ballon ballon;
    private void Awake()
    {
        me = this;
    }

    /// <summary>
    /// Coroutine that builds the team lists, waits half a second, then sets every player to Wait
    /// and gives WhoPlay the kickoff phase. WhoPlay is not assigned earlier in Start, so it must
    /// already be set when the wait ends.
    /// </summary>
    private IEnumerator Start()
    {
        tt[0].obj = GameObject.FindGameObjectsWithTag("Player");
        tt[1].obj = GameObject.FindGameObjectsWithTag("GameController");
        corner_pos = GameObject.FindGameObjectsWithTag("Easy");
        camfollow = GameObject.FindObjectOfType<follow>();
        MainCamera = Camera.main.gameObject;
        foreach (team team in tt)
        {
            foreach (GameObject player in team.obj)
            {
                // script keeps only objects carrying FootBall_Player, while allplayer below keeps
                // every tagged object.
                if (player.GetComponent<FootBall_Player>() != null)
                {
                    team.script.Add(player.GetComponent<FootBall_Player>());
                }
            }
        }
        foreach (team team in tt)
        {
            foreach (GameObject player in team.obj)
            {
                allplayer.Add(player);
            }
        }
        ballon = FindObjectOfType<Ballon>();
        Foot_Player = FindObjectsOfType<FootBall_Player>().ToList();
        yield return new WaitForSeconds(0.5f);
        Set_All(foot.Wait);
        WhoPlay.ff = foot.Centre;

        // Boum runs every 3 seconds, the first time 3 seconds after this point.
        InvokeRepeating("Boum",3,3);
    }

    public GameObject boom;
    /// <summary>
    /// Breaks up crowds around the ball. It gathers the distinct rigidbodies within 5 units of the
    /// ball, ignoring the ball itself. Only when more than five are found does it spawn the boom
    /// effect one unit above the ball, removed after 2 seconds, and push all of them away with an
    /// impulse of 300, radius 150 and upward modifier 5.
    /// </summary>
    public void Boum()
    {
        Vector3 epict = ballon.transform.position;
        float rangeD = 0;
        Collider[] cols = Physics.OverlapSphere(epict, 5);
        List<Rigidbody> rbs = new List<Rigidbody>();
        foreach (Collider c in cols)
        {
            // Several colliders can share one body, so the Contains check counts each rigidbody
            // once.
            if (c.attachedRigidbody != null && !rbs.Contains(c.attachedRigidbody) && c.GetComponent<Ballon>() == null)
            {
                rbs.Add(c.attachedRigidbody);
            }
        }

        if(rbs.Count > 5)
        {
            epict.y++;
            GameObject b = Instantiate(boom, epict, Quaternion.identity);
            Destroy(b,2);
            foreach (Rigidbody rb in rbs)
            {
                rb.AddExplosionForce(300, epict, 150, 5, ForceMode.Impulse);
            }
        }
    }

   

    /// <summary>
    /// Holding the ball in open play gives an aimed Shoot; holding it during a restart gives
    /// simple_shoot, which keeps the current Pos. Without the ball in open play, the selected
    /// player goes into tacle.
    /// </summary>
    public void Button_Shoot()
    {
        if (ballon.follow == select.gameObject)
        {
            if (ff == foot.Runne)
            {
                Shoot(select.gameObject);
            }
            else
            {
                simple_shoot(select.gameObject);
            }
        }
        else
        {
            if (ff == foot.Runne)
            {
                select.ff = foot.tacle;
            }
        }
    }

    public void Button_Run()
    {
        // Update copies this boost into GameManager.me.wood as an int every frame.
        select.boost = 100;
    }

    public void change_last_time_select()
    {
        last_time_select = false;
    }
    public int inselect;
    bool last_time_select = false;

    /// <summary>
    /// With the ball this passes; without it, it changes the selected team-0 player.
    /// </summary>
    public void Button_Pass()
    {
        if (ballon.follow == select.gameObject)
        {
            passe(select.gameObject);
        }
        else
        {
            
            FootBall_Player last = select;
            // The first press opens a 1.75 second window and picks the team-0 player nearest the
            // ball; presses inside the window step through tt[0].script by inselect instead.
            if (last_time_select == false)
            {
                last_time_select = true;
                Invoke("change_last_time_select", 1.75f);
                List<GameObject> players = new List<GameObject>();
                foreach (FootBall_Player player in tt[0].script)
                {
                    players.Add(player.gameObject);
                }

                GameObject player_select = easy.me.proche(players, ballon.transform.position);

                select = player_select.GetComponent<FootBall_Player>();
            }
            else
            {
                // Wraps round the list; e.g. with three players, inselect 2 becomes 0.
                inselect = (inselect + 1) % tt[0].script.Count;
                select = tt[0].script[inselect];
            }
            // If the pick equals the previously selected player, the selection moves one more
            // slot.
            if(select == last)
            {
                inselect = (inselect + 1) % tt[0].script.Count;
                select = tt[0].script[inselect];
            }
        }
    }

    /// <summary>
    /// Restart after a goal. It stops all players and the ball, returns players to start_pos in
    /// Wait and clears ball state through reset. It then gives the kickoff to the tagged object
    /// nearest the world origin. It does nothing while this component is disabled.
    /// </summary>
    public void but()
    {
        if (!enabled) return;
        ff = foot.Wait;

        foreach (FootBall_Player fPlayer in Foot_Player)
        {
            fPlayer.rig.velocity = Vector3.zero;
            fPlayer.rig.angularVelocity = Vector3.zero;
            fPlayer.transform.position = fPlayer.start_pos;
            fPlayer.ff = foot.Wait;
        }
        ballon.follow = null;
        ballon.rig.velocity = Vector3.zero;
        ballon.rig.angularVelocity = Vector3.zero;

        reset();

        GameObject centre = easy.me.proche(allplayer, Vector3.zero);
        centre.GetComponent<FootBall_Player>().ff = foot.Centre;
        Debug.Log("CENTRE" + centre.name);
    }


    List<FootBall_Player> Foot_Player = new List<FootBall_Player>();
    List<GameObject> allplayer = new List<GameObject>();

    /// <summary>
    /// Team index from tag: "GameController" gives 1, any other tag gives 0.
    /// </summary>
    public int check_team_by_tag(GameObject gg)
    {
        int int_team = 0;
        if (gg.tag == "GameController")
        {
            int_team = 1;
        }
        return int_team;
    }

    /// <summary>
    /// Throw-in. The ball's z is pushed to the touchline on its side (any z above 0 becomes 44.5,
    /// otherwise -44.5) with y 0. Each player is moved halfway from there to their start_pos; e.g.
    /// a start of (0,0,10) and a throw point of (20,0,44.5) give (10,0,27.25).
    /// </summary>
    public void intouche()
    {
        ff = foot.Touche;
        Debug.Log(" intouche");
        ready = false;
        this.ballon.ready = false;
        this.ballon.follow = null;

        foreach (FootBall_Player fPlayer in Foot_Player)
        {
            fPlayer.rig.velocity = Vector3.zero;
            fPlayer.rig.angularVelocity = Vector3.zero;
            fPlayer.meca.SetFloat("magnitude", 0);
        }

        Set_All(foot.Wait);
        Vector3 pos_ball = ballon.transform.position;

        if (pos_ball.z > 0)
        {
            pos_ball.z = 44.5f;
        }
        else
        {
            pos_ball.z = -44.5f;
        }

        pos_ball.y = 0;
        foreach (FootBall_Player fPlayer in Foot_Player)
        {
            fPlayer.transform.position = Vector3.Lerp(pos_ball, fPlayer.start_pos, 0.5f);
        }


        int int_team = check_team_by_tag(Last_Hit);
        // The thrower is the first scripted player of the team other than the one that last
        // touched the ball.
        GameObject obj = tt[(int_team + 1) % tt.Length].script[0].gameObject;

        obj.transform.position = pos_ball;

        pos_ball.y = 2.35f;
        // The ball is placed 2.35 above the thrower's spot.
        this.ballon.transform.position = pos_ball;

        // With two teams, teamb(int_team + 1) resolves to tt[int_team], so the thrower faces the
        // But collider of the team that last touched the ball; zeroing y keeps the turn flat.
        Vector3 dir = teamb(int_team + 1).But.transform.position - obj.transform.position;

        dir.y = 0;

        obj.transform.rotation = Quaternion.LookRotation(dir);

        if (obj.GetComponent<FootBall_Player>() != null)
        {
            WhoPlay = obj.GetComponent<FootBall_Player>();
            WhoPlay.meca.SetTrigger("touch");
            // A team-0 thrower becomes the controlled player.
            if (WhoPlay.int_team == 0)
            {
                select = WhoPlay;
            }
        }
        obj.GetComponent<FootBall_Player>().ff = foot.Touche;

        this.ballon.rig.velocity = Vector3.zero;
        this.ballon.rig.angularVelocity = Vector3.zero;

    }
    /// <summary>
    /// Corner kick. All players are scattered at random spots in the Zone of the team that did not
    /// last touch the ball. The camera under the corner object nearest the ball replaces
    /// MainCamera, and the ball takes that corner's position and rotation.
    /// </summary>
    public void incorner()
    {
        ff = foot.Corner;
        Debug.Log(" incorner");
        ready = false;
        this.ballon.ready = false;
        this.ballon.follow = null;

        int int_team = check_team_by_tag(Last_Hit);

        foreach (FootBall_Player fPlayer in Foot_Player)
        {
            fPlayer.rig.velocity = Vector3.zero;
            fPlayer.rig.angularVelocity = Vector3.zero;
            fPlayer.transform.position = random_pos_in_bounds(tt[(int_team + 1) % tt.Length].Zone);
            fPlayer.meca.SetFloat("magnitude", 0);
        }
        Set_All(foot.Wait);

        GameObject near_corner = easy.me.proche(corner_pos.ToList(), ballon.transform.position);
        near_corner.GetComponentInChildren<Camera>(true).gameObject.SetActive(true);
        MainCamera.SetActive(false);
        last_camera = near_corner.GetComponentInChildren<Camera>(true).gameObject;    
        ballon.transform.position = near_corner.transform.position;
        ballon.transform.rotation = near_corner.transform.rotation;
        // Pos, the aim point, is also chosen at random inside that Zone.
        Pos.transform.position = random_pos_in_bounds(tt[(int_team + 1) % tt.Length].Zone);

        GameObject obj = tt[(int_team + 1) % tt.Length].script[0].gameObject;
        Debug.Log("passeur"+obj.name);


        // The kicker stands one unit behind the ball, on the ground, facing the same way.
        Vector3 pos_ball = ballon.transform.position + ballon.transform.forward * -1;
        pos_ball.y = 0;
        obj.transform.position = pos_ball;
        obj.transform.rotation = ballon.transform.rotation;
        obj.GetComponent<FootBall_Player>().ff = foot.Corner;



        this.ballon.rig.velocity = Vector3.zero;
        this.ballon.rig.angularVelocity = Vector3.zero;


        // The ball is turned toward its lookat object, and direction plus simulatePath refresh its
        // predicted flight from there.
        ballon.transform.LookAt(ballon.lookat.transform.position);

        ballon.direction = ballon.transform.forward;

        ballon.simulatePath();


        
    }

    /// <summary>
    /// Goal kick. Players return to start_pos and Wait. The ball goes to z 0 and height 0.25, at x
    /// -50 when it left with x below 0 and at x 50 otherwise. The keeper of that end (tt[1] for
    /// negative x, tt[0] otherwise) gets Goalkick.
    /// </summary>
    public void SixMetre()
    {
        Debug.Log(" SixMetre");
        ff = foot.Goalkick;
        foreach (FootBall_Player fPlayer in Foot_Player)
        {
            fPlayer.rig.velocity = Vector3.zero;
            fPlayer.rig.angularVelocity = Vector3.zero;
            fPlayer.transform.position = fPlayer.start_pos;
        }

        Set_All(foot.Wait);
        ready = false;
        this.ballon.ready = false;
        Vector3 pos_ball = Vector3.zero;
        pos_ball.y = 0.25f;

        if (ballon.transform.position.x < 0)
        {
            pos_ball.x = -50;
        }
        else
        {
            pos_ball.x = 50;
        }

        FootBall_Gardien obj = null;
        if (ballon.transform.position.x < 0)
        {
            obj = tt[1].gardien;
        }
        else
        {
            obj = tt[0].gardien;
        }
        obj.ff = foot.Goalkick;


        ballon.transform.position = pos_ball;

        this.ballon.rig.velocity = Vector3.zero;
        this.ballon.rig.angularVelocity = Vector3.zero;
    }

    /// <summary>
    /// Called one second after every kick. Clearing Last_Player_Shoot lets that player use Shoot
    /// again, since Shoot skips a player equal to it.
    /// </summary>
    public void After_shoot()
    {
        this.ballon.secure_collider();
        this.ballon.Last_Player_Shoot = null;
    }



    /// <summary>
    /// Kick that leaves Pos unchanged, used from restarts. The first kick after a Wait phase sets
    /// every player to Runne, and a corner camera is swapped back to MainCamera.
    /// </summary>
    public void simple_shoot(GameObject player)
    {
        Invoke("After_shoot", 1);
        if (last_camera != null)
        {
            last_camera.SetActive(false);
            last_camera = null;
            MainCamera.SetActive(true);
        }
        Debug.Log("Shoot " + player.name);

        if (ff == foot.Wait)
        {
            Set_All(foot.Runne);
        }
        ff = foot.Runne;

        ballon.follow = null;
        this.ballon.Last_Player_Shoot = player.gameObject;
        this.ballon.Shoot();
    }
    /// <summary>
    /// Aimed shot with the same phase and camera handling as simple_shoot. It does nothing when the
    /// player is the ball's Last_Player_Shoot, so a player cannot shoot again within the second
    /// before After_shoot.
    /// </summary>
    public void Shoot(GameObject player)
    {
        
        Invoke("After_shoot", 1);
        if (ff == foot.Wait)
        {
            Set_All(foot.Runne);
        }
        ff = foot.Runne;
        if (last_camera != null)
        {
            last_camera.SetActive(false);
            last_camera = null;
            MainCamera.SetActive(true);
        }
        Debug.Log("Shoot " + player.name);



        if (this.ballon.Last_Player_Shoot != player)
        {
            if (player.GetComponent<FootBall_Player>() != null)
            {
                WhoPlay = player.GetComponent<FootBall_Player>();
            }

            ready = true;
            this.ballon.ready = true;
            this.ballon.follower = true;
            int int_team = check_team_by_tag(player);

            Vector3 pos = random_pos_in_bounds(tt[(int_team + 1) % tt.Length].But);
            // Team 0 aims at x -61 and team 1 at x 61, at a height of 0 to 2.5. z comes from the
            // int Random.Range, so it is -4 to 3.
            if (int_team == 0)
            {
                pos.x = -61;
                pos.y = UnityEngine.Random.Range(0f, 2.5f);
                pos.z = UnityEngine.Random.Range(-4, 4);
            }
            else
            {
                pos.x = 61;
                pos.y = UnityEngine.Random.Range(0f, 2.5f);
                pos.z = UnityEngine.Random.Range(-4, 4);
            }

            Vector3 dir = pos - player.transform.position;

            float distance_du_but = Vector3.Distance(pos, player.transform.position);

            Debug.Log("Shoot distance_du_but" + distance_du_but);


            // Under 40 units the ball aims straight at the goal point. Farther away it aims at a
            // point 40 to 60 percent of the way from the ball; e.g. at 60 units that point is
            // roughly 24 to 36 units out.
            if (distance_du_but < 40)
            {
                Pos.transform.position = pos;
            }
            else
            {
                Pos.transform.position = Vector3.Lerp(ballon.transform.position, pos, UnityEngine.Random.Range(0.4f, 0.6f));
            }

            // Clamped to 0..0.25, so any distance of 0.25 or more gives 0.25; a goalkeeper instead
            // gets an int from 5 to 14.
            ballon.offset_rotation.y = Mathf.Clamp(distance_du_but, 0, 0.25f);
            if (player.GetComponent<FootBall_Gardien>() != null)
            {
                ballon.offset_rotation.y = UnityEngine.Random.Range(5, 15);
            }
            ballon.follow = null;
            this.ballon.Last_Player_Shoot = player.gameObject;
            this.ballon.Shoot();
        }
    }

    /// <summary>
    /// Pass to a teammate. Candidates are the passer's team minus the passer; proche_forward is
    /// tried first, and proche is used when it returns null.
    /// </summary>
    public void passe(GameObject player)
    {
        Invoke("After_shoot", 1);
        if (ff == foot.Wait)
        {
            Set_All(foot.Runne);
        }
        ff = foot.Runne;
        if (last_camera != null)
        {
            last_camera.SetActive(false);
            last_camera = null;
            MainCamera.SetActive(true);
        }
        Debug.Log("passe " + player.name);



        if (player.GetComponent<FootBall_Player>() != null)
        {
            WhoPlay = player.GetComponent<FootBall_Player>();

        }

        ready = true;
        this.ballon.ready = true;
        this.ballon.follower = true;
        int int_team = check_team_by_tag(player);

        List<GameObject> players = new List<GameObject>();
        foreach (FootBall_Player mate in tt[int_team].script)
        {
            players.Add(mate.gameObject);
        }

        players.Remove(player);

        GameObject player_next = easy.me.proche_forward(players, player.transform);

        if(player_next == null)
        {
            player_next = easy.me.proche(players, player.transform.position);
        }

        Debug.Log(players.Count + "passe player_next" + player_next.name);
        // The receiver is flagged with force_pass, and its After_Pass runs two seconds later.
        player_next.GetComponent<FootBall_Player>().force_pass = true;
        player_next.GetComponent<FootBall_Player>().Invoke("After_Pass",2);
        // The aim point is one unit ahead of the receiver along its forward direction and 0.25
        // above it.
        Vector3 pos = player_next.transform.position + player_next.transform.forward * 1 + new Vector3(0f,0.25f,0f);

            Pos.transform.position = pos;


        ballon.offset_rotation.y = 1;

        ballon.follow = null;
        this.ballon.Last_Player_Shoot = player.gameObject;
        this.ballon.Shoot();
    }

    public void Wait()
    {

    }

    public void Centre()
    {

    }



    /// <summary>
    /// Called with ball collisions. A FootBall_Player hit records Last_Hit and its team, makes the
    /// ball follow it and makes it WhoPlay; team-0 hits also take the selection. A goalkeeper hit
    /// stops the ball, records the touch and puts the keeper in Goalkick. An object with both
    /// components runs both branches.
    /// </summary>
    public void Ball_Collision(Collision Other)
    {
        if (Other.gameObject.GetComponent<FootBall_Player>() != null)
        {
            Last_Hit = Other.gameObject;
            last_team_hit = check_team_by_tag(Last_Hit);
            
            if (last_team_hit == 0)
            {
                select = Other.gameObject.GetComponent<FootBall_Player>();
            }
            ballon.follow = Other.gameObject;
            WhoPlay = Other.gameObject.GetComponent<FootBall_Player>();
        }

        if (Other.gameObject.GetComponent<FootBall_Gardien>() != null)
        {
            Debug.Log("GARDIEN");
           
            Last_Hit = Other.gameObject;
            last_team_hit = check_team_by_tag(Last_Hit);

            ballon.follow = Other.gameObject;

            ballon.rig.velocity = Vector3.zero;
            FootBall_Gardien gardien = Other.gameObject.GetComponent<FootBall_Gardien>();
            gardien.ff = foot.Goalkick;

        }
    }
    /// <summary>
    /// Swaps the follow camera between sides: an offset x of exactly 10 becomes (-10,5,0), and any
    /// other value becomes (10,5,0).
    /// </summary>
    public void Change_Camera()
    {
        if (camfollow.offset.x == 10)
        {
            camfollow.offset = new Vector3(-10, 5, 0);
            camfollow.move_offset = new Vector3(-10, 5, 0);
        }
        else
        {
            camfollow.offset = new Vector3(10, 5, 0);
            camfollow.move_offset = new Vector3(10, 5, 0);
        }
    }

    /// <summary>
    /// Clears the shooter and ready flags, resets every player found at Start and recomputes the
    /// ball's predicted path.
    /// </summary>
    public void reset()
    {
        ballon.Last_Player_Shoot = null;
        ready = false;
        ballon.ready = false;
        foreach(var p in Foot_Player)
        {
            p.Resest();
        }
        ballon.simulatePath();
    }

    /// <summary>
    /// Random point inside the collider's world-space box in x and z, returned on the ground with y
    /// 0.
    /// </summary>
    public Vector3 random_pos_in_bounds(Collider c)
    {
        Vector3 target = Vector3.zero;

        Bounds b = c.bounds;

        Debug.Log(b.max.x);

        target.x += UnityEngine.Random.Range(b.min.x, b.max.x);
        target.y += UnityEngine.Random.Range(b.min.y, b.max.z);

        target.z += UnityEngine.Random.Range(b.min.z, b.max.z);

        target.y = 0;

        return target;
    }


    /// <summary>
    /// Sets the phase of every FootBall_Player found at Start.
    /// </summary>
    public void Set_All(foot nf)
    {
        foreach (FootBall_Player fPlayer in Foot_Player)
        {
            fPlayer.ff = nf;
        }
    }
    /// <summary>
    /// Runs every frame. It clears force_atk on all players, then sets it on the member of
    /// teamb(last_team_hit) nearest the ball.
    /// </summary>
    public void ForcePlayer()
    {
        foreach (FootBall_Player fPlayer in Foot_Player)
        {
            if (fPlayer.GetComponent<FootBall_Player>() != null)
            {
                fPlayer.force_atk = false;
            }
        }

        GameObject player = easy.me.proche(teamb(last_team_hit).obj.ToList(), ballon.transform.position);
        if (player.GetComponent<FootBall_Player>() != null)
        {
            player.GetComponent<FootBall_Player>().force_atk = true;
        }
    }

    /// <summary>
    /// Returns the next team cyclically; with two teams, teamb(0) is tt[1] and teamb(1) is tt[0].
    /// </summary>
    public team teamb(int int_team)
    {
        return tt[(int_team + 1) % tt.Length];
    }

    private void Update()
    {
        ForcePlayer();
        infotext.text = last_team_hit.ToString() ;
        // Boost is truncated to an int for the HUD value.
        GameManager.me.wood = (int)select.boost;
        camfollow.target = select.gameObject;
        switch (ff)
        {
            case foot.Wait:
                break;
            case foot.Runne:
                break;
            case foot.Centre:
                break;
            case foot.Penalty:
                break;
            case foot.Special:
                break;
            case foot.Goalkick:
                break;
            case foot.Corner:
                break;
            case foot.Touche:
                break;
        }
    }
}
