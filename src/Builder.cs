/*
 * Places buildings where the player clicks on the ground and picks which building prefab is chosen
 * and previewed. Each left-click runs PlaceObject, which raycasts against the layer mask. When an
 * existing building is within mini_distance it selects that building instead of building;
 * otherwise it spends 25 money to spawn Selection[selec] with a creation effect. Canvas_Build
 * moves selec on and rebuilds a disabled preview copy under canvas_parent, so the next placement
 * uses the prefab just shown. Start seeds the shared GameManager resources, and the easy event
 * handlers stay subscribed while the component is enabled.
 */
using UnityEngine;
using System.Linq;
using System.Linq.Expressions;
using System;
using System.Collections.Generic;
using EasyBuildSystem;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Builder : MonoBehaviour
{

    [System.Serializable]
    public class Team
    {
        public int money;
        public int score;
        public int unit_count;

        public GameObject atk_pos;
        public Transform goal;
        public LayerMask layer;
        public Text txt_score;
        public Text txt_money;

        public List<GameObject> all;
        public List<GameObject> unit;
        public List<Basic_anim> basic;
        public GameObject[] pos;
       
    }

    public static Builder me { get; private set; }



 
    public int selec;
    public GameObject[] Selection;
    public GameObject obj_fx_create; // Particle FX creation with wood.

    public LayerMask layer;
    public LayerMask layer_Tower;

    public GameObject presentation; // Buildind viewer to see the cost ...
    public AudioSource badclick;

    public List<Team> team; // Not used ... 




    public GameObject[] spell; // Wall .... can be replaced or delete.

    public float mini_distance; // Distance bettwen building. Set -1 to put comptition in building in the same place.


    void Awake()
    {
        me = this;
    }

    public void OnEnable()
    {
        easy.onatk += onatk;
        easy.ondef += ondef;
        easy.onboost += onboost;
        easy.onbot += onbot;
    }
    /// <summary>
    /// Unsubscribing here and again in OnDestroy is harmless, because removing a handler that is
    /// not attached leaves the event unchanged.
    /// </summary>
    void OnDisable()
    {
        easy.onatk -= onatk;
        easy.ondef -= ondef;
        easy.onboost -= onboost;
        easy.onbot -= onbot;
    }
    // LATE - WEN A DESTRUCTION
    void OnDestroy()
    {
        easy.onatk -= onatk;
        easy.ondef -= ondef;
        easy.onboost -= onboost;
        easy.onbot -= onbot;
    }

    public void onatk(int i)
    {
    }
    public void ondef(int i)
    {
    }
    public void onboost(int i)
    {
    }
    public void onbot(int i)
    {
    }



    // Use this for initialization
    void Start()
    {
        // PlaceObject spends from money at 25 per building, so with a starting value of 100 four
        // buildings can be placed before income.
        GameManager.me.money = 100;
        GameManager.me.gemme = 25;
        GameManager.me.wood = 50;
        GameManager.me.food = 10;
    }

    public void up()
    {
        GameManager.me.money++;
    }

    // Update is called once per frame
    void Update()
    { if (Input.GetMouseButtonDown(0)) PlaceObject(); }

    public Transform canvas_parent;
    public Vector3 canvas_scale = Vector3.one;
    /// <summary>
    /// Wraps around: with three prefabs, selec 2 becomes 0. The old preview is destroyed first so
    /// only one exists at a time.
    /// </summary>
    public void Canvas_Build() // Open Upgrade tower canvas
    {
        selec = (selec + 1) % Selection.Length;
        if (presentation != null) Destroy(presentation);

        GameManager.me.incar = selec; 

        presentation = Instantiate(Selection[selec], canvas_parent.transform.position, canvas_parent.transform.rotation);
        presentation.transform.SetParent(canvas_parent.transform);
        presentation.transform.localScale = canvas_scale;

        // Disabling every script keeps the preview a static display that does not run like a
        // placed building.
        foreach(MonoBehaviour aa in presentation.GetComponentsInChildren<MonoBehaviour>())
        {
            aa.enabled = false;
        }

    }

    public void PlaceObject()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        // Clicks over UI are ignored so that pressing a button does not also build behind it.
        if (EventSystem.current.IsPointerOverGameObject()) // Si vous touchez l'UI existant ne pas considerer de touchez quelque 
        { 
            Debug.Log("Clicked on the UI");
            return; 
        }

        RaycastHit hit;
        if ((Physics.Raycast(ray, out hit, Mathf.Infinity, layer)))
        {
            Vector3 point = hit.point;
            Debug.Log(point.y.ToString());
            // 100 stands for no building nearby, so placement passes the spacing test when nothing
            // is tagged Player, as long as mini_distance is at most 100.
            float distance = 100;
            if (GameObject.FindGameObjectsWithTag("Player").Length != 0)
            {

                GameObject nearest = easy.me.proche(GameObject.FindGameObjectsWithTag("Player").ToList(), hit.point);
                if (nearest != null)
                {
                    distance = Vector3.Distance(nearest.transform.position, hit.point);
                    // With mini_distance 3, a building 2 units away becomes easy.me.player and the
                    // spacing test below refuses to build. At 5 units nothing is selected and
                    // building goes ahead. At exactly 3 both happen.
                    if (distance <= mini_distance)
                    {
                        easy.me.player = nearest;
                    }

                }
            }

            // Only hit points at a height of 1.9 or above accept a building.
            if (point.y >= 1.9f && distance >= mini_distance )
            {
                if (GameManager.me.money >= 25)
                {
                    GameManager.me.money -= 25;
                    GameObject building = Instantiate(Selection[selec], point, Quaternion.identity);
                    // The new building gets the selection index; objects with no Set_iam receiver
                    // ignore it.
                    building.SendMessage("Set_iam", selec, SendMessageOptions.DontRequireReceiver);
                    {
                        GameObject fx = Instantiate(obj_fx_create, point, Quaternion.identity);
                        Destroy(fx, 5.0f);
                    }
                }
                else
                {
                    easy.me.info = "No More Money";
                }
            }
            else
            {
                easy.me.info = "can't build here";
            }

           
        }
    }

    
}
