/*
 * Menu button that, on press, plays a click and passes the action named by doo to Menu.me.
 * Depending on by, it sends doo as a message with the object's name, sends it with that name
 * parsed as an int, starts it as a coroutine with that int, or calls Boost with Boost_type. ready
 * tracks whether the pointer is held down.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class bouton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler{

    // les actions des boutons
   [SerializeField]
    public enum Do
    {
        Golevel,
        Facebook,
        Tweeter,
        Gauche,
        Droite,
        Buy,
        Pooandplay,
        GolevelNumber,
        Buy_all,
        Boost,
        GoToThisLevel,
        ThisGame,
        BuyInapp
    }
    public Do doo;

    //si c'est un string, int, routine, ect..
    [SerializeField]
    public enum Make
    {
        stringg,
        intt,
        routine,
        boost,
    }
    public Make by;

    //un boost de type menu
    public Menu.Boost_type Boost_type;
    public Menu.Money_type Money_type;

    public bool ready;
    public float next_time;
    public int type;
    public bool routine;
    public string info;

    //cost for shoes
    public int cost;

    public float t;
    private float ElapsedTime;

    public float FinishTime = 1;

    // Use this for initialization
    void Start () {
	
	}

    public void OnPointerUp(PointerEventData eventData)
    {
        print("OnPointerUp");
        ready  = false;
    }

    public void OnPointerDown(PointerEventData eventData) // quand on presse sur le btn
    {
        print("OnPointerDown");
        ready = true;

        // With no Menu.me, the press does nothing, not even the click sound.
        if (Menu.me != null)
        {
            Sonman.me.sound_click();
            //string ou int
            if (by == Make.stringg)
                Menu.me.gameObject.SendMessage(doo.ToString(), this.gameObject.name, SendMessageOptions.DontRequireReceiver);

            // The object's name must parse as an integer, or int.Parse throws a FormatException.
            if (by == Make.intt)
                Menu.me.gameObject.SendMessage(doo.ToString(), int.Parse( this.gameObject.name), SendMessageOptions.DontRequireReceiver);

            if (by == Make.routine)
                Menu.me.StartCoroutine(doo.ToString(), int.Parse(this.gameObject.name));


            if (by == Make.boost)
            {
                Menu.me.Boost(Boost_type);
            }

        }
    }

    // Update is called once per frame
    void Update () {
	    // While the button is held, next_time moves 0.1 s ahead each time it runs out.
	    if(next_time <= Time.time && ready == true)
        {
            next_time = Time.time + 0.1f;
        }
	}
}
