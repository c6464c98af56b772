/*
 * Every half second, starting at 0.2 s, measures the distance from this object to the
 * MainCamera-tagged object. Once that distance is under 0.8 units and the FOV differs from NewPOV,
 * it starts the camera's FOVController.ZoomTo. Fade is a separate coroutine that moves the main
 * camera's FOV one degree per frame toward NewPOV for about fadeTime seconds.
 */
using UnityEngine;
using System.Collections;

public class FOVChanger : MonoBehaviour {

	private bool fading; 
	private float originalFov; 
	private float currentFov; 
	
	public float NewPOV; 
	public float changeTime;
	public bool zoomInOrOut = true;
	
	public GameObject MainCamera; 
	public bool triggered;
	public float vdistance;
    
    // Use this for initialization
	public virtual void Start () {
		MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		InvokeRepeating("CheckDistance", 0.2f, 0.5f);
	}
	
	public virtual IEnumerator Fade(float fadeTime, bool fin, bool inorOut) {
	// A call made while a fade is already running returns at once, so two fades never step the FOV
	// against each other.
	if (fading) yield break;
 
	fading = true;
	float t = 0;
       
	while (t<1f) {
		t += Time.deltaTime/fadeTime;
		currentFov = Camera.main.fieldOfView;
		if(zoomInOrOut == true)
		{	
			if(currentFov <= NewPOV)
			{
				
			}else{
				Camera.main.fieldOfView -= 1; 
			}
		}else{
			if(currentFov >= NewPOV)
			{
			}else{
				Camera.main.fieldOfView += 1; 
			}
		}
		
		yield return null;
	}
	
	fading = false;
	// The one-degree steps can stop short of NewPOV or land past it when t reaches 1, so the value
	// is set exactly at the end.
	Camera.main.fieldOfView = NewPOV;
}
	
	public virtual void CheckDistance() {
		
		
		vdistance = Vector3.Distance(transform.position, MainCamera.transform.position);
		

		
		if(vdistance < 0.8f)
		{
			if(Camera.main.fieldOfView != NewPOV)
			{
	  			StartCoroutine(((FOVController)MainCamera.GetComponent("FOVController")).ZoomTo(changeTime, false, false, (int)NewPOV));
				
				if(Camera.main.fieldOfView == NewPOV)
				CancelInvoke("CheckDistance");
			}
		}
  		
	
	}
}
