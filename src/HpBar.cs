using UnityEngine;

/// <summary>
/// The bar registers and unregisters itself with HpBarManager as it is enabled and disabled.
/// </summary>
public class HpBar : MonoBehaviour
{

    public float _Hp = 100;
    public float _HpMax = 100;

    //activeライフサイクルで管理
    public void OnEnable()
    {
        // マネージャーに登録する
        HpBarManager.Ins.EnableHpBar(this);
    }

    public void OnDisable()
    {
        // マネージャーに登録解除する。
        // 起動時のコード自動実行で存在してない場合がありえるので対応しておく
        if (HpBarManager.Ins != null)
        {
            HpBarManager.Ins.DisableHpBar(this);
        }
    }

    public void Reset()
    {
        _Hp = _HpMax;
    }
}
