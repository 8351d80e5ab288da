using System.Collections.Generic;
using UnityEngine;
using Xunit;
using T = uiInventry.ITEM_TYPE;
using C = WorldManager.CRAFT_ITEM;

public class InventoryAndRecipeRulesTests
{
    [Fact]
    public void Recipes_FollowTheCraftItemOrder_AndACheckSpendsNothing()
    {
        Play.NewGame();
        var craft = Singleton<CraftData>.Ins;
        Assert.False(craft.IsHaveCraftItem(C.ship));
        Assert.Equal("[wood]100 : not enough", Play.ErrorText());
        Assert.Equal(10, Play.Item(T.wood));
    }

    [Fact]
    public void TryUseItem_SpendsAll_AndTheListIsAllOrNothing()
    {
        Play.NewGame();
        var inv = uiInventry.Ins;
        Assert.True(inv.TryUseItem(T.cloth, 10));
        Assert.Equal(0, Play.Item(T.cloth));

        Assert.False(inv.TryUseItemList(new List<T> { T.wood, T.cloth }, new List<int> { 5, 1 }));
        Assert.Equal(10, Play.Item(T.wood));
        Assert.True(inv.TryUseItemList(new List<T> { T.wood, T.food }, new List<int> { 5, 10 }));
        Assert.Equal(5, Play.Item(T.wood));
        Assert.Equal(0, Play.Item(T.food));
    }

    [Fact]
    public void DeathPenalty_HalvesEveryItemRoundingDown()
    {
        Play.NewGame();
        uiInventry.Ins._itemList = new[] { 10, 5, 1, 0, 7, 3 };
        uiInventry.Ins.DoDeathPenalty();
        Assert.Equal(new[] { 5, 2, 0, 0, 3, 1 }, uiInventry.Ins._itemList);
    }

    [Fact]
    public void ItemNamesAndTexts_ComeFromTheCsvColumnOfTheLanguage()
    {
        Play.Start();
        Assert.Equal(new[] { "food", "wood", "water", "cloth", "scrap", "souls" }, uiInventry.Ins._itemName);
        Assert.Equal("not enough", MyTextLocalization.Ins.GetText("not enough"));
        GameToolkit.Localization.Localization.Instance.CurrentLanguage = SystemLanguage.Japanese;
        Assert.Equal("unknown", MyTextLocalization.Ins.GetText("unknown"));
        GameToolkit.Localization.Localization.Instance.CurrentLanguage = SystemLanguage.French;
        Assert.Equal("food", uiInventry.Ins._itemName[0]);
    }
}
