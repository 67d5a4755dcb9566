/*
 * setdo stores an index, and atk, def, boost and bot each start the matching easy coroutine with
 * it, so that action's event handlers get the last index set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class work : MonoBehaviour
{
    public enum Do { atk, def, boost, bot }

    [Serializable]
    public class option
    {
        public Sprite img;
        public Do invo;
    }

    public List<option> op = new List<option>();
    public int ido;

    public void setdo(int i)
    {
        ido = i;
    }

    void atk() { easy.me.StartCoroutine(easy.me.doatk(ido)); }
    void def() { easy.me.StartCoroutine(easy.me.dodef(ido)); }
    void boost() { easy.me.StartCoroutine(easy.me.doboost(ido)); }
    void bot() { easy.me.StartCoroutine(easy.me.dobot(ido)); }
}
