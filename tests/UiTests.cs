using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests
{
    [Fact]
    public void AdButton_PlaysARewardAd_AndHidesTheBanner_LeavingPlayShowsAnInterstitial()
    {
        Play.Start();
        Play.Wait(0.1f);
        Assert.True(AdMobManager.Ins._bannerView.IsVisible);
        Play.Click("btnAd");
        Play.Wait(0.1f);
        Assert.False(AdMobManager.Ins._bannerView.IsVisible);
        Assert.False(YGAdMobRewardAdManager.Ins.IsActive);

        // A failed load frees the manager too.
        typeof(YGAdMobRewardAdManager).GetField("m_UnitId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(YGAdMobRewardAdManager.Ins, "");
        Play.Click("btnAd");
        Play.Wait(0.1f);
        Assert.False(YGAdMobRewardAdManager.Ins.IsActive);

        var interstitial = typeof(AdMobManager).GetField("_interstitial", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        var loaded = interstitial.GetValue(AdMobManager.Ins);
        Play.Click("btnStart");
        Play.PassOpening();
        uiInventry.Ins.AddItem(uiInventry.ITEM_TYPE.food, 1);
        Play.Click("btnExit");
        Play.Click("uiPanelMsgbox/btnOk");
        Assert.True(Play.Active("uiPanelMenu"));
        Assert.NotSame(loaded, interstitial.GetValue(AdMobManager.Ins));
    }

    [Fact]
    public void LanguageDropdown_SwitchesItemNamesToolbarMessagesAndTalk()
    {
        Play.NewGame();
        Play.Click("btnExit");
        Play.Find("ddLanguage").GetComponent<Dropdown>().value = 1;
        Assert.Equal(SystemLanguage.Japanese, GameToolkit.Localization.Localization.Instance.CurrentLanguage);
        Assert.Equal("布", uiInventry.Ins._itemName[3]);
        Assert.Equal("が足りません", MyTextLocalization.Ins.GetText("not enough"));
        Assert.Equal("武器", Play.Find("colWeapon/btnTool/toolText").GetComponent<Text>().text);
        Assert.Equal("地図", Play.Find("btnMap/toolText").GetComponent<Text>().text);
        BayatGames.SaveGameFree.SaveGame.Save("isSave", true);
        Play.Click("btnStart");
        Assert.Equal("新しいゲームを始めますか？セーブデータは上書きされます。", Play.Find("uiPanelMsgbox/Panel/Text").GetComponent<Text>().text);
        Play.Click("uiPanelMsgbox/btnOk");
        Play.PassOpening();
        Play.Tool("colGirl", "btnTalk");
        Assert.Equal("このいかだが私たちの家。最初の拠点を探そう。", Play.Find("SayDialog/StoryText").GetComponent<Text>().text);
    }

    [Fact]
    public void HpBars_FollowTheirOwnersAndShowHp_PopupsRiseAndFade()
    {
        Play.NewGame();
        var shark = WorldManager.Ins.transform.Find("rootEnemy/shark");
        var owner = shark.Find("HpBar");
        shark.SendMessage("Damage", 5f);
        Play.Wait(0.1f);
        var bars = Play.Find("HpBarManager").transform;
        Transform shown = null;
        foreach (Transform bar in bars)
            if (bar.gameObject.activeSelf && Vector3.Distance(bar.position, owner.position) < 0.01f) shown = bar;
        Assert.NotNull(shown);
        Assert.Equal(50, ((RectTransform)shown.GetChild(0).GetChild(0)).sizeDelta.x, 1);

        var popup = Object.FindObjectOfType<MoveUpAndFadeOut>();
        var y = popup.transform.position.y;
        Play.Wait(0.5f);
        Assert.True(popup.transform.position.y > y);
        Assert.True(popup.GetComponent<Text>().color.a < 1);
        Play.Wait(1);
        Assert.True(popup == null);
    }

    [Fact]
    public void FaceDialog_OkSmilesAndCloses_ReopensWithButtons_CancelPoutsAndClosesOnTheFourth()
    {
        Play.Start();
        var dlg = Play.Find("uiPanelDlg1");
        var face = dlg.GetComponent<uiPanelDlg1>()._refFaceImage;
        Assert.True(dlg.activeSelf);
        Play.Click("uiPanelDlg1/btnOk");
        Assert.Equal("face_smile", face.sprite.name);
        Play.Wait(1.1f);
        Assert.False(dlg.activeSelf);

        dlg.SetActive(true);
        Assert.True(Play.Active("uiPanelDlg1/btnCancel"));
        for (int i = 0; i < 3; i++) Play.Click("uiPanelDlg1/btnCancel");
        Assert.Equal("face_pout", face.sprite.name);
        Assert.True(dlg.activeSelf);
        Play.Click("uiPanelDlg1/btnCancel");
        Assert.False(dlg.activeSelf);
    }
}
