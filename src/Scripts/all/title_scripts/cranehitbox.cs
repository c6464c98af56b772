/*
 * Passes Direction to SetAction on the crane component of Crane. This happens either when
 * something calls hit() or when an object tagged "PBullet" collides with this object. Direction
 * must match one of eight exact, case-sensitive names. Any other value does nothing. Crane has to
 * carry a crane component, or the GetComponent lookup returns null and the SetAction call throws.
 */
using UnityEngine;

[System.Serializable]
public class cranehitbox : MonoBehaviour
{
    public GameObject Crane;
    public string Direction = "Left";

    virtual public void hit()
    {
        Debug.Log("Crane Controller Hit!!!!");
        if (Direction == "Left") ((crane)Crane.GetComponent(typeof(crane))).SetAction("Left");
        if (Direction == "Right") ((crane)Crane.GetComponent(typeof(crane))).SetAction("Right");
        if (Direction == "Forward") ((crane)Crane.GetComponent(typeof(crane))).SetAction("Forward");
        if (Direction == "Back") ((crane)Crane.GetComponent(typeof(crane))).SetAction("Back");
        if (Direction == "Down") ((crane)Crane.GetComponent(typeof(crane))).SetAction("Down");
        if (Direction == "Up") ((crane)Crane.GetComponent(typeof(crane))).SetAction("Up");
        if (Direction == "PondB") ((crane)Crane.GetComponent(typeof(crane))).SetAction("PondB");
        if (Direction == "PondA") ((crane)Crane.GetComponent(typeof(crane))).SetAction("PondA");

    }
    /// <summary>
    /// Uses the same mapping as hit(), but only for physical collisions with objects tagged
    /// "PBullet". Other collisions are ignored.
    /// </summary>
    virtual public void OnCollisionEnter(Collision theCollision)
    {
        if (theCollision.gameObject.tag == "PBullet")
        {
                Debug.Log("Crane Controller Hit!!!!");
                if (Direction == "Left") ((crane)Crane.GetComponent(typeof(crane))).SetAction("Left");
                if (Direction == "Right") ((crane)Crane.GetComponent(typeof(crane))).SetAction("Right");
                if (Direction == "Forward") ((crane)Crane.GetComponent(typeof(crane))).SetAction("Forward");
                if (Direction == "Back") ((crane)Crane.GetComponent(typeof(crane))).SetAction("Back");
                if (Direction == "Down") ((crane)Crane.GetComponent(typeof(crane))).SetAction("Down");
                if (Direction == "Up") ((crane)Crane.GetComponent(typeof(crane))).SetAction("Up");
                if (Direction == "PondB") ((crane)Crane.GetComponent(typeof(crane))).SetAction("PondB");
                if (Direction == "PondA") ((crane)Crane.GetComponent(typeof(crane))).SetAction("PondA");
        }
    }
}
