using UnityEngine;

/// <summary>
/// Final door sequence = a few waves ending in a countdown that opens another part of the level
/// </summary>
[System.Serializable]
public class FinalDoorSequence : MonoBehaviour 
{
	/// <summary>
	/// Each element needs an AdvancedSpawnerTether component; Count reads it on every tick.
	/// </summary>
	public GameObject[] BattleSequences;

	public int CurrentSequence = 0;

	public GameObject GPlayer;				//player.
	public bool triggered = false;			//only trigger it once at activate door	
	public bool finished = false;			//and once at the end
	public GameObject Playr;				//player safety
	public GameObject Dolly;				//dolly to set on again at the end
	public GameObject Girl;					//bag guy to unleash


	//simple time countdown
    int restSeconds = 0;
    int roundedRestSeconds = 0;
	
	int displaySeconds = 0;
	int displayMinutes = 0;
   public string text = null;
   /// <summary>
   /// Counted down once per second; 90 shows as 01:30.
   /// </summary>
   public int secs = 90;                  //seconds to count down,also is the length of the time song
	
	public GUIStyle tistyle;				//just shows up the time
	public GUIStyle tistyle2;
	
	public float timer = 0; 
	public int sec = 0;
	
	public int spawn = 0;
	public AudioClip dooropenSfx;
	public AudioClip GirlHelp;
	
	public virtual void  Start (){
		
		GPlayer = GameObject.FindGameObjectWithTag("MainCamera");
		Playr = GameObject.FindGameObjectWithTag("Player");
		Dolly = GameObject.FindGameObjectWithTag("Dolly");
		
	}//start

	public virtual void  Update (){


		if(triggered && !finished){
		Count();	
		
		
		//display clock
		displaySeconds = secs % 60;
		displayMinutes = secs / 60;
		//time based visual countdown
		text = string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds);
		
		}
		
    }//upd

    //just a countdown for the battle .
	public virtual void  Count (){
		spawn= 0;
	
		timer += Time.deltaTime;
		
			// Runs once per whole second; timer is reset to 0, not reduced by 1, so the leftover
			// fraction of each second is dropped.
			if(timer >= 1){
				
				// Wraps the wave index so waves start again from the first when all have been
				// used.
				if(CurrentSequence > BattleSequences.Length - 1)CurrentSequence = 0;
			
			//check if enemies are alive
				for(int x = 0; x < BattleSequences.Length; x++){
				
				if(((AdvancedSpawnerTether)BattleSequences[x].GetComponent(typeof(AdvancedSpawnerTether))).IsRunning())
					spawn += 1;
				
				//try to be smart about trigger here
				}
				
					// The next wave starts only when no spawner is running.
					if(spawn == 0){

						((AdvancedSpawnerTether)BattleSequences[CurrentSequence].GetComponent(typeof(AdvancedSpawnerTether))).RemoteTrigger();
						CurrentSequence+=1;
						spawn = 1;
					}
				
		
				
					// Checked before the decrement: with secs 90, the help clip plays on tick 46
					// and DoEnd runs on tick 90.
					if(secs == 45){
	
					GetComponent<AudioSource>().PlayOneShot (GirlHelp);
					}
				
				if(secs == 1){
					
					DoEnd();
				
				}
				
				sec+=1;
				secs-=1;
				
				if(secs <0)secs = 0;
			
				timer = 0;
		
		}
	}//count
	
	//make it so endo
	public virtual void  DoEnd (){
		// Set first so Update and OnGUI stop the countdown and the clock at once.
		finished = true;
		GetComponent<AudioSource>().PlayOneShot (dooropenSfx);	
		
		((GirlAI)Girl.GetComponent(typeof(GirlAI))).Run();
		
		((playerHitBox)Playr.GetComponent (typeof(playerHitBox))).InvincibleOn ();
		((StopAndPopPath)Dolly.GetComponent(typeof(StopAndPopPath))).triggerNext();
		//turn on player cams		
		((StopAndPopCam)GPlayer.GetComponent(typeof(StopAndPopCam))).enabled = true;
		((DollyPopCam)GPlayer.GetComponent(typeof(DollyPopCam))).enabled = true;
		
		//turn off chain gun
		((ChainGunController)GPlayer.GetComponent(typeof(ChainGunController))).enabled = false;
		((Gun)GPlayer.GetComponent(typeof(Gun))).ChainGunOff();
		((StopAndPopPath)Dolly.GetComponent(typeof(StopAndPopPath))).enabled = true;
	}
	
	
	public virtual void  OnGUI (){
				if(triggered && !finished){
					
					var resol = Screen.width/GGF.nw;		//single aspect
					var resolh = Screen.height/GGF.nh;
					GUI.matrix = Matrix4x4.TRS( new Vector3( 0, 0, 0), Quaternion.identity, new Vector3( resol, resolh, 1 ) );
						
					// Drawn 2 px to the right under the second label, so it shows as a shadow.
					GUI.Label (new Rect(GGF.nw/2-30,20 ,100,50),"Door Unlocking In: " + text, tistyle2);
					GUI.Label (new Rect(GGF.nw/2-32,20 ,100,50),"Door Unlocking In: " + text, tistyle);
					
				}
			
		
		}
		
		public virtual void StartSequence ()
		{
			((ChainGunController)GPlayer.GetComponent(typeof(ChainGunController))).Activate();
		}

	
	//flag it and give it player colleider tag
	public virtual void  OnTriggerEnter ( Collider theCollider  ){
		// triggered makes only the first player entry start the sequence.
		if(theCollider.gameObject.tag == "Player" && !triggered ){
			
			
			triggered =true;
			
			StartSequence();
			

		}
	}
}
