using System.Linq;
using UnityEngine;
using Xunit;
using T = uiInventry.ITEM_TYPE;

public class WorldTests
{
    [Fact]
    public void TapAFloatingItem_ItFliesToTheInventoryAndCountsByItsName()
    {
        Play.NewGame();
        var bottle = WorldManager.Ins.transform.Find("rootSpawnItemOnWater/bottle");
        bottle.position = new Vector3(0, 0, 8);
        bottle.gameObject.SetActive(true);
        Play.Tap(bottle.position);
        Assert.False(bottle.gameObject.activeSelf);
        Play.Wait(1.1f);
        Assert.Equal(11, Play.Item(T.water));
    }

    [Fact]
    public void GroundItems_ArePickedOnlyWhileSwimming()
    {
        Play.NewGame();
        var log = WorldManager.Ins.transform.Find("rootSpawnItemOnGround/log");
        log.position = new Vector3(0, -4, 8);
        Play.Tap(log.position);
        Assert.True(log.gameObject.activeSelf);
        app.Ins._player.position = new Vector3(0, -2, 0);
        Play.Wait(0.1f);
        log.position = new Vector3(0, -4, 8);
        Play.Tap(log.position);
        Play.Wait(1.1f);
        Assert.Equal(11, Play.Item(T.wood));
    }

    [Fact]
    public void BossBait_SpawnsItsWaves_AndWhenAllAreDead_ClearsTheStageAndPlaysTheCutscene()
    {
        Play.NewGame();
        uiInventry.Ins.AddItem(T.food, 10);
        app.Ins._opt_maxEnemy = 1;
        var bait = Play.Craft("btnBosuEsa");
        Assert.NotNull(bait);
        var bosses = WorldManager.Ins._rootBosuEnemy;
        Play.Wait(7);
        Assert.Equal(1, bosses.childCount);
        for (int i = 0; i < 60 && !uiStatas.Ins._stageClear[0]; i++)
        {
            Play.Wait(0.5f);
            foreach (Transform enemy in bosses) enemy.SendMessage("Damage", 100f);
        }
        Assert.True(uiStatas.Ins._stageClear[0]);
        Assert.True(bait == null);
        Assert.True(WorldManager.Ins.GetKyotenByIndex(1).gameObject.activeSelf);
        Assert.True(Play.Active("anim_clearBoss"));
        Play.Wait(2);
        Assert.Equal(2, app.Ins._girl.GetComponent<BreakTexChanger>()._nowIdx);
        var toPlayer = app.Ins._player.position - app.Ins._girl.position;
        Assert.True(Vector3.Distance(new Vector3(toPlayer.x, 0, toPlayer.z).normalized, app.Ins._girl.forward) < 0.02f);
        var look = app.Ins._player.Find("FPSCamera").forward;
        Assert.True(Vector3.Distance(new Vector3(-toPlayer.x, 0, -toPlayer.z).normalized, new Vector3(look.x, 0, look.z).normalized) < 0.02f);
    }

    [Fact]
    public void KilledEnemy_ShowsItsDamage_ThenDropsItsItems()
    {
        Play.NewGame();
        var shark = WorldManager.Ins.transform.Find("rootEnemy/shark");
        var bar = shark.Find("HpBar").GetComponent<HpBar>();
        shark.SendMessage("Damage", 4f);
        Assert.Equal(6, bar._Hp);
        var popup = Object.FindObjectOfType<MoveUpAndFadeOut>();
        Assert.Equal("-4", popup.GetComponent<UnityEngine.UI.Text>().text);
        shark.SendMessage("Damage", 6f);
        Play.Wait(1.1f);
        Assert.True(shark == null);
        Assert.Equal(15, Play.Item(T.souls));
        Assert.Equal(12, Play.Item(T.scrap));
    }

    [Fact]
    public void Octopus_WalksToTheOutpost_AndItsShotsHitThePlayer()
    {
        Play.NewGame();
        var octopus = Object.Instantiate(WorldManager.Ins._prefabBosuEnemyList[0], new Vector3(0, 0, 14), Quaternion.identity);
        octopus.SendMessage("Reset");
        var start = octopus.transform.position;
        Play.Wait(16);
        Assert.True(octopus.transform.position.z < start.z - 3);
        Assert.True(Play.Bar(uiStatas.BAR_TYPE.hp).value < 99);
    }

    [Fact]
    public void ThrowingOctopus_LobsABallThatLandsOnThePlayer()
    {
        Play.NewGame();
        var octopus = Object.Instantiate(WorldManager.Ins._prefabBosuEnemyList[1], new Vector3(0, 0, 8), Quaternion.identity);
        octopus.SendMessage("Reset");
        ThrowBall ball = null;
        for (int i = 0; i < 100 && ball == null; i++)
        {
            Play.Wait(0.1f);
            ball = Object.FindObjectOfType<ThrowBall>();
        }
        Play.Wait(0.3f);
        Assert.True(ball.transform.position.y > 3);
        Play.Wait(1.5f);
        Assert.True(ball == null);
        Assert.True(Play.Bar(uiStatas.BAR_TYPE.hp).value < 97);
    }

    [Fact]
    public void Shark_InTheWater_AttacksThePlayer()
    {
        Play.NewGame();
        app.Ins._player.position = new Vector3(0, -3, 10);
        var shark = WorldManager.Ins.transform.Find("rootEnemy/shark");
        shark.position = new Vector3(5, -3, 16);
        Play.Wait(8);
        Assert.True(Play.Bar(uiStatas.BAR_TYPE.hp).value < 90);

        // It dives after a player deep under it.
        app.Ins._player.position = shark.position + new Vector3(0, -8, 6);
        Play.Wait(1.5f);
        Assert.True(shark.position.y < app.Ins._player.position.y + 5);
    }

    [Fact]
    public void ReachingOutposts_RecordsThem_AndTheLastStartsTheEnding_ThenTheClearPanelRestarts()
    {
        Play.NewGame();
        var outpost = WorldManager.Ins.GetKyotenByIndex(2);
        outpost.gameObject.SetActive(true);
        app.Ins.SetPositionOnWarp(outpost.position);
        Play.Wait(0.2f);
        Assert.Equal(2, uiStatas.Ins._foundKyoten);

        var last = WorldManager.Ins.GetKyotenByIndex(4);
        last.gameObject.SetActive(true);
        app.Ins.SetPositionOnWarp(last.position);
        Play.Wait(0.2f);
        Assert.True(Play.Active("SayDialog"));
        Play.Click("SayDialog/btnNextLine");
        Play.Wait(0.2f);
        Assert.True(Play.Active("uiPanelGameClear"));
        Assert.True(Play.Active("anim_ending"));
        Assert.False(app.Ins._girl.gameObject.activeSelf);
        Play.Wait(6);
        Play.Click("uiPanelGameClear/btnOk");
        Assert.True(Play.Active("uiPanelMenu"));
        Assert.False(Play.Active("anim_ending"));
        Assert.True(app.Ins._girl.gameObject.activeSelf);
    }

    [Fact]
    public void World_SeaAndSkyFollowThePlayer_DayRuns_ItemsSpawnAheadAndDrift()
    {
        Play.NewGame();
        app.Ins._player.position = new Vector3(250, -2, 130);
        float day = app.Ins._refSkyDomeManager._dayTime;
        Play.Wait(3);
        var tiles = WorldManager.Ins.transform.Find("Water").GetComponent<GroundMugenController>()._ref4Ground;
        Assert.Equal(new Vector3(200, 0, 100), tiles[0].position);
        Assert.Equal(new Vector3(300, 0, 200), tiles[3].position);
        var sky = SkyDomeManager.Ins.transform.position;
        Assert.Equal(250, sky.x, 1);
        Assert.True(app.Ins._refSkyDomeManager._dayTime > day);
        var floating = WorldManager.Ins.transform.Find("rootSpawnItemOnWater").Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();
        Assert.NotEmpty(floating);
        var z = floating[0].position.z;
        Play.Wait(1);
        Assert.True(floating[0].position.z < z);
        Assert.All(WorldManager.Ins.transform.Find("rootSpawnItemOnGround").Cast<Transform>(),
            t => Assert.True(MyUtil.IsPtInCubeXZ(t.position, app.Ins._player.position, 30)));
    }
}
