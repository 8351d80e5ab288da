using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void Start_ShowsTheTitleMenuOnly()
    {
        Play.Start();
        Assert.True(Play.Active("uiPanelMenu"));
        Assert.False(Play.Active("uiPanelGame"));
        Assert.False(app.Ins.IsGameMode());
        Assert.Equal(SystemLanguage.English, GameToolkit.Localization.Localization.Instance.CurrentLanguage);
    }

    [Fact]
    public void NewGame_WithoutSave_RunsTheOpeningAndEntersPlay()
    {
        Play.Start();
        Play.Click("btnStart");
        Play.Wait(0.2f);
        Assert.True(Play.Active("uiPanelOp"));
        while (Play.Active("uiPanelOp")) { Play.Click("uiPanelOp/btnNext"); Play.Wait(0.2f); }
        Play.Wait(0.2f);

        Assert.True(app.Ins.IsGameMode());
        Assert.All(uiInventry.Ins._itemList, n => Assert.Equal(10, n));
        for (int i = 0; i < 5; i++)
        {
            var bar = uiStatas.Ins.GetBar((uiStatas.BAR_TYPE)i);
            Assert.True(bar.value > bar.maxValue - 1);
        }
        Assert.Equal(3, WorldManager.Ins.transform.Find("rootCraftObject").childCount);
        Assert.True(AudioManager.Ins._audio.isPlaying);
    }

    [Fact]
    public void Help_TurnsPagesAndClosesAfterTheLast()
    {
        Play.Start();
        Play.Click("btnHelp");
        Assert.True(Play.Active("uiPanelHelp"));
        Assert.True(Play.Active("uiPanelHelp/rootPanel/page (0)"));
        Assert.False(Play.Active("uiPanelHelp/rootPanel/page (1)"));
        Play.Click("uiPanelHelp/btnNext");
        Assert.True(Play.Active("uiPanelHelp/rootPanel/page (1)"));
        Play.Click("uiPanelHelp/btnNext");
        Play.Click("uiPanelHelp/btnNext");
        Assert.False(Play.Active("uiPanelHelp"));
    }

    [Fact]
    public void Exit_EndsTheProgram()
    {
        Play.Start();
        Engine.QuitRequested = false;
        Play.Click("uiPanelMenu/btnExit");
        Assert.True(Engine.QuitRequested);
        Engine.QuitRequested = false;
    }
}
