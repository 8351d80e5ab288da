using UnityEngine;
using UnityEngine.UI;

public class SkyDomeManager : SingletonMonoBehaviour<SkyDomeManager>
{
    #region public
    public float _speed = 1;
    public event System.Action<float, float> _event_OnTime;
    public float _cloudsAriaWH = 300;
    public float _cloudsSpeed = 1;
    public float _dayTime;
    #endregion
    #region private
    Material skyMaterial;
    Transform rootClouds;
    float oldDayTime;

    protected override void Awake()
    {
        base.Awake();
        rootClouds = transform.Find("Clouds");
        skyMaterial = GetComponent<Renderer>().sharedMaterial;
    }

    #endregion
    void Start () {}
    void Update () {
        UpdateTime();
        UpdateClouds();
    }
    

    void UpdateTime()
    {
        oldDayTime = _dayTime;

        // _dayTime grows without bound; the material offset wraps it visually, so listeners get
        // raw, ever-increasing values.
        _dayTime += Time.deltaTime * _speed;
        // Listeners receive both old and new time so they can detect a threshold crossed within
        // one frame.
        if (_event_OnTime != null)
            _event_OnTime(oldDayTime, _dayTime);

        skyMaterial.SetTextureOffset("_MainTex", new Vector2(_dayTime, 0));
    }

    void UpdateClouds()
    {
        Vector3 moveVec = Vector3.back * Time.deltaTime * _cloudsSpeed;
        foreach (Transform item in rootClouds)
        {
            item.localPosition += moveVec;
            if(item.localPosition.z < -_cloudsAriaWH)
            {
                // Shifting forward by twice the area width wraps a cloud that passed
                // -_cloudsAriaWH back to the far side, so clouds cycle within ±_cloudsAriaWH
                // forever.
                item.localPosition -= Vector3.back * _cloudsAriaWH * 2;
            }
        }
    }
}
