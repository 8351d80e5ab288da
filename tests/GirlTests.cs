using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GirlTests
{
    static string Story() => Play.Find("SayDialog/StoryText").GetComponent<Text>().text;

    [Fact]
    public void Talk_PlaysTheNextOutpostsBlockInTheSayDialog()
    {
        Play.NewGame();
        uiStatas.Ins._stageClear[0] = true;
        Play.Tool("colGirl", "btnTalk");
        Assert.True(Play.Active("SayDialog"));
        Assert.Equal("Put bait at the outpost, and the boss will come.", Story());
        Assert.True(app.Ins.IsShowFungusDialog());
        Play.Click("SayDialog/btnNextLine");
        Play.Wait(0.1f);
        Assert.False(Play.Active("SayDialog"));
    }

    [Fact]
    public void Move_WalksToTheGroundAtTheScreenCentre_ButNotOntoTheSea()
    {
        Play.NewGame();
        var girl = app.Ins._girl;
        Play.Look(60);
        Play.Tool("colGirl", "btnMove");
        Play.Wait(0.1f);
        Assert.True(app.Ins._moveToObject.gameObject.activeSelf);
        var target = app.Ins._moveToObject.position;
        Play.Wait(3);
        Assert.True(Vector3.Distance(target, girl.position) < 0.05f);
        Assert.False(app.Ins._moveToObject.gameObject.activeSelf);

        Play.Look(10);
        Play.Tool("colGirl", "btnMove");
        Play.Wait(1);
        Assert.True(Vector3.Distance(target, girl.position) < 0.05f);
    }

    [Fact]
    public void Sleep_RunsToTheNextDay_ThenRefillsHp()
    {
        Play.NewGame();
        app.Ins._refSkyDomeManager._dayTime = 2.25f;
        Play.Bar(uiStatas.BAR_TYPE.hp).value = 40;
        Play.Tool("colGirl", "btnSleep");
        Play.Wait(2.1f);
        Assert.InRange(app.Ins._refSkyDomeManager._dayTime, 3f, 3.01f);
        Play.Wait(1.1f);
        Assert.Equal(100, Play.Bar(uiStatas.BAR_TYPE.hp).value);
    }

    [Fact]
    public void PullUp_LiftsThePlayerToHerPullUpPoint()
    {
        Play.NewGame();
        var player = app.Ins._player;
        player.position = new Vector3(1.5f, -2, 3);
        Play.Wait(0.2f);
        Play.Tool("colGirl", "btnPullUp");
        var point = app.Ins._girl.Find("dummyPullupPos").position;
        Assert.True(Vector3.Distance(point, player.position) < 0.5f);
        Assert.True(app.Ins._girl.GetComponent<UnityEngine.Playables.PlayableDirector>().playableGraph.IsValid());
        Play.Wait(0.5f);
        Assert.False(app.Ins.IsPlayerInWater());
    }

    [Fact]
    public void PullUp_WithNoGroundAtThePoint_TurnsHerAround()
    {
        Play.NewGame();
        var girl = app.Ins._girl;
        girl.position = new Vector3(3.5f, 0, 0);
        girl.rotation = Quaternion.Euler(0, 90, 0);
        Play.Tool("colGirl", "btnPullUp");
        Assert.True(Vector3.Distance(new Vector3(-1, 0, 0), girl.forward) < 0.01f);
    }

    [Fact]
    public void FindBase_CostsTenSouls_AndPointsOnlyOnceTheStageIsCleared()
    {
        Play.NewGame();
        Play.Tool("colGirl", "btnFindBase");
        Play.Wait(1.2f);
        Assert.Equal(0, Play.Item(uiInventry.ITEM_TYPE.souls));
        var arrow = Object.FindObjectOfType<ItemGateArrow>();
        Assert.False(arrow.GetComponent<LineRenderer>().enabled);
        Assert.Equal("餌を置いて敵を殲滅するまで機能しない", Play.ErrorText());

        uiStatas.Ins._stageClear[0] = true;
        uiInventry.Ins.AddItem(uiInventry.ITEM_TYPE.souls, 10);
        Play.Tool("colGirl", "btnFindBase");
        Play.Wait(1.2f);
        var arrows = Object.FindObjectsOfType<ItemGateArrow>();
        Assert.Contains(arrows, a => a.GetComponent<LineRenderer>().enabled);

        int count = arrows.Length;
        Play.Tool("colGirl", "btnFindBase");
        Play.Wait(1.2f);
        Assert.Equal(count, Object.FindObjectsOfType<ItemGateArrow>().Length);
        Assert.Equal("souls" + "not enough", Play.ErrorText());
    }
}
