using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class uiInventryLocalization : SingletonMonoBehaviour<uiInventryLocalization>
{
    #region localize
    public TextAsset localizationFile;
    MyLocalizatioData _localizeData = new MyLocalizatioData();
    List<string> _localizeTextList;
    #endregion
    protected override void Awake() {
        base.Awake();

        _localizeData.Setup(localizationFile, ()=> {
            _localizeTextList = new List<string>();
            // Starts at row 1, skipping the header row, so name index 0 matches ITEM_TYPE 0.
            for(int i = 1; i < _localizeData._csvTable.Length; i++) {
                _localizeTextList.Add(_localizeData.GetText(i));
            }
        });
    }

    void Update () {}

    public string[] GetItemNameList()
    {
        if (_localizeTextList == null)
            return null;
        else
            return _localizeTextList.ToArray();
    }
}
