public class uiPanelMenu : SingletonMonoBehaviour<uiPanelMenu> {
    private void Start() {
    }

    private void Update() {
    }


    void StartNewGame() {
        // DefLoad is used for a new game, then the intro state follows.
        SingletonMonoBehaviour<uiPanelWait>.Ins.DoWork("Loading...", () => {
            SingletonMonoBehaviour<app>.Ins.SaveLoad(IO_MODE.DefLoad);
            SingletonMonoBehaviour<app>.Ins.SetState(app.STATE.op);
        } );
    }

    public void OnBtnClick(UnityEngine.GameObject sender) {
        switch (sender.name) {
            case "btnStart":
                // Overwriting existing save data asks first using message 2; no save data starts
                // at once.
                if (SingletonMonoBehaviour<app>.Ins.IsSavedData()) {
                    SingletonMonoBehaviour<uiPanelMsgbox>.Ins.Show(2, (isOk) => {
                        if (isOk)
                            StartNewGame();
                    });
                } else {
                    StartNewGame();
                }
                break;
            case "btnContinue":
                // Continue does nothing without save data.
                if (SingletonMonoBehaviour<app>.Ins.IsSavedData()) {
                    SingletonMonoBehaviour<uiPanelWait>.Ins.DoWork("Loading...", () => {
                        SingletonMonoBehaviour<app>.Ins.SaveLoad(IO_MODE.Load);
                        SingletonMonoBehaviour<app>.Ins.SetState(app.STATE.game);
                    });
                }
                break;

            case "btnExit":
                MyUtil.Quit();
                break;

            case "btnHelp":
                SingletonMonoBehaviour<uiPanelHelp>.Ins.gameObject.SetActive(!SingletonMonoBehaviour<uiPanelHelp>.Ins.gameObject.activeSelf);
                break;

            case "btnAd":
                SingletonMonoBehaviour<YGAdMobRewardAdManager>.Ins.LoadStart(() => {
                    // The banner is hidden once the reward ad load starts its callback.
                    AdMobManager.Ins._bannerView.Hide();
                });
                break;
        }
    }
}
