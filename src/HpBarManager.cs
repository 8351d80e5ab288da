using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HpBarManager : SingletonMonoBehaviour<HpBarManager>
{

    public GameObject _prefabUiHpBar;
    Vector2 _hp100Sizedelta;

    List<HpBar> _hpBarList = new List<HpBar>();
    List<Transform> _uiHpBarList = new List<Transform>();
    List<RectTransform> _uiHpBarChildList = new List<RectTransform>();

    // Update is called once per frame
    void Update()
    {

        // ターゲットカメラがnullの場合は、表示しない
        if (Camera.main == null) return;

        var cameraRot = Quaternion.LookRotation(Camera.main.transform.forward, Vector3.up);

        // 数分のuiを作ってそのアクティブだけを変える？
        for (int i = 0; i < _uiHpBarList.Count; i++)
        {
            // UI bars are pooled: slot i follows the i-th registered HpBar, and extra slots are
            // hidden instead of destroyed.
            bool active = (i < _hpBarList.Count);

            _uiHpBarList[i].gameObject.SetActive(active);

            if (active)
            {
                _uiHpBarList[i].position = _hpBarList[i].transform.position;
                // Every bar shares one rotation facing the same way as the camera, so all face the
                // screen.
                _uiHpBarList[i].rotation = cameraRot;

                my_UpdateSizedelta(_uiHpBarChildList[i], _hpBarList[i]);
            }
        }
    }


    void my_UpdateSizedelta(RectTransform barFill, HpBar hpbar)
    {
        // Example: 25 of 100 HP makes the fill 25 percent of its full width; a zero _HpMax divides
        // by zero.
        float rate = hpbar._Hp / hpbar._HpMax;
        barFill.sizeDelta = new Vector2(_hp100Sizedelta.x * rate, _hp100Sizedelta.y);
    }



    public void EnableHpBar(HpBar hpbar)
    {
        if (!_hpBarList.Contains(hpbar))
        {
            _hpBarList.Add(hpbar);

            //足りないなら追加生成する
            if (_hpBarList.Count > _uiHpBarList.Count)
            {
                var uiHpBar = GameObject.Instantiate(_prefabUiHpBar);
                uiHpBar.transform.SetParent(transform);
                uiHpBar.SetActive(false);
                // A UI bar is only added when the registered count exceeds the pool, so the pool
                // never shrinks.
                _uiHpBarList.Add(uiHpBar.transform);

                // The prefab needs a grandchild at index 0 under child 0; its width shows the HP.
                _uiHpBarChildList.Add(uiHpBar.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>());

                // データ初期化
                if (_uiHpBarChildList.Count == 1)
                {
                    // The first prefab's fill size is taken as the full-HP width for every bar.
                    _hp100Sizedelta = _uiHpBarChildList[0].sizeDelta;
                }
            }
        }
    }

    public void DisableHpBar(HpBar hpbar)
    {
        // Removing shifts the later bars down one slot, so their UI bars are reassigned next
        // frame.
        _hpBarList.Remove(hpbar);
    }
}
