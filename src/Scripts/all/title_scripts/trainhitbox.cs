/*
 * hit() passes Action to the tramcontrolpanel on Train. trainraycastcontroller calls it when a
 * click lands on an object tagged "train".
 */
using UnityEngine;


[System.Serializable]
public class trainhitbox : MonoBehaviour
{
    public GameObject Train;
    public string Action = "Horn";


    virtual public void hit()
    {
        Debug.Log("Train Controller Hit!!!!");

        ((tramcontrolpanel)Train.GetComponent(typeof(tramcontrolpanel))).SetAction(Action);
    }
}
