/*
 * Stage map that moves a ship icon between stage buttons and warps the player to the chosen stage.
 * Awake finds the child roots, and OnEnable places the ship 60 units below the active stage's
 * button and refreshes the per-stage markers. A stage click tweens the ship for one second. On
 * arrival, OnShipArrived warps through the wait panel when the stage differs, and Close then hides
 * the map and returns the app to the game state.
 */
using DG.Tweening;

public class uiPanelMap : SingletonMonoBehaviour<uiPanelMap> {
    UnityEngine.Transform _imgShip;
    UnityEngine.Transform _rootStageBtn;
    UnityEngine.Transform _rootStageTako;
    UnityEngine.Vector3 _shipOffset = UnityEngine.Vector3.down * 60.0f;

    protected override void Awake() {
        base.Awake();
        _imgShip = transform.Find("imgShip");
        _rootStageBtn = transform.Find("rootStageBtn");
        _rootStageTako = transform.Find("rootStageTako");

        _imgShip.position = _rootStageBtn.GetChild(0).position + _shipOffset;
    }

    private void Start() {
    }
    
    private void OnEnable() {
        int activeKyotenNo = WorldManager.Ins.GetActiveKyotenNo();
        _imgShip.position = _rootStageBtn.GetChild(activeKyotenNo).position + _shipOffset;
        UpdateStageTako();
    }
    
    void UpdateStageTako() {
        for (int i = 0; i < _rootStageTako.childCount; ++i) {
            // Child i is active when i >= _foundKyoten; with _foundKyoten at 2, children 0 and 1
            // hide and the rest show.
            _rootStageTako.GetChild(i).gameObject.SetActive(i >= uiStatas.Ins._foundKyoten);
        }
    }

    private void Update() {
    }

    public void OnBtnClick(UnityEngine.GameObject sender) {
        switch(sender.name) {
            case "btnExit":
                Close();
                break;

            default:
                if(sender.transform.parent == _rootStageBtn) {
                    //stage
                    int next = sender.name[5] - '0';

                    MoveShip(next);
                }
                break;
        }
    }
    void OnShipArrived(int stageIndex) {
        UnityEngine.Debug.Log("next stage : " + stageIndex);
      
        int activeKyotenNo = WorldManager.Ins.GetActiveKyotenNo();

        if(activeKyotenNo != stageIndex) {
            //move
            uiPanelWait.Ins.DoWork("Loading...", () => {
                app.Ins.SetPositionOnWarp(WorldManager.Ins.GetKyotenByIndex(stageIndex).position);
            }, () =>{
                Close();
            });
        } else {
            //not move
            Close();
        }
}
    void Close() {
        gameObject.SetActive(false);

        //next
        app.Ins.SetState(app.STATE.game);
    }
    DG.Tweening.Tweener MoveShip(int stageIndex, bool close = false) {
        return _imgShip.DOMove(_rootStageBtn.GetChild(stageIndex).position + _shipOffset, 1.0f).OnComplete(() => {
            OnShipArrived(stageIndex);

            if (close)
                Close();
        });
    }
}
