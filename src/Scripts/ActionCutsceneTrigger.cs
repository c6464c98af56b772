/*
 * Trigger volume that starts the ActionCutscene on the main camera when the player enters or
 * leaves it, but only while currentPass is zero. Either path moves currentPass off zero.
 */
using UnityEngine;

[System.Serializable]
public class ActionCutsceneTrigger : MonoBehaviour
{
	public bool StartOrEnd = true;
	public int triggerOnPass = 1;
	public int currentPass;
	public int maxSpawn = 4;
	public GameObject MainCamera;
	
	
	
	public virtual void Start()
	{
		MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
	}
	public virtual void OnTriggerEnter(Collider theCollision)
	{
		
		if (theCollision.gameObject.tag == "Player")
		{
			if (StartOrEnd && currentPass == 0)
			{
				Debug.Log("In Action Cutscene Start!");
				((ActionCutscene)MainCamera.GetComponent(typeof(ActionCutscene))).TriggerCutscene();
				
				currentPass++;
			}
		}
		
	
	}
	public virtual void OnTriggerExit(Collider theCollision)
	{
		
		if (theCollision.gameObject.tag == "Player")
		{
			// Leaving the volume starts the cutscene only if entering did not, for example when
			// StartOrEnd is false.
			if (currentPass == 0)
			{
				((ActionCutscene)MainCamera.GetComponent(typeof(ActionCutscene))).TriggerCutscene();
				currentPass = 1;
			}
		}
	}
	public virtual void Main(){	}
}
