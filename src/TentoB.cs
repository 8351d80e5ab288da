using UnityEngine;
using UnityEngine.UI;

public class TentoB : MonoBehaviour,ICraftObject {
    #region public
    public GameObject _prefabDie;
    #endregion
    #region private
    #endregion
    void Start () {}
    void Update () {}

    public void OnTouch()
    {
        uiPanelMsgbox.Ins.Show(uiPanelMsgbox.CMD.from_TentaB, (isOk) =>
        {
            if (isOk)
            {
                // Destroy takes effect at frame end, so transform is still usable for spawning;
                // saving follows the removal.
                Destroy(gameObject);
                MyUtil.Spawn(_prefabDie, transform);
                uiPanelWait.Ins.DoWork("Saveing...", () => { app.Ins.SaveLoad(IO_MODE.Save); });
            }
        });
    }
}
