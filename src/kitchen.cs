/*
 * Touching walks the character to the kitchen. On arrival, it tries to use wood and food items in
 * counts of 2 and 1. If that succeeds, it runs smoke for ten seconds, then raises the hunger bar
 * by 30 through a status effect.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class kitchen : MonoBehaviour, ICraftObject {

	private ParticleSystem _fire;

	private float _timer;
	

	// Use this for initialization
	void Awake () {
		_fire = transform.Find("Ef_SmokeParticle_01").GetComponent<ParticleSystem>();
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
			
		// The smoke object's active flag also serves as the cooking flag, so the timer counts down
		// only while it is on.
		if(!_fire.gameObject.activeSelf)return;
	
	    _timer -= Time.deltaTime;
		if(_timer <= 0)
		{
			_fire.gameObject.SetActive(false);
		   doCookingResult();
		}
	}

	public void FireCooking()
	{
		// A second touch during cooking returns before any items are used.
		if(_fire.gameObject.activeSelf)return;

		bool used = uiInventry.Ins.TryUseItemList(new List<uiInventry.ITEM_TYPE>(){ uiInventry.ITEM_TYPE.wood ,uiInventry.ITEM_TYPE.food}, new List<int>(){2,1});
		if(used)
		{
			_fire.gameObject.SetActive(true);
			_fire.Play();
			_timer = 10;
		}

	}


	private void doCookingResult()
	{
		uiEffectManager.Ins.DoEffect_StatasUpBy3dWorld(this.transform.position + Vector3.up * 2,()=>{	
			var slider = uiStatas.Ins.GetBar(uiStatas.BAR_TYPE.hunger);
			slider.value += 30;
		});
		
	}

	public void OnTouch()
	{
		Transform tgt = this.transform;
		
		float speed = 1.0f;

		MyUtil.LookAtY(app.Ins._girl,tgt);

		// Duration is distance times speed: a target 5 units away takes 5 seconds. The end point
		// is one unit to the target's right.
		app.Ins._girl.DOMove(tgt.position + tgt.right,Vector3.Distance(app.Ins._girl.position,tgt.position)*speed).OnStart(()=>{

			app.Ins._girl.GetComponent<Animator>().Play("walk");
		})
		.OnComplete(()=>{

			app.Ins._girl.GetComponent<Animator>().Play("idle");
			MyUtil.LookAtY(app.Ins._girl,tgt);

			tgt.GetComponent<kitchen>().FireCooking();
		}
		);
	}
}
