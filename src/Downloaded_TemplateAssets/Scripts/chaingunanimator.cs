using UnityEngine;

//a mouse y axis based animation.
[System.Serializable]
public class chaingunanimator : MonoBehaviour
{
    public bool yposition = false;
    public bool moved = false;
    public bool shooting = false;
    
    // Use this for initialization
    public virtual void  Start (){
    }
    
    // Update is called once per frame
    public virtual void  Update (){
		
	
		// Screen pixels from the bottom edge. The flag makes start and cooldown clips play once
		// per crossing, not every frame.
		if (Input.mousePosition.y > 120){
		
			if(!yposition)
			{
				this.gameObject.GetComponent<Animation>().Play ("fireupstart");
				yposition = true;
				
			}
			
		}else {

			if(yposition)
			{
				yposition = false;
				this.gameObject.GetComponent<Animation>().Play ("upcooldown");

			}

		}
							
	}//upd
		
	/// <summary>
	/// Picks the firing clip from the current aim band.
	/// </summary>
	public virtual void  Shoot (){
			if(yposition)
				this.gameObject.GetComponent<Animation>().Play ("fireup");
			else
				this.gameObject.GetComponent<Animation>().Play ("fireforward");
	}//sh
	
	public virtual void  Main (){
	}
}
