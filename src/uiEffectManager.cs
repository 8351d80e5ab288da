using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class uiEffectManager : SingletonMonoBehaviour<uiEffectManager>
{
    #region private
    Transform rootItemGet;
    Transform rootStatasUp;

    protected override void Awake()
    {
        base.Awake();
        rootItemGet = transform.Find("rootGetItem");
        rootStatasUp = transform.Find("rootStatasUp");
    }
    #endregion

    void Start ()
    {
    }

    void Update ()
    {
    }
   
    /// <summary>
    /// World points are converted to screen space because the effect lives on the UI canvas.
    /// </summary>
    public void DoEffect_ItemGetBy3dWorld(Vector3 src, System.Action onComp) {
        DoEffect(rootItemGet, RectTransformUtility.WorldToScreenPoint(Camera.main, src),uiInventry.Ins.transform, onComp);
    }
    public void DoEffect_ItemGetBy2D(Vector3 src, System.Action onComp) {
        DoEffect(rootItemGet, src, uiInventry.Ins.transform, onComp);
    }
    public void DoEffect_StatasUpBy3dWorld(Vector3 src, System.Action onComp) {
        DoEffect(rootStatasUp, RectTransformUtility.WorldToScreenPoint(Camera.main, src), uiStatas.Ins.transform, onComp);
    }
    public void DoEffect_StatasUpBy2D(Vector3 src, System.Action onComp) {
        DoEffect(rootStatasUp, src, uiStatas.Ins.transform, onComp);
    }

    void DoEffect(Transform  rootEffect,Vector3 src,Transform  target, System.Action onComp) {
        //アイテム発生元からアイテム所持欄までtweenで移動

        foreach (Transform child in rootEffect)
        {
            // Children act as a pool; an active child is mid-flight, and if all are busy the
            // effect and its onComp are skipped.
            if (child.gameObject.activeSelf)
                continue;

            child.position = src;
            child.gameObject.SetActive(true);
            var tw =child.DOMove(target.position, 1);
            // The callback fires once the one-second move ends, then the child returns to the pool
            // for reuse.
            tw.OnComplete(() =>
            {
                if (onComp != null)
                    onComp();
                child.gameObject.SetActive(false);
            });
            break;
        }
    }
}
