/*
 * Keeps its GameObject alive across level loads.
 */
using UnityEngine;

[System.Serializable]
public class LoadAds : MonoBehaviour{ 
	
	public LoadAds (){
	}

	public virtual void Start (){
	}

	public virtual void Awake (){
		Object.DontDestroyOnLoad(this.transform.gameObject);
	}

	public virtual void Main (){
	}
}
