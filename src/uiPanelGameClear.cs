using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class uiPanelGameClear : SingletonMonoBehaviour<uiPanelGameClear>
{
    void Start()
    {
    }

    void Update()
    {
    }

    public void OnBtnClick(GameObject sender)
    {
        switch (sender.name)
        {
            case "btnOk":
                // Clearing restarts without the death penalty.
                app.Ins.ReStartOnGameOver();
                break;
        }
    }
}
