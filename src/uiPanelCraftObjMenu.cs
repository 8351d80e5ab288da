using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class uiPanelCraftObjMenu : SingletonMonoBehaviour<uiPanelCraftObjMenu>
{
    #region public
    #endregion
    #region private
    Transform _rootMenu;
    public enum BTN_TYPE
    {
        Repair,
        levelUp,
        delete,
        cancel
    }
    System.Action<BTN_TYPE> _event_OnBtnClick;
    Text txtEtc;
    protected override void Awake()
    {
        base.Awake();
        _rootMenu = transform.Find("rootMenu");
        txtEtc = transform.Find("txtEtc").GetComponent<Text>();
    }
    #endregion
    void Start () {
    }
    void Update () {
    }

    public void DoShowMenu(string txt, bool showRepairButton, bool showLevelUpButton, System.Action<BTN_TYPE> btnClickHandller)
    {
        txtEtc.text = txt;
        gameObject.SetActive(true);
        // Button children must be ordered as BTN_TYPE, because index doubles as the enum value.
        _rootMenu.GetChild((int)BTN_TYPE.Repair).gameObject.SetActive(showRepairButton);
        _rootMenu.GetChild((int)BTN_TYPE.levelUp).gameObject.SetActive(showLevelUpButton);
        _event_OnBtnClick = btnClickHandller;
    }

    public void OnBtnClick(GameObject sender)
    {
        // The sibling index of the clicked button is cast straight to BTN_TYPE.
        _event_OnBtnClick((BTN_TYPE)sender.transform.GetSiblingIndex());
        gameObject.SetActive(false);
    }
}
