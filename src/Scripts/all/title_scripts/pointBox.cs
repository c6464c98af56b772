/*
 * Reports through isHitting whether a collider tagged "Core" is inside this trigger. Entry sets
 * Hit and exit clears it. Other tags leave it unchanged.
 */
using UnityEngine;

[System.Serializable]
public class pointBox : MonoBehaviour
{
    public bool Hit = false;


    virtual public void Start()
    {

    }

	virtual public  void Update () {
	}

	virtual public  bool isHitting()
	{
		return Hit;
	}

    virtual public void OnTriggerEnter(Collider theCollision )
    {
        if (theCollision.gameObject.tag == "Core")
        Hit = true;
    }
    virtual public void OnTriggerExit(Collider theCollision)
    {
        if (theCollision.gameObject.tag == "Core")
        Hit = false;
    }
}
