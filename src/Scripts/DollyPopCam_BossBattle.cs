/*
 * Uses the same lerp-to-point logic as the other dolly cameras, driven by StopAndPopCam's left,
 * right and center-cover flags. It stays idle until ResetPosition snaps it to DollyPosition and
 * sets isActive, and it turns each frame to face LookAtThis. All motion stops while GGF.dying is
 * set.
 */
using System;
using UnityEngine;


	[Serializable]
	public class DollyPopCam_BossBattle : MonoBehaviour
	{
		public Transform DollyPosition;
		public Transform leftPoint;
		public Transform rightPoint;
		public Transform centerPoint;
		public Transform coverPoint;
		public float ldistance;
		public float cdistance;
		public float rdistance;
		public float cpdistance;
		public float SpeedBoost = 5;
		/// <summary>
		/// False after load, so Start only places the camera; Update does nothing until
		/// ResetPosition is called.
		/// </summary>
		public bool isActive = false;
		public Transform LookAtThis;
		public virtual void  Start ()
		{
			this.transform.position = DollyPosition.transform.position;
		}
		
		public virtual void  ResetPosition ()
		{

				this.transform.position = DollyPosition.transform.position;
				this.transform.rotation = DollyPosition.transform.rotation;
				isActive = true;
		

		}
		
		public virtual void  Update ()
		{
			if(isActive ==true && GGF.dying ==false)
				{
					this.transform.rotation = DollyPosition.transform.rotation;
					// LookAt sets the full rotation, so the final facing points at LookAtThis with
					// world up.
					this.transform.LookAt(LookAtThis.position);
					cpdistance = Vector3.Distance(this.transform.position, coverPoint.transform.position);
					cdistance = Vector3.Distance(this.transform.position, centerPoint.transform.position);
					
					ldistance = Vector3.Distance(this.transform.position, leftPoint.transform.position);
					rdistance = Vector3.Distance(this.transform.position, rightPoint.transform.position);
					// t = deltaTime*(PlayerSpeed+SpeedBoost)/distance gives a constant speed, and
					// the > 0 guards stop division by zero.
					if (StopAndPopCam.lcoverPressed == true && ldistance > 0)
						this.transform.position = Vector3.Lerp(this.transform.position, leftPoint.transform.position, Time.deltaTime * (GGF.PlayerSpeed + SpeedBoost) / ldistance);
					if (StopAndPopCam.rcoverPressed == true && rdistance > 0)
						this.transform.position = Vector3.Lerp(this.transform.position, rightPoint.transform.position, Time.deltaTime * (GGF.PlayerSpeed + SpeedBoost) / rdistance);
					if (StopAndPopCam.ccoverPressed == true && cpdistance > 0)
						this.transform.position = Vector3.Lerp(this.transform.position, coverPoint.transform.position, Time.deltaTime * (GGF.PlayerSpeed + SpeedBoost) / cpdistance);
					// Returns to center only when no flag is held, and stops within 0.01 units.
					if (StopAndPopCam.lcoverPressed == false && StopAndPopCam.rcoverPressed == false && StopAndPopCam.ccoverPressed == false && cdistance > 0.01f)
						this.transform.position = Vector3.Lerp(this.transform.position, centerPoint.transform.position, Time.deltaTime * (GGF.PlayerSpeed + SpeedBoost) / cdistance);
				}
		}
	}
