using UnityEngine;

public class LookAt : MonoBehaviour
{
    public Transform target;
    // Update is called once per frame
    void Update()
    {
        // Turns to face target every frame. target must be assigned before Update runs.
        transform.LookAt(target.position);
    }
}
