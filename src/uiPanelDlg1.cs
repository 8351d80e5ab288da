using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class uiPanelDlg1 : MonoBehaviour
{
    public Sprite[] _faceSpriteList;
    public Image _refFaceImage;
    int cancelCount;

    void Start () {}
    void Update () {}

    void OnEnable()
    {
        // Reopening restores the buttons hidden by a previous Ok.
        foreach (var button in transform.GetComponentsInChildren<Button>(true))
        {
            button.gameObject.SetActive(true);
        }
    }

    public void OnBtnClick(GameObject sender)
    {
        switch (sender.name)
        {
            case "btnOk":
                _refFaceImage.sprite = _faceSpriteList[2];
                // The Ok face shows for one second before closing; buttons are hidden meanwhile to
                // block further clicks.
                DOVirtual.DelayedCall(1, () =>
                {
                    gameObject.SetActive(false);
                });
                foreach (var button in transform.GetComponentsInChildren<Button>())
                {
                    button.gameObject.SetActive(false);
                }
                break;
            case "btnCancel":
                _refFaceImage.sprite = _faceSpriteList[1];
                DOVirtual.DelayedCall(2, () =>
                {
                    _refFaceImage.sprite = _faceSpriteList[0];
                });

                cancelCount++;
                // The dialog closes on the fourth cancel; cancelCount is not reset when reopened.
                if(cancelCount > 3)
                    gameObject.SetActive(false);
                break;
        }
    }
}
