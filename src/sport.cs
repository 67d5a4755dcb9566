/*
 * Runs a 45-second ball match between team 0 (blue) and team 1 (red). Start sorts every Basic_anim
 * into its team, takes the non-bot one as the human player pp, and reads spawn points from tags.
 * It then resets positions and schedules check every 1.5 s and bot every 0.5 s. controler holds
 * whoever has the ball; pass and shoot launch the ball from that player and clear it, and but adds
 * a goal and resets. Update shows the scores, moves the markers, and maps the pass and shoot
 * buttons either to the human's action or to switching pp.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.UI;



public class sport : MonoBehaviour
{


    public static sport me { get; private set; }

    [System.Serializable]

    public class Team
    {
        public Text txt_score;
        public List<Basic_anim> basic; // Contains the players from each team. During the match, instead of searching for the player on the map, just go to a list, where all the character info of the team are present.
        public GameObject[] pos; //Each team has a list of spawn that the player will use at certain time. Check() use to change set the position.

        public Transform goal;
        public List<GameObject> obj;
        public int score;

        public Collider zone_atk;
        public Collider zone_def;
    }

    public GameObject Select;
    public GameObject SelectBall;
    public List<Team> equip; // 0 == BLUE. 1 == RED
    public Ballon ball;
    public Basic_anim controler; // Current player who is controling the ball.

    public int atk_team;

    public Basic_anim pp; 
    public AudioSource son_shoot;
    public AudioSource son_but;
    public GameObject But_info;
    public Text txt_score;

    /// <summary>
    /// Set while resest runs, so a second reset started in the meantime returns at once.
    /// </summary>
    public bool Securiter;

    void Awake()
    {
        me = this;
    }



    IEnumerator Start()
    {
        Basic_anim[] all_base = FindObjectsOfType<Basic_anim>();
        foreach (Basic_anim a in all_base)
        {
            a.Target = ball.gameObject;
            // If several players are not bots, the last one found becomes pp.
            if (!a.bot)
            {
                pp = a;
               
            }
            if (a.team == 0) // SORT Person blue
            {
                equip[0].obj.Add(a.gameObject);
                equip[0].basic.Add(a);
            }
            if (a.team == 1) // SORT Person red
            {
                equip[1].obj.Add(a.gameObject);
                equip[1].basic.Add(a);
            }
        }
        // Team 0 spawns at Respawn-tagged objects and team 1 at Finish-tagged ones. resest and
        // check index both teams by equip[0].pos.Length, so each team list needs at least that
        // many players and team 1 at least that many spawns.
        equip[0].pos = GameObject.FindGameObjectsWithTag("Respawn");
        equip[1].pos = GameObject.FindGameObjectsWithTag("Finish");
        StartCoroutine("resest");
        InvokeRepeating("check", 3, 1.5f);
        InvokeRepeating("bot", 3, 0.5f);

        // Because Start runs as a coroutine, the match ends 45 seconds after it begins, whatever
        // the score.
        yield return new WaitForSeconds(45);
        easy.me.finish("Sport Finish");

        

    }

    public void check()
    {
        if (easy.me.isfinish) { return; }

        for (int a = 0; a < equip[0].pos.Length;a++)
        {
            // Each player gets a random target among the opposing team's spawn points, drawn again
            // on every call.
            equip[0].basic[a].Target = equip[1].pos[UnityEngine.Random.Range(0, equip[1].pos.Length)];
            equip[1].basic[a].Target = equip[0].pos[UnityEngine.Random.Range(0, equip[0].pos.Length)];
        }
    }

    public void end()
    {

    }

    public void bot()
    {
        if (easy.me.isfinish) { return; }
        if (controler == null) { return; }
        if (controler.team == 1)
        {
            // c runs from 0 to 99: 0 to 24 shoots (25%), 26 to 49 passes (24%), and 25 or 50 to 99
            // keeps the ball.
            int c = UnityEngine.Random.Range(0, 100);
            if (c < 25)
                shoot();
            else if (c > 25 && c < 50)
                pass();
        }
        
    }

    public IEnumerator resest()
    {
        if (easy.me.isfinish) { yield break; }
        if (Securiter) { yield break; }
        Securiter = true;

        // Players are placed on their spawns and frozen; they can move again 1.5 s later, after
        // the ball has restarted.
        for (int a = 0; a < equip[0].pos.Length; a++)
        {
            equip[0].obj[a].transform.position = equip[0].pos[a].transform.position;
            equip[0].obj[a].transform.rotation = equip[0].pos[a].transform.rotation;
            equip[0].basic[a].Target_move = equip[0].pos[a];

            equip[1].obj[a].transform.position = equip[1].pos[a].transform.position;
            equip[1].obj[a].transform.rotation = equip[1].pos[a].transform.rotation;
            equip[1].basic[a].Target_move = equip[1].pos[a];

            equip[0].basic[a].can_move = false;
            equip[1].basic[a].can_move = false;

        }

        ball.restart();

        yield return new WaitForSeconds(1.5f);

        for (int a = 0; a < equip[0].pos.Length; a++)
        {

            equip[0].basic[a].can_move = true;
            equip[1].basic[a].can_move = true;
        }
        Securiter = false;

        yield break;
    }

    public void Change()
    {
        if (easy.me.isfinish) { return; }
        Debug.Log("FOUND CHANGE");
        // Every blue player is made a bot, then the human is restored if on blue, so pp is the
        // only blue player left under human control.
        foreach(Basic_anim a in equip[0].basic)
        {
            a.bot = true;
        }
        if (pp.team == 0)
        {
            pp.bot = false;
        }
    }


    public IEnumerator after_shoot(Collider other)
    {
        yield return new WaitForSeconds(0.25f);
        other.enabled = true;
    }

    public void but(string n)
    {
        // Any name other than "Team1" scores for team 1.
        if (n == "Team1")
        {
            equip[0].score++;
        }
        else
        {
            equip[1].score++;
        }
        son_but.Play();
        StartCoroutine("resest");
    }

    public void pass()
    {
        if (easy.me.isfinish) { return; }
        son_shoot.Play();
        Debug.Log("pass");




        List<GameObject> obj = equip[controler.team].obj;
        // The passer is removed before the nearest teammate is chosen as receiver.
        obj =  ( from mate in obj
                where mate != controler.gameObject
                select mate).ToList();


        GameObject receiver = easy.me.proche(obj, controler.gameObject.transform.position);
        Debug.Log(receiver.name + "PASSSSSS" + controler.gameObject.name);
        Vector3 relativePos = receiver.transform.position - controler.transform.position;
        // Zeroing y keeps the turn horizontal.
        relativePos.y = 0;
        Quaternion rotation = Quaternion.LookRotation(relativePos);
        controler.transform.rotation = rotation;


        // A pass launches at 1.5 times the facing direction, half the 3 used by a shot.
        ball.velo = controler.transform.forward * 1.5f;
        ball.Pass();
        // The passer's sphere collider is off for 0.25 s; after_shoot turns it back on.
        controler.GetComponent<SphereCollider>().enabled = false;
        StartCoroutine("after_shoot", controler.GetComponent<SphereCollider>());
        ball.follow = null;



        controler = null;

    }

    public void shoot()
    {
        if (easy.me.isfinish) { return; }
        Debug.Log("shoot");


        son_shoot.Play();

        Transform goal;

        // Team 1 aims at equip[1].goal and team 0 at equip[0].goal, so each Team's goal is the one
        // that team attacks.
        if (controler.team == 1)
        {
            goal = equip[1].goal;

        }
        else
        {
            goal = equip[0].goal;

        }
        controler.lookme(goal.gameObject);
        ball.lookat = goal;

        ball.velo = controler.transform.forward * 3;
        ball.Shoot();
        controler.GetComponent<SphereCollider>().enabled = false;
        StartCoroutine("after_shoot", controler.GetComponent<SphereCollider>());
        ball.follow = null;



        controler = null;
    }



    public void change_player()
    {
        GameObject red = easy.me.proche(equip[0].obj, ball.transform.position);
        pp = red.GetComponent<Basic_anim>();
    }



    void Update()
    {
        equip[0].txt_score.text = equip[0].score.ToString();
        equip[1].txt_score.text = equip[1].score.ToString();

        Select.transform.position = pp.transform.position;
        SelectBall.transform.position = ball.transform.position;


        if (controler != null && ETCInput.GetButton("pass"))
        {
            // Pressing while another player holds the ball switches pp to the blue player nearest
            // the ball.
            if (controler == pp)
                pass();
            else
                change_player();


        }

        if (controler != null && ETCInput.GetButton("shoot"))
        {
            if (controler == pp)
                shoot();
            else
                change_player();

        }

        // While anyone other than a blue pp holds the ball, Change runs every frame.
        if (controler != pp && controler != null)
        {
            Debug.Log("FOUND CHANGE");
            if (pp.team == 0)
            {
                Change();
            }
        }


        // pp is forced to human control every frame, whatever Change or Start set.
        if (pp != null)
            pp.bot = false;


    }


}
