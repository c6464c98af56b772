/*
 * When hit is called, logs SwitchNumber and passes it to the Stage_01_end_puzzle on obj.
 */
using UnityEngine;

public class stage_1_puzzle_hitbox : MonoBehaviour {

	public GameObject obj;
	
	public int SwitchNumber = 1;
	
	public virtual void hit() 
	{
		Debug.Log("Puzzle Hit Registered "+SwitchNumber);
		((Stage_01_end_puzzle)obj.GetComponent("Stage_01_end_puzzle")).SetSwitch(SwitchNumber);
	} 
}
