/*
 * Hit box for a lasercleaner that ignores hits while AmIHurt reports true. An explosion or
 * instant-death hit calls death(1) and a player bullet calls death(2), each only while not yet
 * triggered; reset and disable let other code re-arm it or switch it off.
 */
using System;
using UnityEngine;

[Serializable]
public class laserCleanerHitbox : MonoBehaviour
{
	public Transform obj;

	public bool triggered;

	public laserCleanerHitbox()
	{
	}

	public virtual void reset()
	{
		gameObject.GetComponent<Renderer>().enabled = true;
		triggered = false;
	}

	public virtual void disable()
	{
		gameObject.GetComponent<Renderer>().enabled = false;
		triggered = true;
	}

	public virtual void OnCollisionEnter(Collision theCollision)
	{
		if (!((lasercleaner)obj.GetComponent(typeof(lasercleaner))).AmIHurt())
		{
			if (theCollision.gameObject.tag == "EXPLODER" || theCollision.gameObject.tag == "InstantDeath")
			{
				if (!triggered)
				{
					triggered = true;
					((lasercleaner)obj.gameObject.GetComponent(typeof(lasercleaner))).death(1);
				}

				// The renderer is hidden on every such hit, even after triggered is set.
				gameObject.GetComponent<Renderer>().enabled = false;
			}

			if (theCollision.gameObject.tag == "PBullet" && !triggered)
			{
				triggered = true;
				((lasercleaner)obj.gameObject.GetComponent(typeof(lasercleaner))).death(2);
				gameObject.GetComponent<Renderer>().enabled = false;
			}

		}
	}
}
