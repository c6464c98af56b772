/*
 * Reacts only to colliders tagged Player, acting on the camera and dolly that Start finds by tag.
 * EnterType 0 or 2 switches off camera movement, menu and gun components and starts the camera's
 * cutscene; type 2 also stops the dolly's StopAndPopPath. EnterType 1 fades the camera out, waits
 * one second and loads the scene named by LevelName.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LevelEnder : MonoBehaviour 
{
	
	public GameObject playerItem;
	public int NodeTrigger;
	public int EnterType = 0;
	public string LevelName;
	public GameObject Dolly;

	public void Start () 
	{
		// Both lookups replace any Inspector values, so objects tagged Dolly and MainCamera must
		// exist when Start runs.
		Dolly            = GameObject.FindGameObjectWithTag("Dolly");
		playerItem       = GameObject.FindGameObjectWithTag("MainCamera");
	}

	public IEnumerator OnTriggerEnter (Collider theCollision) 
	{
		if (theCollision.gameObject.tag == "Player") {
			if(EnterType == 0 && playerItem)
			{
				playerItem.gameObject.GetComponent<moveCarJavascript>().enabled = false;
				playerItem.gameObject.GetComponent<MainMenu>().enabled        = false;
				playerItem.gameObject.GetComponent<PathCam>().enabled         = false;
				playerItem.gameObject.GetComponent<ActionCutscene>().TriggerCutscene();
	            playerItem.gameObject.GetComponent<Gun>().enabled = false;
			}

			if(EnterType == 2)
			{
				playerItem.gameObject.GetComponent<Gun>().enabled = false;
				Dolly.gameObject.GetComponent<StopAndPopPath>().enabled = false;
				playerItem.gameObject.GetComponent<MainMenu>().enabled        = false;
				playerItem.gameObject.GetComponent<DollyPopCam>().enabled     = false;
				playerItem.gameObject.GetComponent<StopAndPopCam>().enabled   = false;
				playerItem.gameObject.GetComponent<ActionCutscene>().TriggerCutscene();
			}

			if(EnterType == 1)
			{
				playerItem.GetComponent<CameraFader>().FadeOut();
				// Because OnTriggerEnter returns IEnumerator, Unity runs it as a coroutine, so
				// this wait delays the load until the fade has run.
				yield return new WaitForSeconds(1);		
				Debug.Log(" Exiting Level " + LevelName );	
				Application.LoadLevel(LevelName );
			}
		}
	}
}
