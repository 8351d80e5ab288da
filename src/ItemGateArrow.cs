/*
 * Shows the arrow as a flat line pointing toward a target, then destroys the object after
 * _dellTime seconds. The colour overload tints the first material of a child mesh before drawing.
 */
using UnityEngine;

public class ItemGateArrow : MonoBehaviour
{

    public float _dellTime = 10f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetupLineOff() {
        GetComponent<LineRenderer>().enabled = false;
    }

    public void SetupLine(Vector3 target)
    {
        transform.rotation = Quaternion.identity;
        GetComponent<LineRenderer>().enabled = true;

        Vector3 dir2 = target - transform.position;
        // The height difference is dropped so the line stays flat; a target straight above gives a
        // zero direction.
        dir2.y = 0;
        dir2.Normalize();
        GetComponent<LineRenderer>().SetPosition(1, dir2 * 5f);

        // Each call schedules another destroy.
        Destroy(gameObject, _dellTime);
    }

    public void SetupLine(Vector3 target, Color color)
    {
        GetComponentInChildren<MeshRenderer>().materials[0].color = color;
        SetupLine(target);
    }
}
