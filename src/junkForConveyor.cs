using UnityEngine;

[System.Serializable]
public class junkForConveyor : MonoBehaviour {
	public GameObject[] PathNodes;
	public Transform PathContainer;
	public object JunkCue;
	public GameObject[] Junk;
	public Transform JunkContainer;
	public float lastSpawn;
	public float spawnDelay = 1f;
	public int PathSpeed = 1; //travel speed along the path
	public int jcnt;
	public int ncnt;
	public bool activated;
	public int spawnCnt;
	
	virtual public void Start () {	
		// Arrays are sized once from the children present at Start. Children added later are
		// ignored.
		PathNodes = new GameObject[PathContainer.GetChildCount()]; //reset the node array
		JunkCue = new GameObject[JunkContainer.GetChildCount()]; //reset the junk queue
		foreach(Transform child in PathContainer) //fill path node list
			{
				// Keeps the fill inside the array even if the child count differs from the slots.
				if(ncnt < PathContainer.GetChildCount())
				{
				PathNodes[ncnt] = child.gameObject;
				ncnt++; //shift to next slot
				}
			}
		// Order is by plain string comparison, so "Node10" sorts before "Node2". Only PathNodes[0]
		// and [1] are used below, so at least two nodes are required.
		System.Array.Sort(PathNodes, delegate(GameObject g1,GameObject g2) { return g1.name.CompareTo(g2.name); }); //sort with string comparison on the node list
		Junk = new GameObject[JunkContainer.GetChildCount()]; //size the array
		foreach(Transform child in JunkContainer) //fill junk list
			{
				if(jcnt < JunkContainer.GetChildCount())
				{
				Junk[jcnt] = child.gameObject;
				jcnt++; //shift to next slot
				}
			}
	}
		
	virtual public void Spawn()
	{
		Junk[spawnCnt].transform.position = PathNodes[0].transform.position;
		spawnCnt++;
	}
	
	virtual public void Off()
	{
		activated = false;
	}
	
	virtual public void On()
	{
		activated = true;
	}

	virtual public void Update () {
		if(activated){
			lastSpawn += 1 * Time.deltaTime;	//	needs updating every frame
			if(lastSpawn >= spawnDelay)
			{ //spawn if able
				// Each junk piece is spawned once. After jcnt spawns the timer keeps running but
				// spawns nothing.
				if(spawnCnt < jcnt)
				{
					Debug.Log("Spawning " + Junk[spawnCnt]);
					Spawn();
				}
				lastSpawn = 0;					//	Reset throttle
			}	
			
			//move them up to the specified number
			for(int x = 0; x < spawnCnt; x++)
			{
				if(Junk[x].transform.position != PathNodes[1].transform.position)
				{
					float dist = Vector3.Distance(Junk[x].transform.position, PathNodes[1].transform.position); 
					// t = deltaTime*PathSpeed/dist moves a fixed PathSpeed units per second.
					// Example: speed 1, dt 0.02, dist 2 gives t 0.01, a 0.02-unit step. Near the
					// node t passes 1 and Lerp clamps onto it.
					Junk[x].transform.position = Vector3.Lerp(Junk[x].transform.position, PathNodes[1].transform.position, Time.deltaTime * PathSpeed / dist); 
				}
				else{
					// Once the piece sits on node 1 it jumps back to node 0 on the following
					// frame.
					Junk[x].transform.position = PathNodes[0].transform.position; //restart the loop with wrap around
				}
			}
							
		}
	}
	
	virtual public void Main(){
	}
}
