using UnityEngine;
using Xunit;
using T = uiInventry.ITEM_TYPE;

public class CraftTests
{
    static Transform Root => WorldManager.Ins.transform.Find("rootCraftObject");

    [Fact]
    public void Floor_PreviewSnapsOnTheGrid_PlacesWithMaterials_RefusesATakenCell_AndCancels()
    {
        Play.NewGame();
        app.Ins._player.position = new Vector3(0.7f, 0.9f, 0.4f);
        Play.Tool("colCraft", "btnIta");
        Play.Wait(0.1f);
        var preview = WorldManager.Ins._dummyCraftItemList[(int)WorldManager.CRAFT_ITEM.ita];
        Assert.True(preview.activeSelf);
        Assert.Equal(new Vector3(0, 0, 2), preview.transform.position);

        Play.Click("btnDoCraft");
        Assert.Equal(4, Root.childCount);
        Assert.Equal(6, Play.Item(T.wood));
        Assert.Equal(9, Play.Item(T.scrap));

        Play.Click("btnDoCraft");
        Assert.Equal(4, Root.childCount);
        Assert.Equal(6, Play.Item(T.wood));

        Play.Click("btnCancelCraft");
        Assert.False(preview.activeSelf);
    }

    [Fact]
    public void RepairMenu_RepairsLevelsUpAndDeletes_TheBuildingAimedAt()
    {
        Play.NewGame();
        var floor = Play.Craft("btnIta");
        Play.Click("btnCancelCraft");
        Play.Tool("colWeapon", "btnDestructionTool");
        Play.Look(50);
        var hp = floor.GetComponent<vp_DamageHandler>();
        hp.CurrentHealth = 3;

        Hold();
        Assert.True(Play.Active("uiPanelCraftObjMenu"));
        Assert.Equal("HP 3/10", Play.Find("txtEtc").GetComponent<UnityEngine.UI.Text>().text);
        Play.Click("uiPanelCraftObjMenu/rootMenu/btnRepair");
        Assert.Equal(10, hp.CurrentHealth);
        Assert.Equal(1, Play.Item(T.wood));

        uiInventry.Ins.AddItem(T.wood, 20);
        uiInventry.Ins.AddItem(T.scrap, 20);
        Hold();
        Play.Click("btnLevelUp");
        Assert.Equal(1, floor.GetComponent<CraftObjLevel>()._level);
        Assert.Equal(20, hp.MaxHealth);
        Assert.Equal(20, hp.CurrentHealth);
        Assert.Equal(11, Play.Item(T.wood));
        Assert.Equal(9, Play.Item(T.scrap));
        Assert.StartsWith("ita_lv1", floor.GetComponent<MeshRenderer>().material.name);

        Hold();
        Play.Click("btnDelete");
        Play.Wait(1.1f);
        Assert.True(floor == null);
        Assert.Equal(13, Play.Item(T.wood));
    }

    static void Hold()
    {
        var press = Play.Find("uiPanelGame/btnRepair").GetComponent<MyPressButton>();
        press.OnPointerDown(null);
        Play.Wait(3.1f);
        press.OnPointerUp(null);
    }

    [Fact]
    public void WaterMaker_Takes2Wood1Water_AndGives30WaterAfter10s()
    {
        Play.NewGame();
        var maker = Play.Craft("btnWaterMc");
        Play.Bar(uiStatas.BAR_TYPE.water).value = 50;
        Play.Tap(maker.transform.position);
        Assert.Equal(8 - 2, Play.Item(T.wood));
        Assert.Equal(9, Play.Item(T.water));
        Play.Tap(maker.transform.position);
        Assert.Equal(6, Play.Item(T.wood));
        Play.Wait(11.2f);
        Assert.InRange(Play.Bar(uiStatas.BAR_TYPE.water).value, 75f, 80f);
    }

    [Fact]
    public void Kitchen_TheGirlWalksThereAndCooks_Hunger30After10s()
    {
        Play.NewGame();
        uiInventry.Ins.AddItem(T.wood, 10);
        var kitchen = Play.Craft("btnKitchen");
        Play.Bar(uiStatas.BAR_TYPE.hunger).value = 50;
        Play.Tap(kitchen.transform.position);
        float walk = Vector3.Distance(app.Ins._girl.position, kitchen.transform.position);
        Play.Wait(walk + 0.2f);
        Assert.True(Vector3.Distance(kitchen.transform.position + kitchen.transform.right, app.Ins._girl.position) < 0.05f);
        Assert.Equal(8, Play.Item(T.wood));
        Assert.Equal(9, Play.Item(T.food));
        Play.Wait(11.2f);
        Assert.InRange(Play.Bar(uiStatas.BAR_TYPE.hunger).value, 70f, 80f);
    }

    [Fact]
    public void Shrine_BuysAndSellsWithSouls_CancelUndoes_OkKeepsAndTheShrineGoes()
    {
        Play.NewGame();
        var shrine = Play.Craft("btnKamidana");
        uiInventry.Ins.AddItem(T.souls, 20);
        uiInventry.Ins.AddItem(T.wood, 8);
        Play.Tap(shrine.transform.position);
        Assert.True(Play.Active("uiPanelLevelup"));

        Play.Click("rootListContents/row (0)/Button");
        Assert.Equal(18, Play.Item(T.food));
        Assert.Equal(20, Play.Item(T.souls));
        Play.Click("rootListContents/row (5)/Button");
        Play.Click("uiPanelLevelup/btnCancel");
        Assert.Equal(8, Play.Item(T.food));
        Assert.Equal(30, Play.Item(T.souls));
        Assert.Equal(0, app.Ins._player.GetComponent<vp_PlayerInventory>().InternalUnitBanks[0].Count);

        Play.Tap(shrine.transform.position);
        Play.Click("rootListContents/row (5)/Button");
        Assert.Equal(10, app.Ins._player.GetComponent<vp_PlayerInventory>().InternalUnitBanks[0].Count);
        Play.Click("btnTab (2)");
        Play.Click("rootListContents/row (1)/Button");
        Assert.Equal(0, Play.Item(T.wood));
        Assert.Equal(25, Play.Item(T.souls));
        Play.Click("uiPanelLevelup/btnOk");
        Play.Wait(0.1f);
        Assert.Equal(25, Play.Item(T.souls));
        Assert.True(shrine == null);
    }

    [Fact]
    public void Ship_OpensTheMap_AStageWarpsOntoItsOutpost_TheSameStageJustCloses()
    {
        Play.NewGame();
        uiInventry.Ins.AddItem(T.wood, 100);
        uiInventry.Ins.AddItem(T.scrap, 100);
        var ship = Play.Craft("btnShip");
        Play.Tap(ship.transform.position);
        Assert.True(Play.Active("uiPanelMap"));
        Play.Click("stage0");
        Play.Wait(1.2f);
        Assert.True(app.Ins.IsGameMode());
        Assert.False(Play.Active("uiPanelMap"));

        WorldManager.Ins.GetKyotenByIndex(2).gameObject.SetActive(true);
        Play.Tap(ship.transform.position);
        var ship2D = Play.Find("imgShip").transform;
        var button = Play.Find("stage2").transform.position;
        Play.Click("stage2");
        Play.Wait(1.2f);
        Assert.True(Vector3.Distance(button + Vector3.down * 60, ship2D.position) < 0.01f);
        Play.Wait(0.2f);
        var outpost = WorldManager.Ins.GetKyotenByIndex(2).position;
        Assert.True(Vector3.Distance(outpost + new Vector3(-0.2f, 0.9f, 0.5f), app.Ins._player.position) < 0.01f);
        Assert.False(app.Ins.IsPlayerInWater());
        Assert.True(app.Ins.IsGameMode());
    }

    [Fact]
    public void Bonfire_WarmsWhileItBurns_ThenBurnsOut()
    {
        Play.NewGame();
        var fire = Play.Craft("btnBonFire");
        Play.Bar(uiStatas.BAR_TYPE.tmp).value = 50;
        Play.Wait(1);
        Assert.True(Play.Bar(uiStatas.BAR_TYPE.tmp).value > 51);
        Play.Wait(30);
        Assert.True(fire == null);
    }

    [Fact]
    public void ArrowTurret_ShootsAnEnemyInFront_TheArrowSticksAndDamages()
    {
        Play.NewGame();
        uiInventry.Ins.AddItem(T.wood, 10);
        var turret = Play.Craft("btnArrowBox");
        var enemy = Object.Instantiate(WorldManager.Ins._prefabBosuEnemyList[0], turret.transform.position + turret.transform.forward * 6, Quaternion.identity);
        enemy.GetComponent<AIEnemyTako>().enabled = false;
        var hp = enemy.GetComponent<vp_DamageHandler>();
        Play.Wait(4f);
        Assert.True(hp.CurrentHealth < hp.MaxHealth);
        Assert.NotNull(enemy.GetComponentInChildren<Arrow>());
    }
}
