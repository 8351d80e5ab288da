using UnityEngine;

using UnityEngine.UI;
using GameToolkit.Localization;


public class MyLocalizedTextChanger : MonoBehaviour
{
    public LocalizedText[] _LocalizedAssetList;
    public LocalizedTextBehaviour _targetLocalizedTextBehaviour;

    public void ChangeText(int index)
    {
        // Falls back to a component on the same object when none is assigned in the inspector.
        if (_targetLocalizedTextBehaviour == null) _targetLocalizedTextBehaviour = GetComponent<LocalizedTextBehaviour>();
        // The index must lie inside the asset list or this throws.
        _targetLocalizedTextBehaviour.LocalizedAsset = _LocalizedAssetList[index];
    }
}
