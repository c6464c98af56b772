using UnityEngine;
using System.Collections;

[System.Serializable]
public class NPC : MonoBehaviour {

    public string StartAnimation;               //the play back on instantiation.
    public string DeathAnimation;               //if there is a death animation then this is it.

    public bool Alive = true;                   //am I here to see?

    public AudioClip HurtSfx;                   //the sound played on hit

    public GameObject Gib;                      //the gib object to start and splat
    public Vector3 Spawnp;                      //this object has a spawn point for when the levels reinitialize.
    public GameObject mesh;                     //hide this on death . . .

    public float pause;                         //a wait state before action
    public string RespawnAnimation;             //the animation on respawn of the powerup

        public virtual void Start()
        {
            // Die sends the object back to this start position.
            Spawnp = this.transform.position;
       
            StartCoroutine(playanimation(StartAnimation));
        }

        public virtual IEnumerator playanimation ( string animationName   )
        {

            // pause delays every animation, including the respawn one.
            yield return new WaitForSeconds(pause);

            this.gameObject.GetComponent<Animation>().Play( animationName );

            yield return new WaitForSeconds(new string[] { animationName }.Length);

        }


        public virtual IEnumerator Die (int type )
        {

            // Alive stops a second death, and only Spawn sets it back.
            if (Alive)
            {
                //play animation

                Alive = false;

                // Type 1 plays DeathAnimation and moves back only after it finishes. Any other
                // type hides the mesh and splats Gib at its position at once.
                if (type == 1)
                {

                    this.gameObject.GetComponent<Animation>().Play(DeathAnimation);

                    yield return new WaitForSeconds(this.gameObject.GetComponent<Animation>()[DeathAnimation].length);

                    this.transform.position = Spawnp;
                }
                else
                {
                    mesh.GetComponent<Renderer>().enabled = false;
                    Gib.transform.position = mesh.transform.position;
					((Gibs) Gib.gameObject.GetComponent (typeof(Gibs))).splat ();
                    this.transform.position = Spawnp;
                }

            }

        }

        public virtual void Spawn(Transform Point)
        {
            // This shows the mesh again after a gib death hid it.
            mesh.GetComponent<Renderer>().enabled = true;
            Alive = true;
            StartCoroutine(playanimation(RespawnAnimation));
            this.transform.position = Point.position;  




        }




}
