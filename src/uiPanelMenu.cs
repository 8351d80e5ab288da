/// <summary>
/// Main menu that starts a new game, continues a save, toggles help, quits, or starts a reward ad.
/// New game and continue both load inside the wait panel. A new game loads the default data and
/// enters the op state, while continue loads the save and enters the game state.
/// </summary>
public class uiPanelMenu : SingletonMonoBehaviour<uiPanelMenu> {
    private void Start() {
    }

    private void Update() {
    }


    void StartNewGame() {
        uiPanelWait.Ins.DoWork("Loading...", () => {
            app.Ins.SaveLoad(IO_MODE.DefLoad);
            app.Ins.SetState(app.STATE.op);
        } );
    }

    public void OnBtnClick(UnityEngine.GameObject sender) {
        switch (sender.name) {
            case "btnStart":
                if (app.Ins.IsSavedData()) {
                    // When save data exists, message index 2 is shown first, and only Ok starts
                    // the new game.
                    uiPanelMsgbox.Ins.Show(2, (isOk) => {
                        if (isOk)
                            StartNewGame();
                    });
                } else {
                    StartNewGame();
                }
                break;
            case "btnContinue":
                // Continue does nothing without save data.
                if (app.Ins.IsSavedData()) {
                    uiPanelWait.Ins.DoWork("Loading...", () => {
                        app.Ins.SaveLoad(IO_MODE.Load);
                        app.Ins.SetState(app.STATE.game);
                    });
                }
                break;

            case "btnExit":
                MyUtil.Quit();
                break;

            case "btnHelp":
                uiPanelHelp.Ins.gameObject.SetActive(!uiPanelHelp.Ins.gameObject.activeSelf);
                break;

            case "btnAd":
                YGAdMobRewardAdManager.Ins.LoadStart(() => {
                    AdMobManager.Ins._bannerView.Hide();
                });
                break;
        }
    }
}
