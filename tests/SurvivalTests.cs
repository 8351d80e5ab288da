using UnityEngine;
using Xunit;
using B = uiStatas.BAR_TYPE;

public class SurvivalTests
{
    [Fact]
    public void EmptyWater_DrainsHp_AndHpAtZero_EndsInGameOver_ThenRestartWithHalfItems()
    {
        Play.NewGame();
        Play.Bar(B.water).value = 0;
        Play.Wait(2);
        Assert.InRange(Play.Bar(B.hp).value, 97f, 99.5f);

        Play.Bar(B.hp).value = 0;
        Play.Wait(0.1f);
        Assert.True(Play.Active("uiPanelGameOver"));
        app.Ins._player.position = new Vector3(2, 0.9f, -2);
        Play.Click("uiPanelGameOver/btnOk");
        Assert.True(app.Ins.IsGameMode());
        Assert.Equal(5, Play.Item(uiInventry.ITEM_TYPE.wood));
        Assert.Equal(100, Play.Bar(B.hp).value);
        Assert.True(Vector3.Distance(new Vector3(0, 1, 0), app.Ins._player.position) < 0.2f);
    }

    [Fact]
    public void PistolShots_UseTheBulletsBoughtAtTheShrine_AndHitTheEnemyAtTheScreenCentre_NoneWhenEmpty()
    {
        Play.NewGame();
        var shrine = Play.Craft("btnKamidana");
        Play.Tap(shrine.transform.position);
        Play.Click("rootListContents/row (5)/Button");
        Play.Click("uiPanelLevelup/btnOk");
        var bullets = app.Ins._player.GetComponent<vp_PlayerInventory>().InternalUnitBanks[0];
        Assert.Equal(10, bullets.Count);
        Play.Tool("colWeapon", "btnPistol");
        var eye = Camera.main.transform;
        var shark = WorldManager.Ins.transform.Find("rootEnemy/shark");
        shark.position = eye.position + eye.forward * 20;
        var bar = shark.Find("HpBar").GetComponent<HpBar>();
        Play.Fire();
        Assert.Equal(9, bullets.Count);
        Assert.Equal(6, bar._Hp);

        bullets.Count = 0;
        shark.position = eye.position + eye.forward * 20;
        Play.Fire();
        Assert.Equal(0, bullets.Count);
        Assert.Equal(6, bar._Hp);
    }

    [Fact]
    public void UnderWater_SwapsControls_ForcesTheKnife_RefusesFirearms_AndComingUpUndoesIt()
    {
        Play.NewGame();
        var player = app.Ins._player;
        Play.Tool("colWeapon", "btnAssaultRifle");
        player.position = new Vector3(20, -3, 20);
        Play.Wait(0.1f);
        Assert.True(app.Ins.IsPlayerInWater());
        Assert.True(Play.Active("waterScreen"));
        Assert.True(player.GetComponent<vp_FPInputWaterET>().enabled);
        Assert.False(player.GetComponent<vp_FPInputET>().enabled);
        Assert.Equal(app.WEAPON_TYPE.knife, app.Ins.GetActiveWeapon());
        Play.Tool("colWeapon", "btnPistol");
        Assert.Equal(app.WEAPON_TYPE.knife, app.Ins.GetActiveWeapon());

        player.position = new Vector3(0, 0.9f, 0);
        Play.Wait(0.1f);
        Assert.False(app.Ins.IsPlayerInWater());
        Assert.False(Play.Active("waterScreen"));
        Assert.True(player.GetComponent<vp_FPInputET>().enabled);
        Play.Tool("colWeapon", "btnPistol");
        Assert.Equal(app.WEAPON_TYPE.pistol, app.Ins.GetActiveWeapon());
    }
}
