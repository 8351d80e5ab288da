/*
 * Spins the object about _axis at _speed degrees per second, in local space.
 */
using BayatGames.SaveGameFree;
using UnityEngine;

public class Rotate : MonoBehaviour
{
    public Vector3 _axis = Vector3.up;
    public float _speed = 1;

    void Start()
    {
    }

    void Update()
    {
        transform.Rotate(_axis, _speed * Time.deltaTime);
    }
}
