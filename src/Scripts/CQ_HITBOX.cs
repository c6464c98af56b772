/*
 * Forwards hits from objects tagged PBullet to the CadaverQueenAI component on the linked obj.
 */
using UnityEngine;

[System.Serializable]
public class CQ_HITBOX : MonoBehaviour
{
	public GameObject obj;
	public void OnCollisionEnter(Collision theCollision)
    {
        if (theCollision.gameObject.tag == "PBullet")
        {
            obj.GetComponent<CadaverQueenAI>().Hurt();
        }
    }
 }
