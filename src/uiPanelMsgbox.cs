/// <summary>
/// Modal yes/no box. Show sets the localized message by index, stores the callback and shows the
/// panel. Any button click hides it again, passing true for Ok and false for Cancel to the stored
/// callback.
/// </summary>
public class uiPanelMsgbox : SingletonMonoBehaviour<uiPanelMsgbox> {
    /// <summary>
    /// Who asks; the value is the index of its message in MyLocalizedTextChanger's list.
    /// </summary>
    public enum CMD {
        from_uiPanelGame = 0,
        from_TentaB = 1,
    }

    UnityEngine.UI.Text _text;

    /// <summary>
    /// Holds only the last caller's callback; a second Show before a click replaces the first.
    /// </summary>
    System.Action<bool> _retCallback = null;

    protected override void Awake() {
        base.Awake();
        _text = transform.Find("Panel/Text").GetComponent<UnityEngine.UI.Text>();
    }

    private void Start() {
    }

    private void Update() {
    }

    public void Show(int msgTextIndex, System.Action<bool> retCallback) {
        GetComponent<MyLocalizedTextChanger>().ChangeText(msgTextIndex);
        _retCallback = retCallback;

        gameObject.SetActive(true);
    }

    public void Show(CMD cmd, System.Action<bool> retCallback) {
        Show((int)cmd, retCallback);
    }

    public void OnBtnClick(UnityEngine.GameObject sender) {
        switch (sender.name) {
            case "btnOk":
                if (_retCallback != null)
                    _retCallback(true);
                break;

            case "btnCancel":
                if (_retCallback != null)
                    _retCallback(false);
                break;
        }

        gameObject.SetActive(false);
    }
}
