/*
 * Runs the floating survival world. It places and saves built objects, drifts pickup items on the
 * water, respawns items on the ground and keeps track of the kyoten bases. Update runs item drift,
 * water spawning and the placement preview only in game mode. Tool_craft begins a placement
 * preview, UpdateCraftItem positions it each frame, and Tool_TryDoCraft or Tool_TryCancelCraft
 * ends it. Built objects live under _rootCraftObject and bases under _rootGround. SaveLoad
 * rebuilds both from keys indexed by child order, then moves the boss spawn points onto the bases.
 */
using System.Collections.Generic;
using UnityEngine;
using esa;
using BayatGames.SaveGameFree;
using UnityEngine.Playables;

public class WorldManager : SingletonMonoBehaviour<WorldManager>,ISaveData {
	public GameObject _prefabSakana;

	public Transform _rootGround;
	Transform _rootSpawnItemOnWater;
	Transform _rootSpawnItemOnGround;
	public Transform _rootSakanaDie;

	Transform _rootEnemy;
	Transform _rootCraftObject;
	public Transform _rootSpwnBosuPosition;
	public Transform _rootBosuEnemy;

	// object
	public GameObject[] _prefabCraftItemList;
	/// <summary>
	/// Both craft arrays are indexed by (int)CRAFT_ITEM, so their element order must follow the
	/// enum order.
	/// </summary>
	public GameObject[] _dummyCraftItemList;

	//Bosu
	public GameObject[] _prefabBosuEnemyList;

	const float SPAWN_SPAN = 2f;

	const float  SPAWN_ITEM_DIST = 30f;

	/// <summary>
	/// none means no placement preview is active; any other value selects the active dummy in
	/// _dummyCraftItemList.
	/// </summary>
	CRAFT_ITEM	craftItem;
	public enum CRAFT_ITEM {
		none,
		ita,
		waterMc,
		kitchen,
		arrowBox,
		tent,
		bonFire,
		bosuEsa,
		wall,
		kamidana,
		kyoten,
		ship,
		max,
	}

	public 	Material 	_dummyMaterial;	

	/// <summary>
	/// Next child of _rootSpawnItemOnWater to try. It cycles through the children one per spawn and
	/// wraps to 0.
	/// </summary>
	int onWater_spawnIndex;
	/// <summary>
	/// Built lazily on first lookup and maps clone names to prefab indices.
	/// </summary>
	Dictionary<string, int>	dicObjTypeToIndex;

	/// <summary>
	/// Seconds until the next water spawn attempt, counted down in DoSpawn_itemOnWater.
	/// </summary>
	private float nextSpawnTime = SPAWN_SPAN;

	[SerializeField]
	private float spawn_range = 30f;
	[SerializeField]
	private float spawn_range_ground = 30f;

	// Use this for initialization
	protected override void Awake() {
		base.Awake();

		_rootGround            = transform.Find("rootGround");
		_rootSpawnItemOnWater  = transform.Find("rootSpawnItemOnWater");
		_rootSpawnItemOnGround = transform.Find("rootSpawnItemOnGround");
		_rootSakanaDie         = transform.Find("rootSakanaDie");
		_rootEnemy             = transform.Find("rootEnemy") ;
		_rootCraftObject       = transform.Find("rootCraftObject");
		_rootSpwnBosuPosition  = transform.Find("rootSpwnBosuPosition");
		_rootBosuEnemy         = transform.Find("rootBosuEnemy");
	}

    private void Start()
    {
        // Fills the ground items once at start. The same handler then reruns on every
        // SkyDomeManager time event, since its signature matches.
        DoSpawn_itemOnGround(0, 1);
        SkyDomeManager.Ins._event_OnTime += DoSpawn_itemOnGround;
    }

    GameObject GetPrefabCraftItem(CRAFT_ITEM item) {
		return _prefabCraftItemList[(int)item];
	}

	GameObject GetDummyCraftItem(CRAFT_ITEM item) {
		return _dummyCraftItemList[(int)item];
	}

	// Update is called once per frame
	void Update () {
        if (!app.Ins.IsGameMode())
        {
            return;
        }
        MoveItem();
		DoSpawn_itemOnWater();
		UpdateCraftItem();
	}

	void UpdateCraftItem() {
		if(craftItem == CRAFT_ITEM.none ){
			return;
		}
		// Moves the dummy 2 units in front of the player each frame.
		Transform dummyTrs = _dummyCraftItemList[(int)craftItem].transform;
		dummyTrs.position = app.Ins._player.position + app.Ins._player.forward * 2;
		if (app.Ins.IsPlayerInWater()) {
			if (craftItem == CRAFT_ITEM.ita || craftItem == CRAFT_ITEM.kyoten) {
				// On water, boards and bases show only while the player is above y = -2. They are
				// then dropped to y = 0 and snapped to the 2-unit grid.
				if (app.Ins._player.position.y > -SPAWN_SPAN) {
					Vector3 ans = dummyTrs.position;
					ans.y -= ans.y;
					dummyTrs.position = MyUtil.Snap(ans, SPAWN_SPAN);
					_dummyCraftItemList[(int)craftItem].SetActive (true);
				} else {
					_dummyCraftItemList[(int)craftItem].SetActive (false);
				}
			}
		} else {
			_dummyCraftItemList[(int)craftItem].SetActive (true);

			if (craftItem == CRAFT_ITEM.ita || craftItem == CRAFT_ITEM.kyoten) {
				dummyTrs.position = MyUtil.Snap(dummyTrs.position, SPAWN_SPAN);
			} else {

				// Non-grid items face the player's horizontal forward, with yaw snapped to 45°
				// steps. For example, 100° becomes 90° if MyUtil.Snap rounds to the nearest step.
				Vector3 forward = app.Ins._player.forward;
				forward.y = 0;
				dummyTrs.LookAt (dummyTrs.position + forward);
				dummyTrs.rotation = Quaternion.Euler (MyUtil.Snap (dummyTrs.rotation.eulerAngles, 45f));
			}
		}
	}

	public void CreateDefWorld() {
		int SPAWN_KYOTEN_DIST = app.Ins._opt_kyotenDist;
		int SPAWN_KYOTEN_DIST_WH = app.Ins._opt_kyotenDist / 2;

		Vector3 lastKyotenPos = Vector3.zero;
		for(int i=0;i<_rootGround.childCount;i++){
			Transform trs = _rootGround.GetChild(i);
			if (i != 0) {
				// Bases are spaced along x by kyotenDist, and z wanders from the previous base.
				// With kyotenDist 100, int Random.Range(-50,50) gives -50..49, and doubling that
				// shifts z by -100..98 in steps of 2.
				trs.position = new Vector3 (SPAWN_KYOTEN_DIST * i, 0, lastKyotenPos.z + Random.Range(-SPAWN_KYOTEN_DIST_WH,SPAWN_KYOTEN_DIST_WH) * 2);
			}
			// Only the first base starts active. Later ones are switched on by OnBossClear.
			trs.gameObject.SetActive (i == 0);
			lastKyotenPos = trs.position;
		}
		{
			// Places three starter boards at offsets (2,0,0), (0,0,-2) and (2,0,-2) around base 0,
			// matching the 2-unit board grid.
			Vector3[] ia = new Vector3[]{ Vector3.right, Vector3.back, Vector3.right + Vector3.back};
			Transform kyotenTrs = GetKyotenByIndex(0);
			foreach (Vector3 dir in ia) {
				GameObject obj = GameObject.Instantiate (_prefabCraftItemList [(int)CRAFT_ITEM.ita], _rootCraftObject);
				obj.transform.position = kyotenTrs.position + dir * 2;
			}
		}
	}

	public void CreateTestWorld(int sizeWh) {
		Object.Instantiate(GetPrefabCraftItem(CRAFT_ITEM.kyoten), Vector3.zero, Quaternion.identity, _rootGround);

		int itaSize = 2;
		// Fills a grid from -sizeWh to sizeWh-1 on both axes, 2 units apart, skipping the origin
		// where the base sits. For sizeWh 2 that is 16 cells minus 1, so 15 boards.
		for (int i=-sizeWh; i<sizeWh; i++) {
			for (int j = -sizeWh; j < sizeWh; j++) {
				if (j == 0 && i == 0) {
					continue;
				}
				Object.Instantiate(GetPrefabCraftItem(CRAFT_ITEM.ita), new Vector3(j * itaSize, 0, i* itaSize), Quaternion.identity, _rootGround);
			}
		}
	}


	public bool Tool_TryCancelCraft() {
		if (craftItem == CRAFT_ITEM.none) {
			return false;
		}
		_dummyCraftItemList[(int)craftItem].SetActive (false);
		craftItem = CRAFT_ITEM.none;
		return true;
	}

	public void Tool_craft(CRAFT_ITEM item) {
		// Placing a craft item also switches the player to the knife.
		app.Ins.Tool_setWeapon(app.WEAPON_TYPE.knife);
		craftItem = item;
		foreach (GameObject g in _dummyCraftItemList) {
			if (g != null) {
				g.SetActive(false);
			}
		}
		_dummyCraftItemList[(int)item].SetActive(true);
	}

	public bool Tool_TryDoCraft() {
		if (craftItem == CRAFT_ITEM.none) {
			return false;
		}
		// An inactive dummy means placement is not allowed right now, for example in deep water.
		if (!_dummyCraftItemList[(int)craftItem].activeSelf) {
			return false;
		}

		// Something is built only when a stock item exists and the spot is free. The method still
		// returns true when nothing was placed.
		if (CraftData.Ins.IsHaveCraftItem(craftItem) && !IsHaveCraftData (craftItem, _dummyCraftItemList [(int)craftItem].transform)) {
			CraftData.Ins.UseCraftItem(craftItem );
			GameObject obj = GameObject.Instantiate (_prefabCraftItemList [(int)craftItem], _rootCraftObject);
			obj.transform.position = _dummyCraftItemList [(int)craftItem].transform.position;
			obj.transform.rotation = _dummyCraftItemList [(int)craftItem].transform.rotation;
		}

		// ita 連続建築
		if (craftItem == CRAFT_ITEM.ita) {
			
		}else{
			Tool_TryCancelCraft();
		}
		return true;
	}


	/// <summary>
	/// Only boards and bases check for occupancy, and only an exact position match against bases or
	/// built objects counts. Other types are never blocked.
	/// </summary>
	bool IsHaveCraftData(CRAFT_ITEM item, Transform objTrs) {
		if (item == CRAFT_ITEM.ita || item == CRAFT_ITEM.kyoten) {
			foreach (Transform groundChild in _rootGround) {
				if (objTrs.position == groundChild.position) {
					return true;
				}
			}
			foreach (Transform objChild in _rootCraftObject) {
				if (objTrs.position == objChild.position) {
					return true;
				}
			}
		}

		return false;
	}
	public bool IsDesructionTool() {
		return app.Ins.GetActiveWeapon() == app.WEAPON_TYPE.DestructionTool;
	}

	public bool Tool_TryDoRepair() {
		if (!IsDesructionTool()) {
			return false;
		}
		// Casts from the screen centre up to 6 units, hitting only craft layers.
		Vector3 ptScreen = new Vector3 (Screen.width / 2, Screen.height / 2, 0);
		Ray ray = Camera.main.ScreenPointToRay (ptScreen);
		RaycastHit hit;
		if (!Physics.Raycast (ray, out hit, 6, LayerMask.GetMask ("CraftColObject", "CraftObject", "CraftGround"))) {
			return false;
		}


		Renderer render = hit.transform.GetComponentInChildren<Renderer> ();
		if (render == null) {
			Debug.LogError ("not found material");
			return false;
		}
		Material bkMat = render.material;
		// Temporarily highlights the hit object with _dummyMaterial while the menu is open.
		render.material = _dummyMaterial;

		CraftObjLevel objLvl = hit.transform.GetComponent<CraftObjLevel> ();
		// Level-up is offered only when the object has a CraftObjLevel that is not at max level.
		bool isLevelUp = ( objLvl != null && !objLvl.IsMaxLevel() ); 

		bool isRepair = false;
		string strHp = string.Empty;
		vp_DamageHandler dmgHandler = hit.transform.GetComponent<vp_DamageHandler>();
		if(dmgHandler != null )
		{
			strHp = "HP " +  dmgHandler.CurrentHealth + "/" + dmgHandler.MaxHealth;
			isRepair = true;
		}

		uiPanelCraftObjMenu.Ins.DoShowMenu(strHp, isRepair, isLevelUp, ( uiPanelCraftObjMenu.BTN_TYPE retBtn) => {
			switch(retBtn)
			{
			case uiPanelCraftObjMenu.BTN_TYPE.Repair:
				CraftData.Ins.TryUseRepair(hit.transform.gameObject, Util_GameObjectToCraftItemType(hit.transform.gameObject));
				break;
			case uiPanelCraftObjMenu.BTN_TYPE.levelUp:

				CraftData.Ins.TryLevelUp(objLvl, Util_GameObjectToCraftItemType(hit.transform.gameObject));

				break;
			case uiPanelCraftObjMenu.BTN_TYPE.delete:
				CraftData.Ins.BreakCraftObjectWithAddItem (hit.transform.gameObject);
				break;
			case uiPanelCraftObjMenu.BTN_TYPE.cancel:
				break;

			}
			// Restores the original material only if the highlight is still in place. An object
			// deleted or changed by the chosen action is left as is.
			if (render.material.mainTexture == _dummyMaterial.mainTexture ) {
				render.material = bkMat;
			}
		});

		return true;
	}

	public void DoSpawn_itemOnWater() {

		nextSpawnTime -= Time.deltaTime;
		if (nextSpawnTime < 0) {
			Vector3 playerPos = app.Ins._player.position;
            nextSpawnTime = SPAWN_SPAN;
            // Takes the next slot in round-robin order. An already active slot sets the timer to
            // 0, so the following slot is tried on the next frame instead of waiting 2 seconds.
            Transform trs = _rootSpawnItemOnWater.GetChild(onWater_spawnIndex ++);

			if (onWater_spawnIndex >= _rootSpawnItemOnWater.childCount) {
				onWater_spawnIndex = 0;
			}

			if (trs.gameObject.activeSelf) {
                nextSpawnTime = 0;
                return;
			}

			float SPAWN_RAND_RANGE = spawn_range * 0.9f;
			// Spawns ahead on +z at 0.9 × spawn_range, for example 27 with the default 30, with x
			// spread ±27. MoveItem then drifts it back toward the player.
			trs.position = playerPos + new Vector3 (Random.Range (-SPAWN_RAND_RANGE, SPAWN_RAND_RANGE), 0, SPAWN_RAND_RANGE);

			trs.gameObject.SetActive (true);
		}
	}


	public void DoSpawn_itemOnGround(float dayTimeOld, float dayTime) {
		foreach (Transform item in _rootSpawnItemOnGround) {
			// Inactive ground items respawn near the player and keep their own y. Active ones
			// outside the SPAWN_ITEM_DIST square are hidden and get respawned on a later call.
			if (!item.gameObject.activeSelf) {
				Vector3 newPos = MyUtil.GetRandomPosition (app.Ins._player.position, spawn_range_ground);
				item.position = new Vector3 (newPos.x, item.position.y, newPos.z);
				item.gameObject.SetActive (true);
			} else if(!MyUtil.IsPtInCubeXZ(item.position, app.Ins._player.position, SPAWN_ITEM_DIST)){
				item.gameObject.SetActive (false);
			}
		}
	}

	void MoveItem() {
		Vector3 dir = Vector3.back;
		// Water items drift along -z at 0.5 units per second and are hidden once they leave the
		// spawn_range square around the player.
		Vector3 vel = dir *  Time.deltaTime / 2;
		foreach (Transform item in _rootSpawnItemOnWater) {
			if (!item.gameObject.activeSelf) {
				continue;
			}
			item.position = item.position + vel;
			if(!MyUtil.IsPtInCubeXZ(item.position, app.Ins._player.position, spawn_range)){
				item.gameObject.SetActive (false);
			
			}
		}
	}

	Vector3 WorldToScreenSpace() {
		return Vector3.zero;
	}

	public bool IsNearBonFire(Transform center, float dist) {
		Transform nearTrs = GetNearCraftObject (center, "bonFire", dist);
		return (nearTrs != null);
	}

	public Transform GetActiveKyoten(Vector3 center) {
		float minDist = float.MaxValue;
		Transform minTrs = null;
		// Considers bases 0 through _foundKyoten inclusive and returns the one nearest to center.
		// It returns null only if the loop runs zero times.
		for(int i=0; i<= uiStatas.Ins._foundKyoten; i++){
			Transform trs = _rootGround.GetChild (i);
			float dist = Vector3.Distance (center, trs.position);
			if (dist < minDist) {
				minTrs = trs;
				minDist = dist;
			}
		}
		return minTrs;
	}

	public Transform GetActiveKyoten() {
		return GetActiveKyoten (app.Ins._player.position);
	}

	public int GetActiveKyotenNo() {
		// Reads the single character after "kyoten (", so "kyoten (3)" gives 3.
		return GetActiveKyoten ().name [8] - '0';
	}
	public int GetActiveKyotenNo(Vector3 center) {
		return GetActiveKyoten (center).name [8] - '0';
	}

	public Transform GetKyotenByIndex(int index) {
		return _rootGround.Find ("kyoten (" + index + ")");
	}


	public Transform GetNearCraftObject(Transform center, string name, float dist) {
		Transform retTrs = null;
		for(int i=0;i<_rootCraftObject.childCount;i++){
			Transform childTrs = _rootCraftObject.GetChild (i);
			// Matches by the first four characters of the name, so "bonFire" matches any child
			// named starting with "bonF".
			if (childTrs.name [0] == name [0] &&
			   childTrs.name [1] == name [1] &&
			   childTrs.name [2] == name [2] &&
			   childTrs.name [3] == name [3]

			   ) {
				float checkDist = Vector3.Distance (center.position, childTrs.position);
				if (checkDist < dist) {
					// Shrinking dist makes the search return the nearest match within the original
					// distance.
					dist = checkDist;
					retTrs = childTrs;
				}
			}
		}
		return retTrs;
	}
	public void OnBossClear(int kyotenIndex) {
		uiStatas.Ins._stageClear [kyotenIndex] = true;
		// Clearing a boss unlocks the next base if one exists.
		if (kyotenIndex +1 < _rootGround.childCount) {
			_rootGround.GetChild (kyotenIndex + 1).gameObject.SetActive (true);
		}
        var objAnim = MyUtil.FindRoot("anim_clearBoss");
        var dir = objAnim.GetComponent<PlayableDirector>();
        // Stop before Play restarts the clear timeline from the start even if it is already
        // playing.
        dir.Stop();
        objAnim.SetActive(true);
        dir.Play();
    }

	public	CRAFT_ITEM Util_GameObjectToCraftItemType(	GameObject obj) {
		if (dicObjTypeToIndex == null) {
			dicObjTypeToIndex = new Dictionary<string, int>();
			for (int i = 0; i < _prefabCraftItemList.Length; i++) {
				if (_prefabCraftItemList [i] == null) {
					continue;
				}
				// Unity names instances "<prefab>(Clone)", so only unrenamed clones resolve. An
				// unknown name throws KeyNotFoundException, and duplicate prefab names would throw
				// on Add.
				dicObjTypeToIndex.Add (_prefabCraftItemList [i].name + "(Clone)", i);
			}
		}

		return (CRAFT_ITEM)dicObjTypeToIndex [obj.name];
	}

	public void SaveLoad(IO_MODE mode) {
		string saveKey = app.Ins._DataKey;
        switch (mode) {
		case IO_MODE.Save:
			Debug.Log ("save world");
		
		SaveGame.Save<int>(saveKey + "craftObjCount", _rootCraftObject.childCount);
		for(int i=0; i< _rootCraftObject.childCount; i++){
		
			Transform trs = _rootCraftObject.GetChild(i);

			int craftType = (int)Util_GameObjectToCraftItemType (trs.gameObject);
			// Every built object is saved under its child index i. Level and HP keys exist only
			// for objects that have those components.
			SaveGame.Save<int>(saveKey + "craftObjIdx" + i, craftType);
			app.Util_SaveLoadTransform(mode, saveKey + "craftObj_pos" + i , trs);

			CraftObjLevel objLvl = trs.GetComponent<CraftObjLevel> ();
			if (objLvl != null) {
				SaveGame.Save<int>(saveKey + "CraftObjLevel" + i , objLvl._level);
			}


			vp_DamageHandler dmgHandler = trs.GetComponent<vp_DamageHandler>();
			if(dmgHandler != null )
			{
				SaveGame.Save<float>(saveKey + "craftObj_hp" + i , dmgHandler.CurrentHealth);
				SaveGame.Save<float>(saveKey + "craftObj_hpmax" + i , dmgHandler.MaxHealth);

			}

		}

		// kyoten save
		for(int i=0; i<_rootGround.childCount; i++){
			Transform trs = _rootGround.GetChild(i);
			SaveGame.Save<bool>(saveKey + "kyoten" + i + "_active", trs.gameObject.activeSelf);
			app.Util_SaveLoadTransform(mode, saveKey + "kyoten" + i , trs);
			}
			break;
		case IO_MODE.Load:
			Debug.Log ("load world");
			int childCount;
			// Clear removes all built objects before they are re-created from the save.
			Clear();


			childCount = SaveGame.Load<int>(saveKey + "craftObjCount");
			for(int i=0; i< childCount; i++)
			{
				int craftItem = SaveGame.Load<int> (saveKey + "craftObjIdx" + i);
				CRAFT_ITEM type = (CRAFT_ITEM)craftItem;
				// Boss bait is not restored. Skipping it leaves index i in step with the saved
				// keys for the remaining entries.
				if (type == CRAFT_ITEM.bosuEsa) {
					continue;
				}
				GameObject obj = GameObject.Instantiate (_prefabCraftItemList [craftItem], _rootCraftObject);
				app.Util_SaveLoadTransform(mode, saveKey + "craftObj_pos" + i , obj.transform);
				CraftObjLevel objLvl = obj.GetComponent<CraftObjLevel> ();
				if (objLvl != null) {
					objLvl._level = SaveGame.Load<int> (saveKey + "CraftObjLevel" + i);
				}

				vp_DamageHandler dmgHandler = obj.GetComponent<vp_DamageHandler> ();
				if (dmgHandler != null) {
					dmgHandler.CurrentHealth = SaveGame.Load<float> (saveKey + "craftObj_hp" + i);
					dmgHandler.MaxHealth = SaveGame.Load<float> (saveKey + "craftObj_hpmax" + i);
				}

			}
			for(int i=0; i<_rootGround.childCount; i++){
				Transform trs = _rootGround.GetChild(i);
				trs.gameObject.SetActive(SaveGame.Load<bool>(saveKey + "kyoten" + i + "_active"));
				app.Util_SaveLoadTransform(mode, saveKey + "kyoten" + i , trs);
			}

			break;
		case IO_MODE.DefLoad:
			Debug.Log ("defload world");
			Clear();
			CreateDefWorld ();

			break;
		}

		// spawn
		SaveLoadSpawn ();
	}

	void SaveLoadSpawn() {
		for (int i = 0; i < _rootSpwnBosuPosition.childCount; i++) {
			// Runs after every mode. It puts boss spawn point i onto base i, so _rootGround must
			// have at least as many children as _rootSpwnBosuPosition.
			Vector3 pos = _rootGround.GetChild (i).position;
			_rootSpwnBosuPosition.GetChild (i).position = pos;
		}
	}

	void Clear() {
		MyUtil.RemoveChild (_rootCraftObject);
		ClearEnemyData ();
	}

	public void ClearEnemyData() {
		int kyotenNo = GetActiveKyotenNo();
		foreach (Transform childTrs in _rootCraftObject) {
			// Besides the built objects, this also destroys boss bait objects and every spawned
			// boss.
			if (childTrs.GetComponent<BosuEsa>() != null) {
				Object.Destroy(childTrs.gameObject);
				continue;
			}
		}
		MyUtil.RemoveChild(_rootBosuEnemy);
	}





	public void	DoPickupItems() {

		Vector2 mousePosition = Input.mousePosition;
		System.Func<Transform, bool> IsTouchItem = (Transform item) => {
			if (!item.gameObject.activeSelf) {
				return false;
			}
			// An item counts as touched within 32 pixels of the mouse on screen. It is hidden at
			// once, and it reaches the inventory only when the pickup effect calls back.
			if (Vector2.Distance (mousePosition, (Vector2)Camera.main.WorldToScreenPoint (item.position)) < 32) {
				item.gameObject.SetActive (false);
                uiEffectManager.Ins.DoEffect_ItemGetBy3dWorld(item.position, () =>
                {
                    uiInventry.Ins.AddPickupItem(item.gameObject);
                });
				return true;
			}
			return false;
		};

		// Stops after the first touched item. Water items are checked first, and ground items only
		// while app reports the player in water.
		foreach (Transform item in WorldManager.Ins._rootSpawnItemOnWater) {
			if (IsTouchItem (item)) {
				return;
			}
		}
		if (!app.Ins.IsPlayerInWater ()) {
			return;
		}
		foreach (Transform item in WorldManager.Ins._rootSpawnItemOnGround) {
			if (IsTouchItem (item)) {
				return;
			}

		}
	}
}
