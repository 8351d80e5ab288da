/*
 * Compares the object's height with _waterLineY every frame. Only when the above or below state
 * flips does it toggle the water screen panel and raise _event_inWater with the new state.
 */
using System;
using UnityEngine;

public class SetWaterScreen : MonoBehaviour
{
    public GameObject _refWaterScreenPanel;
    public float _waterLineY;
    vp_FPPlayerEventHandler _player;

    public event Action<bool> _event_inWater;
    bool _bInWater = false;
    bool _bInWater_old = false;

    void Start()
    {
    }

    void Update()
    {
        // Keeping the previous frame's value lets the flip be detected once per crossing instead
        // of every frame.
        _bInWater_old = _bInWater;
        _bInWater = transform.position.y < _waterLineY;

        if (_bInWater != _bInWater_old)
        {
            _refWaterScreenPanel.SetActive(_bInWater);
            _event_inWater?.Invoke(_bInWater);
        }
    }

    string _cMethod = "Swimming";

    public bool IsInWater()
    {
        return _bInWater;
    }
}
