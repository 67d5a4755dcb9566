/*
 * Action button for the player's character. On press, if the button is interactable and enabled,
 * it drives easy.me.scriptplayer's animator (playing a state, setting a trigger, the "random"
 * float or a held bool), may boost, costs energy, raises OnResest with sevent, fires onClick and
 * restarts the cooldown. Update refills the image over FinishTime.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class btplay : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    public Image img;
    public Image img2;
    public Button bt;
    public Paction pact;
    public string str;
    public int link = -1;
    public int action = -1;

    public bool boost;

    public bool direct_play;

    public bool trig;

    public delegate void Resest(int num);

    /// <summary>
    /// Static, so every btplay shares one subscriber list.
    /// </summary>
    public static event Resest OnResest;
        

    // nom event
        //je melance puis ls num
        //t comme generique lol
    public int sevent = -1;
    public float factor_degat_multiple = 1;
    public int set_random = -1;

    public bool bol;
    public string[] triggers;

    public int cost;

    public float t;
    private float ElapsedTime = 0;

    public float FinishTime = 1;

    

    // Use this for initialization
    void Start()
    {
        img = this.gameObject.GetComponent<Image>();
        bt = this.gameObject.GetComponent<Button>();
        t = 0.777f;
        

        // A set pact replaces str with its enum name, which is then used as the animator state or
        // parameter.
        if(pact != Paction.none)
        {
            str = pact.ToString();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // With bol, the bool named str is true only while the button is held.
        if (bol == true)
            if (str != string.Empty)
            {
                print("OnPointerUp");
                easy.me.scriptplayer.meca.SetBool(str, false);
            }
    }

    public void OnPointerDown(PointerEventData eventData) // quand on presse sur le btn
    {


        if ((bt.interactable == false) || (bt.enabled == false))
            return;

        if (link != -1)
            LinkUi.me.mask_active(link);

        if ((str != string.Empty) && (direct_play == true))
        {
            easy.me.scriptplayer.meca.Play("Base Layer." + str);
        }

        // set_random is written after action, so it wins when both are set.
        if (action != -1)
            easy.me.scriptplayer.meca.SetFloat("random", action);

        if (trig == true)
        {
            // With no str, a random entry from triggers is fired; triggers must then be non-empty.
            if (str == string.Empty)
                easy.me.scriptplayer.meca.SetTrigger(triggers[Random.Range(0, triggers.Length)]);
            else
            {
                easy.me.scriptplayer.meca.SetTrigger(str);
                print("Bol");
            }

                
        }

        if (set_random != -1)
            easy.me.scriptplayer.meca.SetFloat("random", set_random);

        if (boost == true)
            easy.me.scriptplayer.dep.Set_Boost();

        if (bol == true)
            if (str != string.Empty)
            {
                easy.me.scriptplayer.meca.SetBool(str,true);
                print("ATK");
                
                // A fixed 5 energy is deducted, kept within 0 to 100: 3 energy becomes 0.
                easy.me.scriptplayer.Energie = Mathf.Clamp(easy.me.scriptplayer.Energie - 5, 0, 100);
            }

        if(sevent != -1)
        {
            OnResest(sevent);
        }

        bt.onClick.Invoke();

        ElapsedTime = 0f;
    }

    public void after()
    {
    }

    void Update()
    {
        ElapsedTime += Time.deltaTime;
        t = Mathf.MoveTowards(0f, 1f, ElapsedTime / FinishTime);

        img.fillAmount = t;

        // When full, the button is enabled only if the player exists and has at least cost energy.
        // With a player but too little energy it stays as last set, which is false while filling.
        if (t == 1)
        {
            if ((easy.me.scriptplayer != null))
            {
                if (cost <= easy.me.scriptplayer.Energie)
                    bt.interactable = true;
            }
            else
                bt.interactable = false;
        }
        else
            bt.interactable = false;

        if (img2 != null)
            img2.fillAmount = t;
    }

    

}
