/*
 * Turns a group of renderers under Area off or on together. Start collects the direct children of
 * Area and, for each enabled Renderer, that child's object; Off waits two seconds, then disables
 * every Renderer on those objects, and On enables them. startOff runs Off at startup.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class AreaRenderSwitch : MonoBehaviour {
	
	public bool startOff;
	
	public bool OnHitTurnOn;
	public bool OnHitTurnOff;
	
	public GameObject[] AllObjects;
	public GameObject[] AllRenderedObject;
	public Transform Area;
	
	public bool triggered;
	
	public virtual void Start () {
		var renderedObjectCount = 0;
		
		// Sized to the direct child count; the first pass stores each child here and counts
		// enabled renderers so that AllObjects can be sized exactly.
		AllRenderedObject = new GameObject[Area.GetChildCount()];

		var i = 0;
		var i2 = 0;
		foreach (Transform child in Area.transform)
		{
			if (i2 < Area.GetChildCount()){
				// check to see if the sub object has a renderer on it
				foreach (Renderer myrenderer in child.GetComponents(typeof(Renderer))){
					// if it does AND it's enabled then it's REALLY TRUE
					if (myrenderer.enabled == true) renderedObjectCount +=1;
				}
				AllRenderedObject[i2] = child.gameObject;
				
				i2 +=1;
			}
		} 
		
		AllObjects = new GameObject[renderedObjectCount];
		i2 = 0;
		foreach (Transform child in Area.transform)
		{
			if (i2 < Area.GetChildCount()){
				foreach (Renderer myrenderer in child.GetComponents(typeof(Renderer))){
					// if it does AND it's enabled then it's REALLY TRUE
					if (myrenderer.enabled == true) {
						// A child with two enabled renderers is stored twice, so On and Off visit
						// it twice.
						AllObjects[i] = myrenderer.gameObject;
						i +=1;
					}
				}
				i2 +=1;
			}

		} 
		
		if (startOff) StartCoroutine(Off());
	}

	public virtual void Update () {
	
	}
	
	public virtual IEnumerator Off() {
		yield return new WaitForSeconds(2.0f);
		
		for (var i = 0; i < AllObjects.Length; i++) {
			foreach (Renderer renderer in AllObjects[i].GetComponents(typeof(Renderer))){
				renderer.enabled = false;	
			}
		}
	}
	
	public virtual void On () {
		for (var i = 0; i < AllObjects.Length; i++) {
				
			foreach (Renderer renderer in AllObjects[i].GetComponents(typeof(Renderer))){
				renderer.enabled = true;	
			}
		}
	
	}
	
	
	
	public virtual void OnTriggerEnter (Collider theCollider) {
		if(theCollider.gameObject.tag == "Player") {
			// triggered latches, so only the first Player entry acts; with both flags set, the
			// renderers turn on at once and off two seconds later.
			if (!triggered) {
				if (OnHitTurnOn) On();
				if (OnHitTurnOff) StartCoroutine(Off());
				triggered = true;
			
			}
		
		}
	}
	
	public virtual void Main () {
	}
}
