/*
 * Swings the local x scale between startRange and endRange on a sine of game time.
 */
using System;
using UnityEngine;


	[Serializable]
	public class ScaleThrobbing : MonoBehaviour
	{
		public float startRange = 0.9f;
		public float endRange = 1.0f;
		public float result;

		public virtual void  Start ()
		{
		}
		
		public virtual void  Update ()
		{

		// A range of 0.9 to 1.0 gives a half-span of 0.05 around 0.95; the period is 2π seconds.
		float num = (endRange - startRange)/2;
		float middlepoint = num + startRange;
		result = middlepoint + Mathf.Sin(Time.time) * num;
		float x = result;
		Vector3 v = this.transform.localScale;
		
		this.transform.localScale = v = new Vector3(x,  v.y,  v.z);
		}
	}
