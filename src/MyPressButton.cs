using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// 長押しで押下扱いにするボタン
public class MyPressButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    bool _press;
    float _time;

    /// <summary>
    /// Must be assigned; OnEnable already writes to it through OnPointerUp.
    /// </summary>
    public Image _refImgCircleGauge;
    public float _pressClickTime = 3f;

    [SerializeField]
    UnityEvent onClick = new UnityEvent();

    void Start()
    {
    }

    void OnEnable()
    {
        // Resets the hold state and gauge so a press interrupted by disabling does not carry over.
        OnPointerUp(null);
    }

    void Update()
    {
        if (_press)
        {
            _time += Time.deltaTime;
            // Example: with the default 3 seconds, 1.5 seconds held gives a fill of 0.5.
            _refImgCircleGauge.fillAmount = _time / _pressClickTime;

            if (_refImgCircleGauge.fillAmount >= 1f)
            {
                onClick.Invoke();
                // Clearing the flag fires the event once per press; the gauge stays full until the
                // pointer is released.
                _press = false;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _press = true;
        _time = 0f;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _press = false;
        _time = 0f;
        _refImgCircleGauge.fillAmount = 0f;
    }
}
