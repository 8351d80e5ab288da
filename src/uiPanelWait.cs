/// <summary>
/// Runs a work action and an optional completion action on successive frames while a wait message
/// is shown. DoWork sets the text, activates the panel and resets the frame counter. Update then
/// does nothing on frame 0, runs the work on frame 1, runs the completion on frame 2 and hides the
/// panel on frame 3.
/// </summary>
public class uiPanelWait : SingletonMonoBehaviour<uiPanelWait> {
    System.Action _funcWork = null;
    System.Action _funcComp = null;
    int _frameCount;

    private void Update() {
        switch(_frameCount) {
            // The idle first frame lets the message appear before the work runs.
            case 0: break;
            case 1:
                if(_funcWork != null) {
                    _funcWork();
                    _funcWork = null;
                }
                break;
            case 2:
                if(_funcComp != null) {
                    _funcComp();
                    _funcComp = null;
                }
                break;

            default:
                gameObject.SetActive(false);
                break;
        }

        _frameCount++;
    }

    public void DoWork(string waitMsg, System.Action funcWork) {
        DoWork(waitMsg, funcWork, null);
    }
    public void DoWork(string waitMsg, System.Action funcWork, System.Action funcComp) {
        GetComponentInChildren<UnityEngine.UI.Text>().text = waitMsg;
        gameObject.SetActive(true);

        _frameCount = 0;
        // A second DoWork before its frame 1 replaces the pending actions and restarts the count.
        _funcWork = funcWork;
        _funcComp = funcComp;
    }
}
