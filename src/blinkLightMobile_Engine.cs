using UnityEngine;

[System.Serializable]
public class blinkLightMobile_Engine : MonoBehaviour
{
	
	public float duration = 1.0f;
	// Use this for initialization
	public virtual void Start () {
		
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		float phi = Time.time / duration * 2 * Mathf.PI;
		// Intensity swings from 0 to 1.6 once every duration seconds, starting at 1.6 when time is
		// 0.
		float amplitude = Mathf.Cos(phi) * 0.8f + 0.8f;
		GetComponent<Light>().intensity = amplitude;

	}
}
