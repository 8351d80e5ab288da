/*
 * Runs a turret that, once per interval, casts a ray straight ahead and fires an arrow prefab only
 * when the ray meets the Enemy layer. Update counts the timer down and calls IsEnemyInSenser,
 * which decides whether Shot runs. Shot spawns and launches the arrow, then sends a Damage message
 * to its own object.
 */
using UnityEngine;

public class AIArrowBox : MonoBehaviour
{
    public GameObject _prefabArrow;
    public Transform _refShotPosition;
    public float _shotSpeed = 10.0f;
    public float _senserDist = 10.0f;
    public long _shotTime = 3;
    /// <summary>
    /// Holds the countdown in seconds. Start copies _shotTime into it, so this initial 1.0 is
    /// replaced before the first Update.
    /// </summary>
    float shotTime = 1.0f;

    // Start is called before the first frame update
    void Start()
    {
        shotTime = _shotTime;
    }

    // Update is called once per frame
    void Update()
    {
        shotTime -= Time.deltaTime;
        if (shotTime < 0.0f)
        {
            // The timer resets whether or not a target is seen, so the ray is cast once per
            // interval, e.g. every 3 seconds with the default.
            shotTime = _shotTime;

            if (IsEnemyInSenser())
            {
                Shot();
            }
        }
    }

    /// <summary>
    /// 敵が正面にいるかを判定
    /// </summary>
    private bool IsEnemyInSenser()
    {
        RaycastHit hit;
        Ray ray = new Ray(transform.position, transform.forward);
        return Physics.Raycast(ray, out hit, _senserDist, LayerMask.GetMask("Enemy"));
    }

    /// <summary>
    /// 発射
    /// </summary>
    private void Shot()
    {
        var go = Instantiate(_prefabArrow);
        go.transform.position = _refShotPosition.position;
        go.transform.rotation = _refShotPosition.rotation;
        go.GetComponent<Rigidbody>().velocity = transform.forward * _shotSpeed;

        Destroy(go, 3.0f);

        // DontRequireReceiver keeps the send quiet when no component on this object has a Damage
        // method.
        this.SendMessage("Damage", 2, SendMessageOptions.DontRequireReceiver);
    }

    private void DestroySelf()
    {
        Destroy(this.gameObject);
    }
}
