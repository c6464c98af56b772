using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
/// <summary>
/// A manual navigation ai.
/// </summary>
[System.Serializable]
public class GirlAI : MonoBehaviour 
{
	public string DeathAnimation="death";//the plalyback on dead
			
	public int mySpeed = 5;					//move speed
	
	
	//private vars dynamic updateable in engine
	private int CoverType;			//which cover are we looking for, left or right?
	private int RunorStrafe;		//if we are not covering do we 
		
	private Transform TargetWaypoint;		//the 'to point' lerped from the last
	private Transform oldWayPoint;			//wait. don't forget
	private Transform wayPointGroup;		//all our possible way points to look at as a GameObject Template
	private GameObject[] dynamicPoints;		//all our way points to store to memory here
	private int oldCover;					//did I just use that one?

	private string waypointName;			//the name of the waypoint we are at, typing
	private string myPosition;				//draggon guys idle animations are here
	public string ani;				//the idle type "idle" for stand "thinker", for sit
	
	
	//we need the spawns too

	private Vector3 spawnPos;				//where do i go when i die.

	public float deathOffset;				//if there is an animation offset then this is it.
	public Transform spawnPoint;			//the waypoints of the ai to define
	public GameObject[] spawnPoints;		//the actual array points
	public Transform spawnPointGroup;		//group all the waypoints under this, template for the children

	public int currentPoint = 0;			//this is the waypoint #
	
	public GameObject MyTarget;				//i am targeting, don't looky look at me.
	
	
	private GState gState;					//my goal	
	public bool working;			//this just keeps us from doing anything if the angle has been changed.
	/// <summary>
	/// Follows the path; the Lerp factor deltaTime*mySpeed/Dist moves about mySpeed units per
	/// second. With speed 5 at 60 fps that is 0.083 units per frame. Lerp clamps at 1, so the last
	/// step lands exactly on the point.
	/// </summary>
	public virtual void  movespawn (){
		this.gameObject.GetComponent<Animation>().Play ("run");	//off and away we go. faster.
		
		//to, from
		float Dist = Vector3.Distance(transform.position, TargetWaypoint.transform.position);
		
		if(Dist > 0){
		transform.position = Vector3.Lerp(transform.position, TargetWaypoint.transform.position, Time.deltaTime * mySpeed /  Dist);
		
		
		Vector3 Direction = TargetWaypoint.transform.position - transform.position;		//find my heading
		// LookRotation needs a non-zero vector; once the position matches, the heading is kept.
		if(Direction != Vector3.zero){		//landed on it: keep my heading
		Quaternion newRotation = Quaternion.LookRotation(TargetWaypoint.transform.position  - transform.position);		//find the reletive 
		transform.rotation = newRotation;		//turn and travel
		}
		
		}else {
		
			// Arrived, so take the next path point.
			spawnPath();
		}
		
		working = false;		//done, continue
	}

	public virtual void  killme (){//bazooka killed me

		gState = GState.Die;
		working = false;	//fell through floor
	}	
	
	/// <summary>
	/// MoveTo makes Update stop the typing coroutine, so it cannot set the state back to Type.
	/// </summary>
	public virtual void  Run (){

		gState = GState.MoveTo;
		working = false;
	}	
		
    /// <summary>
    /// Plays typing and sets Type again, so this loops until another state is set.
    /// </summary>
    public virtual IEnumerator idle ()
	{
		//only wake up if threater is around		
		//post end battle
		
		this.gameObject.GetComponent<Animation>().Play("typing");
		yield return new WaitForSeconds(GetComponent<Animation>()["typing"].length);	

		
		
		gState = GState.Type;
		working = false;
    }

	//the graphics in this case
	//the removal from level is mesh off now

	public virtual IEnumerator  die (){
		
		GetComponent<Animation>().Play("death");
		yield return new WaitForSeconds(GetComponent<Animation>()["death"].length);
		//make sure not to interupt
		gState = GState.DoNothing;
		working = false;
	}//death


	/// <summary>
	/// Past the last point TargetWaypoint stays on the final point; the next movespawn then finds
	/// Dist 0 and comes back here, which ends in DoNothing.
	/// </summary>
	public virtual void  spawnPath (){
		
		
		if(currentPoint < spawnPoints.Length){
			currentPoint += 1;		
			//just stand here.
		
			if(currentPoint == spawnPoints.Length)
			currentPoint = spawnPoints.Length;
			else
			TargetWaypoint = spawnPoints[currentPoint].transform;	
		}else {
			gState = GState.DoNothing;
			working = false;
		}
	}	
		
	/// <summary>
	/// Same speed rule as movespawn; stops for good on arrival.
	/// </summary>
	public virtual void  moveTo (){
		
		float Dist = Vector3.Distance(transform.position, TargetWaypoint.transform.position);
		
		
		if(Dist > 0){
			
		transform.position = Vector3.Lerp(transform.position, TargetWaypoint.transform.position, Time.deltaTime * mySpeed / Dist);
		
		}else{
		
		
		gState = GState.DoNothing;
		
		}//distance
		
		working = false;
		
	}
	
	public virtual void  Start (){
		
		gState = GState.Type;
		working = false;
		
		spawnPoints = new GameObject[spawnPoint.GetChildCount()];
		
		
		//now spawns
		spawnPoints = new GameObject[spawnPoint.GetChildCount()];
		int count=0;	
		foreach (Transform child in spawnPoint)
		{				
			if(count < spawnPoint.GetChildCount()){		//check if child count is same a array # of pointsElse is out or array

				spawnPoints[count] = child.gameObject;
				count++;
			}
			
		}
		
		// Path order follows child names, compared as text: "P10" sorts before "P2", so pad
		// numbers.
		Array.Sort(spawnPoints, delegate(GameObject g1, GameObject g2)
		{
  			return string.Compare(g1.name, g2.name); 
		});
		
		// spawnPoint must have at least one child.
		TargetWaypoint = spawnPoints[0].transform;
		
	}//sarr
	
	/// <summary>
	/// working holds a state until its handler clears it; coroutine states keep it set until they
	/// finish, so a state is not started again every frame.
	/// </summary>
	public virtual void  Update (){
		//now our tacti-car-cal start
		//ok here is something - if we are already working it means we did not need a change to happen
		//so why continue, why indeed why do this work again?
		
		if(!working){
			working = true;
			switch(gState){
			
			
			
			case GState.FindCover:
				StartCoroutine ("firstCover");
				break;
			
				
				case GState.MoveTo:
					StopAllCoroutines();
					movespawn();
				break;
				
				case GState.Type:
				    StartCoroutine ("idle");
					break;
				
				// Stops idle first so its end cannot overwrite Die.
				case GState.Die:
					StopAllCoroutines();	//make sure not to muddy behaviorstates
					StartCoroutine(die());
				break;
				
				case GState.DoNothing:
				break;
			}
		}
	}
	
	public virtual void  Main (){
	}
}
