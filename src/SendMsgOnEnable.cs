using UnityEngine;

public class SendMsgOnEnable : MonoBehaviour
{
    public Transform _sendTarget;
    public string _sendName;

    void Start()
    {
    }

    void Update()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
        // Tells the target which object was hidden; the target must still exist when this object
        // is disabled.
        _sendTarget.SendMessage(_sendName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
