/*
 * Tracks a crafted object's level and shows it by swapping the renderer's material to the matching
 * entry of _matLevel. The level setter does the swap, using the renderer Awake found on this
 * object or its children.
 */
using UnityEngine;

public class CraftObjLevel : MonoBehaviour
{

    private int _levelValue;

    public Material[] _matLevel;

    private MeshRenderer _meshRenderer;


    public int _level
    {
        get
        {
            return _levelValue;
        }
        set
        {
            _levelValue = value;
            UpdateMaterial();
        }
    }

    private void Awake()
    {
        _meshRenderer = GetComponent<MeshRenderer>();
        if (_meshRenderer == null)
        {
            _meshRenderer = GetComponentInChildren<MeshRenderer>();
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void UpdateMaterial()
    {
        // The level indexes _matLevel directly, so it must stay within 0 to Length-1.
        _meshRenderer.material = _matLevel[_levelValue];
    }

    public bool IsMaxLevel()
    {
        return _level == _matLevel.Length - 1;
    }



}
