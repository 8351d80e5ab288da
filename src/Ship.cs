using UnityEngine;
using UnityEngine.UI;

public interface ICraftObject
{
    void OnTouch();
}

public class Ship : MonoBehaviour,ICraftObject {
    #region public
    #endregion
    #region private
    #endregion
    void Start () {}
    void Update () {}

    public void OnTouch()
    {
        // The map reads this object as the ship that opened it.
        app.Ins._calledMap_Ship = gameObject;
        app.Ins.SetState(app.STATE.map);
    }
}
