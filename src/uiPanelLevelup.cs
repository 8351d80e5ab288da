/// <summary>
/// Trading panel that exchanges souls for goods: the Buy tab spends souls to add ten of an item,
/// and the Sell tab removes ten of an item for souls. Start binds the inventory text, wires each
/// row's button and opens the Buy tab. SelectTab sets _mode, ShowList fills the rows from BUY_LIST
/// or SELL_LIST, and OnItemButton reads a row's price back from that row's txtSoul text. OnEnable
/// snapshots the inventory and the player's first bullet bank, so Cancel or Exit can restore them
/// while Ok keeps the trades. All three close the panel and raise _event_OnClose with the result.
/// </summary>
public class uiPanelLevelup : SingletonMonoBehaviour<uiPanelLevelup> {
    public UnityEngine.UI.Text _reftxtSoul;
    public UnityEngine.Transform _refRootListContents;
    int _mode = 0; //0 none 1-buy 2-sell
    /// <summary>
    /// Quantity moved per trade, both for inventory items and for the bullets bought on row 5.
    /// </summary>
    const int TRADE_UNITS = 10;
    const string EMPTY_LIST = "\n\n";
    /// <summary>
    /// Each line is "name,souls". The leading and trailing newline give empty first and last
    /// entries that ShowList skips. Row i must match uiInventry.ITEM_TYPE value i, because
    /// OnItemButton casts the row index to that enum.
    /// </summary>
    const string BUY_LIST = "\n食料(food) x 10,10\n木材(wood) x 10,10\n水(water) x 10,10\n布(cloth) x 10,10\nｽｸﾗｯﾌﾟ(scrap) x 10,10\n弾(bullet) x 5,10\n";
    const string SELL_LIST = "\n食料(food) x 10,5\n木材(wood) x 10,5\n水(water) x 10,5\n布(cloth) x 10,5\nｽｸﾗｯﾌﾟ(scrap) x 10,5\n";
    public UnityEngine.UI.Text _refBind_uiInventryText;

    /// <summary>
    /// One slot per inventory entry, restored on cancel.
    /// </summary>
    private int[] _itemBackup = new int[(int)uiInventry.ITEM_TYPE.max];
    /// <summary>
    /// Count of the player's first unit bank taken when the panel opens.
    /// </summary>
    private int _bulletBackup;
    /// <summary>
    /// Raised after the panel hides: true for Ok, false for Cancel or Exit.
    /// </summary>
    public event System.Action<bool> _event_OnClose;

    /// <summary>
    /// Unity runs OnEnable before Start, so the first snapshot already exists when the Buy tab is
    /// first shown.
    /// </summary>
    private void Start() {
        BindInventoryText();
        SetupButtons();
        SelectTab(1);
    }
    private void BindInventoryText() {
        _refBind_uiInventryText.text = uiInventry.Ins._refText.text;
        uiInventry.Ins._event_OnChangeText += (string txt) => {
                this._refBind_uiInventryText.text = txt;
        };
    }
    void SetupButtons() {
        for (int i = 0; i < _refRootListContents.childCount; i++) {
            // item is declared inside the loop, so each listener captures its own row rather than
            // the last one.
            var item = _refRootListContents.GetChild(i);
            var btn = item.Find("Button").GetComponent<UnityEngine.UI.Button>();
            btn.onClick.AddListener(() => {
                OnItemButton(item);
            });
        }
    }
    void OnItemButton(UnityEngine.Transform item) {
        int index = item.transform.GetSiblingIndex();
        var textSoul = item.Find("txtSoul").GetComponent<UnityEngine.UI.Text>();

        // The price comes from the text ShowList wrote, e.g. "10" from "...,10". Convert.ToInt32
        // throws if that text is not a number.
        int need = System.Convert.ToInt32(textSoul.text);

        if (IsBuyMode() || IsSellMode()) {
            uiInventry.ITEM_TYPE itemType = (uiInventry.ITEM_TYPE)index;

            if (IsBuyMode()) {
                // Goods are granted only when TryUseItem returns true for the soul payment.
                if (uiInventry.Ins.TryUseItem(uiInventry.ITEM_TYPE.souls, need)) {
                    if (index == 5) {
                        // Row 5 adds ten units to the player's first unit bank instead of an
                        // inventory item.
                        GiveBullets();
                    } else {
                        uiInventry.Ins.AddItem(itemType, TRADE_UNITS);
                    }
                }
            } else if (IsSellMode()) {
                // Selling needs at least ten of the item; with fewer, the click changes nothing.
                if (uiInventry.Ins.IsHaveItem(itemType, TRADE_UNITS)) {
                    uiInventry.Ins.DecItem(itemType, TRADE_UNITS);
                    uiInventry.Ins.AddItem(uiInventry.ITEM_TYPE.souls, need);
                }
            }
        }

        // Runs on every click, even in mode 0 or when a trade fails.
        UpdateSoulText();
    }
    void GiveBullets() {
        var plInventory = app.Ins._player.GetComponent<vp_PlayerInventory>();
        plInventory.TryGiveUnits(plInventory.InternalUnitBanks[0], TRADE_UNITS);
    }
    bool IsBuyMode() {
        return _mode == 1;
    }
    bool IsSellMode() {
        return _mode == 2;
    }

    private void Update() {
    }

    public void OnBtnClick(UnityEngine.GameObject sender) {
        switch (sender.name) {
            case "btnCancel":
            case "btnExit":
                // Cancel and exit both roll the inventory and the bullets back to the snapshot taken
                // in OnEnable, undoing every trade made while open.
                BackupItems(false);
                gameObject.SetActive(false);
                if (_event_OnClose != null) _event_OnClose(false);
                break;

            case "btnOk":
                gameObject.SetActive(false);
                if (_event_OnClose != null) _event_OnClose(true);
                break;

            case "btnTab (0)":
            case "btnTab (1)":
            case "btnTab (2)":
                // The digit is the ninth character: "btnTab (2)"[8] is '2', which gives tab 2.
                SelectTab(sender.name[8] - '0');
                break;
        }
    }
    void SelectTab(int tab) {
        _mode = tab;

        for (int i = 0; i < 3; ++i) {
            transform.Find("btnTab (" + i + ")").GetComponent<UnityEngine.UI.Image>().color = (i == tab) ? UnityEngine.Color.white : UnityEngine.Color.gray;
        }

        // Tab 0 sets mode 0 without rewriting the rows, so their buttons then trade nothing.
        switch (tab) {
            case 1:
                ShowList(true);
                break;
            case 2:
                ShowList(false);
                break;
        }
    }
    void ShowList(bool isBuy) {
        // BUY_LIST splits into 8 entries (empty, six rows, empty), so Length - 2 gives 6 rows read
        // from values[1] to values[6]. SELL_LIST gives 5 rows.
        var values = isBuy ? BUY_LIST.Split('\n') : SELL_LIST.Split('\n');

        //for text
        for (int i = 0; i < values.Length - 2; ++i) {
            var item = _refRootListContents.GetChild(i);
            var textName = item.Find("txtName").GetComponent<UnityEngine.UI.Text>();
            var textSoul = item.Find("txtSoul").GetComponent<UnityEngine.UI.Text>();
            var textForBtn = item.Find("Button/Text").GetComponent<UnityEngine.UI.Text>();

            var ss = values[i + 1].Split(',');
            textName.text = ss[0];
            textSoul.text = ss[1];

            textForBtn.text = isBuy ? "Buy" : "Sell";
        }
        //invisible
        for (int i = 0; i < _refRootListContents.childCount; ++i) {
            var item = _refRootListContents.GetChild(i);
            
            // Rows past the list are hidden, e.g. the sixth row while the Sell tab is shown.
            item.gameObject.SetActive(i < values.Length - 2);
        }
        UpdateSoulText();
    }
    void UpdateSoulText() {
        _reftxtSoul.text = uiInventry.Ins.GetItem(uiInventry.ITEM_TYPE.souls).ToString();
        uiInventry.Ins.Update_ui();
    }

    private void OnEnable() {
        // A snapshot is taken each time the panel opens, so a cancel undoes only the trades made
        // since then.
        BackupItems(true);
    }
    void BackupItems(bool isSave) {
        // The bullets bought go to the player's bank, so the bank is kept and restored too.
        var bullets = app.Ins._player.GetComponent<vp_PlayerInventory>().InternalUnitBanks[0];
        if (isSave) {
            for (int i = 0; i < _itemBackup.Length; i++)
                _itemBackup[i] = uiInventry.Ins._itemList[i];
            _bulletBackup = bullets.Count;
        } else {
            for (int i = 0; i < _itemBackup.Length; i++)
                uiInventry.Ins._itemList[i] = _itemBackup[i];
            bullets.Count = _bulletBackup;
        }

        UpdateSoulText();
    }
}
