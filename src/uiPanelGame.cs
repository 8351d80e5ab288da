using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class uiPanelGame : SingletonMonoBehaviour<uiPanelGame>
{
    #region public
    public Transform _rootToolBar;
    public Text _refErrorText;
    #endregion
    #region private
    #endregion
    protected override void Awake()
    {
        base.Awake();
        Setup();
    }

    void Start()
    {
    }

    void Setup() {
        //ToolBarColunm4ButtonListner
        for (int i = 0; i < _rootToolBar.childCount; i++) {
            //Colunmはその直下の[btnTool]のみにlistenerをつける
            var btnTool = _rootToolBar.GetChild(i).Find("btnTool").GetComponent<Button>();
            // Each column button first cancels any pending craft, then toggles its own sub bar and
            // closes all others.
            btnTool.onClick.AddListener(() => {
                      WorldManager.Ins.Tool_TryCancelCraft();

                foreach (Transform child in _rootToolBar) {
                    var subToolBar = child.Find("subBar (0)");
                    if (child == btnTool.transform.parent)
                        subToolBar.gameObject.SetActive(!subToolBar.gameObject.activeSelf); //選ばれたbuttonのみ ON
                    else
                        subToolBar.gameObject.SetActive(false);                             //その他全部 OFF
                }
            });

            //真下の【subBar[0]】内にあるボタンすべてに設定。
            foreach (Transform subBar in _rootToolBar.GetChild(i).Find("subBar (0)")) {

                var btn = subBar.GetComponentInChildren<Button>();

                btn.onClick.AddListener(() => {
                    // Hierarchy is column / subBar (0) / row / button, so three parents up gives
                    // the column and one up gives the row.
                    int colIdx = btn.transform.parent.parent.parent.GetSiblingIndex();      //親のindex
                    int rowIdx = btn.transform.parent.GetSiblingIndex();

                    switch (colIdx)
                    {
                               //WEAPON
                        case 0: app.Ins.Tool_setWeapon((app.WEAPON_TYPE)(rowIdx + 1)); break;

                            //MSGBOX
                        case 1:
                            switch (rowIdx)
                            {
                                case 0: app.Ins.Tool_ShowFungusTalkBox(); break;//"選択肢 制作中",
                                case 1: app.Ins.Tool_girlMoveTo(); break;//"移動",
                                case 2: app.Ins.Tool_girlSleep(); break;//"待機",
                                case 3: app.Ins.Tool_girlPullUp(); break;//"退却",
                                case 4: app.Ins.Tool_girlFindBase(); break;//"帰宅" 
                                default: Debug.LogError("設定ミス：ここは通らない"); break;
                            }
                            break;

                                //CRAFT
                        case 2: {
                                // Craft items are likewise offset by one from the row index.
                                WorldManager.Ins.Tool_craft((WorldManager.CRAFT_ITEM)(rowIdx + 1));
                            }
                            break;

                            //SUBMENU
                        case 3:
                            switch (rowIdx)
                            {
                                case 0: app.Ins.SetState(app.STATE.map); break;//,"地図"},
                                default: Debug.LogError("設定ミス：ここは通らない"); break;
                            }
                            break;

                        default: Debug.LogError("設定ミス：ここは通らない"); break;
                    }
                    // Closes the sub bar after any choice.
                    btn.transform.parent.parent.gameObject.SetActive(false);
                });
            }
        }
    }

    void Update() {

    }

    #region common event handler
    public void OnBtnClick(GameObject sender)
    {
        OnBtnClick(sender.name);
    }

    public void OnBtnClick(string senderName)
    {
        switch (senderName)
        {
            case "btnExit":
                // Leaving with unsaved inventory changes asks for confirmation first.
                if (uiInventry.Ins._isModify)
                {
                    uiPanelMsgbox.Ins.Show(uiPanelMsgbox.CMD.from_uiPanelGame, (isOK) =>
                    {
                        if (isOK)
                        {
                            app.Ins.SetState(app.STATE.menu);
                        }
                    });
                }
                else
                {
                    app.Ins.SetState(app.STATE.menu);
                }
                break;
        }
    }

    public void OnScreenTouch()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // Only objects within 30 units on the craft layers are hit; a hit without ICraftObject
        // does nothing and does not pick up items.
        if (Physics.Raycast(ray, out hit,30f, LayerMask.GetMask("CraftColObject", "CraftObject", "CraftGround")))
        {
            var obj = hit.transform.gameObject.GetComponent<ICraftObject>();
            if (obj != null)
                obj.OnTouch();
        }
        else
        {
            //「何も無ければpickupitemします」
            WorldManager.Ins.DoPickupItems();
        }
    }

    void MyAddMsg(string msg,Color col)
    {
        _refErrorText.transform.parent.gameObject.SetActive(true);
        _refErrorText.text = msg;
        _refErrorText.color = col;

        // Each message hides after three seconds; an earlier timer can hide a newer message early.
        DOVirtual.DelayedCall(3f, () =>
        {
            _refErrorText.transform.parent.gameObject.SetActive(false);
        });
    }
    #endregion
    public void AddErrorText(string msg) {
        MyAddMsg(msg,Color.red);

    }
    public void AddEventText(string msg) {
        MyAddMsg(msg, Color.white);
    }
}
