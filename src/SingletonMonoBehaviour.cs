using System.Collections.Generic;
using UnityEngine;

using System;

// [NOTE] CheckInstance()呼んでないのは無いのを前提だから。。。うーむ
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// Cached on first access through Ins; stays null while no object of type T is in the scene, so
    /// every access searches again until one appears.
    /// </summary>
    private static T _instance;
    private static List<System.Object> _InsList = new List<System.Object>();

    public static T Ins
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));

                if (_instance == null)
                {
                    Debug.Log(typeof(T) + " is nothing");
                }

                // Each successful or failed lookup is recorded here, including nulls, so
                // ClearAllInstance can reset them later.
                _InsList.Add(_instance);
            }

            return _instance;
        }
    }

    protected virtual void Awake()
    {
        // MEMO : コンストラクタでは駄目でAwakeでやらないといけない（warningだけ出てerrorはでない＝警告だけはでるので注意ね。）
        CheckInstance();
    }

    protected bool CheckInstance()
    {
        // Reading Ins here may assign this object as the instance if none was cached yet.
        if (this == Ins)
        {
            return true;
        }
        // Only the component is destroyed, not its GameObject, so a duplicate leaves its other
        // components in place.
        Destroy(this);
        return false;
    }

    public static bool IsInsNull()
    {
        return (_instance == null);
    }

    public void ClearInstance()
    {
        _instance = null;
    }

    // _InsListに登録したインスタンスをすべて破棄する
    public void ClearAllInstance()
    {
        foreach (SingletonMonoBehaviour<T> obj in _InsList)
        {
            // Null entries come from lookups that found nothing.
            if (ReferenceEquals(obj, null)) continue;
            obj.ClearInstance();
        }

        _InsList.Clear();
    }
}
