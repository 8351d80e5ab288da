using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class uiPanelGameOver : SingletonMonoBehaviour<uiPanelGameOver>
{
    void Start () {}

    void Update () {}

    public void OnBtnClick(GameObject sender)
    {
        switch (sender.name)
        {
            case "btnOk":
                // The penalty halves items before restart; the clear panel restarts without it.
                uiInventry.Ins.DoDeathPenalty();
                app.Ins.ReStartOnGameOver(); 
                break;
        }
    }
}
