/*
 * Shows time counted while activated as minutes and seconds. The timer pauses but is not reset
 * when the display is switched off.
 */
using UnityEngine;

[System.Serializable]
public class showTimeElapsed : MonoBehaviour{ 
	public float timer;
	public bool activated;
	
	public showTimeElapsed (){
	}

	public virtual void Update (){
		if (activated){
			timer += Time.deltaTime;
			// For example, 125 seconds shows as "minutes:02  seconds:05".
			string temp = Mathf.Floor(timer / 60).ToString("00");
			string temp2 = Mathf.Floor(timer % 60).ToString("00");
			GetComponent<GUIText>().text = (("minutes:" + temp) + "  seconds:") + temp2;
		}
		else{
			GetComponent<GUIText>().text = string.Empty;
		}
	}

	public virtual void Main (){
	}
}
