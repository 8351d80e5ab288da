/*
 * Lazily creates one shared T for each closed generic type on the first read of Ins. Creation is
 * guarded by a lock and a second null check, so simultaneous first reads build only one object.
 * ClearInstance drops the cached object, so the next read of Ins builds a fresh one.
 */
using UnityEngine;
using System.Collections.Generic;

public class Singleton<T> where T : class, new()
{
    private static System.Object _syncobj = new System.Object();
    private static List<System.Object> _InsList = new List<System.Object>();

    private static volatile T _instance = null;
    public static T Ins
    {
        get
        {
            if (_instance == null)
            {
                lock (_syncobj)
                {
                    //もう一回チェック
                    if (_instance == null)
                    {
                        _instance = new T();
                    }
                }

                _InsList.Add(_instance);
            }

            return _instance;
        }
    }

    public void ClearInstance()
    {
        _instance = null;
    }

    public void ClearAllInstances()
    {
        foreach (Singleton<T> item in _InsList)
        {
            item.ClearInstance();
        }

        _InsList.Clear();
    }
}
