/*
 * Component that carries one sprite for its game object.
 */
using UnityEngine;

public class Loot : MonoBehaviour
{
    public Sprite icon;
}
