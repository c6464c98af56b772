using UnityEngine;

// The title screen's crane: each shot controller sets what it does next; it moves that way for
// MoveTime seconds, or swings over one of the two ponds.
[System.Serializable]
public class crane : MonoBehaviour
{
	public float MoveSpeed = 2f;
	public float MoveTime = 1f;
	public Transform PondA;
	public Transform PondB;
	public string action = "None";
	private float actionTime;

	public virtual void SetAction(string newAction)
	{
		action = newAction;
		actionTime = MoveTime;
	}

	public virtual void Update()
	{
		if (actionTime <= 0)
			return;
		actionTime -= Time.deltaTime;
		float step = MoveSpeed * Time.deltaTime;
		if (action == "Left") transform.position = transform.position - transform.right * step;
		if (action == "Right") transform.position = transform.position + transform.right * step;
		if (action == "Forward") transform.position = transform.position + transform.forward * step;
		if (action == "Back") transform.position = transform.position - transform.forward * step;
		if (action == "Down") transform.position = transform.position - transform.up * step;
		if (action == "Up") transform.position = transform.position + transform.up * step;
		if (action == "PondA" && PondA) transform.position = Vector3.Lerp(transform.position, PondA.position, Time.deltaTime * MoveSpeed);
		if (action == "PondB" && PondB) transform.position = Vector3.Lerp(transform.position, PondB.position, Time.deltaTime * MoveSpeed);
	}
}
