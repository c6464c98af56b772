/*
 * Passes hits from objects tagged "PBullet" to the CommanderBattleAI on obj: gameOver if
 * isWithGirl returns "girl", and Hurt otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class Commander_hitbox : MonoBehaviour
{
	public GameObject obj;
	public bool isGirl;

	public virtual void OnCollisionEnter(Collision theCollision)
	{
		if (theCollision.gameObject.tag == "PBullet")
		{
			if (obj.GetComponent<CommanderBattleAI>().isWithGirl() == "girl")
			{
				obj.GetComponent<CommanderBattleAI>().gameOver();
			}
			else
			{
				obj.GetComponent<CommanderBattleAI>().Hurt();
			}
			// This check runs after the branch above, so a girl hitbox also calls Hurt before
			// gameOver when isWithGirl isn't "girl".
			if (isGirl)
			{
				obj.GetComponent<CommanderBattleAI>().gameOver();
			}
		}
	}
}
