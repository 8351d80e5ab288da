/*
 * Raises the object along world up at _speed units per second until its height reaches _stopY,
 * then holds it there.
 */
using BayatGames.SaveGameFree;
using UnityEngine;

public class MoveUp : MonoBehaviour
{
    public float _stopY;
    Vector3 _axis = Vector3.up;
    public float _speed = 1;

    void Start()
    {
    }

    void Update()
    {
        // Exact float equality only holds once the snap below has run, so one overshoot frame
        // always lands here afterwards.
        if (transform.position.y == _stopY)
        {
            return;
        }
        else if (transform.position.y < _stopY)
        {
            transform.position += _axis * Time.deltaTime * _speed;
        }
        else
        {
            transform.position = new Vector3(transform.position.x, _stopY, transform.position.z);
        }
    }
}
