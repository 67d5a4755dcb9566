/*
 * Cooldown button: its image fills over FinishTime and it becomes interactable only when full. A
 * press on a ready button starts the easy.me coroutine named by doo unless it is none, fires
 * onClick, plays son at the main camera and restarts the fill.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class btevent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    public Image img;
    public Button bt;
    public Sonnore son;

    public doEvent doo;

    public int action;

    public string trigger;
    public string str;
    public float t;
    private float ElapsedTime = 0;

    public float FinishTime = 1;


    public void OnPointerUp(PointerEventData eventData)
    {

    }
    
    public void OnPointerDown(PointerEventData eventData) // quand on presse sur le btn
    {

        if (bt.interactable == false)
            return;

        if (doo != doEvent.none)
            easy.me.StartCoroutine(doo.ToString(), 0);

        Debug.Log("re"+doo.ToString());

                ElapsedTime = 0f;

               

                bt.onClick.Invoke();

                Sonman.me.play_sound(son, Camera.main.transform.position);

        

    }

    // Use this for initialization
    void Start()
    {
        img = this.gameObject.GetComponent<Image>();
        bt = this.gameObject.GetComponent<Button>();
    }

    void Update()
    {
        ElapsedTime += Time.deltaTime;
        // MoveTowards caps the fill at 1: with FinishTime 2, one second elapsed gives 0.5.
        t = Mathf.MoveTowards(0f, 1f, ElapsedTime / FinishTime);

        img.fillAmount = t;

        if (t == 1)
            bt.interactable = true;
        else
            bt.interactable = false;
    }
}
