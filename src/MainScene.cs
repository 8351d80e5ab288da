using System;
using System.Collections.Generic;
using GameToolkit.Localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.UI;

/// <summary>
/// The start: builds in code the scene that the scripts look up (no Unity scene file exists), with
/// blank placeholder art, and hands it to the engine. play/ and the tests both load it.
/// </summary>
public static class MainScene
{
    public const string Name = "main";

    static Transform _prefabs;
    static Material _plainMaterial;

    public static void Load()
    {
        Engine.LoadScene(Name, Build);
    }

    static void Build()
    {
        LayerMask.SetUserLayers("Ground", "CraftGround", "CraftObject", "CraftColObject", "Enemy");
        Localization.ResetInstance();
        _plainMaterial = new Material(Shader.Find("Standard")) { name = "plain", mainTexture = Tex("plain") };

        // Prefabs are templates under an inactive root: they never wake, and their copies do.
        _prefabs = Go("prefabs").transform;
        _prefabs.gameObject.SetActive(false);

        var appGo = Go("app");
        var appIns = appGo.AddComponent<app>();
        var audio = appGo.AddComponent<AudioSource>();
        audio.clip = AudioClip.Create("bgm", 44100 * 60, 2, 44100, false);
        audio.loop = true;
        audio.playOnAwake = false;
        appGo.AddComponent<AudioManager>()._audio = audio;
        appGo.AddComponent<AdMobManager>();
        appGo.AddComponent<YGAdMobRewardAdManager>();
        appGo.AddComponent<Popup3DTextManager>()._prefabPopUpText = PopUpTextPrefab();

        var player = BuildPlayer(out var waterScreenHolder);
        var girl = BuildGirl();
        var moveTo = Box("moveToObject", null, 0, new Vector3(0.3f, 0.1f, 0.3f), false, false);
        moveTo.SetActive(false);

        appIns._player = player.transform;
        appIns._girl = girl.transform;
        appIns._moveToObject = moveTo.transform;

        BuildWorld(player.transform);

        var sky = Go("SkyDome");
        sky.AddComponent<MeshRenderer>().sharedMaterial = new Material(_plainMaterial) { name = "sky" };
        var skyDome = sky.AddComponent<SkyDomeManager>();
        skyDome._speed = 0.005f;
        var clouds = Go("Clouds", sky.transform).transform;
        for (int i = 0; i < 4; i++)
        {
            Go("cloud (" + i + ")", clouds).transform.localPosition = new Vector3(i * 40 - 60, 60, i * 150 - 300);
        }
        sky.AddComponent<FollowTargetXZ>()._target = player.transform;
        appIns._refSkyDomeManager = skyDome;

        appIns._refFlowChart = BuildFlowchart(appGo);
        Go("FungusLocalization").AddComponent<Fungus.Localization>();

        BuildTimelines(appGo);

        BuildCanvas(waterScreenHolder);
    }

    #region helpers
    static GameObject Go(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    static Texture2D Tex(string name)
    {
        return new Texture2D(1, 1) { name = name };
    }

    /// <summary>
    /// A placeholder box: a renderer with a plain material and, when asked, a box collider.
    /// </summary>
    static GameObject Box(string name, Transform parent, int layer, Vector3 size, bool collider, bool trigger)
    {
        var go = Go(name, parent);
        go.layer = layer;
        go.AddComponent<MeshRenderer>().sharedMaterial = _plainMaterial;
        if (collider)
        {
            var box = go.AddComponent<BoxCollider>();
            box.size = size;
            box.isTrigger = trigger;
        }
        return go;
    }

    static GameObject Prefab(string name, int layer, Vector3 size)
    {
        return Box(name, _prefabs, layer, size, true, false);
    }

    static RectTransform Ui(string name, Transform parent, float x, float y, float w, float h)
    {
        var go = new GameObject(name, typeof(RectTransform));
        var rt = (RectTransform)go.transform;
        if (parent != null) rt.SetParent(parent, false);
        rt.sizeDelta = new Vector2(w, h);
        rt.position = new Vector3(x, y, 0);
        return rt;
    }

    static Text Label(string name, Transform parent, float x, float y, string text)
    {
        var t = Ui(name, parent, x, y, 200, 30).gameObject.AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Btn(string name, Transform parent, float x, float y, string label, UnityAction<GameObject> onClick)
    {
        var rt = Ui(name, parent, x, y, 160, 40);
        rt.gameObject.AddComponent<Image>();
        var btn = rt.gameObject.AddComponent<Button>();
        if (label != null) Label("Text", rt, x, y, label);
        if (onClick != null) btn.onClick.AddListener(() => onClick(btn.gameObject));
        return btn;
    }

    static GameObject Panel(string name, Transform parent, bool active)
    {
        var rt = Ui(name, parent, 640, 360, 1280, 720);
        rt.gameObject.SetActive(active);
        return rt.gameObject;
    }

    static LocalizedText Say(string english, string japanese)
    {
        return new LocalizedText(new LocaleItem<string>(SystemLanguage.English, english), new LocaleItem<string>(SystemLanguage.Japanese, japanese));
    }

    static GameObject PopUpTextPrefab()
    {
        var text = Ui("popUpText", _prefabs, 0, 0, 100, 30).gameObject;
        text.AddComponent<Text>();
        text.AddComponent<MoveUpAndFadeOut>();
        return text;
    }

    static HpBar AddHpBar(Transform owner, float y)
    {
        var bar = Go("HpBar", owner);
        bar.transform.localPosition = new Vector3(0, y, 0);
        return bar.AddComponent<HpBar>();
    }
    #endregion

    #region player and girl
    static GameObject BuildPlayer(out SetWaterScreen waterScreen)
    {
        var player = Go("Player");
        player.transform.position = new Vector3(0, 1, 0);
        var cc = player.AddComponent<CharacterController>();
        cc.height = 1.8f;
        cc.radius = 0.4f;
        player.AddComponent<vp_FPPlayerEventHandler>();
        player.AddComponent<vp_FPInputET>();
        player.AddComponent<vp_FPInputWaterET>().enabled = false;
        player.AddComponent<vp_PlayerInventory>().InternalUnitBanks.Add(new vp_UnitBankInstance(new vp_UnitType { name = "bullets" }) { Capacity = 100 });
        player.AddComponent<My_vp_FPPlayerDamageHandler>();

        var cam = Go("FPSCamera", player.transform);
        cam.transform.localPosition = new Vector3(0, 0.7f, 0);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<vp_FPCamera>();
        waterScreen = cam.AddComponent<SetWaterScreen>();
        waterScreen._waterLineY = 0;
        Go("WeaponCamera", cam.transform);
        return player;
    }

    static GameObject BuildGirl()
    {
        var girl = Go("Girl");
        girl.AddComponent<Animator>().runtimeAnimatorController = Controller("girl", ("idle", null, 0), ("walk", null, 0), ("kyotenArrow", "idle", 1f));
        girl.AddComponent<AnimatorStateMachineUtil.AnimatorStateMachineUtil>().autoUpdate = true;

        var arrow = Go("kyotenArrow", _prefabs);
        arrow.AddComponent<LineRenderer>().positionCount = 2;
        arrow.AddComponent<ItemGateArrow>();
        girl.AddComponent<AIGirl>()._prefabKyotenArrow = arrow;

        // Six texture sets that share their names, and a skinned mesh whose material shows the first.
        var breakTex = girl.AddComponent<BreakTexChanger>();
        var sets = new List<Texture>[6];
        for (int i = 0; i < 6; i++)
        {
            sets[i] = new List<Texture> { Tex("fuku") };
        }
        breakTex._texBreak00 = sets[0];
        breakTex._texBreak01 = sets[1];
        breakTex._texBreak02 = sets[2];
        breakTex._texBreak03 = sets[3];
        breakTex._texBreak04 = sets[4];
        breakTex._texBreak05 = sets[5];
        var body = Go("girlBody", girl.transform);
        body.AddComponent<SkinnedMeshRenderer>().sharedMaterials = new[] { new Material(_plainMaterial) { name = "fuku", mainTexture = sets[0][0] } };

        var pullUp = girl.AddComponent<PlayableDirector>();
        pullUp.playableAsset = Timeline("pullup", 1f);
        pullUp.playOnAwake = false;

        Go("dummyPullupPos", girl.transform).transform.localPosition = new Vector3(0, 0.9f, 1.5f);
        AddHpBar(girl.transform, 2f);
        return girl;
    }
    #endregion

    #region world
    static void BuildWorld(Transform player)
    {
        var wm = Go("WorldManager");
        var world = wm.AddComponent<WorldManager>();
        Engine.SetSerialized(world, "spawn_range", 30f);
        Engine.SetSerialized(world, "spawn_range_ground", 30f);

        // Outposts: ground boxes whose top is the sea surface, each with a trigger that records it.
        var rootGround = Go("rootGround", wm.transform).transform;
        for (int i = 0; i < 5; i++)
        {
            var kyoten = Go("kyoten (" + i + ")", rootGround);
            // Laid out apart, and hidden until found, as a new game lays them out again.
            kyoten.transform.position = new Vector3(30 * i, 0, 0);
            kyoten.layer = 8;
            var box = kyoten.AddComponent<BoxCollider>();
            box.size = new Vector3(2, 1, 2);
            box.center = new Vector3(0, -0.5f, 0);
            kyoten.AddComponent<MeshRenderer>().sharedMaterial = _plainMaterial;
            var trigger = Go("trigger", kyoten.transform);
            var area = trigger.AddComponent<BoxCollider>();
            area.size = new Vector3(6, 4, 6);
            area.center = new Vector3(0, 2, 0);
            area.isTrigger = true;
            trigger.AddComponent<KyotenTrigger>();
            kyoten.SetActive(i == 0);
        }

        string[] pickups = { "apple", "backpack", "bottle", "food", "ita", "log", "scrap" };
        var onWater = Go("rootSpawnItemOnWater", wm.transform).transform;
        var onGround = Go("rootSpawnItemOnGround", wm.transform).transform;
        foreach (var root in new[] { onWater, onGround })
        {
            foreach (var name in pickups)
            {
                var item = Box(name, root, 0, Vector3.one * 0.5f, false, false);
                // Ground items lie on the sea floor, where only a swimmer reaches them.
                item.transform.position = new Vector3(0, root == onGround ? -4 : 0, 0);
                item.SetActive(false);
            }
        }

        Go("rootSakanaDie", wm.transform);
        var rootEnemy = Go("rootEnemy", wm.transform).transform;
        Go("rootCraftObject", wm.transform);

        var bosuPositions = Go("rootSpwnBosuPosition", wm.transform).transform;
        for (int i = 0; i < 5; i++)
        {
            var pos = Go("bosuPosition (" + i + ")", bosuPositions).transform;
            // Each outpost sends a wave of each octopus kind, which walk onto the outpost where
            // arrow turrets reach them; later outposts send more.
            AddWave(pos, new Vector3(8, 0, 8), 0, 1 + i / 2);
            AddWave(pos, new Vector3(-8, 0, 8), 1, 1 + i / 2);
        }
        Go("rootBosuEnemy", wm.transform);

        var water = Go("Water", wm.transform);
        var mugen = water.AddComponent<GroundMugenController>();
        mugen._refPlayer = player;
        mugen._ref4Ground = new List<Transform>();
        for (int i = 0; i < 4; i++)
        {
            mugen._ref4Ground.Add(Box("tile (" + i + ")", water.transform, 4, new Vector3(100, 0, 100), false, false).transform);
        }

        var start = Go("startPosition", wm.transform).transform;
        start.position = new Vector3(0, 1, 0);
        var startGirl = Go("startPositionGirl", wm.transform).transform;
        startGirl.position = new Vector3(1.5f, 0, -1);

        world._prefabCraftItemList = CraftPrefabs();
        world._dummyCraftItemList = new GameObject[world._prefabCraftItemList.Length];
        var dummies = Go("rootDummyCraftItem", wm.transform).transform;
        for (int i = 0; i < world._dummyCraftItemList.Length; i++)
        {
            var dummy = Box("dummy_" + world._prefabCraftItemList[i].name, dummies, 0, Vector3.one, false, false);
            dummy.SetActive(false);
            world._dummyCraftItemList[i] = dummy;
        }
        world._dummyMaterial = new Material(_plainMaterial) { name = "dummy", mainTexture = Tex("dummy") };

        world._prefabBosuEnemyList = new[] { Octopus("octopus", 0), Octopus("octopusThrow", 4), Shark("shark", false), Shark("shark02", true) };
        world._prefabSakana = Fish("sakana", _prefabs);

        // A shark keeps near the player, another circles the player, and fish swim about. Only
        // one is kept near, so the two are never put in one place and bite each other.
        foreach (var circling in new[] { false, true })
        {
            var shark = Shark(circling ? "shark02" : "shark", circling);
            shark.transform.SetParent(rootEnemy, false);
            shark.transform.position = new Vector3(circling ? 20 : 0, -5, 20);
            if (!circling) shark.AddComponent<AISharkSpawn>()._refPlayer = player;
        }
        for (int i = 0; i < 3; i++)
        {
            Fish("sakana (" + i + ")", rootEnemy).transform.position = new Vector3(i * 6 - 6, -3, 12);
        }
    }

    static void AddWave(Transform spawnPoint, Vector3 offset, int enemyIndex, int count)
    {
        var wave = Go("wave (" + spawnPoint.childCount + ")", spawnPoint);
        wave.transform.localPosition = offset;
        var data = wave.AddComponent<SpawnEnemyData>();
        data._enemyIndex = enemyIndex;
        data._enemyCountMax = count;
        data._spawnWait = 2;
    }

    static GameObject[] CraftPrefabs()
    {
        var list = new GameObject[(int)WorldManager.CRAFT_ITEM.max];
        list[0] = Go("none", _prefabs);
        list[(int)WorldManager.CRAFT_ITEM.ita] = Building("ita", 9, new Vector3(2, 0.2f, 2));
        list[(int)WorldManager.CRAFT_ITEM.wall] = Building("wall", 11, new Vector3(2, 2, 0.2f));

        var waterMc = Prefab("waterMc", 10, Vector3.one);
        Go("obj1", waterMc.transform);
        Go("Ef_SmokeParticle_01", waterMc.transform).AddComponent<ParticleSystem>();
        waterMc.AddComponent<MizuMc>();
        list[(int)WorldManager.CRAFT_ITEM.waterMc] = waterMc;

        var kitchenGo = Prefab("kitchen", 10, Vector3.one);
        var fire = Go("Ef_SmokeParticle_01", kitchenGo.transform);
        fire.AddComponent<ParticleSystem>();
        fire.SetActive(false);
        kitchenGo.AddComponent<kitchen>();
        list[(int)WorldManager.CRAFT_ITEM.kitchen] = kitchenGo;

        var arrowBox = Prefab("arrowBox", 10, Vector3.one);
        var arrow = Box("arrow", _prefabs, 0, new Vector3(0.1f, 0.1f, 0.6f), true, false);
        arrow.AddComponent<Rigidbody>().useGravity = false;
        arrow.AddComponent<Arrow>();
        var shotPos = Go("shotPosition", arrowBox.transform);
        shotPos.transform.localPosition = new Vector3(0, 0, 1f);
        var turret = arrowBox.AddComponent<AIArrowBox>();
        turret._prefabArrow = arrow;
        turret._refShotPosition = shotPos.transform;
        list[(int)WorldManager.CRAFT_ITEM.arrowBox] = arrowBox;

        var die = Go("die", _prefabs);
        var tent = Prefab("tent", 10, new Vector3(2, 1.5f, 2));
        tent.AddComponent<TentoB>()._prefabDie = die;
        list[(int)WorldManager.CRAFT_ITEM.tent] = tent;

        var bonFire = Prefab("bonFire", 10, Vector3.one * 0.8f);
        bonFire.AddComponent<BonFire>()._prefabDie = die;
        list[(int)WorldManager.CRAFT_ITEM.bonFire] = bonFire;

        var bosuEsa = Prefab("bosuEsa", 10, Vector3.one * 0.8f);
        bosuEsa.AddComponent<BosuEsa>();
        list[(int)WorldManager.CRAFT_ITEM.bosuEsa] = bosuEsa;

        var kamidana = Prefab("kamidana", 10, Vector3.one);
        kamidana.AddComponent<Kamidana>()._prefabDie = die;
        list[(int)WorldManager.CRAFT_ITEM.kamidana] = kamidana;

        list[(int)WorldManager.CRAFT_ITEM.kyoten] = Building("kyoten", 9, new Vector3(2, 0.2f, 2));

        var ship = Prefab("ship", 10, new Vector3(2, 1.5f, 2));
        ship.AddComponent<Ship>();
        list[(int)WorldManager.CRAFT_ITEM.ship] = ship;
        return list;
    }

    /// <summary>
    /// A building with HP and levels: three level materials and 10 HP.
    /// </summary>
    static GameObject Building(string name, int layer, Vector3 size)
    {
        var go = Prefab(name, layer, size);
        go.GetComponent<BoxCollider>().center = new Vector3(0, -size.y / 2, 0);
        var damage = go.AddComponent<vp_DamageHandler>();
        damage.MaxHealth = 10;
        var level = go.AddComponent<CraftObjLevel>();
        level._matLevel = new Material[3];
        for (int i = 0; i < 3; i++)
        {
            level._matLevel[i] = new Material(_plainMaterial) { name = name + "_lv" + i, mainTexture = Tex(name + "_lv" + i) };
        }
        return go;
    }

    static GameObject Enemy(string name, Vector3 size, int souls)
    {
        var go = Prefab(name, 12, size);
        var bar = AddHpBar(go.transform, size.y);
        var damage = go.AddComponent<My_vp_EnemyDamageHandller>();
        damage.MaxHealth = 10;
        bar._HpMax = 10;
        var drop = go.AddComponent<AddItemOnDie>();
        drop.souls = souls;
        drop.scrap = 2;
        drop.food = 1;
        return go;
    }

    static GameObject Octopus(string name, int aiMode)
    {
        var go = Enemy(name, new Vector3(2, 3, 2), 10);
        go.AddComponent<Animator>().runtimeAnimatorController = Controller("octopus", ("idle", null, 0),
            ("attack1up", "attack1down", 0.5f), ("attack1down", "idle", 0.5f),
            ("attack5up", "attack5down", 0.5f), ("attack5down", "idle", 0.5f));
        go.AddComponent<AnimatorStateMachineUtil.AnimatorStateMachineUtil>().autoUpdate = true;
        var shotPos = Go("shotPosition", go.transform);
        shotPos.transform.localPosition = new Vector3(0, 1, 1.5f);

        var shot = Box("shot", _prefabs, 0, Vector3.one * 0.4f, true, true);
        shot.AddComponent<EnemyShot1>()._speed = 4;
        var sender = shot.AddComponent<EnemyAttackSender>();
        sender._hitAndDel = true;
        sender._damage = 2;
        var ball = Box("ball", _prefabs, 0, Vector3.one * 0.6f, true, true);
        ball.AddComponent<ThrowBall>();
        ball.AddComponent<EnemyAttackSender>()._damage = 5;

        var tako = go.AddComponent<AIEnemyTako>();
        tako._AIMode = aiMode;
        tako._refShotPosition = shotPos.transform;
        tako._prefabShot = shot;
        tako._prefabShotTrhowBall = ball;
        return go;
    }

    static GameObject Shark(string name, bool circling)
    {
        var go = Enemy(name, new Vector3(1, 1, 3), 5);
        go.AddComponent<Rigidbody>().useGravity = false;
        if (circling) go.AddComponent<AIShark02>();
        else go.AddComponent<AIShark>();
        return go;
    }

    static GameObject Fish(string name, Transform parent)
    {
        var go = Box(name, parent, 0, new Vector3(0.3f, 0.3f, 0.6f), false, false);
        go.AddComponent<AISakana>();
        return go;
    }
    #endregion

    #region animation, talk and timelines
    static RuntimeAnimatorController Controller(string name, params (string state, string next, float seconds)[] states)
    {
        var controller = new AnimatorController { name = name };
        foreach (var s in states)
        {
            controller.states.Add(s.state);
            if (s.next != null) controller.AddExit(s.state, s.next, s.seconds);
        }
        return controller;
    }

    static TimelineAsset Timeline(string name, double duration)
    {
        return new TimelineAsset(duration) { name = name };
    }

    static Fungus.Flowchart BuildFlowchart(GameObject appGo)
    {
        var flowchart = Go("Flowchart").AddComponent<Fungus.Flowchart>();
        string[,] talk =
        {
            { "This raft is our home now. Let's find the first outpost.", "このいかだが私たちの家。最初の拠点を探そう。" },
            { "Put bait at the outpost, and the boss will come.", "拠点に餌を置けばボスが来るよ。" },
            { "The sea gets rougher the further we go.", "遠くへ行くほど海は荒れるね。" },
            { "Only two outposts left. Stay close to me.", "拠点はあと二つ。そばにいてね。" },
            { "The last outpost! The big ship must be near.", "最後の拠点！大きな船はもうすぐ。" },
        };
        for (int i = 0; i < 5; i++)
        {
            flowchart.Blocks.Add(new Fungus.Block("kyoten (" + i + ")", new Fungus.Say(talk[i, 0], talk[i, 1])));
        }
        flowchart.Blocks.Add(new Fungus.Block("ending",
            new Fungus.Say("We made it. A ship is coming for us!", "たどり着いた。船が迎えに来る！"),
            new Fungus.Call(appGo, "FungusCall_PlayEndingAnim")));
        return flowchart;
    }

    static void BuildTimelines(GameObject appGo)
    {
        var ending = Go("anim_ending");
        var endingDirector = ending.AddComponent<PlayableDirector>();
        endingDirector.playOnAwake = false;
        ending.AddComponent<TimeLineListPlayer>()._playList = new PlayableAsset[] { Timeline("ending_sail", 3), Timeline("ending_sea", 2) };
        Go("bigship", ending.transform);
        ending.SetActive(false);

        var clearBoss = Go("anim_clearBoss");
        var clearTimeline = Timeline("clearBoss", 2);
        clearTimeline.AddMarker(0.5, appGo, "AnimEvent_breakFuku", clearBoss);
        clearTimeline.AddMarker(1.5, appGo, "AnimEvent_exitClearBoss", clearBoss);
        var clearDirector = clearBoss.AddComponent<PlayableDirector>();
        clearDirector.playableAsset = clearTimeline;
        clearDirector.playOnAwake = false;
        clearDirector.extrapolationMode = DirectorWrapMode.None;
        clearBoss.SetActive(false);
    }
    #endregion

    #region canvas
    static void BuildCanvas(SetWaterScreen waterScreen)
    {
        var canvas = Ui("Canvas", null, 640, 360, 1280, 720);
        canvas.gameObject.AddComponent<AutoLoadChildNode>();
        canvas.gameObject.AddComponent<MyToolbarLocalization>().localizationFile = Resources.Load<TextAsset>("Toolbar");

        var waterPanel = Panel("waterScreen", canvas, false);
        waterPanel.AddComponent<Image>().color = new Color(0, 0.3f, 0.8f, 0.4f);
        waterScreen._refWaterScreenPanel = waterPanel;

        // The face dialog shows on the title; it lies under the other panels.
        BuildDlg1(canvas);
        BuildGamePanel(canvas);
        BuildStatus(canvas);
        BuildInventory(canvas);
        BuildMenu(canvas);
        BuildPages<uiPanelOp>("uiPanelOp", canvas, false, (p, g) => p.OnBtnClick(g),
            "The ship sank. You and the girl drift on a raft.", "Build, find the outposts, beat the bosses.");
        BuildPages<uiPanelHelp>("uiPanelHelp", canvas, false, (p, g) => p.OnBtnClick(g),
            "Tap floating items to pick them up.", "Use the toolbar to craft, fight and talk.", "Place bait at an outpost to call its boss.");

        var over = Panel("uiPanelGameOver", canvas, false).AddComponent<uiPanelGameOver>();
        Label("txtTitle", over.transform, 640, 420, "GAME OVER");
        Btn("btnOk", over.transform, 640, 300, "OK", over.OnBtnClick);
        var clear = Panel("uiPanelGameClear", canvas, false).AddComponent<uiPanelGameClear>();
        Label("txtTitle", clear.transform, 640, 420, "GAME CLEAR");
        Btn("btnOk", clear.transform, 640, 300, "OK", clear.OnBtnClick);

        BuildMap(canvas);
        BuildCraftObjMenu(canvas);
        BuildLevelup(canvas);
        BuildMsgbox(canvas);

        var effects = Ui("uiEffectManager", canvas, 640, 360, 0, 0).gameObject.AddComponent<uiEffectManager>();
        foreach (var pool in new[] { "rootGetItem", "rootStatasUp" })
        {
            var root = Ui(pool, effects.transform, 640, 360, 0, 0);
            for (int i = 0; i < 5; i++)
            {
                Ui("effect (" + i + ")", root, 640, 360, 32, 32).gameObject.AddComponent<Image>().gameObject.SetActive(false);
            }
        }

        var hpBars = Ui("HpBarManager", canvas, 640, 360, 0, 0).gameObject.AddComponent<HpBarManager>();
        var barPrefab = Ui("uiHpBar", _prefabs, 0, 0, 100, 10);
        var frame = Ui("frame", barPrefab, 0, 0, 100, 10);
        Ui("fill", frame, 0, 0, 100, 10).gameObject.AddComponent<Image>().color = Color.red;
        hpBars._prefabUiHpBar = barPrefab.gameObject;

        var wait = Panel("uiPanelWait", canvas, false).AddComponent<uiPanelWait>();
        Label("Text", wait.transform, 640, 360, "");

        BuildFungusDialogs(canvas);
    }

    static void BuildGamePanel(Transform canvas)
    {
        var panel = Panel("uiPanelGame", canvas, false);
        // The touch area lies under the rest of the panel, so it is its first child.
        var touch = Btn("touchArea", panel.transform, 640, 360, null, null);
        touch.onClick.AddListener(() => uiPanelGame.Ins.OnScreenTouch());
        ((RectTransform)touch.transform).sizeDelta = new Vector2(1280, 720);

        var bar = Ui("rootToolBar", panel.transform, 640, 40, 1280, 80);
        string[][] rows =
        {
            new[] { "colWeapon", "Weapon", "btnKnife", "btnPistol", "btnAssaultRifle", "btnDestructionTool" },
            new[] { "colGirl", "Girl", "btnTalk", "btnMove", "btnSleep", "btnPullUp", "btnFindBase" },
            new[] { "colCraft", "Craft", "btnIta", "btnWaterMc", "btnKitchen", "btnArrowBox", "btnTent", "btnBonFire", "btnBosuEsa", "btnWall", "btnKamidana", "btnKyoten", "btnShip" },
            new[] { "colMenu", "Menu", "btnMap" },
        };
        for (int c = 0; c < rows.Length; c++)
        {
            float x = 200 + c * 280;
            var col = Ui(rows[c][0], bar, x, 40, 160, 40);
            var tool = Btn("btnTool", col, x, 40, null, null);
            Label("toolText", tool.transform, x, 40, rows[c][1]);
            var sub = Ui("subBar (0)", col, x, 100, 160, 400);
            for (int r = 2; r < rows[c].Length; r++)
            {
                float y = 80 + (r - 1) * 44;
                var row = Ui("row (" + (r - 2) + ")", sub, x, y, 160, 40);
                var btn = Btn(rows[c][r], row, x, y, null, null);
                Label("toolText", btn.transform, x, y, rows[c][r].Substring(3));
            }
            sub.gameObject.SetActive(false);
        }

        var error = Ui("panelError", panel.transform, 640, 600, 600, 40);
        var game = panel.AddComponent<uiPanelGame>();
        game._rootToolBar = bar;
        game._refErrorText = Label("txtError", error, 640, 600, "");
        error.gameObject.SetActive(false);

        Btn("btnDoCraft", panel.transform, 1180, 300, "Build", null).onClick.AddListener(() => WorldManager.Ins.Tool_TryDoCraft());
        Btn("btnCancelCraft", panel.transform, 1180, 250, "Cancel", null).onClick.AddListener(() => WorldManager.Ins.Tool_TryCancelCraft());
        var repair = Ui("btnRepair", panel.transform, 1180, 200, 80, 80);
        repair.gameObject.AddComponent<Image>();
        var press = repair.gameObject.AddComponent<MyPressButton>();
        press._refImgCircleGauge = Ui("gauge", repair, 1180, 200, 80, 80).gameObject.AddComponent<Image>();
        var onRepair = new UnityEvent();
        onRepair.AddListener(() => WorldManager.Ins.Tool_TryDoRepair());
        Engine.SetSerialized(press, "onClick", onRepair);
        Btn("btnExit", panel.transform, 1220, 690, "Exit", game.OnBtnClick);
    }

    static void BuildStatus(Transform canvas)
    {
        var status = Ui("uiStatas", canvas, 120, 620, 200, 160);
        string[] names = { "hp", "hunger", "water", "tmp", "air" };
        for (int i = 0; i < names.Length; i++)
        {
            var bar = Ui(names[i], status, 120, 680 - i * 30, 200, 24);
            var slider = Ui("Slider", bar, 140, 680 - i * 30, 160, 20).gameObject.AddComponent<Slider>();
            slider.minValue = 0;
            slider.maxValue = 100;
            slider.value = 100;
        }
        status.gameObject.AddComponent<uiStatas>();
    }

    static void BuildInventory(Transform canvas)
    {
        var inventory = Ui("uiInventry", canvas, 1160, 600, 200, 160);
        inventory.gameObject.AddComponent<uiInventry>()._refText = Label("Text", inventory, 1160, 600, "");
        inventory.gameObject.AddComponent<uiInventryLocalization>().localizationFile = Resources.Load<TextAsset>("ItemNames");
        inventory.gameObject.AddComponent<MyTextLocalization>().localizationFile = Resources.Load<TextAsset>("Texts");
    }

    static void BuildMenu(Transform canvas)
    {
        var menu = Panel("uiPanelMenu", canvas, false).AddComponent<uiPanelMenu>();
        Label("txtTitle", menu.transform, 640, 560, "Title");
        string[] buttons = { "btnStart", "btnContinue", "btnHelp", "btnAd", "btnExit" };
        string[] labels = { "New game", "Continue", "Help", "Watch an ad", "Exit" };
        for (int i = 0; i < buttons.Length; i++)
        {
            Btn(buttons[i], menu.transform, 640, 460 - i * 60, labels[i], menu.OnBtnClick);
        }
        var language = Ui("ddLanguage", menu.transform, 640, 120, 200, 40).gameObject;
        language.AddComponent<Dropdown>();
        Engine.SetSerialized(language.AddComponent<LocalizationDropdown>(), "m_Languages", Say("English", "日本語"));
    }

    static void BuildPages<T>(string name, Transform canvas, bool active, Action<T, GameObject> onClick, params string[] pages) where T : MonoBehaviour
    {
        var panel = Panel(name, canvas, active);
        var root = Ui("rootPanel", panel.transform, 640, 360, 1000, 500);
        for (int i = 0; i < pages.Length; i++)
        {
            var page = Ui("page (" + i + ")", root, 640, 360, 1000, 500);
            page.gameObject.AddComponent<Image>();
            Label("Text", page, 640, 360, pages[i]);
        }
        var component = panel.AddComponent<T>();
        Btn("btnNext", panel.transform, 1100, 80, "Next", g => onClick(component, g));
    }

    static void BuildMap(Transform canvas)
    {
        var map = Panel("uiPanelMap", canvas, false).AddComponent<uiPanelMap>();
        var stages = Ui("rootStageBtn", map.transform, 640, 400, 1000, 100);
        var takos = Ui("rootStageTako", map.transform, 640, 460, 1000, 100);
        for (int i = 0; i < 5; i++)
        {
            Btn("stage" + i, stages, 240 + i * 200, 400, "Outpost " + i, map.OnBtnClick);
            Ui("tako (" + i + ")", takos, 240 + i * 200, 460, 40, 40).gameObject.AddComponent<Image>();
        }
        Ui("imgShip", map.transform, 240, 340, 40, 40).gameObject.AddComponent<Image>();
        Btn("btnExit", map.transform, 1220, 690, "Exit", map.OnBtnClick);
    }

    static void BuildCraftObjMenu(Transform canvas)
    {
        var panel = Panel("uiPanelCraftObjMenu", canvas, false).AddComponent<uiPanelCraftObjMenu>();
        var root = Ui("rootMenu", panel.transform, 640, 360, 200, 240);
        string[] buttons = { "btnRepair", "btnLevelUp", "btnDelete", "btnCancel" };
        for (int i = 0; i < buttons.Length; i++)
        {
            Btn(buttons[i], root, 640, 460 - i * 60, buttons[i].Substring(3), panel.OnBtnClick);
        }
        Label("txtEtc", panel.transform, 640, 540, "");
    }

    static void BuildLevelup(Transform canvas)
    {
        var panel = Panel("uiPanelLevelup", canvas, false);
        var levelup = panel.AddComponent<uiPanelLevelup>();
        string[] tabs = { "Info", "Buy", "Sell" };
        for (int i = 0; i < 3; i++)
        {
            Btn("btnTab (" + i + ")", panel.transform, 440 + i * 200, 640, tabs[i], levelup.OnBtnClick);
        }
        var list = Ui("rootListContents", panel.transform, 640, 360, 800, 400);
        for (int i = 0; i < 6; i++)
        {
            float y = 560 - i * 50;
            var row = Ui("row (" + i + ")", list, 640, y, 800, 44);
            Btn("Button", row, 900, y, "", null);
            Label("txtName", row, 500, y, "");
            Label("txtSoul", row, 720, y, "0");
        }
        levelup._refRootListContents = list;
        levelup._reftxtSoul = Label("txtSoul", panel.transform, 1100, 640, "");
        levelup._refBind_uiInventryText = Label("txtInventry", panel.transform, 1100, 400, "");
        Btn("btnOk", panel.transform, 540, 60, "OK", levelup.OnBtnClick);
        Btn("btnCancel", panel.transform, 740, 60, "Cancel", levelup.OnBtnClick);
        Btn("btnExit", panel.transform, 1220, 690, "Exit", levelup.OnBtnClick);
    }

    static void BuildDlg1(Transform canvas)
    {
        var panel = Ui("uiPanelDlg1", canvas, 640, 360, 400, 300).gameObject;
        var dlg = panel.AddComponent<uiPanelDlg1>();
        dlg._faceSpriteList = new[] { Face("face_normal"), Face("face_pout"), Face("face_smile") };
        dlg._refFaceImage = Ui("imgFace", panel.transform, 640, 400, 128, 128).gameObject.AddComponent<Image>();
        dlg._refFaceImage.sprite = dlg._faceSpriteList[0];
        Btn("btnOk", panel.transform, 560, 260, "OK", dlg.OnBtnClick);
        Btn("btnCancel", panel.transform, 720, 260, "Cancel", dlg.OnBtnClick);
    }

    static Sprite Face(string name)
    {
        var sprite = Sprite.Create(Tex(name), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    static void BuildMsgbox(Transform canvas)
    {
        var panel = Panel("uiPanelMsgbox", canvas, false);
        var box = Ui("Panel", panel.transform, 640, 400, 600, 200);
        var text = Label("Text", box, 640, 420, "");
        var shown = panel.AddComponent<LocalizedTextBehaviour>();
        Engine.SetSerialized(shown, "m_Text", text);
        panel.AddComponent<MyLocalizedTextChanger>()._LocalizedAssetList = new[]
        {
            Say("Return to the title? What is not saved is lost.", "タイトルに戻りますか？保存していない内容は失われます。"),
            Say("Sleep in the tent and save?", "テントで眠ってセーブしますか？"),
            Say("Start a new game? The saved game is overwritten.", "新しいゲームを始めますか？セーブデータは上書きされます。"),
        };
        var msgbox = panel.AddComponent<uiPanelMsgbox>();
        Btn("btnOk", panel.transform, 540, 300, "OK", msgbox.OnBtnClick);
        Btn("btnCancel", panel.transform, 740, 300, "Cancel", msgbox.OnBtnClick);
    }

    static void BuildFungusDialogs(Transform canvas)
    {
        var say = Panel("SayDialog", canvas, false);
        Label("StoryText", say.transform, 640, 160, "");
        // The dialog's own buttons go on to the next command.
        Btn("btnNextLine", say.transform, 1100, 100, "Next", null);
        say.AddComponent<Fungus.SayDialog>();
        Panel("MenuDialog", canvas, false).AddComponent<Fungus.MenuDialog>();
    }
    #endregion
}
