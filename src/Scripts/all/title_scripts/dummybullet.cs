/*
 * Each frame adds a zero force to the Rigidbody this object must carry.
 */
using UnityEngine;

[System.Serializable]
public class dummybullet : MonoBehaviour
{

    virtual public void Start()
    {
    }

	virtual public  void Update()
	{
		this.GetComponent<Rigidbody>().AddForce(Vector3.zero);
	}
}
