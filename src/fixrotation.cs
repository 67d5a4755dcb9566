/*
 * Gives the object a random orientation each time the component is enabled, including its first
 * activation.
 */
using UnityEngine;
using DG.Tweening;

public class fixrotation : MonoBehaviour
{
    public Transform Target;
    public bool bot;

    // Use this for initialization
    void Start()
    {
    }

    public void OnEnable () {
    
	    transform.rotation = Random.rotation;
		}

    public float speed = 15.0f;

    void Update()
    {
    }
}
