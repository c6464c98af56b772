/*
 * Behaviour with no fields and only an empty Main method, so attaching it changes nothing.
 */
using UnityEngine;

[System.Serializable]
public class bulletfix : MonoBehaviour
{
	

	

	public virtual void Main(){	}
}
