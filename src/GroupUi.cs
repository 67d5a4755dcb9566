/*
 * Shows the first n children of this object and hides all later ones.
 */
using UnityEngine;

public class GroupUi : MonoBehaviour
{
    public void change(int n)
    {
        for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.SetActive(i < n);
    }
}
