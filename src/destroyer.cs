/*
 * Destroys TriggerItem when a Player-tagged object enters this trigger or collides with it; once
 * it is destroyed, Unity's null check makes later contacts do nothing.
 */
using UnityEngine;
  [System.Serializable]
  public class destroyer : MonoBehaviour
  {
   public Transform TriggerItem;
 
   public virtual void OnTriggerEnter(Collider theCollider)
    {
    if (theCollider.gameObject.tag == "Player" && TriggerItem)
       Destroy(TriggerItem.gameObject); 
    }
   
   public virtual void OnCollisionEnter(Collision theCollision)
   {

   if (theCollision.gameObject.tag == "Player" && TriggerItem)
       Destroy(TriggerItem.gameObject); 
   }
   }
