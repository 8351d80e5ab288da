/*
 * Turns a built-in text table into per-item ingredient lists and uses them for crafted objects. It
 * checks and pays crafting costs, refunds half when an object breaks, repairs objects and levels
 * them up. InitData parses the table lazily, so each method that reads the lists calls it first.
 * Counts are checked and taken through the inventory singleton, and health changes go through the
 * target's vp_DamageHandler. TryLevelUp raises the CraftObjLevel level, then ResetCraftObjLevel
 * derives max health from that new level.
 */
using System.Collections.Generic;
using UnityEngine;

public class CraftData : Singleton<CraftData>
{

    /// <summary>
    /// The outer index is the CRAFT_ITEM value cast to int. The inner list holds that item's
    /// ingredients and is empty when its line has no recipe.
    /// </summary>
    private List<List<CData>> _craftList;

    /// <summary>
    /// Each line is name=type:count pairs separated by commas. The name before '=' is ignored and
    /// only line order matters. Spaces are stripped before parsing, so the padding has no effect.
    /// </summary>
    private string _craftDataText = "\nnone    =\nita     =wood:4    ,scrap:1\nwaterMc =wood:2    ,scrap:5\nkitchen =wood:10    ,scrap:5\narrowBox=wood:10    ,scrap:10\ntent    =wood:4    ,cloth:4\nbonFire =wood:4    ,cloth:2\nbosuEsa =food:20   ,wood:8\nwall    =wood:4    ,scrap:1\nkamidana    =wood:8    ,scrap:1 ,cloth:2    ,food:2\nkyoten  =wood:6    ,scrap:2\nship    =wood:100   ,scrap:100\n";

    private void InitData()
    {
        // Parse only once; later calls reuse the built list.
        if (_craftList != null)
        {
            return;
        }
        _craftList = new List<List<CData>>();
        // Removing spaces lets "wood:4    ,scrap:1" split cleanly into "wood:4" and "scrap:1".
        _craftDataText = _craftDataText.Replace(" ", string.Empty);
        string[] lines = _craftDataText.Split('\n');
        for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
        {
            // The leading and trailing newlines give empty strings, which are skipped without
            // adding an entry.
            if (lines[lineIndex] == string.Empty)
            {
                continue;
            }
            string[] pair = lines[lineIndex].Split('=');
            // A line like "none=" has an empty right side but still adds an empty recipe, which
            // keeps later indices aligned with CRAFT_ITEM.
            if (pair.Length != 2 || pair[1] == string.Empty)
            {
                _craftList.Add(new List<CData>());
            }
            else
            {
                string[] entries = pair[1].Split(',');
                List<CData> recipe = new List<CData>();
                for (int entryIndex = 0; entryIndex < entries.Length; entryIndex++)
                {
                    string[] values = entries[entryIndex].Split(':');
                    CData data = new CData();
                    // Type names must match ITEM_TYPE members exactly, or Enum.Parse throws;
                    // Convert.ToInt32 throws likewise on a non-numeric count.
                    data._itemType = (uiInventry.ITEM_TYPE)System.Enum.Parse(typeof(uiInventry.ITEM_TYPE), values[0]);
                    data._count = System.Convert.ToInt32(values[1]);
                    recipe.Add(data);
                }
                _craftList.Add(recipe);
            }
        }
        // Logs an error when the number of parsed lines differs from CRAFT_ITEM.max; the list is
        // kept as parsed.
        if (_craftList.Count != (int)WorldManager.CRAFT_ITEM.max)
        {
            Debug.LogError("error ： データ設定がおかしい");
        }
    }

    public bool IsHaveCraftItem(WorldManager.CRAFT_ITEM item)
    {
        InitData();
        // When this app option is set, every check passes without reading the inventory.
        if (app.Ins._opt_mugenItem)
        {
            return true;
        }

        // Checks ingredients in list order and reports only the first shortfall, with the item
        // name, the needed count and a localized message.
        for (int index = (int)item, i = 0; i < _craftList[index].Count; i++)
        {
            CData data = _craftList[index][i];

            if (uiInventry.Ins._itemList[(int)data._itemType] < data._count)
            {
                uiPanelGame.Ins.AddErrorText("[" + uiInventry.Ins._itemName[(int)data._itemType] + "]" + data._count + " : " + MyTextLocalization.Ins.GetText("not enough"));

                return false;
            }
        }

        return true;
    }

    public bool UseCraftItem(WorldManager.CRAFT_ITEM item)
    {
        InitData();
        // Same bypass as IsHaveCraftItem: nothing is taken from the inventory.
        if (app.Ins._opt_mugenItem)
        {
            return true;
        }

        for (int index = (int)item, i = 0; i < _craftList[index].Count; i++)
        {
            CData data = _craftList[index][i];
            // Each ingredient is taken in turn, and the loop returns false at the first TryUseItem
            // that fails.
            bool used = uiInventry.Ins.TryUseItem(data._itemType, data._count);
            if (!used)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns true only when the repair was paid for and health refilled.
    /// </summary>
    public bool TryUseRepair(GameObject tgt, WorldManager.CRAFT_ITEM item)
    {
        vp_DamageHandler damageHandler = tgt.GetComponent<vp_DamageHandler>();
        // With no handler, or with health already full, there is nothing to repair, so no wood is
        // spent.
        if (damageHandler == null || damageHandler.CurrentHealth == damageHandler.MaxHealth)
        {
            return false;
        }
        switch (item)
        {
            case WorldManager.CRAFT_ITEM.none:
                {
                    break;
                }
            // These four items repair for a flat 5 wood; every other value ends at the final
            // return false.
            case WorldManager.CRAFT_ITEM.ita:
            case WorldManager.CRAFT_ITEM.arrowBox:
            case WorldManager.CRAFT_ITEM.wall:
            case WorldManager.CRAFT_ITEM.kyoten:
                {
                    if (uiInventry.Ins.TryUseItem(uiInventry.ITEM_TYPE.wood, 5))
                    {
                        damageHandler.CurrentHealth = damageHandler.MaxHealth;
                        return true;
                    }
                    break;
                }
            case WorldManager.CRAFT_ITEM.waterMc:
            case WorldManager.CRAFT_ITEM.kitchen:
            case WorldManager.CRAFT_ITEM.tent:
            case WorldManager.CRAFT_ITEM.bonFire:
            case WorldManager.CRAFT_ITEM.bosuEsa:
            case WorldManager.CRAFT_ITEM.ship:
            case WorldManager.CRAFT_ITEM.max:
                {
                    break;
                }
            default:
                {
                    break;
                }
        }
        return false;
    }

    public bool TryLevelUp(CraftObjLevel objLevel, WorldManager.CRAFT_ITEM item)
    {
        switch (item)
        {
            case WorldManager.CRAFT_ITEM.ita:
            case WorldManager.CRAFT_ITEM.waterMc:
            case WorldManager.CRAFT_ITEM.kitchen:
            case WorldManager.CRAFT_ITEM.arrowBox:
            case WorldManager.CRAFT_ITEM.tent:
            case WorldManager.CRAFT_ITEM.bonFire:
            case WorldManager.CRAFT_ITEM.bosuEsa:
            case WorldManager.CRAFT_ITEM.wall:
            case WorldManager.CRAFT_ITEM.kyoten:
            case WorldManager.CRAFT_ITEM.ship:
                {
                    uiInventry inventry = uiInventry.Ins;
                    // Cost is 10 wood plus 20*(level+1) scrap. Level 0 costs 10 wood and 20 scrap,
                    // and level 2 costs 10 wood and 60 scrap.
                    List<uiInventry.ITEM_TYPE> costItems = new List<uiInventry.ITEM_TYPE>()
                    {
                        uiInventry.ITEM_TYPE.wood,
                        uiInventry.ITEM_TYPE.scrap,
                    };

                    List<int> costCounts = new List<int>()
                    {
                        10,
                        20 * (objLevel._level + 1)
                    };

                    if (inventry.TryUseItemList(costItems, costCounts))
                    {
                        // Raising the level first swaps the material, so ResetCraftObjLevel
                        // computes max health from the new level before the refill.
                        objLevel._level++;
                        ResetCraftObjLevel(objLevel, item);
                        vp_DamageHandler damageHandler = objLevel.GetComponent<vp_DamageHandler>();
                        damageHandler.CurrentHealth = damageHandler.MaxHealth;
                        return true;
                    }
                    break;
                }
            case WorldManager.CRAFT_ITEM.none:
            case WorldManager.CRAFT_ITEM.max:
            default:
                {
                    break;
                }
        }
        return false;
    }

    public void ResetCraftObjLevel(CraftObjLevel objLevel, WorldManager.CRAFT_ITEM item)
    {
        switch (item)
        {
            case WorldManager.CRAFT_ITEM.ita:
            case WorldManager.CRAFT_ITEM.waterMc:
            case WorldManager.CRAFT_ITEM.kitchen:
            case WorldManager.CRAFT_ITEM.arrowBox:
            case WorldManager.CRAFT_ITEM.tent:
            case WorldManager.CRAFT_ITEM.bonFire:
            case WorldManager.CRAFT_ITEM.bosuEsa:
            case WorldManager.CRAFT_ITEM.wall:
            case WorldManager.CRAFT_ITEM.kyoten:
            case WorldManager.CRAFT_ITEM.ship:
                {
                    vp_DamageHandler damageHandler = objLevel.GetComponent<vp_DamageHandler>();
                    // Max health grows by 10 per level: level 0 gives 10 and level 1 gives 20.
                    damageHandler.MaxHealth = 10 * (objLevel._level + 1);
                    return;
                }
            case WorldManager.CRAFT_ITEM.none:
            case WorldManager.CRAFT_ITEM.max:
            default:
                {
                    return;
                }
        }
    }

    public void BreakCraftObjectWithAddItem(GameObject obj)
    {
        // The refund and Destroy run inside the callback passed to the effect, not right away.
        uiEffectManager.Ins.DoEffect_ItemGetBy3dWorld(obj.transform.position, () =>
        {
            InitData();
            // The object's CRAFT_ITEM picks which recipe list is refunded.
            WorldManager.CRAFT_ITEM craftItemType = WorldManager.Ins.Util_GameObjectToCraftItemType(obj);
            for (int i = 0; i < _craftList[(int)craftItemType].Count; i++)
            {
                CData data = _craftList[(int)craftItemType][i];
                // The refund is half of each ingredient, using integer division: wood:4 returns 2
                // and scrap:1 returns 0.
                uiInventry.Ins.AddItem(data._itemType, data._count / 2);
            }
            Object.Destroy(obj);
        });
    }

    /// <summary>
    /// One ingredient: an inventory item type and how many of it the recipe needs.
    /// </summary>
    [System.Serializable]
    public class CData
    {
        public uiInventry.ITEM_TYPE _itemType;

        public int _count;
    }
}
