/*
 * Turns this object every frame to face the object tagged MainCamera, as long as aactive is true.
 */
using UnityEngine;

[System.Serializable]
public class AlwaysRotatetowardCamera : MonoBehaviour
{
	public GameObject playerBox;
	public bool aactive;

	public AlwaysRotatetowardCamera()
	{
		aactive = true;
	}


	public virtual void Start()
	{
		playerBox = GameObject.FindGameObjectWithTag("MainCamera");

	}
	public virtual void Update()
	{
		if (aactive)
		{
			// Gives the direction from this object to the camera, and LookRotation points forward
			// along it.
			var targetPoint =  (playerBox.transform.position - transform.position);
			var targetRotation = Quaternion.LookRotation(targetPoint);
			transform.rotation = targetRotation;
		}

	}
	public virtual void Main(){	}
}
