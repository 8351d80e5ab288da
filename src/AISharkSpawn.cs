/*
 * Keeps this object near a player transform: once it is farther than _dist, it is moved to 90% of
 * _dist in front of the player. The new height is the player's own if below zero, and -5
 * otherwise.
 */
using UnityEngine;

public class AISharkSpawn : MonoBehaviour
{
    public Transform _refPlayer;
    public float _dist = 30.0f;

    float Leap = 0.9f;

    void Start()
    {
    }

    void Update()
    {
        //プレイヤーから離れたらリスポーンする処理
        if ((_refPlayer.position - transform.position).magnitude > _dist)
        {
            transform.position = _refPlayer.transform.position + _refPlayer.transform.forward * (_dist * Leap);
            var pos_y = _refPlayer.transform.position.y;
            if (pos_y >= 0.0f)
            {
                pos_y = -5.0f;
            }
            transform.position = new Vector3(transform.position.x, pos_y, transform.position.z);
        }
    }
}
