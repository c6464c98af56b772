/*
 * Runs a five-control switchboard puzzle made of three sliding switches, a rotating main lever and
 * a rotating fuse. SetSwitch flips one control's bool, moves its object, sets its light, then
 * starts CheckPuzzleState. That check advances puzzleState from 0 to 3 only while the fuse is on
 * and the lever off, as the switches reach a fixed sequence. Turning the lever on at state 3 with
 * the fuse on opens the elevator door, triggers the dolly and clears Active. A premature or broken
 * attempt runs resetPuzzle, which shows sparks and then inverts every control.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Stage_01_end_puzzle : MonoBehaviour {

    public GameObject Switch1;
    public GameObject Switch2;
    public GameObject Switch3;
    public GameObject Lever;
    public GameObject Fuse;
    public GameObject SwitchLight1;
    public GameObject SwitchLight2;
    public GameObject SwitchLight3;
    public GameObject SwitchLight4;
    public GameObject SwitchLight5;
    public GameObject GreenLight;
    /// <summary>
    /// Controls 1 and 3 start off and controls 2, 4 and 5 start on; these bools, not the object
    /// positions, are what CheckPuzzleState reads.
    /// </summary>
    public bool Switch1On;
    public bool Switch2On=true;
    public bool Switch3On;
    public bool Switch4On=true;
    public bool Switch5On=true;
    public AudioClip switchSfx;
    public AudioClip screwupSfx;
    public AudioClip fuseSfx;
    public AudioClip mainSfx;
    public AudioClip StaticHum;
    public AudioClip Correct;
    public GameObject Dolly;
    public GameObject Sparks1;
    public GameObject Sparks2;
    /// <summary>
    /// Cleared only when the puzzle is solved, after which SetSwitch ignores every call;
    /// resetPuzzle does not consult it.
    /// </summary>
    public bool Active = true;

    public GameObject Player;
    public GameObject elevatorDoor;
    /// <summary>
    /// Progress through the switch sequence, from 0 (none) to 3 (ready for the main lever); only
    /// CheckPuzzleState changes it.
    /// </summary>
    public int puzzleState=0;

    //Turn off the lights on the switches
    public virtual void Start ()
    {
        // Hides lights 1, 3 and 5, both spark effects and the green light; lights 2 and 4 keep
        // whatever the scene set.
        SwitchLight1.GetComponent<Renderer>().enabled = false;
        SwitchLight3.GetComponent<Renderer>().enabled = false;
        SwitchLight5.GetComponent<Renderer>().enabled = false;
        Sparks1.GetComponent<Renderer>().enabled = false;
        Sparks2.GetComponent<Renderer>().enabled = false;
        GreenLight.GetComponent<Renderer>().enabled = false;

    }

    //When the player pulls on one of  the levers this function moves levers, turns on lights and checks for puzzle completion
    public virtual void SetSwitch (int switchNumber){
        // When inactive the call does nothing at all, including the state check.
        if(Active){
            // Numbers 1 to 3 slide a switch through moveObject; a number outside 1 to 5 toggles
            // nothing but still triggers the check below.
            if (switchNumber==1){
                GetComponent<AudioSource>().PlayOneShot(switchSfx);
                if(Switch1On){
                    Switch1.GetComponent<moveObject>().SetPosition("Backwards");
                        SwitchLight1.GetComponent<Renderer>().enabled=false;
                        Switch1On=false;              
                    }
                else{
                    Switch1.GetComponent<moveObject>().SetPosition("Forward");
                        SwitchLight1.GetComponent<Renderer>().enabled=true;
                        Switch1On=true;
                }
            }
            if (switchNumber==2){
                GetComponent<AudioSource>().PlayOneShot(switchSfx);
                if(Switch2On){
                    Switch2.GetComponent<moveObject>().SetPosition("Backwards");
                        SwitchLight2.GetComponent<Renderer>().enabled=false;
                        Switch2On=false;              
                    }
                else{
                        SwitchLight2.GetComponent<Renderer>().enabled=true;
                        Switch2.GetComponent<moveObject>().SetPosition("Forward");
                        Switch2On=true;
                }
            }
            if (switchNumber==3){
                GetComponent<AudioSource>().PlayOneShot(switchSfx);
                if(Switch3On){
                    Switch3.GetComponent<moveObject>().SetPosition("Backwards");
                        SwitchLight3.GetComponent<Renderer>().enabled=false;
                        Switch3On=false;              
                    }
                else{
                    Switch3.GetComponent<moveObject>().SetPosition("Forward");
                        SwitchLight3.GetComponent<Renderer>().enabled=true;
                        Switch3On=true;
                }
            }

            if (switchNumber ==4){
                GetComponent<AudioSource>().PlayOneShot(mainSfx);
                if(Switch4On){
                    // The lever turns to 180 when switched off and back to 0 when switched on; its
                    // bool flips at once even though the rotation runs as a coroutine.
                    StartCoroutine(Lever.GetComponent<rotateObject>().RotateAngle(180,"Forward"));
                    SwitchLight4.GetComponent<Renderer>().enabled=false;
                    Switch4On=false;              
                    
                }
                else{
                    StartCoroutine(Lever.GetComponent<rotateObject>().RotateAngle(0,"Backwards"));
                        SwitchLight4.GetComponent<Renderer>().enabled=true;
                        Switch4On=true;
                }
            }
            if (switchNumber==5){
                GetComponent<AudioSource>().PlayOneShot(fuseSfx);
                if(Switch5On){
                    // The fuse turns to 45 when pulled and to 90 when seated.
                    StartCoroutine(Fuse.GetComponent<rotateObject>().RotateAngle(45,"Backwards"));
                    SwitchLight5.GetComponent<Renderer>().enabled=false;
                    Switch5On=false;              
                    
                }
                else{
                    StartCoroutine(Fuse.GetComponent<rotateObject>().RotateAngle(90,"Forward"));
                        SwitchLight5.GetComponent<Renderer>().enabled=true;
                        Switch5On=true;
                }
            }//end if
            // Runs after the toggle so the check sees the new positions; each accepted call starts
            // its own check.
            StartCoroutine(CheckPuzzleState());
        }//end if active
    }

    //If the puzzle is not solved this function shows sparks and flips every switch and lever.
    public virtual IEnumerator resetPuzzle(){
        
        // Sparks show for one second before the controls flip, and SetSwitch still accepts input
        // during that second.
        Sparks1.GetComponent<Renderer>().enabled = true;
        Sparks2.GetComponent<Renderer>().enabled = true;
        yield return new WaitForSeconds (1);
        Sparks1.GetComponent<Renderer>().enabled = false;
        Sparks2.GetComponent<Renderer>().enabled = false;
        GetComponent<AudioSource>().PlayOneShot(screwupSfx);
        // Each control is inverted rather than returned to its starting position, so the board
        // after a reset depends on where it was: with the fuse and lever both on, both end up off
        // and each of switches 1 to 3 swaps.
        if(Switch1On){
            Switch1.GetComponent<moveObject>().SetPosition("Backwards");
                SwitchLight1.GetComponent<Renderer>().enabled=false;
                Switch1On=false;              
            }
        else{
            Switch1.GetComponent<moveObject>().SetPosition("Forward");
                SwitchLight1.GetComponent<Renderer>().enabled=true;
                Switch1On=true;
        }

        if(Switch2On){
            Switch2.GetComponent<moveObject>().SetPosition("Backwards");
                SwitchLight2.GetComponent<Renderer>().enabled=false;
                Switch2On=false;              
            }
        else{
                SwitchLight2.GetComponent<Renderer>().enabled=true;
                Switch2.GetComponent<moveObject>().SetPosition("Forward");
                Switch2On=true;
        }

        if(Switch3On){
            Switch3.GetComponent<moveObject>().SetPosition("Backwards");
                SwitchLight3.GetComponent<Renderer>().enabled=false;
                Switch3On=false;              
            }
        else{
            Switch3.GetComponent<moveObject>().SetPosition("Forward");
                SwitchLight3.GetComponent<Renderer>().enabled=true;
                Switch3On=true;
        }
        if(Switch4On){
                    StartCoroutine(Lever.GetComponent<rotateObject>().RotateAngle(180,"Forward"));
                    SwitchLight4.GetComponent<Renderer>().enabled=false;
                    Switch4On=false;              
                    
                }
        else{
                    StartCoroutine(Lever.GetComponent<rotateObject>().RotateAngle(0,"Backwards"));
                        SwitchLight4.GetComponent<Renderer>().enabled=true;
                        Switch4On=true;
                }

        if(Switch5On){
                    StartCoroutine(Fuse.GetComponent<rotateObject>().RotateAngle(45,"Backwards"));
                    SwitchLight5.GetComponent<Renderer>().enabled=false;
                    Switch5On=false;              
                    
                }
                else{
                    StartCoroutine(Fuse.GetComponent<rotateObject>().RotateAngle(90,"Forward"));
                        SwitchLight5.GetComponent<Renderer>().enabled=true;
                        Switch5On=true;
                }
    }

    //This functions is called to check to see if all the levers and switches are in the correct position
    public virtual IEnumerator CheckPuzzleState(){
        Debug.Log("Checking Puzzle State!");
        //check to see if puzzle is solved
        if(Switch5On && Switch4On && puzzleState ==3){
            Active=false;
            yield return new WaitForSeconds (1);
            elevatorDoor.GetComponent<moveObject>().SetPosition("Forward");
            GetComponent<AudioSource>().PlayOneShot(Correct);
            Dolly.GetComponent<StopAndPopPath>().triggerNext();
            yield break;
        }

        //Check the fuse and main switch
        if(Switch5On && !Switch4On){
            Debug.Log("Fuse is On and Main Switch is off");

            //Condition 1
            if(Switch3On && !Switch2On  && !Switch1On){
                Debug.Log("Condition 1 met...");
                puzzleState=1;
            }
            // A move that matches no condition leaves the state unchanged, for example turning
            // switch 2 on at state 1.
            if(Switch3On && !Switch2On && Switch1On && puzzleState==1){
                Debug.Log("Condition 2 met");
                puzzleState=2;
            }
             if(Switch3On && Switch2On && Switch1On && puzzleState==2){
                Debug.Log("Condition 3 Met");
                puzzleState=3;
            }
            // Reached again on every later check while all three switches stay on, so the hum
            // replays each time.
            if(puzzleState ==3){
                 GetComponent<AudioSource>().PlayOneShot(StaticHum);
                // Light 5 is turned off here even though the fuse bool stays on.
                SwitchLight5.GetComponent<Renderer>().enabled = false;
                GreenLight.GetComponent<Renderer>().enabled=true;
            }
            //If wrong setup reset the board!
            if(!Switch3On || !Switch2On || !Switch1On)
                if(puzzleState==3){
                    puzzleState=0;
                GreenLight.GetComponent<Renderer>().enabled=false;
                StartCoroutine(resetPuzzle());
                }
        }
        else if(Switch5On && Switch4On){
            Debug.Log("Fucked Up");
            puzzleState=0;
            GreenLight.GetComponent<Renderer>().enabled=false;
            StartCoroutine(resetPuzzle());
        }
    }
    

    // Update is called once per frame
    public virtual void Update () {
        
    }
}
