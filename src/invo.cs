/*
 * Holds the food prefabs that evo.chance_loot draws from and publishes itself through me; tryquit
 * hides its own object.
 */
using System.Collections.Generic;
using UnityEngine;

public class invo : MonoBehaviour
{
    public static invo me { get; private set; }

    public List<GameObject> all_food = new List<GameObject>();

    void Awake()
    {
        me = this;
    }

    public void tryquit()
    {
        gameObject.SetActive(false);
    }
}
