/*
 * Each frame, unless GGF.dying is set, copies DollyPosition's rotation and glides the object
 * toward leftPoint or rightPoint while the matching CarCam cover flag is held, or back to
 * centerPoint when neither is held. Start snaps the position to DollyPosition, and ResetPosition
 * snaps both position and rotation.
 */
using System;
using UnityEngine;


	[Serializable]
	public class DollyCam : MonoBehaviour
	{
		public Transform DollyPosition;
		public Transform leftPoint;
		public Transform rightPoint;
		public Transform centerPoint;
		public float ldistance;
		public float cdistance;
		public float rdistance;
		public float SpeedBoost = 5;

		public virtual void  Start ()
		{
			this.transform.position = DollyPosition.transform.position;
		}
		
		public virtual void  ResetPosition ()
		{


				this.transform.position = DollyPosition.transform.position;
				this.transform.rotation = DollyPosition.transform.rotation;
		


		}
		
		public virtual void  Update ()
		{
			if(GGF.dying ==false)
				{
					this.transform.rotation = DollyPosition.transform.rotation;
					cdistance = Vector3.Distance(this.transform.position, centerPoint.transform.position);
					
					ldistance = Vector3.Distance(this.transform.position, leftPoint.transform.position);
					rdistance = Vector3.Distance(this.transform.position, rightPoint.transform.position);
					// Lerp with t = deltaTime*(PlayerSpeed+SpeedBoost)/distance moves at a fixed
					// speed in units per second. With speed 5+5, deltaTime 0.02 and distance 2, t
					// = 0.1, which is a 0.2-unit step; Lerp clamps t at 1, so the object lands on
					// the point. The distance test avoids dividing by zero.
					if (CarCam.lcoverPressed == true && ldistance > 0)
					this.transform.position = Vector3.Lerp(this.transform.position, leftPoint.transform.position, Time.deltaTime * (GGF.PlayerSpeed + SpeedBoost) / ldistance);
					if (CarCam.rcoverPressed == true && rdistance > 0)
						this.transform.position = Vector3.Lerp(this.transform.position, rightPoint.transform.position, Time.deltaTime * (GGF.PlayerSpeed + SpeedBoost) / rdistance);
					// Centering stops once the object is within 0.1 units. If both flags are held,
					// both lerps run in the same frame.
					if (CarCam.lcoverPressed == false && CarCam.rcoverPressed == false && cdistance > 0.1f)
						this.transform.position = Vector3.Lerp(this.transform.position, centerPoint.transform.position, Time.deltaTime * (GGF.PlayerSpeed + SpeedBoost) / cdistance);
				}
		}
	}
