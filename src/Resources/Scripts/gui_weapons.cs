/*
 * Keeps this object fixed in the main camera's view on every physics step.
 */
using UnityEngine;

[System.Serializable]
public class gui_weapons : MonoBehaviour{ 
	GameObject MainCamera;
	public Vector3 v3Pos;

	public gui_weapons (){
		// x and y are viewport fractions of the screen; z is the distance in world units in front
		// of the camera.
		v3Pos = new Vector3(0.7f, 0.8f, 0.9f);
	}

	public virtual void Awake (){
		MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
	}

	public virtual void Start (){
	}

	public virtual void FixedUpdate (){
		this.transform.position = this.MainCamera.gameObject.GetComponent<Camera>().ViewportToWorldPoint(v3Pos);
	}

	public virtual void Main (){
	}
}
