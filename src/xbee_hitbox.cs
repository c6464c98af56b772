/*
 * Passes fatal collisions on to an xBEEAI: contact with an object tagged PBullet, Player or
 * EXPLODER calls explode on the xBEEAI attached to obj.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class xbee_hitbox : MonoBehaviour
{
    /// <summary>
    /// Must have an xBEEAI component.
    /// </summary>
    public Transform obj;

    public virtual void Start()
    {
    }

    public virtual void OnCollisionEnter(
        Collision theCollision
    )
    {
        if (theCollision.gameObject.tag == "PBullet" || theCollision.gameObject.tag == "Player" ||
            theCollision.gameObject.tag == "EXPLODER")
            ((xBEEAI)obj.gameObject.GetComponent(typeof(xBEEAI))).explode();
    }

    public virtual void Main()
    {
    }
}
