/// <summary>
/// Opening sequence of pages under rootPanel. OnEnable shows only the first page, each Next click
/// activates the following page, and the click after the last page starts loading the default
/// stage.
/// </summary>
public class uiPanelOp : SingletonMonoBehaviour<uiPanelOp> {
    UnityEngine.Transform _rootPanel;
    protected int _pageIndex = 0;

    protected override void Awake() {
        base.Awake();
        _rootPanel = transform.Find("rootPanel");
    }

    private void OnEnable() {
        _pageIndex = 0;

        for(int i=0; i<_rootPanel.childCount; ++i) {
            _rootPanel.GetChild(i).gameObject.SetActive(i == 0);
        }
    }

    private void Start() {
    }

    private void Update() {
    }
    
    public void OnBtnClick(UnityEngine.GameObject sender) {
        switch(sender.name) {
            case "btnNext":
                // Earlier pages stay active. With three pages, the third click reaches index 3 and
                // starts loading.
                _pageIndex++;
                if (_pageIndex < _rootPanel.childCount) {
                    _rootPanel.GetChild(_pageIndex).gameObject.SetActive(true);
                } else {
                    app.Ins.DoLoadingDefStage();
                }
                break;
        }
    }
}
