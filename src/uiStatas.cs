/*
 * Keeps survival meters shown as UI sliders, drains or refills them each frame while the game is
 * in play mode, and holds stage-clear flags and a counter that are saved and loaded with them.
 * Awake collects one slider per child object in child order, so BAR_TYPE values index that list.
 * Update lowers hunger and water, moves temperature by night and water, drains or refills air, and
 * takes HP for each other meter at zero. SaveLoad writes, reads or resets this data under keys
 * built from app.Ins._DataKey.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BayatGames.SaveGameFree;

public class uiStatas : SingletonMonoBehaviour<uiStatas> {
	/// <summary>
	/// The order must match the child order under this object and the _decSpeed entries, because
	/// the code casts these values straight to list indices.
	/// </summary>
	public enum BAR_TYPE{
		hp		,
		hunger	,
		water	,
		tmp		,
		air		,
	};

	[HideInInspector]
	public List<Slider> _sliderList;


	const int STAGE_NUM = 4;


	/// <summary>
	/// Rate per second for each bar, indexed by BAR_TYPE. For example, hunger drops 0.3 per second
	/// and air drops 5.
	/// </summary>
	public float[] _decSpeed = new float[] {1,0.3f,0.3f,0.6f,5};
	public float _pickupDist = 1000;

	public bool[] _stageClear = new bool[STAGE_NUM];
	public int _foundKyoten;

	protected override void Awake (){
		base.Awake();

		_sliderList = new List<Slider>();

		for(int i = 0; i < transform.childCount; i++){
			// Each child's first child must carry a Slider, or the list holds null at that index.
			_sliderList.Add(transform.GetChild(i).GetChild(0).GetComponent<Slider>());
		}
	}

	//Barを返す
	public Slider GetBar(BAR_TYPE barType){
		return _sliderList[(int)barType];
	}


	//ステージクリアしたか
	public bool IsStageClear(int index){
		return _stageClear[index];
	}

	//クリア済のステージからIDを返す
	public int GetClearKyotenIndex(){
		// Scans from the last stage down, so the highest cleared index wins. If no stage is
		// cleared, it returns -1.
		for(int i = _stageClear.Length-1; i>=0; i--){
			if(_stageClear[i]) return i;
		}
		return -1;
	}





	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(!app.Ins.IsGameMode()){
			return;
		}

		bool isNight = app.Ins.IsNight();
		bool isInWater = app.Ins.IsPlayerInWater();

		int i = 0;

		//空腹を減らす
		i = (int)BAR_TYPE.hunger;
		_sliderList[i].value -= Time.deltaTime * _decSpeed[i];

		//空腹経過でHPを回復
		if(_sliderList[i].value > 0){
			// HP gains at the hunger rate, not the HP rate. Water does the same below, so together
			// they heal 0.6 per second.
			_sliderList[(int)BAR_TYPE.hp].value += Time.deltaTime * _decSpeed[i];
		}

		//水分を減らす
		i = (int)BAR_TYPE.water;
		_sliderList[i].value -= Time.deltaTime * _decSpeed[i];

		//水分経過でHPを回復
		if(_sliderList[i].value > 0){
			_sliderList[(int)BAR_TYPE.hp].value += Time.deltaTime * _decSpeed[i];
		}

		//体温を減らす
		i = (int)BAR_TYPE.tmp;
		if(isNight && isInWater){
			// At night in water, temperature drops at 0.6 per second instead of 0.3.
			_sliderList[i].value -= Time.deltaTime * _decSpeed[i] * 2; //2倍
		}
		else if(isNight && !isInWater){
			_sliderList[i].value -= Time.deltaTime * _decSpeed[i];		//同じ
		}
		else if(!isNight && isInWater){
			_sliderList[i].value -= Time.deltaTime * _decSpeed[i];		//同じ
		}
		//自然に回復
		else{
			_sliderList[i].value += Time.deltaTime * _decSpeed[i];		//回復
		}

		//酸素減らす
		i = (int)BAR_TYPE.air;
		if(isInWater){
			_sliderList[i].value -= Time.deltaTime * _decSpeed[i];

		}
		else{
			_sliderList[i].value = _sliderList[i].maxValue; //MAXに戻す
		}


		//バーの割合がなくなっているならHPも減る
		for(int j = (int)BAR_TYPE.hunger; j < _decSpeed.Length; j++) {
			if(_sliderList[j].value <= 0)
			{
				_sliderList[(int)BAR_TYPE.hp].value -= Time.deltaTime * _decSpeed[(int)BAR_TYPE.hp];
			}
		}
	}



	//デバッグ用　体温回復テスト
	public void UpStatus_Tmp(){
		int i = (int)BAR_TYPE.tmp;
		_sliderList[i].value += Time.deltaTime * _decSpeed[i]*2;
	}



	//SliderのValueが0以下かどうか判定する
	public bool IsDie(){
		return _sliderList[(int)BAR_TYPE.hp].value <= 0;
	}


	//ステータス初期化
	public void ResetStatas(){
		for(int i = 0; i < _decSpeed.Length; i++) {
			_sliderList[i].value = _sliderList[i].maxValue;
		}
	}


	//スライダーのセーブロード
	public void SaveLoad(IO_MODE mode){
		int i;
		switch(mode){
		case IO_MODE.Save:
			for(i = 0; i < _sliderList.Count; i++){
				SaveGame.Save<float>(app.Ins._DataKey + "_sliderList.value" + i, _sliderList[i].value);
			}
			SaveGame.Save<bool[]>(app.Ins._DataKey + "_stageClear", _stageClear);
			SaveGame.Save<int>(app.Ins._DataKey + "_foundKyoten", _foundKyoten);
			break;
		case IO_MODE.Load:
			for(i = 0; i < _sliderList.Count; i++){
				_sliderList[i].value = SaveGame.Load<float>(app.Ins._DataKey + "_sliderList.value" + i);
			}
			_stageClear = SaveGame.Load<bool[]>(app.Ins._DataKey + "_stageClear");
			_foundKyoten = SaveGame.Load<int>(app.Ins._DataKey + "_foundKyoten");
			break;
		case IO_MODE.DefLoad:
			for(i = 0; i < _sliderList.Count; i++){
				_sliderList[i].value = _sliderList[i].maxValue;
			}
			_stageClear = new bool[STAGE_NUM];
			_foundKyoten = 0;
			break;
		default :
			break;
		}
	}
}
