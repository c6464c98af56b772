/*
 * Saves preferences through GGF.savePreferences once, when the object starts.
 */
using UnityEngine;

[System.Serializable]
public class SavePrefs : MonoBehaviour
{
	
	
	public virtual void Start()
	{
		
		GGF.savePreferences();
	}
	public virtual void Update()
	{
	}
	public virtual void Main(){	}
}
