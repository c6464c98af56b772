using System;
using UnityEngine;

/// <summary>
/// Holds no state or behaviour; Start and Update return immediately.
/// </summary>
[Serializable]
public class GooScript : MonoBehaviour
{
	public virtual void Start() //Perform any setup the script needs at the scene start. Called once
	{
		return;
	}

	public virtual void Update() //Update is called once per frame- keep all code in here to a minimum
	{
		return;
	}

	public virtual void Main()
	{
	}
}
