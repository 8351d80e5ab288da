/*
 * Runs the game's top-level state machine and links the player, the girl companion and the UI
 * panels. SetState records the previous state, shows only the panel matching the new one, then
 * runs entry actions for the new state and exit actions for the old. Update watches for death
 * while playing. Awake wires the water-line event, which swaps the player's input components and
 * drops guns for the knife while submerged. SaveLoad passes a save, load or default load to the
 * status, inventory and world managers, stores both character transforms under keys prefixed by
 * _DataKey, and then refreshes the girl's clothing texture.
 */
using BayatGames.SaveGameFree;
using DG.Tweening;
using GameToolkit.Localization;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using Fungus;

/// <summary>
/// The -100 order makes Awake run before scripts with the default order 0, so Ins and the water
/// event subscription exist early.
/// </summary>
[DefaultExecutionOrder(-100)]
public class app : SingletonMonoBehaviour<app>
{
    public const string _Ver = "000";
    public int _dataNo; //ゲーム内起動中の番号
    /// <summary>
    /// The key is built by string concatenation: with _Ver "000" and _dataNo 2 it is "0002".
    /// </summary>
    public string _DataKey => _Ver + _dataNo; //ゲーム起動中のデータキー名


    public enum STATE
    {
        none,
        op,
        menu,
        game,
        map,
        gameOver,
        gameClear,
    }

    /// <summary>
    /// Starts as STATE.none, the enum's zero value, so the first SetState to any other state counts
    /// as a change.
    /// </summary>
    STATE _stateNow;
    STATE _stateOld;

    public enum WEAPON_TYPE
    {
        none,
        knife,
        pistol,
        AssaultRifle,
        DestructionTool,
    }

    public Transform _player;
    public Transform _girl;
    public Transform _moveToObject;

    public int _opt_kyotenDist = 30;
    public int _opt_maxEnemy = 8;
    public bool _opt_startGame;
    public bool _opt_mugenItem;
    public bool _opt_del_savedata;
    public bool _opt_muteki;

    private SetWaterScreen _refSetWaterScreen;


    /// <summary>
    /// Every _opt_ field is assigned a fixed value here, so values set in the inspector are
    /// replaced before Start reads them.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        _opt_startGame = false;
        _opt_mugenItem = false;
        _opt_del_savedata = false;
        _opt_kyotenDist = 30;
        _opt_maxEnemy = 8;
        _opt_muteki = false;
        Application.targetFrameRate = 30;

        init_PlayerEventCallBack();

        init_LocalEventCallback();
    }

    public SkyDomeManager _refSkyDomeManager;
    public GameObject _calledMap_Ship;
    public Flowchart _refFlowChart;

    void Start()
    {
        GameToolkit.Localization.Localization.Instance.SetSystemLanguage();

        if (_opt_del_savedata)
        {
            SaveGame.DeleteAll();
        }

        if (_opt_startGame)
        {
            DoLoadingDefStage();
        }
        else
        {
            SetState(STATE.menu);
        }
    }

    void init_LocalEventCallback()
    {
        // Whenever the game's locale changes, the new language name is passed to the Fungus
        // localization object found at the root named FungusLocalization, keeping both systems on
        // the same language.
        GameToolkit.Localization.Localization.Instance.LocaleChanged += (object sender, LocaleChangedEventArgs e) =>
        {
            string lang = GameToolkit.Localization.Localization.Instance.CurrentLanguage.ToString();
            Debug.Log(lang);
            MyUtil.FindRoot("FungusLocalization").GetComponent<Fungus.Localization>().SetActiveLanguage(lang);
        };
    }

    public void DoLoadingDefStage()
    {
        // The state switches to game inside the same wait-panel work item, only after the default
        // load has run.
        uiPanelWait.Ins.DoWork("Loading", () =>
        {
            SaveLoad(IO_MODE.DefLoad);
            SetState(STATE.game);
        });
    }

    public void SetState(STATE state)
    {
        // Calling SetState with the current state changes nothing except setting _stateOld to that
        // same state.
        _stateOld = _stateNow;
        _stateNow = state;

        if (_stateNow != _stateOld)
        {
            //共通処理
            upUi();

            //新規用.
            switch (_stateNow)
            {
                case STATE.gameClear:
                    // Entry runs before exit. Going from game to gameClear, the ending timeline
                    // starts, water and sky follow the bigship child, and the player's weapon
                    // camera and the girl are hidden. The game exit case then stops the music and
                    // shows an interstitial.
                    GameObject objTimeLine = MyUtil.FindRoot("anim_ending");
                    objTimeLine.SetActive(true);
                    objTimeLine.GetComponent<TimeLineListPlayer>().Play(null, true);
                    Transform ship = objTimeLine.transform.Find("bigship");
                    WorldManager.Ins.transform.Find("Water").GetComponent<GroundMugenController>()._refPlayer = ship;
                    SkyDomeManager.Ins.GetComponent<FollowTargetXZ>()._target = ship;
                    setPlayerUseGirl(false);
                    break;
                case STATE.game:
                    AudioManager.Ins._audio.Play();
                    break;
            }

            //キャンセル用.
            switch (_stateOld)
            {
                case STATE.gameClear:
                    MyUtil.FindRoot("anim_ending").SetActive(false);
                    // Leaving gameClear points the water and sky back at the player, shows the
                    // girl and weapon camera again and moves both characters to their start
                    // positions.
                    var waterTf = WorldManager.Ins.transform.Find("Water");
                    waterTf.GetComponent<GroundMugenController>()._refPlayer = Ins._player;
                    waterTf.localScale = Vector3.one;
                    SkyDomeManager.Ins.GetComponent<FollowTargetXZ>()._target = Ins._player;
                    setPlayerUseGirl(true);
                    Init_playerGirlDefPos();
                    uiPanelGame.Ins.OnBtnClick("btnExit"); //スプラッシュ画面経由で開始できる、が途中でエンド画面が差し込まれた場合。
                    break;
                case STATE.game:
                    AudioManager.Ins._audio.Stop();
                    AdMobManager.DisplayInterstitial(null);
                    break;
            }
        }
    }


    void setPlayerUseGirl(bool useGirl)
    {
        _player.Find("FPSCamera/WeaponCamera").gameObject.SetActive(useGirl);
        _girl.gameObject.SetActive(useGirl);
    }

    void upUi()
    {
        // Each panel is active only when its state matches, so in STATE.none all six are hidden.
        uiPanelGame.Ins.gameObject.SetActive(_stateNow == STATE.game);
        uiPanelMenu.Ins.gameObject.SetActive(_stateNow == STATE.menu);
        uiPanelGameOver.Ins.gameObject.SetActive(_stateNow == STATE.gameOver);
        uiPanelGameClear.Ins.gameObject.SetActive(_stateNow == STATE.gameClear);
        uiPanelMap.Ins.gameObject.SetActive(_stateNow == STATE.map);
        uiPanelOp.Ins.gameObject.SetActive(_stateNow == STATE.op);
    }

    void Update()
    {
        switch (_stateNow)
        {
            case STATE.none:
                break;
            case STATE.menu:
                break;
            case STATE.game:
                // Checked every frame during play. The switch to gameOver also runs the game exit
                // case, which stops the music.
                if (uiStatas.Ins.IsDie())
                {
                    Onevent_GameOver();
                }

                break;
            case STATE.gameOver:
                break;
            case STATE.gameClear:
                break;
            case STATE.map:
                break;
        }
    }


    void Onevent_GameOver()
    {
        SetState(STATE.gameOver);
    }

    public bool IsGameMode()
    {
        return _stateNow == STATE.game;
    }

    void init_PlayerEventCallBack()
    {
        // Needs _player to have an FPSCamera child carrying SetWaterScreen. Subscribing in Awake
        // means the handler is in place before any Update can raise the event.
        Transform camTf = _player.Find("FPSCamera");
        _refSetWaterScreen = camTf.GetComponent<SetWaterScreen>();
        _refSetWaterScreen._event_inWater += Onevent_InWater;
    }

    void Onevent_InWater(bool bWater)
    {
        // Only one of the two input components is enabled at a time: land input when dry, water
        // input when submerged.
        _player.GetComponent<vp_FPInputET>().enabled = !bWater;
        _player.GetComponent<vp_FPInputWaterET>().enabled = bWater;
        _player.GetComponent<vp_FPPlayerEventHandler>().SetState("Swimming", bWater);
        if (bWater)
        {
            // Pistol or rifle is swapped for the knife when entering water. Other weapons are
            // kept. This matches the refusal in canSet.
            switch (GetActiveWeapon())
            {
                case WEAPON_TYPE.pistol:
                case WEAPON_TYPE.AssaultRifle:
                    Tool_setWeapon(WEAPON_TYPE.knife);
                    break;
            }
        }
    }

    /// <summary>
    /// 陸路ナビ起動
    /// </summary>
    public void Tool_girlFindBase()
    {
        Debug.Log("Tool_girlFindBase");
        _girl.GetComponent<Animator>().Play("kyotenArrow");
    }

    public void Tool_girlPullUp()
    {
        //引き上げ先決定.
        Transform tf = _girl.Find("dummyPullupPos");
        //引き上げの足場あるんか?
        {
            // If no ground lies under the pull-up point, the girl turns to face backwards. Since
            // dummyPullupPos is her child, the position read below then lies on her other side.
            if (!isRaycastGround(tf.position))
            {
                //だめなら 手床の逆向けとく
                _girl.LookAt(_girl.position - _girl.forward);
            }
        }

        //プレイヤーを引き上げる.
        vp_PlayerEventHandler eh = _player.GetComponent<vp_PlayerEventHandler>();
        // The player is moved to the pull-up point and rotation and stopped, and then the girl's
        // timeline plays.
        eh.Position.Set(tf.position);
        eh.Rotation.Set(tf.rotation.eulerAngles);
        eh.Stop.Send();


        _girl.GetComponent<PlayableDirector>().Play();
    }

    bool isRaycastGround(Vector3 pos)
    {
        // The ray always starts at height 3 and reaches 6 units down, so it only finds Ground or
        // CraftGround surfaces between y 3 and y -3, whatever the input height.
        pos.y = 3;
        Ray ray = new Ray(pos, Vector3.down);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 6, LayerMask.GetMask("Ground", "CraftGround")))
        {
            return true;
        }

        return false;
    }

    Tweener _girlMoveTween;

    public void Tool_girlMoveTo()
    {
        // The screen centre serves as the touch point, and the ray reaches at most 10 units from
        // the main camera.
        Vector3 touchedPos = new Vector3(Screen.width / 2, Screen.height / 2);
        Ray ray = Camera.main.ScreenPointToRay(touchedPos);

        if (Physics.Raycast(ray, out var hit, 10, LayerMask.GetMask("Ground", "CraftGround")))
        {
            //海は動けない
            if (hit.point.y > -1f)
            {
                float speedTime = 1.0f;

                // A running move is killed first, so a new command restarts the walk from where
                // the girl is.
                if (_girlMoveTween != null)
                {
                    _girlMoveTween.Kill();
                    _girlMoveTween = null;
                }

                Animator anim = _girl.GetComponent<Animator>();
                _moveToObject.position = hit.point;
                MyUtil.LookAtY(_girl, hit.point);
                // Duration is distance times speedTime, so a 5 unit walk takes 5 seconds, a steady
                // 1 unit per second. The marker is shown while walking and hidden on arrival.
                _girlMoveTween = _girl.DOMove(hit.point, Vector3.Distance(_girl.position, hit.point) * speedTime)
                    .OnStart(() =>
                    {
                        anim.Play("walk");
                        _moveToObject.gameObject.SetActive(true);
                    })
                    .OnComplete(() =>
                    {
                        anim.Play("idle");
                        _moveToObject.gameObject.SetActive(false);
                    });
            }
        }
    }

    public void Tool_girlSleep()
    {
        // remain is the part left until the next whole day value. With _dayTime 2.7, remain is 0.3
        // and time tweens to 3.0 over 2 seconds. At an exact whole value such as 3.0 it advances a
        // full day.
        float remain = 1 - (_refSkyDomeManager._dayTime % 1);

        DOVirtual.Float(_refSkyDomeManager._dayTime, _refSkyDomeManager._dayTime + remain, 2, (float value) =>
        {
            _refSkyDomeManager._dayTime = value;
        }).OnComplete(() =>
        {
            uiEffectManager.Ins.DoEffect_StatasUpBy3dWorld(app.Ins._girl.position + Vector3.up * 2, () =>
            {
                // HP is filled only after both the time tween and the world-space effect have
                // finished.
                Slider slider = uiStatas.Ins.GetBar(uiStatas.BAR_TYPE.hp);
                slider.value = slider.maxValue;
            });
        });
    }

    bool canSet(WEAPON_TYPE weapon)
    {
        // Pistol and rifle are refused only while the player is in water. Every other case is
        // allowed.
        if (IsPlayerInWater())
        {
            switch (weapon)
            {
                case WEAPON_TYPE.pistol:
                case WEAPON_TYPE.AssaultRifle:
                    return false;
            }
        }

        return true;
    }

    public void Tool_setWeapon(WEAPON_TYPE weapon)
    {
        if (!canSet(weapon)) return;
        // The enum value is cast to the handler's weapon index, and GetActiveWeapon casts back, so
        // the enum order has to line up with the player's weapon list.
        _player.GetComponent<vp_FPPlayerEventHandler>()
            .SetWeapon
            .TryStart((int)weapon);
    }

    public WEAPON_TYPE GetActiveWeapon()
    {
        var index = _player.GetComponent<vp_FPPlayerEventHandler>().CurrentWeaponIndex.Get();
        return (WEAPON_TYPE)index;
    }

    public void BreakGirlFuku()
    {
        // cnt counts the leading run of cleared stages and adds one if there is any. With
        // _stageClear {true, true, false, true}, the loop gives 2 and the index becomes 3. With
        // none cleared it stays 0, so index 1 is never chosen.
        int cnt = 0;

        for (int i = 0; i < uiStatas.Ins._stageClear.Length; i++)
        {
            if (uiStatas.Ins._stageClear[i])
            {
                cnt = i + 1;
            }
            else
            {
                break;
            }
        }

        if (cnt > 0)
        {
            cnt++;
        }

        _girl.GetComponent<BreakTexChanger>().SetTexIdx(cnt);
    }

    //セーブデータロード
    public void SaveLoad(IO_MODE mode)
    {
        // The managers run first, then the transforms. DefLoad leaves the transforms untouched in
        // the helper and places the characters at their start points instead. BreakGirlFuku runs
        // last so the texture reflects the stage clears just loaded.
        uiStatas.Ins.SaveLoad(mode);
        uiInventry.Ins.SaveLoad(mode);
        WorldManager.Ins.SaveLoad(mode);

        //player
        Util_SaveLoadTransform(mode, Ins._DataKey + "_player", _player);
        Util_SaveLoadTransform(mode, Ins._DataKey + "_girl", _girl);

        switch (mode)
        {
            case IO_MODE.Save:
                SaveGame.Save<bool>("isSave", true);
                break;
            case IO_MODE.Load:
                break;
            case IO_MODE.DefLoad:
                Init_playerGirlDefPos();
                break;
        }

        BreakGirlFuku();
    }

    /// <summary>
    /// Keys are saveKey plus ".position" or ".rotation", for example "0000_player.position" when
    /// _dataNo is 0. Any mode other than Save or Load leaves the transform unchanged.
    /// </summary>
    public static void Util_SaveLoadTransform(IO_MODE mode, string saveKey, Transform tf)
    {
        switch (mode)
        {
            case IO_MODE.Save:
                SaveGame.Save<Vector3>(saveKey + ".position", tf.position);
                SaveGame.Save<Quaternion>(saveKey + ".rotation", tf.rotation);
                break;
            case IO_MODE.Load:
                tf.position = SaveGame.Load<Vector3>(saveKey + ".position");
                tf.rotation = SaveGame.Load<Quaternion>(saveKey + ".rotation");
                break;
        }
    }

    //データ有るか
    public bool IsSavedData()
    {
        // Falls back to false when no "isSave" flag has been stored. Only a Save through SaveLoad
        // sets it.
        return SaveGame.Load("isSave", false);
    }


    public bool IsPlayerInWater()
    {
        return _refSetWaterScreen.IsInWater();
    }

    public bool IsNight()
    {
        // Only the fractional part of _dayTime is used. 4.45 gives 0.45, inside the inclusive 0.3
        // to 0.6 night range, and 4.7 is day.
        var timeOfDay = _refSkyDomeManager._dayTime % 1;
        return timeOfDay >= 0.3f && timeOfDay <= 0.6f;
    }

    void Init_playerGirlDefPos()
    {
        // The start points are read from WorldManager children named startPosition and
        // startPositionGirl.
        Ins._player.position = WorldManager.Ins.transform.Find("startPosition").position;
        Ins._player.rotation = WorldManager.Ins.transform.Find("startPosition").rotation;

        Ins._girl.position = WorldManager.Ins.transform.Find("startPositionGirl").position;
        Ins._girl.rotation = WorldManager.Ins.transform.Find("startPositionGirl").rotation;
    }

    public void SetPositionOnWarp(Vector3 pos)
    {
        // The two characters are offset in opposite directions, 0.2 in x and 0.5 in z, so they do
        // not land on the same spot.
        Ins._player.position = pos + new Vector3(-.2f, 0, .5f);
        Ins._girl.position = pos + new Vector3(.2f, 0, -.5f);
    }

    public void ReStartOnGameOver()
    {
        // Restart resets positions, statuses, enemies and the girl's HP bar before SetState
        // switches from gameOver to game, which restarts the music.
        Init_playerGirlDefPos();
        uiStatas.Ins.ResetStatas();
        WorldManager.Ins.ClearEnemyData();
        _girl.Find("HpBar").GetComponent<HpBar>().Reset();
        Ins.SetState(STATE.game);
    }

    public void AnimEvent_breakFuku(GameObject sender)
    {
        // The sender argument is ignored. It only lets an animation event call this.
        Ins.BreakGirlFuku();
    }

    public void AnimEvent_exitClearBoss(GameObject sender)
    {
        // The girl turns to face the player first, then the player's camera is turned toward her.
        MyUtil.LookAtY(_girl, _player);
        Ufps_PlayerLookAtY(_girl);
    }

    public void Ufps_PlayerLookAtY(Transform tgt)
    {
        var cam = _player.Find("FPSCamera").GetComponent<vp_FPCamera>();
        MyUtil.LookAtY(cam.transform, tgt);
        // The camera transform's resulting angles are passed back through SetRotation on
        // vp_FPCamera.
        cam.SetRotation(cam.Transform.eulerAngles);
    }

    public bool IsShowFungusDialog()
    {
        // Returns true if either the Fungus say dialog or the menu dialog is active and enabled.
        var say = SayDialog.GetSayDialog();
        if (say.isActiveAndEnabled)
        {
            return true;
        }

        var menu = MenuDialog.GetMenuDialog();
        if (menu.isActiveAndEnabled)
        {
            return true;
        }

        return false;
    }

    public void OnKyoten(int index, Transform hit, Transform kyoten)
    {
        // Only index 4 starts the ending block. For any index, _foundKyoten is only raised, never
        // lowered: with 2 recorded, reaching 1 leaves it at 2.
        switch (index)
        {
            case 4:
                //最終拠点:　完.
                _refFlowChart.ExecuteBlock("ending");
                break;
        }

        if (index >= uiStatas.Ins._foundKyoten)
        {
            uiStatas.Ins._foundKyoten = index;
        }
    }

    public void Tool_ShowFungusTalkBox()
    {
        // The block executed is the one named after that kyoten's GameObject. With clear index 1,
        // kyoten 2's name is used.
        Transform target_kyoten = WorldManager.Ins.GetKyotenByIndex(uiStatas.Ins.GetClearKyotenIndex() + 1); //clear済のミスを防ぐために+1
        _refFlowChart.ExecuteBlock(target_kyoten.name);
    }

    //ラスボス撃破後:エンディング再生.!!
    public void FungusCall_PlayEndingAnim()
    {
        // Switching to gameClear starts the ending timeline through SetState's entry case.
        Ins.SetState(STATE.gameClear);
    }
}
