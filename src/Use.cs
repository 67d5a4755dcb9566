/*
 * after_hit plays this object's AudioSource when one is attached.
 */
using UnityEngine;

public class Use : MonoBehaviour
{
    public void after_hit()
    {
        AudioSource a = GetComponent<AudioSource>();
        if (a != null) a.Play();
    }
}
