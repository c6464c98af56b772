/*
 * Shows the current GGF checkpoint on this object's GUIText while activated, and clears the text
 * otherwise.
 */
using UnityEngine;

[System.Serializable]
public class showDebugIngo : MonoBehaviour{ 
	public bool activated;
	
	public showDebugIngo (){
	}

	public virtual void Update (){
		if (activated){
			GetComponent<GUIText>().text = ("Current CheckPoint: " + GGF.CheckPoint);
		}
		else{
			GetComponent<GUIText>().text = string.Empty;
		}
	}

	public virtual void Main (){
	}
}
