using System.Collections.Generic;
using UnityEngine;
using Xunit;
using B = uiStatas.BAR_TYPE;
using T = uiInventry.ITEM_TYPE;

public class StatusRulesTests
{
    static float Drop(B bar, float seconds)
    {
        Play.Bar(bar).value = 50;
        Play.Wait(seconds);
        return 50 - Play.Bar(bar).value;
    }

    [Fact]
    public void Temperature_FallsAtNightOrInWater_TwiceAsFastWithBoth_RisesOnlyByDayOnLand()
    {
        Play.NewGame();
        var sky = app.Ins._refSkyDomeManager;
        sky._speed = 0;
        sky._dayTime = 0.1f;
        Assert.InRange(Drop(B.tmp, 1), -0.7f, -0.5f);
        sky._dayTime = 0.45f;
        Assert.True(app.Ins.IsNight());
        Assert.InRange(Drop(B.tmp, 1), 0.5f, 0.7f);
        app.Ins._player.position = new Vector3(20, -3, 20);
        Play.Wait(0.1f);
        Assert.InRange(Drop(B.tmp, 1), 1.1f, 1.3f);
        sky._dayTime = 0.7f;
        Assert.InRange(Drop(B.tmp, 1), 0.5f, 0.7f);
    }

    [Fact]
    public void Air_DrainsInWaterAndRefillsAtOnceOnLand()
    {
        Play.NewGame();
        app.Ins._player.position = new Vector3(20, -3, 20);
        Play.Wait(2);
        Assert.InRange(Play.Bar(B.air).value, 89f, 91f);
        app.Ins._player.position = new Vector3(0, 0.9f, 0);
        Play.Wait(0.1f);
        Assert.Equal(100, Play.Bar(B.air).value);
    }

    [Fact]
    public void DayTime_NightIsFromThreeToSixTenthsOfADay()
    {
        Play.NewGame();
        var sky = app.Ins._refSkyDomeManager;
        sky._speed = 0;
        foreach (var (time, night) in new[] { (0.29f, false), (0.3f, true), (0.6f, true), (0.61f, false) })
        {
            sky._dayTime = time;
            Assert.Equal(night, app.Ins.IsNight());
        }
    }
}

public class CraftPlacementRulesTests
{
    [Fact]
    public void WhileSwimming_FloorPreviewsSitOnTheSurface_AndHideWhenTooDeep()
    {
        Play.NewGame();
        var player = app.Ins._player;
        player.position = new Vector3(10.7f, -1, 10);
        Play.Wait(0.1f);
        Play.Tool("colCraft", "btnKyoten");
        Play.Wait(0.1f);
        var preview = WorldManager.Ins._dummyCraftItemList[(int)WorldManager.CRAFT_ITEM.kyoten];
        Assert.True(preview.activeSelf);
        Assert.Equal(0, preview.transform.position.y);
        player.position = new Vector3(10, -3, 10);
        Play.Wait(0.1f);
        Assert.False(preview.activeSelf);
        Play.Click("btnDoCraft");
        Assert.Equal(10, Play.Item(T.wood));
    }

    [Fact]
    public void OtherBuildings_FaceThePlayersForwardIn45DegreeSteps_AndEndBuildModeAfterOne()
    {
        Play.NewGame();
        app.Ins._player.rotation = Quaternion.Euler(0, 50, 0);
        var tent = Play.Craft("btnTent");
        Assert.Equal(45, tent.transform.eulerAngles.y, 2);
        Assert.False(WorldManager.Ins.Tool_TryCancelCraft());
        Assert.Equal(WorldManager.CRAFT_ITEM.tent, WorldManager.Ins.Util_GameObjectToCraftItemType(tent));
        Assert.Equal(tent.transform, WorldManager.Ins.GetNearCraftObject(app.Ins._player, "tent", 5));
        Assert.Null(WorldManager.Ins.GetNearCraftObject(app.Ins._player, "tent", 1));
    }
}

public class ShopMapAndOutpostRulesTests
{
    [Fact]
    public void Shop_InfoTabDoesNothing_SellNeedsTen_BuyNeedsSouls()
    {
        Play.NewGame();
        var panel = Play.Find("uiPanelLevelup");
        panel.SetActive(true);
        Play.Wait(0.1f);
        Play.Click("btnTab (0)");
        Play.Click("rootListContents/row (0)/Button");
        Assert.Equal(10, Play.Item(T.food));
        Play.Click("btnTab (2)");
        Assert.False(Play.Active("rootListContents/row (5)"));
        uiInventry.Ins.TryUseItem(T.food, 1);
        Play.Click("rootListContents/row (0)/Button");
        Assert.Equal(9, Play.Item(T.food));
        Assert.Equal(10, Play.Item(T.souls));
        Play.Click("btnTab (1)");
        uiInventry.Ins.TryUseItem(T.souls, 5);
        Play.Click("rootListContents/row (1)/Button");
        Assert.Equal(10, Play.Item(T.wood));
        Assert.Equal("5", Play.Find("uiPanelLevelup/txtSoul").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void Map_ShowsTheShipAtTheActiveOutpost_AndHidesTheMarksOfFoundOnes()
    {
        Play.NewGame();
        var outpost = WorldManager.Ins.GetKyotenByIndex(3);
        outpost.gameObject.SetActive(true);
        uiStatas.Ins._foundKyoten = 3;
        app.Ins.SetPositionOnWarp(outpost.position);
        Assert.Equal(3, WorldManager.Ins.GetActiveKyotenNo());
        Play.Tool("colMenu", "btnMap");
        Assert.Equal(Play.Find("stage3").transform.position + Vector3.down * 60, Play.Find("imgShip").transform.position);
        Assert.False(Play.Active("tako (2)"));
        Assert.True(Play.Active("tako (3)"));
    }

    [Fact]
    public void FoundOutposts_OnlyRise_AndNewGameLaysThemOutAgain()
    {
        Play.NewGame();
        uiStatas.Ins._foundKyoten = 3;
        app.Ins.OnKyoten(1, app.Ins._player, WorldManager.Ins.GetKyotenByIndex(1));
        Assert.Equal(3, uiStatas.Ins._foundKyoten);
        var moved = WorldManager.Ins.GetKyotenByIndex(2);
        moved.position = new Vector3(7, 3, 7);
        moved.gameObject.SetActive(true);
        WorldManager.Ins.CreateDefWorld();
        var step = moved.position - WorldManager.Ins.GetKyotenByIndex(1).position;
        Assert.Equal(new Vector3(30, 0, step.z), step);
        Assert.Equal(0, Mathf.Abs(step.z) % 2);
        Assert.InRange(step.z, -30, 28);
        Assert.False(moved.gameObject.activeSelf);
    }

    [Fact]
    public void Save_KeysCarryTheDataSlot_AndBossBaitIsNotRestored()
    {
        Play.NewGame();
        uiInventry.Ins.AddItem(T.food, 10);
        Play.Craft("btnBosuEsa");
        app.Ins._dataNo = 1;
        app.Ins.SaveLoad(IO_MODE.Save);
        Assert.Equal(20 - 20, BayatGames.SaveGameFree.SaveGame.Load<int>("0001_itemList0", -1));
        Assert.Equal(-1, BayatGames.SaveGameFree.SaveGame.Load<int>("0000_itemList0", -1));
        Play.Wait(0.1f);
        app.Ins.SaveLoad(IO_MODE.Load);
        Play.Wait(0.1f);
        Assert.Null(Object.FindObjectOfType<BosuEsa>());
        Assert.Equal(3, WorldManager.Ins.transform.Find("rootCraftObject").childCount);
    }
}

public class MyUtilRulesTests
{
    [Fact]
    public void Snap_RollValue_Cubes_Time_AndChildOrder()
    {
        Assert.Equal(2.5f, MyUtil.Snap(2.6f, 0.5f));
        Assert.Equal(0f, MyUtil.Snap(0.25f, 0.5f));
        Assert.Equal(new Vector3(2, 0, -4), MyUtil.Snap(new Vector3(1.2f, 0.9f, -3.1f), 2));
        Assert.Equal(1, MyUtil.RollValue(0, 3, 5));
        Assert.Equal(3, MyUtil.RollValue(0, 3, -1));
        Assert.Equal(2, MyUtil.RollValue(0, 3, -2));
        Assert.Equal(5, MyUtil.RollValue(2, 5, 1));
        Assert.False(MyUtil.IsContainEx(new System.Collections.Generic.List<string> { "ab" }, "abc", 3));
        Assert.True(MyUtil.IsPtInCube(new Vector3(1, 1, 1), Vector3.zero, 1));
        Assert.False(MyUtil.IsPtInCube(new Vector3(0, 1.1f, 0), Vector3.zero, 1));
        Assert.True(MyUtil.IsPtInCubeXZ(new Vector3(0, 9, 1), Vector3.zero, 1));
        Assert.Equal("0000/00/01  01:01:01", MyUtil.GetTimeString(90061));
        Assert.Equal(0, MyUtil.eulerAnglesYToDataRot(45));
        Assert.Equal(2, MyUtil.eulerAnglesYToDataRot(135));
        Assert.Equal(0, MyUtil.eulerAnglesYToDataRot(350));

        Play.Start();
        var root = new GameObject("r").transform;
        var a = new GameObject("x").transform;
        a.SetParent(root);
        new GameObject("x").transform.SetParent(a);
        new GameObject("x").transform.SetParent(root);
        var found = MyUtil.FindFromAllChildList(root, "x");
        Assert.Equal(new[] { a, a.GetChild(0), root.GetChild(1) }, found.ToArray());

        var atlas = new Texture2D(4, 4);
        var tex = MyUtil.CreateTextureFromSprite(Sprite.Create(atlas, new Rect(0, 0, 4, 2), Vector2.zero));
        Assert.NotSame(atlas, tex);
        Assert.Equal(2, tex.height);
    }
}
