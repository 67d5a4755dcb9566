/*
 * Runs the end-of-level screen: on Start it hides other canvases, optionally destroys
 * GameController-tagged objects and bot characters, waits `wait` seconds, then shows the menu and
 * starts the result coroutines. finish totals the score, writes the result text, credits money and
 * gems, records the best score, may advance GameManager.me.inlevel and saves. debug unlocks the
 * buttons after 1.5 seconds by setting active_end, which Retry and change_scene check before
 * acting. Retry either restores the hidden canvases and resumes the current scene, or reloads the
 * level scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using DG.Tweening;

public class Ending : MonoBehaviour
{
    public GameObject menu;
    public delegate void FastEvent(int gg);
    public static event FastEvent onatk;
    [Header("text_info")]
    public bool txt_level;
    public bool txt_score;
    public CountdownTimer CDtimer;
    public bool boost_end;    
    [Header("restart")]
    public bool reset_score;    
    public bool get_plus_gros_temps;
    public Vector2 Random_Bonus;
    public float wait;
    public int ilvl;
    public string ifwin;
    public string iflose;
    public bool destroy_boss;    
    public Text fin_score;
    bool end;
    bool active_end;
    //star
    public bool SuperStar;
    public AudioSource Audio_star;
    public GroupUi GStar;    
    //son
    public AudioSource son_win;
    public AudioSource son_los;
    public bool restart_level=true;
    public bool player_dead;
    public bool destroy_gameController;
    public bool Grow_Level = true;
    public bool hide_canvas = true;
    public bool win_money_and_gem = true;
    public List<Canvas> Canva;
    public int InLevel;
    /// <summary>
    /// Raises onatk with gg only when it has subscribers, then yields one zero-length wait.
    /// </summary>
    public IEnumerator doatk(int gg)
    {
        if (onatk != null)
            { onatk(gg); }
        yield return new WaitForSeconds(0);
    }
    IEnumerator Start()
    {        
        // Captured before finish can increment inlevel, so star indexing in Etoile keeps using the
        // level just played.
        InLevel = GameManager.me.inlevel;        
        autre();
        if (easy.me.scriptplayer != null && easy.me.scriptplayer.dead == true)
        {
            // A dead player makes Retry take the scene-reload branch.
            player_dead = true;
        }
        yield return new WaitForSeconds(wait);  
        menu.SetActive(true);

        StartCoroutine("finish");
        StartCoroutine("debug");
        StartCoroutine("pub");
       
        if (SuperStar == true)
        {
            StartCoroutine("Etoile");
        }
    }
    public void autre()
    {
        menu.SetActive(false);
        fin_score.text = "Loading";
        CDtimer = FindObjectOfType<CountdownTimer>();
        Debug.Log(" Start ENDING");
        if (invo.me != null)
        {
            invo.me.tryquit();
        }
        if (hide_canvas == true)
        {
            Canva = new List<Canvas>(FindObjectsOfType<Canvas>());
            // Only a Canvas on this same GameObject is spared, so the end screen stays visible;
            // the list is kept so Retry can re-enable the rest.
            Canva = Canva.Where(canvas => canvas.gameObject != this.gameObject).ToList();
            foreach (Canvas can in Canva)
            {
                can.gameObject.SetActive(false);
            }
        }        
        if (destroy_gameController == true)
        {
            GameObject[] gameControllers = GameObject.FindGameObjectsWithTag("GameController");
            foreach (GameObject control in gameControllers)
            {
                Destroy(control);
            }
        }
        if(destroy_boss==true)
        {
            List<info> ListInfoChar = new List<info>(FindObjectsOfType<info>());
            ListInfoChar = ListInfoChar.Where(EnemyChar => EnemyChar.bot == true).ToList();
            foreach (info chars in ListInfoChar)
            {
                if (chars.bot == true)
                {
                    // Destroys the root object so the bot's whole hierarchy goes, not just the
                    // info component.
                    Destroy(chars.transform.root.gameObject);
                }
            }
        }
    }
    /// <summary>
    /// On a win it adds one star to this level's slot, then every 0.15 seconds lights star i when
    /// the count is at least i. With a count of 3, stars 1 to 3 light and the loop still waits
    /// through 4 and 5. The index wraps, so InLevel 7 with 5 slots uses slot 2.
    /// </summary>
    IEnumerator Etoile()
    {
        if (easy.me.youwin == true)
        {
            GameManager.me.lvl_star[InLevel % GameManager.me.lvl_star.Count]++;
        }
        yield return new WaitForSeconds(wait);
        Debug.Log("STARTTT " + GameManager.me.lvl_star[InLevel % GameManager.me.lvl_star.Count].ToString());

        for (int i = 1; i <= 5; i++)
        {
            yield return new WaitForSeconds(0.15f);
            if (GameManager.me.lvl_star[InLevel % GameManager.me.lvl_star.Count] >= i)
            {
                Audio_star.Play();
                GStar.change(i);
            }
        }
    }
    void Update()
    {
        if (active_end == true)
        {

        }
    }
    public void Retry()
    {
        fin_score.text = "Loading";
        // A dead player always forces a full reload, whatever restart_level was set to.
        if(player_dead==true)
        {
            restart_level = true;
        }
        // Clicks before debug sets active_end only change the text to Loading.
        if (active_end == false)
        {
            return;
        }

        // In-place resume: reactivates the saved canvases, clears the finished flag and lets the
        // scene continue.
        if (restart_level == false)
        {
            foreach (Canvas can in Canva)
            {
                if (can != null)
                {
                    can.gameObject.SetActive(true);
                }
            }

            GameManager.me.pub_ready = true;
            easy.me.isfinish = false;

            // Reschedules easy.me's ffinish after invoke_finish seconds, but only when that delay
            // is nonzero.
            if(easy.me.invoke_finish!=0)
            { easy.me.Invoke("ffinish", easy.me.invoke_finish); }

            // Destroy takes effect at the end of the frame, so the score reset and revival below
            // still run.
            Destroy(this.gameObject);

            if(reset_score==true)
            {
                easy.me.score = 0;
                easy.me.combo = 0;
            }

            if (easy.me.car!=null)
            {
                info[] ListInfoChar2 = easy.me.car.GetComponentsInChildren<info>();
                foreach (info chars in ListInfoChar2)
                {
                   chars.dead = false;
                }
            }
            for (int i=0; i< easy.me.bot_nombre; i++)                
            {                
            }
        }


        else
        {
            Debug.Log("Change Reload");
            // The index wraps on LevelTable's length; since finish increments inlevel on a win
            // with Grow_Level, this loads the next level after a win.
            SceneManager.LoadScene(GameManager.me.LevelTable[GameManager.me.inlevel % GameManager.me.LevelTable.Length]);
        }
    }
    public void change_scene()
    {
        fin_score.text = "Loading";
        if (active_end == false)
        {
            return;
        }
        Debug.Log("Change Scene");
        SceneManager.LoadScene("Menu");
    }

    IEnumerator finish()
    {
        // The end flag makes the scoring run at most once per instance.
        if (end == false)
        {
            end = true;            
            yield return new WaitForSeconds(0.25f);
            // Score is the main score plus distance, plus every controller's score in inpot.
            int score = easy.me.score + easy.me.score_distance;

            if (easy.me.inpot.Count != 0)
            {
                foreach (easy.control playercontroller in easy.me.inpot)
                {
                    score += playercontroller.score;
                }
            }
            GameManager.me.ilvl += ilvl;
            // Any total of zero or below is replaced with 10 before bonuses.
            if (score <= 0)
            { score = 10; }

            string base_text = "Good Game";

            if (easy.me.youwin == true)
            {
                // The float roll is truncated toward zero, so 14.7 becomes a bonus of 14; it is
                // added both to easy.me.score and to the local total.
                int bonus = (int)UnityEngine.Random.Range(Random_Bonus.x, Random_Bonus.y);
                easy.me.score += bonus;
                score += bonus;
                base_text = "You Win";
                if (son_win != null)
                {
                    son_win.Play();
                }
            }
            else        
            {
                if (son_los != null)
                {
                    son_los.Play();
                }
            }
            Debug.Log("GameManager.me.inlevel" + GameManager.me.inlevel);
            if (txt_level == true)            
            {
                
                base_text += "\nLevel " + GameManager.me.inlevel;
            }
            if (CDtimer != null)            {            
                base_text += "\nTime "+ string.Format("{0}:{1}", CDtimer.m_seconds, (int)CDtimer.m_miliseconds);
                // The seconds and milliseconds digits are joined as text, so 12 and 5 give 125,
                // while 12 and 50 give 1250.
                int time = int.Parse(string.Format("{0}{1}", CDtimer.m_seconds, (int)CDtimer.m_miliseconds));
                if (get_plus_gros_temps == true)
                {
                    score += time;
                }
            }         
            if(txt_score==false)
            {
                fin_score.text = base_text + "\n";
            }
            else
            {
                // Best shows the stored record before this run's score may replace it below.
                fin_score.text = base_text + "\n" + score.ToString() + "\nBest: " + GameManager.me.lvl[GameManager.me.inlevel % GameManager.me.lvl.Count];
            }

            if(win_money_and_gem==true)
            {
                // Money and gems each receive the full score.
                GameManager.me.money += score;
                GameManager.me.gemme += score;
            }
            if (score > GameManager.me.lvl[GameManager.me.inlevel % GameManager.me.lvl.Count])
            { GameManager.me.lvl[GameManager.me.inlevel % GameManager.me.lvl.Count] = score; }
            // Runs after the best score is stored, so the record goes to the level just played.
            if (easy.me.youwin == true&& Grow_Level)
            {                
                GameManager.me.inlevel++;                
            }
            
            yield return new WaitForSeconds(1.5f);
            // Saving waits 1.5 seconds and runs as a coroutine on GameManager.
            GameManager.me.StartCoroutine("saveProgress");
        }
    }
    /// <summary>
    /// Forces a garbage collection, then unlocks Retry and change_scene 1.5 seconds later, that is
    /// wait plus 1.5 seconds after Start.
    /// </summary>
    IEnumerator debug()
    {
        GC.Collect();
        yield return new WaitForSeconds(1.5f);
        active_end = true;          
    }
    IEnumerator pub()
    {
        // The ad is requested half a second after the menu appears.
        yield return new WaitForSeconds(0.5f);
        Addme.me.Show_Add();
    }   
}
