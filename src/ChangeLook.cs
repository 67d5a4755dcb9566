/*
 * Shows exactly one child. The index is an Iwant's need modulo the child count, so need 7 with 3
 * children shows child 1; with no Iwant, it picks one at random.
 */
using UnityEngine;

public class ChangeLook : MonoBehaviour
{
    public void refresh()
    {
        if (transform.childCount == 0) return;
        Iwant w = GetComponentInParent<Iwant>();
        int k = w != null ? w.need % transform.childCount : Random.Range(0, transform.childCount);
        for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.SetActive(i == k);
    }
}
