using System.Collections.Generic;
using UnityEngine;

public class MizuMc : MonoBehaviour, ICraftObject
{

    GameObject _objNoMizu;
    ParticleSystem _ef;
    /// <summary>
    /// Countdown in seconds until the water is ready; only runs while obj1 is hidden.
    /// </summary>
    float _nextMizuMakeTime;

    // Use this for initialization
    void Awake()
    {
        _objNoMizu = transform.Find("obj1").gameObject;
        _objNoMizu.SetActive(true);

        _ef = transform.Find("Ef_SmokeParticle_01").GetComponent<ParticleSystem>();
        // The smoke effect is shown exactly while obj1 is hidden, that is, while water is being
        // made.
        _ef.gameObject.SetActive(!_objNoMizu.activeSelf);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // obj1 visible means idle: no countdown runs and touching is allowed.
        if (_objNoMizu.activeSelf) return; // みず くりえいとちゅう

        _nextMizuMakeTime -= Time.deltaTime;

        if (_nextMizuMakeTime <= 0f)
        {
            _objNoMizu.SetActive(true);
            _ef.gameObject.SetActive(!_objNoMizu.activeSelf);
            // Fired once per cycle because obj1 is shown again in the same frame.
            SendMizuDrop();
        }
    }

    // どりんく
    void SendMizuDrop()
    {
        uiEffectManager.Ins.DoEffect_StatasUpBy3dWorld(transform.position, () =>
        {
            var waterBar = uiStatas.Ins.GetBar(uiStatas.BAR_TYPE.water);
            // Adds 30 to the water bar once the effect finishes; the bar's own limits decide any
            // clamping.
            waterBar.value += 30f;
        }
         );
    }

    public void OnTouch()
    {

        // きどう中は使えないよ

        if (!_objNoMizu.activeSelf) return;

        var iv = uiInventry.Ins;

        // Costs are paired by index: 2 wood and 1 water; both lists must stay the same length and
        // order.
        List<uiInventry.ITEM_TYPE> typeList = new List<uiInventry.ITEM_TYPE>() {
            uiInventry.ITEM_TYPE.wood, uiInventry.ITEM_TYPE.water
        };

        List<int> valueList = new List<int>() {
            2, 1
        };

        if (iv.TryUseItemList(typeList, valueList))
        {
            _objNoMizu.SetActive(false);
            _ef.gameObject.SetActive(!_objNoMizu.activeSelf);
            _ef.Play();

            // Ten seconds pass before the water comes back and the station can be used again.
            _nextMizuMakeTime = 10f;
        }
    }
}
