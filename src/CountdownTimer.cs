/*
 * Counts down from start toward zero, held as whole seconds plus milliseconds, so 15.25 starts as
 * 15 and 250; the count stops once easy.me reports the game finished.
 */
using UnityEngine;

public class CountdownTimer : MonoBehaviour
{
    public float start = 60;
    public int m_seconds;
    public float m_miliseconds;

    void Start()
    {
        m_seconds = (int)start;
        m_miliseconds = (start - m_seconds) * 1000;
    }

    void Update()
    {
        if (easy.me != null && easy.me.isfinish) return;
        float t = Mathf.Max(0, m_seconds + m_miliseconds / 1000 - Time.deltaTime);
        m_seconds = (int)t;
        m_miliseconds = (t - m_seconds) * 1000;
    }
}
