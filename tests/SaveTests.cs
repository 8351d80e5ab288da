using UnityEngine;
using Xunit;
using T = uiInventry.ITEM_TYPE;

public class SaveTests
{
    [Fact]
    public void TentSave_ThenContinue_RestoresItemsBuildingsStatusesAndPositions()
    {
        Play.NewGame();
        var wall = Play.Craft("btnWall");
        wall.GetComponent<CraftObjLevel>()._level = 1;
        wall.GetComponent<vp_DamageHandler>().MaxHealth = 20;
        wall.GetComponent<vp_DamageHandler>().CurrentHealth = 5;
        app.Ins._player.Rotate(0, 90, 0);
        var tent = Play.Craft("btnTent");
        Play.Bar(uiStatas.BAR_TYPE.hunger).value = 50;
        uiStatas.Ins._foundKyoten = 0;
        var player = app.Ins._player.position;
        int wood = Play.Item(T.wood);

        Play.Tap(tent.transform.position);
        Assert.True(Play.Active("uiPanelMsgbox"));
        Assert.Equal("Sleep in the tent and save?", Play.Find("uiPanelMsgbox/Panel/Text").GetComponent<UnityEngine.UI.Text>().text);
        Play.Click("uiPanelMsgbox/btnOk");
        Play.Wait(0.2f);
        Assert.True(tent == null);
        Assert.True(app.Ins.IsSavedData());

        Play.Start(keepSave: true);
        Play.Click("btnContinue");
        Play.Wait(0.2f);
        Assert.True(app.Ins.IsGameMode());
        Assert.Equal(wood, Play.Item(T.wood));
        Assert.InRange(Play.Bar(uiStatas.BAR_TYPE.hunger).value, 49f, 50f);
        var root = WorldManager.Ins.transform.Find("rootCraftObject");
        Assert.Equal(4, root.childCount);
        var loaded = root.GetChild(3);
        Assert.Equal("wall(Clone)", loaded.name);
        Assert.Equal(1, loaded.GetComponent<CraftObjLevel>()._level);
        Assert.Equal(5, loaded.GetComponent<vp_DamageHandler>().CurrentHealth);
        Assert.Equal(20, loaded.GetComponent<vp_DamageHandler>().MaxHealth);
        Assert.True(Vector3.Distance(player, app.Ins._player.position) < 0.1f);
    }

    [Fact]
    public void Continue_WithoutSave_StaysOnTheMenu()
    {
        Play.Start();
        Play.Click("btnContinue");
        Play.Wait(0.2f);
        Assert.True(Play.Active("uiPanelMenu"));
        Assert.False(app.Ins.IsGameMode());
    }

    [Fact]
    public void NewGame_OverASave_AsksFirst()
    {
        Play.Start();
        BayatGames.SaveGameFree.SaveGame.Save("isSave", true);
        Play.Click("btnStart");
        Assert.True(Play.Active("uiPanelMsgbox"));
        Play.Click("uiPanelMsgbox/btnCancel");
        Play.Wait(0.2f);
        Assert.False(Play.Active("uiPanelOp"));
        Play.Click("btnStart");
        Play.Click("uiPanelMsgbox/btnOk");
        Play.Wait(0.2f);
        Assert.True(Play.Active("uiPanelOp"));
    }
}
