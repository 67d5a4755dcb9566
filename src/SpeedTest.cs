/*
 * Tests reading and writing an int field by name: Mtyp's name is looked up as a field through
 * reflection and logged, then test writes 3 into that field.
 */
using UnityEngine;
using System.Linq.Expressions;
using EasyBuildSystem;
using UnityEngine.AI;
using UnityEngine.UI;

public class SpeedTest : MonoBehaviour
{

    [SerializeField]
    public enum Money_type { money, gemme, dollar, energie, life };

    public Money_type Mtyp;

    public int money = 5;


    // Use this for initialization
    void Start()
    {

        int obj = (int)Mtyp;
        Debug.Log(obj.ToString());


        // The lookup resolves only when an enum name matches an int field of this class, which
        // here is money, read as 5.
        obj = (int) this.GetType().GetField(Mtyp.ToString()).GetValue(this);
        Debug.Log(obj.ToString());
   
        test(Mtyp.ToString());
        // Logs the value read before test ran, not the 3 it wrote.
        Debug.Log(obj.ToString());

    }

    public void test(string gg)
    {
        int aa = (int)this.GetType().GetField(Mtyp.ToString()).GetValue(this);
        this.GetType().GetField(Mtyp.ToString()).SetValue(this, 3);
    }

    public void modifie_money_type(ref int value , int modifieur )
    {
        value = value + modifieur;
    }



    // Update is called once per frame
    void Update()
    {




    }

}
