/*
 * Shows the mouse position in screen pixels on this object's GUIText every frame, for example "120
 * X 45 Y ".
 */
using UnityEngine;

[System.Serializable]
public class debugInfo : MonoBehaviour{ 
	
	public debugInfo (){
	}

	public virtual void Start (){
	}

	public virtual void Update (){
		GUIText gt = this.GetComponent<GUIText>();
		string text = string.Empty;
		text += Input.mousePosition.x + " X ";
		text += Input.mousePosition.y + " Y ";
		gt.text = text;
	}

	public virtual void Main (){
	}
}
