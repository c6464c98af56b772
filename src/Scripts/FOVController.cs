/*
 * Drives Camera.main's field of view. Shoot briefly narrows it as a kick and then restores
 * currentFOV, while ZoomTo steps currentFOV toward a target. The fading flag keeps the two
 * coroutines from overlapping, and ZoomTo clears allowShooting while it runs so Shoot does
 * nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;


	[Serializable]
	public class FOVController : MonoBehaviour
	{
		public int originalFov = 55;
		public int currentFOV;
		private bool fading = false;

		public bool allowShooting = true;
		/// <summary>
		/// Over 0.1 s, t climbs to 1 and each frame subtracts t/5. At 60 fps t goes 0.17, 0.33 up
		/// to 1.0, about 0.7 degrees in total, before snapping back to currentFOV.
		/// </summary>
		public virtual IEnumerator  Shoot ()
		{
			if (allowShooting == true)
			{
			var fin = false;
			if (fading)
				yield break;
			fading = true;
			float t = 0;
			while (t < 1.0f)
				{
					t += Time.deltaTime / 0.1f;
					Camera.main.fieldOfView = Camera.main.fieldOfView - (t / 5);			
					yield return null;
		
				}
			Camera.main.fieldOfView = currentFOV;

			fading = false;
		}	
		}
		public virtual void  Reset ()
		{

			Camera.main.fieldOfView = originalFov;

	
		}
		
		/// <summary>
		/// First waits for any running Shoot. It then changes currentFOV one degree per frame
		/// toward NewPOV for fadeTime seconds and snaps to NewPOV.
		/// </summary>
		public virtual IEnumerator  ZoomTo (float fadeTime, bool fin, bool inorOut, int NewPOV)
		{	

			allowShooting = false;

			while (fading)
				yield return null;
			fading = true;
			float t = 0;
			while (t < 1.00f)
				{
				
					t += Time.deltaTime / fadeTime;

					if(currentFOV < NewPOV)
						{
						currentFOV= currentFOV+1;
						Camera.main.fieldOfView = currentFOV;
						}
					else if(currentFOV > NewPOV)
						{
						currentFOV = currentFOV-1;
						Camera.main.fieldOfView = currentFOV;
						}
					else
						{
						currentFOV = NewPOV;
						}					
					

					yield return null;
				}
					
				
					fading = false;
					currentFOV = NewPOV;
					Camera.main.fieldOfView = currentFOV;
					allowShooting = true;
		
		}
		public virtual void  Start ()
		{

		// Starts from the camera's editor FOV, truncated to an int.
		originalFov = (int)Camera.main.fieldOfView;
		currentFOV  = originalFov;
	
		}
		
		public virtual void  Update ()
		{
	
		}
	}
