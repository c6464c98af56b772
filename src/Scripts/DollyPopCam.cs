/*
 * Moves a camera rig between center, left, right and cover points from the static StopAndPopCam
 * cover flags, then adds a vertical sine bob. Start, unless Bypass is set, snaps to DollyPosition,
 * reads PlayerSpeed from its StopAndPopPath and resets to centerPoint. Bypass halts all Update
 * work; ExplosionByPass sets it and starts shaking, which pins the rig to centerPoint until the
 * shakeCam intensity falls to zero and then clears Bypass. Update sets hzb and vzb to nonzero
 * defaults each frame, and any held cover flag or a WPtype other than "n" zeroes them, which turns
 * the bob off.
 */
using System;
using UnityEngine;


	[Serializable]
	public class DollyPopCam : MonoBehaviour
	{
		public Transform DollyPosition;
		public float PlayerSpeed;
		public Transform leftPoint;
		public Transform rightPoint;
		public Transform centerPoint;
		public Transform coverPoint;
		public float ldistance;
		public float cdistance;
		public float rdistance;
		public float cpdistance;
		public float SpeedBoosts = 7;
		public float DodgeSpeedr = 7;
		public bool Bypass;

		public float bobbingSpeedy;
		public float bobbingAmounty = 0.04f;
		public float midpointy = 0.2f;
		public float hzb = 0.5f;
		public float vzb = 0.2f;
		public float totalAxes;
		public float translateChange;
		/// <summary>
		/// When true, Update still moves between points but skips the whole bobbing block.
		/// </summary>
		public bool bypasscompletely = false;

		/// <summary>
		/// Phase of the bob in radians, kept below 2π and reset to 0 whenever bobbing is off.
		/// </summary>
		private float timer;
		public virtual void  Start ()
		{
			if(Bypass ==false)
			{
			this.transform.position = DollyPosition.transform.position;
			PlayerSpeed = ((StopAndPopPath)DollyPosition.GetComponent(typeof(StopAndPopPath))).getPlayerSpeed();
			ResetPosition();
			}
		}
		
		public virtual void  ResetPosition ()
		{
				this.transform.position = DollyPosition.transform.position;
				this.transform.rotation = DollyPosition.transform.rotation;
				// Ends at centerPoint's position and rotation, so the DollyPosition pose set just
				// above is replaced at once.
				ResetToCenter();
		

		}
		public virtual void  ResetToCenter ()
		{
			this.transform.position = centerPoint.transform.position;
			this.transform.rotation = centerPoint.transform.rotation;
		
		}
		public virtual void  ByPass (bool bypass)
		{
			Bypass = bypass;

		}
		/// <summary>
		/// Needs a shakeCam component on the same object. Each call either pins the position or
		/// clears Bypass, so Update resumes only on the call after intensity reaches zero.
		/// </summary>
		public virtual void shaking()
		{
		if(((shakeCam)this.gameObject.GetComponent(typeof(shakeCam))).getIntensity()>0)
			this.transform.position = centerPoint.transform.position;
			else{
				Bypass =false;
			}
		}
		public virtual void ExplosionByPass(bool bypassthis)
		{
			if(bypassthis)
				{
				this.Bypass = true;
				StartCoroutine("shaking");
				


				}
				
				else{
				this.Bypass = false;
				// Turning the bypass off restores centerPoint's rotation and leaves position for
				// Update to ease back.
				this.transform.rotation = centerPoint.transform.rotation;
				}


		
		}
		public virtual void  BumpMe (bool leftRight)
		{			

				if(leftRight)
				{
				this.transform.position = centerPoint.transform.position;

				}
				else{
					this.transform.position = centerPoint.transform.position;
				}		

		}
		public virtual void  Update ()
		{

		hzb = 0.5f;
		vzb = 0.2f;

			if(Bypass ==false && GGF.dying ==false)
				{
					this.transform.rotation = DollyPosition.transform.rotation;
					cpdistance = Vector3.Distance(this.transform.position, coverPoint.transform.position);
					cdistance = Vector3.Distance(this.transform.position, centerPoint.transform.position);
					
					ldistance = Vector3.Distance(this.transform.position, leftPoint.transform.position);
					rdistance = Vector3.Distance(this.transform.position, rightPoint.transform.position);
					// Speed 9 over distance gives a constant 9 units per second: at deltaTime 0.02
					// and distance 3, t = 0.06, which is a 0.18-unit step.
					if (StopAndPopCam.lcoverPressed == true && ldistance > 0)
						{
							hzb = 0;
							vzb = 0;
							this.transform.position = Vector3.Lerp(this.transform.position, leftPoint.transform.position, Time.deltaTime * 9 / ldistance);
						}
					if (StopAndPopCam.rcoverPressed == true)
						{

							hzb = 0;
							vzb = 0;
							if(rdistance >0)
							this.transform.position = Vector3.Lerp(this.transform.position, rightPoint.transform.position,Time.deltaTime * 9/ rdistance);
						}
					if (StopAndPopCam.ccoverPressed == true)
						{
						hzb = 0;
						vzb = 0;
							// The c and q flags both ease toward coverPoint at the same rate.
							if(cpdistance >0)
							this.transform.position = Vector3.Lerp(this.transform.position, coverPoint.transform.position, Time.deltaTime * 9 / cpdistance);
						}
					if (StopAndPopCam.qcoverPressed == true)
						{
						hzb = 0;
						vzb = 0;
							if(cpdistance >0)
							this.transform.position = Vector3.Lerp(this.transform.position, coverPoint.transform.position, Time.deltaTime * 9 / cpdistance);
						}						
					// Only the following if/else depends on this four-flag test; an exactly zero
					// distance snaps onto centerPoint. The WPtype check below runs every frame.
					if (StopAndPopCam.lcoverPressed == false && StopAndPopCam.rcoverPressed == false && StopAndPopCam.ccoverPressed == false && StopAndPopCam.qcoverPressed == false)
						if( cdistance >0)
						this.transform.position = Vector3.Lerp(this.transform.position, centerPoint.transform.position, Time.deltaTime * 10 / cdistance);
						else
						this.transform.position = centerPoint.transform.position;





						if(StopAndPopPath.WPtype !="n")
						{

							hzb = 0;
							vzb = 0;

						}					
				if(bypasscompletely !=true)					
				{					
					float waveslice =0;

					// timer advances by bobbingSpeedy per frame, not per second, so the bob rate
					// follows frame rate. It wraps by subtracting 2π.
					if (Mathf.Abs(hzb) == 0 && Mathf.Abs(vzb) == 0)
					{
						timer = 0;
					}
					else
					{
						waveslice = Mathf.Sin(timer);
						timer = timer + bobbingSpeedy;
						if (timer > Mathf.PI * 2)
						{
							timer = timer - (Mathf.PI * 2);
						}
					}
					// Example: hzb 0.5 and vzb 0.2 give totalAxes 0.7. With waveslice 1 and
					// bobbingAmounty 0.04 the offset is 0.028, so local y becomes centerPoint's y
					// + 0.2 + 0.028.
					if (waveslice != 0)
					{
						translateChange = waveslice * bobbingAmounty;
						totalAxes = Mathf.Abs(hzb) + Mathf.Abs(vzb);
						totalAxes = Mathf.Clamp(totalAxes, 0.0f, 1.0f);
						translateChange = totalAxes * translateChange;
						float y = centerPoint.transform.position.y+ midpointy + translateChange;
						Vector3 v = this.transform.localPosition;
						
						this.transform.localPosition = v = new Vector3(v.x,  y,  v.z);
						
					}
					else if(StopAndPopPath.WPtype =="n")
					{
						// With no bob this frame, an "n" waypoint holds y at centerPoint's y plus
						// midpointy. Other waypoint types leave y where the lerp put it.
						float y = centerPoint.transform.position.y+ midpointy;
						Vector3 v = this.transform.localPosition;
						
						this.transform.localPosition = v = new Vector3(v.x,  y,  v.z);
					}
				}


				}
		}
	}
