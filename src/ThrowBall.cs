using UnityEngine;
using UnityEngine.UI;

public class ThrowBall : MonoBehaviour
{
    #region public
    public float _upLength = 10;
    public float _speed = 1;
    #endregion
    #region private
    Vector3 target;
    Vector3 start;

    float t=0;
    #endregion
    void Start()
    {
    }
    void Update()
    {
        // Destroying only after t exceeds 1 lets the final frame land at or just past the target.
        if (t > 1)
        {
            Destroy(gameObject);
            return;
        }

        t += Time.deltaTime * _speed;
        var pos = Vector3.Lerp(start, target, t) ;
        // PingPong over 0.5 rises to 0.5 at t=0.5 and falls back to 0 at t=1, so the arc peaks at
        // _upLength above target height.
        pos.y = target.y + Mathf.PingPong(t,0.5f) * _upLength * 2;
        transform.position = pos;
    }

    /// <summary>
    /// Call after positioning the object; the current position becomes the start of the arc.
    /// </summary>
    public void SetTarget(Vector3 target)
    {
        t = 0;
        this.target = target;
        this.start = transform.position;
    }
}
