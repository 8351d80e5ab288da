using UnityEngine;

public class LookAtCamera : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Turns the object's forward axis toward the camera; requires a camera tagged MainCamera
        // or this throws every frame.
        transform.LookAt(Camera.main.transform.position, Vector3.up);
    }
}
