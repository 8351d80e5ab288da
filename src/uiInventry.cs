using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class uiInventry : SingletonMonoBehaviour<uiInventry>
{
    #region public
    public string[] _itemName
    {
        get
        {
            return uiInventryLocalization.Ins.GetItemNameList();
        }
    }
    /// <summary>
    /// 修復用
    /// </summary>
    public int[] _itemList=new int[(int)ITEM_TYPE.max];


    public Text _refText;
    public enum ITEM_TYPE
    {
        food,
        wood,
        water,
        cloth,
        scrap,
        souls,
        max
    }
    public bool _isModify = true;
    public event System.Action<string> _event_OnChangeText;
    #endregion

    protected override void Awake()
    {
        base.Awake();
    }
    
    public int GetItem(ITEM_TYPE itemType)
    {
        return _itemList[(int)itemType];
    }

    public int DecItem(ITEM_TYPE itemType, int count)
    {
        // The stored count is decremented and can go negative; only the returned value is clamped
        // to zero.
        return Mathf.Clamp(_itemList[(int)itemType] -= count,0,int.MaxValue);
    }
    /// <summary>
    /// 必要分のアイテムがあれば true
    /// </summary>
    public bool IsHaveItem(ITEM_TYPE itemType, int count)
    {
        return _itemList[(int)itemType] >= count;
    }

    void Start()
    {
        Update_ui();
    }

    void Update()
    {
    }

    public void SaveLoad(IO_MODE mode) {

        switch (mode)
        {
            case IO_MODE.Save:
                // Each slot is saved under its own key built from the data key plus the index, so
                // reordering ITEM_TYPE shifts saved values.
                for(int i=0; i < _itemList.Length; i++) {
                    BayatGames.SaveGameFree.SaveGame.Save<int>(app.Ins._DataKey + "_itemList" + i.ToString(), _itemList[i]);
                }
                break;
            case IO_MODE.Load:
                for (int i = 0; i < _itemList.Length; i++)
                {
                    _itemList[i] = BayatGames.SaveGameFree.SaveGame.Load<int>(app.Ins._DataKey + "_itemList" + i.ToString());
                }
                Update_ui();
                break;
            case IO_MODE.DefLoad:
                for (int i = 0; i < _itemList.Length; i++)
                {
                    // A fresh game starts every item at 10.
                    _itemList[i] = 10;
                }
                Update_ui();
                break;
        }
        _isModify = false;
    }
    

    public bool TryUseItem(uiInventry.ITEM_TYPE itemType, int count)
    {
        // With _opt_mugenItem set, items are never consumed and the method always succeeds.
        if(app.Ins._opt_mugenItem)
            return true;

        if (_itemList[(int)itemType] < count)
        {
            //追加資源不足
            uiPanelGame.Ins.AddErrorText(_itemName[(int)itemType] + MyTextLocalization.Ins.GetText("not enough"));
            return false;
        }

        _itemList[(int)itemType] -= count;
        _isModify = true;
        Update_ui();
        return true;
    }

    public bool TryUseItemList(List<uiInventry.ITEM_TYPE> itemType, List<int> count)
    {
        if (app.Ins._opt_mugenItem)
            return true;

        // All entries are checked before any are deducted, so a shortfall leaves the inventory
        // untouched.
        for (int i = 0; i < itemType.Count; i++)
        {
            if (_itemList[(int)itemType[i]] < count[i])
            {
                //追加資源不足
                uiPanelGame.Ins.AddErrorText(_itemName[(int)itemType[i]] + MyTextLocalization.Ins.GetText("not enough"));
                return false;
            }
        }
        for (int i = 0; i < itemType.Count; i++)
        {
            _itemList[(int)itemType[i]] -= count[i];
        }
        _isModify = true;
        Update_ui();
        return true;
    }
    
    public void AddItem(uiInventry.ITEM_TYPE itemType, int count)
    {
        if(count == 0)
            return;
        _itemList[(int)itemType] += count;
        _isModify = true;
        Update_ui();
    }

    public void AddPickupItem(GameObject item)
    {
        _isModify = true;
        
        // Items are classified by the first three letters of the object name; names shorter than
        // three characters throw, and unknown prefixes are ignored but still mark the inventory
        // modified.
        switch (item.name.Substring(0, 3)) {
            case "app": _itemList[ (int)ITEM_TYPE.food] += 1; break;
            case "bac": _itemList[(int)ITEM_TYPE.cloth] += 1; break;
            case "bot": _itemList[(int)ITEM_TYPE.water] += 1; break;
            case "foo": _itemList[(int)ITEM_TYPE.food] += 1; break;
            case "ita": _itemList[(int)ITEM_TYPE.wood] += 1; break;
            case "log": _itemList[(int)ITEM_TYPE.wood] += 1; break;
            case "scr": _itemList[(int)ITEM_TYPE.scrap] += 1; break;
            default:
                break;
        }
        Update_ui();
    }

    public void Update_ui()
    {
        // Names load asynchronously through localization; until then the text is not refreshed.
        if(_itemName ==null)
            return;
        StringBuilder sb = new StringBuilder();
        for (int i = 0;i< _itemList.Length; i++){
            sb.Append(_itemList[i] + " : " + _itemName[i] + "\n");
        }
        // Drops the trailing newline; with an empty item list this would fail.
        sb.Remove(sb.Length - 1, 1);
        _refText.text = sb.ToString();

        if (_event_OnChangeText != null)
            _event_OnChangeText(_refText.text);
    }
    
    /// <summary>
    /// 死亡時のペナルティ
    /// </summary>
    public void DoDeathPenalty()
    {
        for (int i = 0; i < _itemList.Length; i++)
        {
            // Integer division rounds down, so 5 becomes 2 and 1 becomes 0.
            _itemList[i] /= 2;
        }
        Update_ui();
    }
    
}
