/*
 * Keeps a floating panel above a building that faces the camera and shows the parent info's level.
 * It fades in while its root object is easy.me.player and fades out otherwise, and it offers sell
 * and upgrade buttons.
 */
using UnityEngine;
using System.Linq.Expressions;
using EasyBuildSystem;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.Events;


public class InfoCanvas : MonoBehaviour
{
    public Gradient healthGradient;
    private Image sliderFill;

    public float maxDistanceFromCamera = 100f;
    public bool keepRelativePosition = true;
    public Vector3 offset;

    public Button sell;
    public Button upgrade;

    public Text txt_lvl;
    private float alpha = 0;


    private Camera cachedCamera;
    private CanvasRenderer[] cachedCanvasRenderers;
    private info entity;
    private Transform cachedTransform;

    public bool visible;

    void Start()
    {
        cachedCamera = Camera.main;
        cachedCanvasRenderers = this.GetComponentsInChildren<CanvasRenderer>();
        // The info component must sit on this object or a parent; OnUpgrade and Udpate_info use
        // it.
        entity = GetComponentInParent<info>();

     

        sell.onClick.AddListener(() =>
        {
            Onsell();

        });

        upgrade.onClick.AddListener(() =>
        {
            OnUpgrade();

        });

     


        cachedTransform = transform;
    }

    public void OnUpgrade()
    {
        // Each upgrade costs one gemme and is skipped when none is left.
        if (GameManager.me.gemme >= 1)
        {
            GameManager.me.gemme--;
            entity.Upgrade();
            Sonman.me.son_bonus.Play();
        }
    }
    public void Onsell()
    {
        Sonman.me.son_best.Play();
        // Selling removes the whole root object, panel included.
        Destroy(transform.root.gameObject);
    }


    void Update()
    {
        visible = gameObject.transform.root.gameObject == easy.me.player;
        // Alpha moves one unit per second, so a full fade takes one second and stops at 0 or 1.
        alpha = Mathf.Clamp01(alpha + Time.deltaTime * (visible ? 1 : -1));
        foreach (CanvasRenderer element in cachedCanvasRenderers)
        {
            element.SetAlpha(alpha);
        }
        if (visible)
        {
            Udpate_info();
        }
    }

    public void Udpate_info()
    {
        if (txt_lvl != null) txt_lvl.text = entity.lvl.ToString();
    }

    void LateUpdate()
    {
        if (keepRelativePosition)
        {
            // Follows the parent at a fixed offset without taking on the parent's rotation.
            cachedTransform.position = cachedTransform.parent.position + offset;
        }
        // Copying the camera's forward and up keeps the panel parallel to the screen.
        if (cachedCamera) transform.rotation = Quaternion.LookRotation(cachedCamera.transform.forward, cachedCamera.transform.up);
    }
}
