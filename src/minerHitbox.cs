/*
 * Passes hits to the MineWorkerNPC on obj: EXPLODER or PBullet contacts call death when enemyType
 * is 1 or start Duck when it is 3, and cadaver contacts always call death.
 */
using UnityEngine;

public class minerHitbox : MonoBehaviour {
		
	public Transform obj;
	public int deathType = 1;
	public int enemyType = 1;
	
	public virtual void OnCollisionEnter(Collision theCollision) {
		if (theCollision.gameObject.tag == "EXPLODER" || theCollision.gameObject.tag == "PBullet") {
			if (enemyType == 1) ((MineWorkerNPC)obj.gameObject.GetComponent(typeof(MineWorkerNPC))).death(deathType);
			if (enemyType == 3) StartCoroutine(((MineWorkerNPC)obj.gameObject.GetComponent(typeof(MineWorkerNPC))).Duck());
		}		
		
		if (theCollision.gameObject.tag == "cadaver") ((MineWorkerNPC)obj.gameObject.GetComponent(typeof(MineWorkerNPC))).death(deathType);
	}
}
