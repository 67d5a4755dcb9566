/*
 * Drives a timed purchase button. Its image refills over FinishTime after each press, and the
 * button is clickable only when the fill is full and GameManager holds enough money, gemme, wood
 * and food. A press plays a sound and can spawn a prefab at a random object with the chosen tag.
 * It then applies the stat bonuses to the current character and car, triggers the linked object,
 * Use and event, deducts the costs and restarts the timer. OnPointerDown only tests
 * bt.interactable, which Update sets each frame, so the cost check happens in Update.
 */
using UnityEngine;
using System.Linq;
using System.Linq.Expressions;
using System;
using EasyBuildSystem;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BuyBt : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /* WARNING : IMAGE AND BUTTON HAVE TO BE ON THE SAME GO*/
    /*  USE THIS PREFAB TO CREATE BUYABLE INFO IN GAME */
    // Destroy Position -> Use to restrict the use of the position and don't use it twice . 
    // Tag), Point to get the gameObject with the right position. Select to chose from motherGo to get a gameObject. Null to set this gameObject. 

    private Image img;
    private Button bt;
    public PSelect pselect;
    public GameObject obj;
    public bool destroy_pos;

    public GameObject obj_active;
    public Tagg tt;

    public int money;
    public int gemme;
    public int wood;
    public int food;

    public UnityEngine.Events.UnityEvent action; // unity event pour prendre le bouton au cas ou
    public Use us; // Pour ce servir du after_hit sans le prendre <3
    /// <summary>
    /// Purchases left. Each press subtracts one and Check_money refuses at zero. Starting at -1,
    /// the count goes -2, -3 and never reaches zero, so buying is unlimited; a value of 2 allows
    /// two buys.
    /// </summary>
    public int max = -1;

    private float ElapsedTime = 0;
    public bool ready;
    /// <summary>
    /// Update pushes this forward while ready is set; the button's interactable state does not
    /// depend on it.
    /// </summary>
    public float next_time = 0.5f;
    public string broadcast_to_player;

    /* * * * * * * * */

    [System.Serializable]
    public class Bonus
    {
        public int perso_atk;
        public int perso_def;
        public int perso_speed;
        public int perso_nitro;
        public int perso_level;
        public int perso_best;
        public int car_atk;
        public int car_def;
        public int car_speed;
        public int car_nitro;
        public int car_level;
        public int car_best;
    }

    public Bonus bonus;


    /* * * * * * * * */

    public float t;
    /// <summary>
    /// Seconds for the fill to go from empty to full after a press.
    /// </summary>
    public float FinishTime = 1f;

    // Use this for initialization
    void Start()
    {
        bt = gameObject.GetComponent<Button>();
        img = gameObject.GetComponent<Image>();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (Menu.me != null)
        {
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.Log("OnPointerDown");
        if (bt.interactable)
        {
            Sonman.me.play_sound(Sonnore.buy, Vector3.zero);
            ready = true;
            max--;

            // The prefab comes from obj when set, otherwise from easy.me.Select_Obj(pselect). A
            // spawn also needs tt to name a tag.
            if ((obj != null) || (pselect != PSelect.nullobj))
            {
                GameObject prefab = null;
                if (obj == null) { prefab = easy.me.Select_Obj(pselect); } else { prefab = obj; }


                if (tt != Tagg._null)
                {
                    // The enum member's name is used as the tag, so a Tagg value and a scene tag
                    // must be spelled the same.
                    string tag_name = Enum.GetName(typeof(Tagg), tt);

                    GameObject spot = GameObject.FindGameObjectsWithTag(tag_name).Rand();
                    Vector3 goal = spot.transform.position;

                    easy.me.Create_new(prefab, goal, default(Quaternion), false);
                    if (destroy_pos)
                    {
                        Destroy(spot);
                    }
                }
            }

            setup();


            if (obj_active != null) { obj_active.SetActive(true); }
            if (us != null) { us.after_hit(); }

            // Costs are taken after every effect has run; Check_money confirmed earlier, in
            // Update, that each amount was available.
            GameManager.me.money -= money;
            GameManager.me.gemme -= gemme;
            GameManager.me.wood -= wood;
            GameManager.me.food -= food;
            action.Invoke();
            
            // Resetting the timer empties the fill, which keeps the button non-interactable until
            // FinishTime has passed again.
            ElapsedTime = 0;
            if ((broadcast_to_player != String.Empty) && easy.me.player != null) easy.me.player.BroadcastMessage(broadcast_to_player, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            Sonman.me.play_sound(Sonnore.buynot, Vector3.zero);
        }
    }

    public bool Check_money()
    {
        if ((max != 0) && (GameManager.me.money >= money) && (GameManager.me.gemme >= gemme) && (GameManager.me.wood >= wood) && (GameManager.me.food >= food))
        {
            return true;
        }
        return false;
    }

    public void setup()
    {
        int index = GameManager.me.inperso;
        // Only an index inside the list is changed; an empty list leaves the stats as they are.
        if (GameManager.me.perso.Count != 0 && index < GameManager.me.perso.Count)
        {
            // Each stat stays within 0 to 10: atk 9 with a bonus of 3 becomes 10, and a bonus of
            // -5 on 2 becomes 0.
            GameManager.me.perso[index].atk = Mathf.Clamp(GameManager.me.perso[index].atk + bonus.perso_atk, 0, 10);
            GameManager.me.perso[index].def = Mathf.Clamp(GameManager.me.perso[index].def + bonus.perso_def, 0, 10);
            GameManager.me.perso[index].speed = Mathf.Clamp(GameManager.me.perso[index].speed + bonus.perso_speed, 0, 10);
            GameManager.me.perso[index].nitro = Mathf.Clamp(GameManager.me.perso[index].nitro + bonus.perso_nitro, 0, 10);
            GameManager.me.perso[index].level = Mathf.Clamp(GameManager.me.perso[index].level + bonus.perso_level, 0, 10);
            GameManager.me.perso[index].best = Mathf.Clamp(GameManager.me.perso[index].best + bonus.perso_best, 0, 10);

        }

        index = GameManager.me.incar;
        if (GameManager.me.car.Count != 0 && index < GameManager.me.car.Count)
        {
            GameManager.me.car[index].atk = Mathf.Clamp(GameManager.me.car[index].atk + bonus.car_atk, 0, 10);
            GameManager.me.car[index].def = Mathf.Clamp(GameManager.me.car[index].def + bonus.car_def, 0, 10);
            GameManager.me.car[index].speed = Mathf.Clamp(GameManager.me.car[index].speed + bonus.car_speed, 0, 10);
            GameManager.me.car[index].nitro = Mathf.Clamp(GameManager.me.car[index].nitro + bonus.car_nitro, 0, 10);
            GameManager.me.car[index].level = Mathf.Clamp(GameManager.me.car[index].level + bonus.car_level, 0, 10);
            GameManager.me.car[index].best = Mathf.Clamp(GameManager.me.car[index].best + bonus.car_best, 0, 10);
        }
    }

    // Update is called once per frame
    void Update()
    {
        bool check = false;
        ElapsedTime += Time.deltaTime;
        // MoveTowards from 0 caps the fraction at 1. With FinishTime 1, t is 0.5 after half a
        // second and stays at 1 from one second on.
        t = Mathf.MoveTowards(0, 1, ElapsedTime / FinishTime);
        img.fillAmount = t;
        // The exact comparison works because the cap returns exactly 1.
        if (t == 1f)
        {
            check = true;
        }

        bt.interactable = Check_money() && check;

        // Once ready is set and the clock passes next_time, next_time moves 0.1 s ahead and ready
        // clears.
        if ((next_time <= Time.time) && ready)
        {
            next_time = Time.time + 0.1f;
            ready = false;
        }



    }



}
