/*
 * Shakes shakePoint, which is found by the "shakeCam" tag if it is unset, by jittering its
 * position and rotation around a saved origin. Intensity drops by a fixed amount each frame. Shake
 * starts a one-off shake. When the intensity runs out, the pose is restored and this object's
 * DollyPopCam is reset to centre. If continious is set instead, the shake restarts from the stored
 * intensity.
 */
using UnityEngine;

[System.Serializable]
public class shakeCam : MonoBehaviour 
{

	public Vector3 originPosition;
    public Quaternion originRotation;
    public float shake_decay;
    public float shake_intensity;
    public float shake_i;
    public float shake_d;
	public bool continious;
	public GameObject shakePoint;
	public bool fired;
	
	public virtual void Awake()
	{
		if (shakePoint == null)
			shakePoint = GameObject.FindGameObjectWithTag("shakeCam");
	}
	
    public virtual void Start ()
	{
		shake_i = shake_intensity;
		shake_d = shake_decay;
		originPosition = shakePoint.transform.position;
        originRotation = shakePoint.transform.rotation;
	}
	
	public virtual float getIntensity()
	{
		return shake_i;
	}
	
	public virtual void Update()
	{
		bool resetit = true;
		if(shake_i > 0)
        {
            // The offset is a random point within a sphere of radius shake_i.
            shakePoint.transform.position = originPosition + Random.insideUnitSphere * shake_i;
            // Each quaternion component gets noise of up to 0.2 × shake_i added directly.
            shakePoint.transform.rotation = new Quaternion(
                originRotation.x + Random.Range(-shake_i, shake_i) * 0.2f,
                originRotation.y + Random.Range(-shake_i, shake_i) * 0.2f,
                originRotation.z + Random.Range(-shake_i, shake_i) * 0.2f,
                originRotation.w + Random.Range(-shake_i, shake_i) * 0.2f);
            // Decay is applied per frame, not per second. For example, intensity 0.5 with decay
            // 0.05 lasts 10 frames at any frame rate.
            shake_i -= shake_d;
        }
        else if (continious)
        {
            shakePoint.transform.position = originPosition;
            shakePoint.transform.rotation = originRotation;
            shake_d = shake_decay;
            shake_i = shake_intensity;
        }
		else if(fired == resetit)
		{
			fired = false;
			shakePoint.transform.position = originPosition;
            shakePoint.transform.rotation = originRotation;
			shake_i = 0;
			((DollyPopCam)gameObject.GetComponent(typeof(DollyPopCam))).ResetToCenter();
		}
	}
	
	public virtual void Shake(float amount, float decay)
    {
		fired = true;
		// The origin is recaptured on every call, so a shake started during another shake centres
		// on the displaced pose.
		originPosition = shakePoint.transform.position;
        originRotation = shakePoint.transform.rotation;
        shake_intensity = amount;
        shake_d = decay;
        shake_i = amount;
        shake_decay = decay;
    }
}
