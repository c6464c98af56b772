using UnityEngine;

/// <summary>
/// Start and Update have empty bodies, so this behaviour does no work.
/// </summary>
public class Stage01Director : MonoBehaviour {
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
	
}
