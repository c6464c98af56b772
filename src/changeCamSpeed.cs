/*
 * A component whose Start, Update and Main bodies are all empty.
 */
using UnityEngine;

[System.Serializable]
public class changeCamSpeed : MonoBehaviour {
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
	}

	public virtual void Main () {
	}
}
