/*
 * A creature that wanders, merges and fights through the shared evo.me manager. Start chooses a
 * bounds zone, grows the unit from zero scale, and after a delay starts checkpos, which picks a
 * new destination inside the zone every 1.5 to 3.5 seconds; Update walks toward that destination
 * unless this unit is evo.me.Select. drop merges the unit with a nearby one of the same type and
 * level into the next level, or, at level 4, attacks evo.me.bigboss when it is close. Only one
 * level-4 unit per iam is kept.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

public class unit : MonoBehaviour {
    public  enum type {
        oeuf,
        dino,
        bouf,
        boss
    }

    public int                  iam;
    public int                  lvl;
    public int                  vie;
    public int                  def;
    public int                  atk;
    public int                  spd;
    public int                  cost;
    public type                 typ;
    public string               fake_name;
    public Sprite               spr;
    public Collider             zone;
    /// <summary>
    /// Movement speed toward gopos in units per second; gospeed holds it at 0 for the first 1.5
    /// seconds.
    /// </summary>
    public int                  speed = 6;
    public GameObject           myui;
    public UnityEngine.UI.Slider slide;
    public UnityEngine.UI.Text  txt_star;
    public UnityEngine.UI.Text  txt_life;
    public UnityEngine.UI.Text  txt_def;
    public GroupUi              grouplife;
    /// <summary>
    /// Target scale read from the spawned object before Start shrinks it to zero for the grow-in
    /// tween.
    /// </summary>
    public float                size;
    public bool                 canmove;
    public Vector3              gopos;
    public Vector3              velocity;
    public Vector3              lastpos;

    // Use this for initialization
    IEnumerator Start() {
        // Level-4 units are bounded by block_pos[2], and all other levels by block_pos[1].
        zone = evo.me.block_pos[1].GetComponent<BoxCollider>();
        if (lvl == 4) {

            zone = evo.me.block_pos[2].GetComponent<BoxCollider>();
        }

        size                                          = gameObject.transform.localScale.y;
        // The shared create_time counter gives each newer unit a higher sorting order, so it draws
        // above older ones.
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = evo.me.create_time;
        evo.me.create_time++;
        gameObject.transform.localScale = Vector3.zero;
        DOTween.Init();
        var my = DOTween.Sequence();
        my.Append(transform.DOScale(new Vector3(size, size, size), 1));
        my.Play();
        if (lvl == 1) {
            StartCoroutine("gospeed");
        }

        if (lvl == 4) {

            // The first level-4 unit of an iam registers as bigone and takes its stats from evo's
            // tables. Because biglife is incremented before vie is read, a stored biglife of 0
            // gives vie 1. A duplicate only raises the stored biglife and is destroyed after 1
            // second.
            if (evo.me.bigone[iam] == null) {
                StartCoroutine("gospeed");
                evo.me.bigone[iam]         = gameObject;
                evo.me.biglife[iam]++;
                atk         = evo.me.cost_buy[iam];
                vie = evo.me.biglife[iam];
                def         = evo.me.bigdef[iam];
               
            } else {
                evo.me.biglife[iam]++;
                Destroy(gameObject, 1);
            }

            // Level-4 units head to the fixed dino_pos[iam]; checkpos does not overwrite this
            // destination.
            gopos = evo.me.dino_pos[iam].transform.position;
        }

        yield return new WaitForSeconds(1.5f);
        canmove = true;
        // With the 1.5 second wait above plus this 1.5 second delay, the first checkpos runs about
        // 3 seconds after spawning.
        Invoke("checkpos",1.5f);
    }

    private IEnumerator gospeed() {
        speed = 0;
        yield return new WaitForSeconds(1.5f);
        speed = 6;
    }

    public void create_gui() {
        myui           = Instantiate(evo.me.Canvas_unit, transform.position, Quaternion.identity);
        myui.transform.SetParent(evo.me.Canvas_info.transform);
        myui.transform.localScale = new Vector3(-1, 1, 1);
        myui.GetComponent<WorldPositionUI>().worldObject = gameObject;
        slide      = myui.GetComponentInChildren<UnityEngine.UI.Slider>();
        txt_star   = myui.GetComponent<WorldPositionUI>().txt_star;
        txt_life   = myui.GetComponent<WorldPositionUI>().txt_life;
        txt_def    = myui.GetComponent<WorldPositionUI>().txt_def;
        grouplife  = myui.GetComponentInChildren<GroupUi>();
        myui.SetActive(true);
    }

    void random_direction() {
    }

    void checkpos() {
        Vector3 pos = transform.position;
        // Offsets the point by up to 2.5 on x and y. ClosestPointOnBounds then clamps it into the
        // zone's box, so a point 1 unit past an edge is pulled back onto that edge.
        Vector2 temp = Random.insideUnitCircle * 2.5f;
        pos += new Vector3(temp.x, temp.y, 0);
        pos = zone.ClosestPointOnBounds(pos);
        
        if (lvl != 4) {
            
            gopos = pos;
        }
        evo.me.test.transform.position = gopos;
   
        // Reschedules itself, so the unit keeps picking destinations for as long as it exists.
        Invoke("checkpos", Random.Range(1.5f, 3.5f));
        
    }
    // Update is called once per frame
    void Update()
    {
        if (gameObject == evo.me.Select) {
            if (lvl == 4) {
                // Remembers the last selected level-4 unit even after the selection moves
                // elsewhere.
                evo.me.Last_Big_Select = evo.me.Select;
            }
        } else {
  
        }
        
        if (myui != null)
        {
            txt_star.text = this.atk.ToString();
            txt_life.text = this.vie.ToString();
            txt_def.text  = this.def.ToString();
        }   

        velocity = (transform.position - lastpos) / Time.deltaTime;
        
        
        
        // The selected unit is not moved here, so whatever else positions it is not overridden.
        if (canmove && gameObject!= evo.me.Select) {
            transform.position = Vector3.MoveTowards(transform.position, gopos, Time.deltaTime * speed);
        }
        lastpos = transform.position;
    }

    public void drop()
    {
        if (lvl == 4)
        {
            // A level-4 unit attacks only within 2 units of the boss, and it never merges.
            var dis = Vector3.Distance(evo.me.bigboss.gameObject.transform.position, transform.position);
            
            if (dis < 2f)
            {
                StartCoroutine("goatk");
            }
   
            return;
        }

        Vector3 pos = transform.position;

        
        // Merges with the first match only, because of the break. For example, two level-2 units
        // with iam 3 within 10 units produce one level-3 unit here: LevelMe destroys this unit and
        // the loop destroys the partner.
        List<unit> my = FindObjectsOfType<unit>().ToList();
        for (var i=0; i<my.Count; i++) {
            var dis = Vector3.Distance(my[i].transform.position, pos);
            if (dis < 10 && my[i].iam == iam && my[i].lvl == lvl && my[i]!=this) {

                evo.me.play_sound();
                LevelMe();

                Destroy(my[i].gameObject);
                break;
            }
        }

    }


    IEnumerator goatk() {
        if (evo.me.bigboss == null) {
            StopCoroutine("goatk");
        }
        var boss = evo.me.bigboss;
        Debug.Log("Atk");


        yield return new WaitForSeconds(.5f);


        // Each side loses 1 plus the attacker's atk minus the defender's def, floored at 0. For
        // example, with atk 5 against boss def 3, and boss atk 4 against def 4, the boss loses 3
        // and this unit loses 1.
        boss.vie--;
        vie--;
        Debug.Log(boss.def + "ATKBOOS" + atk);
        boss.vie -= Mathf.Clamp(atk - boss.def, 0, 999999);
        vie      -= Mathf.Clamp(boss.atk - def, 0, 999999);
        evo.me.son_atk.Play();

        var ee = Instantiate(evo.me.explo, boss.gameObject.transform.position, Quaternion.identity);
        var fs = Instantiate(evo.me.magi,  this.gameObject.transform.position, Quaternion.identity);
        Destroy(ee, .75f);
        Destroy(fs, .75f);
        if (boss.vie <= 0) {
            boss.dead();
        }

        // A defeated unit is untagged and shrinks over 0.5 seconds, then is destroyed after a
        // further 0.5 second wait.
        if (vie <= 0) {
            gameObject.tag = "Untagged";
            DOTween.Init();
            var my = DOTween.Sequence();
            my.Append(transform.DOScale(new Vector3(0, 0, 0), .5f));
            my.Play();
        }

        yield return new WaitForSeconds(0);

        // The world UI is removed after every attack, whether or not the unit survives.
        if (myui != null) {
            Destroy(myui);
        }

        yield return new WaitForSeconds(.5f);
        if (vie <= 0) {
            Destroy(gameObject);
        }
    }


    public void LevelMe()
    { Debug.Log("LevelMe");
        // Spawns the next level at this position through evo, then removes this unit.
        evo.me.create_dino(iam, lvl+1, transform.position);
        Destroy(gameObject);
    }

    /// <summary>
    /// Destroys other when it has the same iam; null and self are ignored.
    /// </summary>
    public void combine(unit other)
    {
        if (other == null)
            return;

        if (other == this)
            return;

        else
        if (other.iam == this.iam)
        {
            Destroy(other.gameObject);
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log(this.gameObject.name + "iam" + other.gameObject.name);
    }

    /// <summary>
    /// Called from goatk on the boss unit once its vie drops to 0 or below, ending the game as a
    /// win.
    /// </summary>
    public void dead()
    {
        easy.me.youwin = true;
        easy.me.finish("BOSS");
    }
}
