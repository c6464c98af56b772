/*
 * Turns this object about its vertical axis at 15 degrees per second while Active is true. The
 * direction follows the left and right buttons reported by the StopAndPopCam on the
 * MainCamera-tagged object, one way for each, and holding both cancels out.
 */
using System;
using UnityEngine;

[Serializable]
public class TetherObstacles : MonoBehaviour
{

    public GameObject PlayerInput;
    public bool Active = true;



    public void Start()
    {
        // Looked up once here, so Update needs an object tagged MainCamera that carries a
        // StopAndPopCam.
        PlayerInput = GameObject.FindGameObjectWithTag("MainCamera");
    }

    public void Stop()
    {
        Active = true;
    }

    public void Restart()
    {
        Active = false;
    }


    public void Update()
    {
        if (Active)
        {
            if (PlayerInput.GetComponent<StopAndPopCam>().leftButton())
            {
                gameObject.transform.Rotate(Vector3.up * (Time.deltaTime * 15));
            }

            if (PlayerInput.GetComponent<StopAndPopCam>().rightButton())
            {
                gameObject.transform.Rotate(-Vector3.up * (Time.deltaTime * 15));
            }
        }
    }
}
