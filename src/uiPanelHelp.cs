using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class uiPanelHelp : SingletonMonoBehaviour<uiPanelHelp>
{
    Transform _rootPanel;

    protected override void Awake()
    {
        base.Awake();
        _rootPanel = transform.Find("rootPanel");

    }
    protected int index;
    void OnEnable()
    {
        // Every opening resets to the first page.
        index = 0;
        for(int i = 0; i < _rootPanel.childCount; i++)
        {
            _rootPanel.GetChild(i).gameObject.SetActive(i == 0);
        }
        
    }

    void Start () {}

    void Update () {}

    public void OnBtnClick(GameObject sender)
    {
        switch (sender.name)
        {
            case "btnNext":
                // Pages stay active as they stack; past the last page the panel closes.
                index++;
                if (index < _rootPanel.childCount)
                    _rootPanel.GetChild(index).gameObject.SetActive(true);
                else
                    gameObject.SetActive(false);
                break;
        }
    }

}
