/*
 * Builds the single scene in code and keeps the handles that Game reads. The constructor makes
 * scene objects through Obj, Panel, Btn, Toggle and Text, which record them in objects, panels and
 * controls: Game.Execute looks a command word up in controls, Game.State lists the active panels
 * and Game.Show falls back to objects. Prefabs are built apart through Prefab and are handed to
 * Host.ToPrefab only at the end of the constructor, once every link is set. The public fields
 * scene1, soonPanel, continuePanel, clip, soonAnim, crane, closeSoon and enableScore feed Game's
 * per-frame event checks and its state line.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The one scene, built in code as the engine would load it: objects, names, tags, components,
// inspector links, prefabs and first active states. Art and sounds are blank placeholders. The
// managers that the menu, the item panel and the soon houses use are active from the load, outside
// Scene1; the crane and its waypoints ride on the camera rig.
class Scene
{
    /// <summary>
    /// Every object made by Obj, in creation order, prefabs excluded; Game.Show searches it by name
    /// when GameObject.Find returns null, so an inactive scene object can still be shown.
    /// </summary>
    public readonly List<GameObject> objects = new List<GameObject>();
    /// <summary>
    /// Every object made by Panel; Game.State prints the names of those that are active in the
    /// hierarchy, so an object made by Obj alone never appears in the "panels:" line.
    /// </summary>
    public readonly List<GameObject> panels = new List<GameObject>();
    // Each command's controls: the object that must be shown, and what a click on it does.
    public readonly Dictionary<string, List<(GameObject, UnityAction)>> controls = new Dictionary<string, List<(GameObject, UnityAction)>>();
    /// <summary>
    /// Objects made by Prefab; they are never added to objects, so Game.Show cannot find them by
    /// name.
    /// </summary>
    readonly List<GameObject> prefabs = new List<GameObject>();

    /// <summary>
    /// Read by Game.Events: Scene1 being active starts the crane's intro clip, Pn_Soon with its
    /// Animator's "isHidden" flag starts the hide clip, and Pn_Continue starts the end clip;
    /// Game.State prints the Clip object's world x as "clip=".
    /// </summary>
    public GameObject scene1, soonPanel, continuePanel, clip;
    public Animator soonAnim;
    public ClipController crane;
    public CloseSoon closeSoon;
    public EnableScoreCount enableScore;

    /// <summary>
    /// Runs in one pass: objects first, then the managers, then the panels, then prefabs, then the
    /// links between them, then the prefab conversion. The order of Btn and Register calls sets the
    /// order in which Game tries the controls of a command.
    /// </summary>
    public Scene()
    {
        // Ground: the yard, and one ground house "0" for each house style. The ground house's box is
        // one unit high like a big house's: a new game's first house raises the rig by half the
        // height of the box the last game landed on, and the ground must stay in view after that.
        var yard = Obj("Yard", null, 0, -3.94f, true, "yardHouse");
        // A 40 by 1 box at y -3.94 under everything, tagged yardHouse.
        Box(yard, 40, 1);
        var grounds = new GameObject[5];
        // Width of each ground house box by house-style page: page 0 is 1.9 wide, page 1 is 1.8
        // wide.
        float[] widths = { 1.9f, 1.8f, 1.8f, 1.9f, 1.8f };
        for (int page = 0; page < 5; page++)
        {
            // All five start inactive with the tag MainHouse; each page gets its own sprite
            // "ground"+page and width, and they are handed to the item panel as mainHouse0 to
            // mainHouse4.
            grounds[page] = Obj("0", null, 0, -1.545211f, false, "MainHouse");
            Box(grounds[page], widths[page], 1f);
            grounds[page].AddComponent<SpriteRenderer>().sprite = Art("ground" + page);
        }
        // Both markers sit at x -2.6 with their sprite renderers turned off, so they exist for
        // lookups without being drawn.
        var lastRecord = Obj("LastRecord", null, -2.6f, 0, true, "LastRecord");
        lastRecord.AddComponent<SpriteRenderer>().enabled = false;
        var record = Obj("Record", null, -2.6f, 0, true, "Record");
        record.AddComponent<SpriteRenderer>().enabled = false;

        // The camera rig carries the camera, the crane, its waypoints and the screen's canvas.
        var rig = Obj("CameraRig");
        var extend = rig.AddComponent<CameraExtend>();
        var cam = Obj("Main Camera", rig, 0, 0, true, "MainCamera");
        // Only the camera is pushed back on z; every other child of the rig keeps z 0.
        cam.transform.localPosition = new Vector3(0f, 0f, -725.615f);
        cam.AddComponent<Camera>();
        var shake = cam.AddComponent<CameraShake>();
        // The crane hangs 2.3 units above the rig, at the same height as both waypoints, so it can
        // move between them along a flat line.
        clip = Obj("Clip", rig, 0, 2.3f);
        crane = clip.AddComponent<ClipController>();
        var clipAnim = clip.AddComponent<Animator>();
        // A probe 1.2 units below the crane, tagged ClipCheck; the crane gets its transform and
        // the 1000-coin panel gets the object itself.
        var clipCheck = Obj("clipCheck", clip, 0, -1.2f, true, "ClipCheck");
        var gear = Obj("Gear", clip);
        var gearAnim = gear.AddComponent<Animator>();
        // The waypoints sit 6.5 units to each side of the rig's centre, at x -6.5 and x 6.5, and
        // are passed to the crane as a two-element array, left first.
        var waypoints = new[] { Obj("WaypointL", rig, -6.5f, 2.3f).transform, Obj("WaypointR", rig, 6.5f, 2.3f).transform };
        var canvas = Obj("Canvas", rig);
        Obj("CheckCoin", canvas, -2.2f, 4.4f);
        var coinIcon = Obj("Img_coinNum0", canvas, -2.2f, 4.4f);
        coinIcon.AddComponent<Image>();
        coinIcon.AddComponent<Animator>();
        var coinBack = Obj("Img_CoinBack", canvas, -1.5f, 4.4f);
        coinBack.AddComponent<Image>();
        var coinExtend = coinBack.AddComponent<CoinExtend>();
        // The coin counter's text is a child of its backing image; the coin manager writes to it
        // and CoinExtend gets its object as coinNumAdd.
        var coinText = Text("Txt_Coin", coinBack, "0");
        var sldMana = Obj("Sld_Mana", canvas, 2.5f, 4.4f);
        var manaSlider = sldMana.AddComponent<Slider>();
        // The mana slider runs from its default minimum to 100.
        manaSlider.maxValue = 100;
        var manaAnim = sldMana.AddComponent<Animator>();
        var sliderMana = sldMana.AddComponent<SliderMana>();
        // The full-mana marker starts inactive; the slider script gets both the object and its
        // Animator.
        var fullMana = Obj("FullMana", sldMana, 0, 0, false);
        var fullManaAnim = fullMana.AddComponent<Animator>();
        var posParHigh = Obj("PosParHigh", canvas, 0, 3f);

        // The managers, in the order their Starts must run.
        var score = Obj("ScoreManager").AddComponent<ScoreManager>();
        var coins = Obj("CoinManager").AddComponent<CoinManager>();
        var net = Obj("TestNetwork").AddComponent<TestNetwork>();
        var effects = Obj("EffectManager").AddComponent<EffectManager>();
        var maps = Obj("MapManager").AddComponent<MapManager>();
        var skills = Obj("ItemSkillManager").AddComponent<ItemSkillManager>();
        var music = Obj("MusicManager").AddComponent<MusicManager>();
        var pause = Obj("PauseManager").AddComponent<PauseManager>();
        var pauseCtl = Obj("PauseController").AddComponent<PauseController>();
        // The UI manager and the quit script share one object; the quit script's Quit is the
        // "quit" command.
        var uiGo = Obj("UIManager");
        var ui = uiGo.AddComponent<UIManager>();
        var quit = uiGo.AddComponent<MyClass>();

        // The menu, with its bird, which is not under the menu: it flies off.
        var birdJump = Obj("BirdJump", canvas, 1f, 2f);
        birdJump.AddComponent<Image>();
        var posBird = Obj("PosBird", canvas, -9f, 4f);
        // The bird starts at (3, 3.5) on the canvas, with its jump point at (1, 2) and its
        // offscreen target at (-9, 4).
        var bird = Obj("Bird", canvas, 3f, 3.5f);
        bird.AddComponent<Image>();
        var birdFly = bird.AddComponent<BirdFlyScript>();
        birdFly.BirdJump = birdJump;
        birdFly.PosBird = posBird;
        birdFly.anim = bird.AddComponent<Animator>();
        // The menu is active from the load and the rate panel is not; the "rateus" command only
        // activates the rate panel, without calling any of its scripts.
        var menu = Panel("Menu", canvas);
        var ratePanel = Panel("Pn_Rate", canvas, false);
        Btn("play", "Btn_Play", menu, ui.Play);
        Btn("social", "Btn_Social", menu, coins.ShowSocial);
        Btn("rateus", "Btn_RateUs", menu, () => ratePanel.SetActive(true));
        Btn("quit", "Btn_Quit", menu, quit.Quit);
        // The Facebook panel is active from the load, and the crane gets its Animator as well as
        // the panel itself.
        var facebook = Panel("Pn_Facebook", canvas);
        var fbAnim = facebook.AddComponent<Animator>();
        var fbHidden = facebook.AddComponent<FbHidden>();
        fbHidden.coin300 = Obj("Coin300", facebook);
        fbHidden.AuClip = Sound("invite");
        Btn("invite", "Btn_Invite", facebook, fbHidden.Invite);
        Btn("hidefb", "Btn_HideFb", facebook, fbHidden.HiddenFb);
        // The social panel starts inactive, and the Animator on its "Social" child starts
        // disabled.
        var social = Panel("Pn_Social", canvas, false);
        var socialAnim = social.AddComponent<Animator>();
        var socialChild = Obj("Social", social);
        socialChild.AddComponent<Animator>().enabled = false;
        Btn("closesocial", "Btn_CloseSocial", social, coins.CloseSocial);

        var rate = ratePanel.AddComponent<RateGameManager>();
        rate.rateAnim = ratePanel.AddComponent<Animator>();
        var stars = new Button[5];
        // Stars one to four are registered with no command and an empty click, so no typed command
        // reaches them; only Star5 is reachable, as "rate".
        for (int i = 0; i < 4; i++) stars[i] = Btn(null, "Star" + (i + 1), ratePanel, () => { });
        stars[4] = Btn("rate", "Star5", ratePanel, rate.OpenURL);
        // Star5 carries two commands on one object: "rate" runs its onClick listeners, while
        // "rateexit" calls the rate script's pointExit directly without going through the button.
        Register("rateexit", stars[4].gameObject, rate.pointExit);
        // A child named "rate" under Star5; it is a separate object from the "rate" command and is
        // only recorded in objects.
        Obj("rate", stars[4].gameObject);
        rate.star1 = stars[0];
        rate.star2 = stars[1];
        rate.star3 = stars[2];
        rate.star4 = stars[3];
        rate.star5 = stars[4];
        rate.spriteRate = Art("rate");
        rate.spriteThank = Art("thank");
        rate.imgText = Obj("Img_RateText", ratePanel).AddComponent<Image>();
        // The rate text image starts on the "rate" sprite; the panel also gets the "thank" sprite.
        rate.imgText.sprite = rate.spriteRate;
        rate.AuClip0 = Sound("rate");
        Btn("closerate", "Btn_CloseRate", ratePanel, rate.Close);

        // The house-style pager and the item panel.
        var levelSelect = Panel("LevelSelect", canvas, false);
        var pager = levelSelect.AddComponent<ScrollSnapRect>();
        var houseLock = levelSelect.AddComponent<MainHouseLock>();
        var styles = new GameObject[5];
        for (int page = 0; page < 5; page++)
        {
            styles[page] = Obj("Img_House" + page, levelSelect, page * 4f, 0);
            styles[page].AddComponent<Image>().sprite = Art("house" + page);
        }
        // Only pages 1 to 4 are given to the lock script, each with an open and a locked sprite;
        // page 0 has no entry there.
        houseLock.main1 = styles[1];
        houseLock.main2 = styles[2];
        houseLock.main3 = styles[3];
        houseLock.main4 = styles[4];
        houseLock.sprite1 = Art("house1");
        houseLock.sprite2 = Art("house2");
        houseLock.sprite3 = Art("house3");
        houseLock.sprite4 = Art("house4");
        houseLock.sprite01 = Art("house1 locked");
        houseLock.sprite02 = Art("house2 locked");
        houseLock.sprite03 = Art("house3 locked");
        houseLock.sprite04 = Art("house4 locked");
        Btn("next", "Btn_Next", levelSelect, pager.NextScreen);
        Btn("prev", "Btn_Prev", levelSelect, pager.PreviousScreen);
        var lockGo = Obj("Lock", levelSelect);
        var unlock = lockGo.AddComponent<LockSceneManager>();
        unlock.animHouse = lockGo.AddComponent<Animator>();
        unlock.animPrice = Obj("Img_Price", lockGo).AddComponent<Animator>();
        unlock.AuClip = Sound("unlock");
        // The unlock button sits on the Lock object, whose Animator and whose price image's
        // Animator are both given to the unlock script.
        Btn("unlock", "Btn_Unlock", lockGo, unlock.UnlockHouse);

        // The item panel starts inactive; its Double and Soon buttons are also passed to its
        // script as objects, while Start only runs Close.
        var loadItem = Panel("LoadItem", canvas, false);
        var items = loadItem.AddComponent<Pn_LoadItem>();
        var loadAnim = loadItem.AddComponent<Animator>();
        var doubleCoin = Btn("double", "Btn_Double", loadItem, items.DoubleCoin).gameObject;
        var soon = Btn("soon", "Btn_Soon", loadItem, items.Soon).gameObject;
        Btn("start", "Btn_Start", loadItem, items.Close);
        // The tap hint sits at y -1 on the canvas, outside every panel, and only the soon-item
        // script holds it.
        var imgTap = Obj("Img_Tap", canvas, 0, -1f).AddComponent<Image>();

        // The soon panel starts active: SoonItem hides it in Start.
        soonPanel = Panel("Pn_Soon", canvas);
        var soonItem = soonPanel.AddComponent<SoonItem>();
        soonAnim = soonPanel.AddComponent<Animator>();
        closeSoon = soonPanel.AddComponent<CloseSoon>();
        var soonSlider = Obj("Sld_Soon", soonPanel).AddComponent<Slider>();
        // The soon slider runs from 1 to 20, and its number text starts at "1", its minimum.
        soonSlider.minValue = 1;
        soonSlider.maxValue = 20;
        var soonNumber = Text("Txt_Soon", soonPanel, "1");
        var stop = Btn("stop", "Btn_Stop", soonPanel, soonItem.HideSoon).gameObject;

        // The game scene: Pn_LoadItem's Close opens it.
        scene1 = Panel("Scene1", canvas, false);
        var playGame = Obj("PlayGame", scene1);
        // The tap area is created inactive, so "tap" prints that Img_Click is not shown until
        // something activates it; Game's intro event calls the crane's EnableClick once Scene1
        // becomes active.
        var imgClick = Btn("tap", "Img_Click", playGame, crane.ButtonClick, false).gameObject;
        var pauseButton = Btn("pause", "Btn_Pause", scene1, pauseCtl.Pause).gameObject;
        var pauseButtonAnim = pauseButton.AddComponent<Animator>();
        var floorCount = Obj("FloorCount", scene1);
        var floorCountAnim = floorCount.AddComponent<Animator>();
        var floorText = Text("Txt_Floor", floorCount, "0");
        // The floor text's component starts disabled while its object stays active; both the item
        // panel and the soon-item script get that object as HiddenScore.
        floorText.enabled = false;
        var highText = Text("Txt_High", floorCount, "0");
        // The skill panel starts inactive inside Scene1; its four commands call the item-skill
        // manager directly.
        var pnItem = Panel("Pn_Item", scene1, false);
        var pnItemAnim = pnItem.AddComponent<Animator>();
        Btn("aim", "Btn_Aim", pnItem, skills.AimItem);
        Btn("firm", "Btn_Firm", pnItem, skills.FirmItem);
        Btn("arrange", "Btn_Arrange", pnItem, skills.ArrangeHouse);
        Btn("slow", "Btn_Slow", pnItem, skills.SlowItem);
        var intro = Obj("AnimIntro", canvas);
        intro.AddComponent<Animator>();
        // The aim panel is active from the load, and its five line objects each get an Image.
        var aimPanel = Panel("Pn_AimItem", canvas);
        skills.animAimItem = aimPanel.AddComponent<Animator>();
        skills.lineVer1 = Obj("LineVer1", aimPanel);
        skills.lineVer2 = Obj("LineVer2", aimPanel);
        skills.lineHor1 = Obj("LineHor1", aimPanel);
        skills.lineHor2 = Obj("LineHor2", aimPanel);
        skills.skillLine = Obj("SkillLine", aimPanel);
        foreach (var line in new[] { skills.lineVer1, skills.lineVer2, skills.lineHor1, skills.lineHor2, skills.skillLine }) line.AddComponent<Image>();

        // Pause, sound, game over, continue, end and score panels.
        var pausePanel = Panel("Pn_Pause", canvas, false);
        var pauseAnim = pausePanel.AddComponent<Animator>();
        var btnContinued = Btn("continue", "Btn_Continue", pausePanel, pause.Continued).gameObject;
        var btnReplay = Btn("replay", "Btn_Replay", pausePanel, pause.RePlay).gameObject;
        var btnBack = Btn("back", "Btn_Back", pausePanel, pause.BackMenu).gameObject;
        var pnSound = Panel("Pn_Sound", canvas, false);
        var soundAnim = pnSound.AddComponent<Animator>();
        // A toggle command flips isOn instead of calling the music manager, and the manager is
        // attached to onValueChanged, so it hears the change through the toggle.
        var musicToggle = Toggle("music", "Tgl_Music", pnSound, music.ToggleMusic);
        var effectToggle = Toggle("effect", "Tgl_Effect", pnSound, music.ToggleEffect);
        var gameOver = Panel("Pn_GameOver", canvas, false);
        var overManager = gameOver.AddComponent<GameOverManager>();
        // These commands take their own words, "pay1000", "video" and "giveup", rather than the
        // button names, and the same three buttons are also given to the 1000-coin panel.
        var btn1000 = Btn("pay1000", "Btn_1000", gameOver, overManager.Button1000).gameObject;
        var btnVideo = Btn("video", "Btn_Video", gameOver, overManager.FreeVideo).gameObject;
        var btnSkip = Btn("giveup", "Btn_Skip", gameOver, overManager.Skip).gameObject;
        var pnButton1000 = Panel("Pn_Button1000", canvas, false);
        var button1000 = pnButton1000.AddComponent<PnButton1000>();
        continuePanel = Panel("Pn_Continue", canvas, false);
        // The continue panel's Animator starts disabled; the camera shake gets it as animOver.
        var overAnim = continuePanel.AddComponent<Animator>();
        overAnim.enabled = false;
        enableScore = continuePanel.AddComponent<EnableScoreCount>();
        // "replay" and "back" each have two entries: for "replay", Btn_Replay on the pause panel
        // comes first and Btn_Replay2 second. Game clicks the first whose object is active, and
        // when neither is, it prints "replay: Btn_Replay is not shown".
        Btn("replay", "Btn_Replay2", continuePanel, pause.RePlay);
        Btn("back", "Btn_Home", continuePanel, pause.BackMenu);
        var floorScore = Panel("Pn_FloorScore", canvas, false);
        var share = floorScore.AddComponent<FloorScore>();
        var floorText2 = Text("Txt_Floor2", floorScore, "0");
        var highText2 = Text("Txt_High2", floorScore, "0");
        // A "Coin500" child of the score panel, carrying DestroyCoin500.
        Obj("Coin500", floorScore).AddComponent<DestroyCoin500>();
        Btn("share", "Btn_Share", floorScore, share.Share);
        // The new-record marker starts inactive, and only the pause manager holds it.
        var newRecord = Obj("NewRecord", floorScore, 0, 0, false);
        var chop = Panel("Pn_Chop", canvas, false);
        var chopAnim = chop.AddComponent<Animator>();
        var dotNet = Obj("DotNet", canvas);

        // Prefabs: objects outside the scene, copied by Instantiate.
        var smokeLeft = Lifetime(Prefab("SmokeLeft"), 0.5f);
        var smokeRight = Lifetime(Prefab("SmokeRight"), 0.5f);
        var wingLeft = Prefab("WingLeft");
        var wingRight = Prefab("WingRight");
        var coin6 = Coins<Coin6Controller>("Coin6");
        var coin12 = Coins<CoinController>("Coin12");
        var breakneck = Prefab("BreakneckSpeed");
        // Each FalseAnim that is found in the scene gets its CloseAnim called by Game 1.5 seconds
        // of game time after it appears.
        breakneck.AddComponent<FalseAnim>().AuClip = Sound("breakneck");
        var pinpoint = Prefab("Pinpoint");
        pinpoint.AddComponent<FalseAnim>().AuClip = Sound("pinpoint");
        var slow1 = Prefab("Slow1");
        // Slow1 and Slow2 get a PinPointDestroy lifetime of 1.5 seconds.
        slow1.AddComponent<PinPointDestroy>().lifetime = 1.5f;
        var slow2 = Prefab("Slow2");
        slow2.AddComponent<PinPointDestroy>().lifetime = 1.5f;
        var slow3 = Prefab("Slow3");
        slow3.AddComponent<SlowItemBool>().AuClip = Sound("slow");
        // Slow3's lifetime of 2.5 seconds is longer than the 1.5 seconds after which Game calls
        // its SlowItemBool's EndAnim.
        slow3.AddComponent<PinPointDestroy>().lifetime = 2.5f;
        // The high-score effect lasts 3 seconds and the full-mana particles 2.
        var highScore = Lifetime(Prefab("HighScore"), 3f);
        var particleFullMana = Lifetime(Prefab("ParticleFullMana"), 2f);
        // Only the left firm's script is given a sound.
        var firmLeft = Firm<FirmLControl>("FirmLeft", "Firm Left");
        firmLeft.GetComponent<FirmLControl>().AuClip = Sound("firm");
        var firmRight = Firm<Right>("FirmRight", "Firm Right");
        GameObject bigHouse = null, topHouse = null, smallHouse = null;
        // Box heights: bigHouse 1, topHouse and smallHouse 1.17. Box widths: 1.25 for smallHouse
        // and 1.9 for the other two.
        foreach (var (tag, height) in new[] { ("bigHouse", 1f), ("topHouse", 1.17f), ("smallHouse", 1.17f) })
        {
            var house = Prefab(tag);
            // The tag is the same as the prefab's name, so a landed house can be told apart by
            // tag.
            house.tag = tag;
            // Drag keeps a house held by the crane from gathering speed: its body falls between frames.
            house.AddComponent<Rigidbody2D>().drag = 1f;
            Box(house, tag == "smallHouse" ? 1.25f : 1.9f, height);
            house.AddComponent<SpriteRenderer>();
            var floor = house.AddComponent<HouseFloor>();
            floor.coin6 = coin6;
            floor.coin12 = coin12;
            floor.smokeLeft = smokeLeft;
            floor.smokeRight = smokeRight;
            floor.BreakneckSpeed = breakneck;
            floor.Pinpoint = pinpoint;
            floor.slow1 = slow1;
            floor.slow2 = slow2;
            floor.slow3 = slow3;
            // Each house gets five sprites named by its tag and a digit from 0 to 4, such as
            // "topHouse3".
            floor.sprite0 = Art(tag + "0");
            floor.sprite1 = Art(tag + "1");
            floor.sprite2 = Art(tag + "2");
            floor.sprite3 = Art(tag + "3");
            floor.sprite4 = Art(tag + "4");
            floor.AuClip = Sound("land");
            floor.AuClip2 = Sound("fall");
            floor.pnButton1000 = pnButton1000;
            house.AddComponent<HouseFollowClip>().pnButton1000 = pnButton1000;
            // Each house carries an inactive child named "Wing", made directly so that it stays
            // out of objects; being a child, it goes along with the prefab.
            var wing = new GameObject("Wing");
            wing.transform.parent = house.transform;
            wing.SetActive(false);
            if (tag == "bigHouse") bigHouse = house;
            else if (tag == "topHouse") topHouse = house;
            else smallHouse = house;
        }
        var rain = Prefab("Rain");
        // The rain gets a DestroyOverPoint with pointToDel 25.
        rain.AddComponent<DestroyOverPoint>().pointToDel = 25;
        var map1 = Prefab("Map1");
        // Only Map1 gets a controller, fed with the rain prefab, its own Animator and the camera;
        // Map2 to Map6 are bare prefabs.
        var mapRain = map1.AddComponent<Map1Controller>();
        mapRain.rain = rain;
        mapRain.anim = map1.AddComponent<Animator>();
        mapRain.cam = cam;
        mapRain.AuClip = Sound("thunder");
        maps.map1 = map1;
        maps.map2 = Prefab("Map2");
        maps.map3 = Prefab("Map3");
        maps.map4 = Prefab("Map4");
        maps.map5 = Prefab("Map5");
        maps.map6 = Prefab("Map6");
        // Most effects are a bare prefab with their mover script; the first UFO and the 120-point
        // particles get a fixed lifetime of 10 and 5 seconds instead.
        effects.effect0 = Mover<EffectController>("Effect0");
        effects.effect1 = Mover<Effect1Controller>("Effect1");
        effects.effect_boat = Mover<EffectBoat>("EffectBoat");
        effects.effect_air = Mover<EfeectAir>("EffectAir");
        effects.effect_plane = Mover<EfeectPlane>("EffectPlane");
        effects.effect_plane2 = Mover<EffectPlane2>("EffectPlane2");
        effects.effect_rocket = Mover<EffectRocket>("EffectRocket");
        effects.effect_satellite_0 = Mover<EffectSatellite>("EffectSatellite0");
        effects.effect_satellite_1 = Mover<EffectSate>("EffectSatellite1");
        effects.effect_ufo = Lifetime(Prefab("EffectUfo"), 10f);
        effects.effect_ufo2 = Mover<EffectUFO2>("EffectUfo2");
        effects.echeck_point120Par = Lifetime(Prefab("Point120Par"), 5f);

        // Inspector links.
        shake.mainCam = cam.GetComponent<Camera>();
        shake.gameOver = gameOver;
        shake.floorScore = floorScore;
        shake.AuClip = Sound("shake");
        shake.animFloorCount = floorCountAnim;
        shake.animPnItem = pnItemAnim;
        shake.animPnPause = pauseButtonAnim;
        shake.PlayGame = playGame;
        shake.continuePanel = continuePanel;
        shake.animOver = overAnim;
        shake.pnButton1000 = pnButton1000;
        shake.socialManager = social;

        // The crane gets the three house prefabs, not copies of them; the panels and Animators it
        // drives come from across the scene.
        crane.clipCheck = clipCheck.transform;
        crane.bigHouse = bigHouse;
        crane.smallHouse = smallHouse;
        crane.topHouse = topHouse;
        crane.animClip = clipAnim;
        crane.animGear = gearAnim;
        crane.animItemSkill = pnItemAnim;
        crane.animPn_Pause = pauseButtonAnim;
        crane.waypoint = waypoints;
        crane.animFB = fbAnim;
        crane.facebookManager = facebook;
        crane.gameOver = gameOver;
        crane.pnButton1000 = pnButton1000;
        crane.imgClick = imgClick;
        crane.slidermanaAnim = manaAnim;
        crane.animFloorCount = floorCountAnim;
        crane.pnItem = pnItem;
        crane.AuClip = Sound("crane");

        coinExtend.coinNumAdd = coinText.gameObject;
        coins.scoreText = coinText;
        coins.anim = socialAnim;
        coins.socialManager = social;
        coins.socialChil = socialChild;
        coins.highScore = highScore;
        coins.AuClip = Sound("social");
        coins.AuClip2 = Sound("record");
        coins.AuClip3 = Sound("close");
        coins.posParHigh = posParHigh;
        coins.dotNet = dotNet;
        // The test network and the coin manager both get the same DotNet object.
        net.dotNat = dotNet;

        score.floorNumText = floorText;
        score.floorHighText = highText;
        score.floorNumText2 = floorText2;
        score.floorHighText2 = highText2;
        score.gameOver = gameOver;
        score.AuClip = Sound("floor");
        score.AuClip2 = Sound("continue");
        score.pnChop = chop;
        score.pnButton1000 = pnButton1000;
        score.floorScore = floorScore;

        sliderMana.firmLeft = firmLeft;
        sliderMana.firmRight = firmRight;
        sliderMana.bigHouse = bigHouse;
        sliderMana.smallHouse = smallHouse;
        sliderMana.topHouse = topHouse;
        sliderMana.wingLeft = wingLeft;
        sliderMana.wingRight = wingRight;
        sliderMana.smokeLeft = smokeLeft;
        sliderMana.smokeRight = smokeRight;
        sliderMana.fullMana = fullMana;
        // ManaPos is a new canvas object at the mana slider's own position, (2.5, 4.4), made here
        // only for this link.
        sliderMana.manaPos = Obj("ManaPos", canvas, 2.5f, 4.4f).transform;
        sliderMana.animFullMana = fullManaAnim;
        sliderMana.particleFullMana = particleFullMana;
        sliderMana.AuClip = Sound("mana");
        sliderMana.pnButton1000 = pnButton1000;
        sliderMana.slidermanaAnim = manaAnim;

        skills.pnAimItem = aimPanel;
        skills.firmLeft = firmLeft;
        skills.firmRight = firmRight;
        skills.wingLeft = wingLeft;
        skills.wingRight = wingRight;
        skills.slow1 = slow1;
        skills.slow2 = slow2;
        skills.slow3 = slow3;

        music.Au_background = Sound("music");
        music.tgl_music = musicToggle;
        music.tgl_effect = effectToggle;

        // The pause controller and the pause manager get the same Pn_Pause object, and the pause
        // manager gets it twice, as pauseManager and as pauseScreen.
        pauseCtl.pauseManager = pausePanel;
        pauseCtl.pnSound = pnSound;
        pauseCtl.AuClip1 = Sound("pause");
        pause.LoadItem = loadItem;
        pause.Menu = menu;
        pause.Clip = clip;
        pause.pnSound = pnSound;
        pause.animpnSound = soundAnim;
        pause.tgl_Sound = effectToggle.gameObject;
        pause.tgl_Music = musicToggle.gameObject;
        pause.AuClip = Sound("button");
        pause.bigHouse = bigHouse;
        pause.smallHouse = smallHouse;
        pause.topHouse = topHouse;
        pause.pauseManager = pausePanel;
        pause.faceBookManager = facebook;
        pause.newRecord = newRecord;
        pause.animPause = pauseAnim;
        pause.pauseScreen = pausePanel;
        pause.btnContinued = btnContinued;
        pause.btnReplay = btnReplay;
        pause.btnBack = btnBack;
        pause.BirdJump = birdJump;
        pause.numAdsmobInter = 5;

        ui.menu = menu;
        ui.loadItem = loadItem;
        overManager.pnButton1000 = pnButton1000;
        overManager.socialManager = social;
        enableScore.scoreCount = floorScore;

        button1000.Clip = clip;
        button1000.gameOver = gameOver;
        button1000.clipCheck = clipCheck;
        button1000.AuClip0 = Sound("gather");
        button1000.AuClip1 = Sound("loop");
        button1000.btn1000 = btn1000;
        button1000.btnfreevideo = btnVideo;
        button1000.btnskip = btnSkip;

        items.anim = loadAnim;
        // The item panel gets both Scene1 and the house-style pager; its Close is the "start"
        // command.
        items.Scene1 = scene1;
        items.LevelSelect = levelSelect;
        items.doubleCoin = doubleCoin;
        items.soon = soon;
        items.soonItem = soonPanel;
        items.AuClip = Sound("item");
        items.AuClip2 = Sound("start");
        items.HiddenScore = floorText.gameObject;
        // Index i holds page i's ground house: for page 2, that is the inactive "0" object with
        // box width 1.8 and sprite "ground2".
        items.mainHouse0 = grounds[0];
        items.mainHouse1 = grounds[1];
        items.mainHouse2 = grounds[2];
        items.mainHouse3 = grounds[3];
        items.mainHouse4 = grounds[4];

        // The soon-item script gets the same house and wing prefabs as the mana slider, together
        // with the item-panel objects and the stop button.
        soonItem.soonItem = soonSlider;
        soonItem.numIndi = soonNumber;
        soonItem.animSoon = soonAnim;
        soonItem.pnLevelSelect = levelSelect;
        soonItem.pnLoadItem = loadItem;
        soonItem.animPnLoadItem = loadAnim;
        soonItem.Scene1 = scene1;
        soonItem.bigHouse = bigHouse;
        soonItem.smallHouse = smallHouse;
        soonItem.topHouse = topHouse;
        soonItem.wingLeft = wingLeft;
        soonItem.wingRight = wingRight;
        soonItem.imgButton = stop;
        soonItem.HiddenScore = floorText.gameObject;
        soonItem.img_tap = imgTap;

        // Runs after every prefab has all its components, children and links, so each is converted
        // in its finished form.
        foreach (var prefab in prefabs) Host.ToPrefab(prefab);
    }

    /// <summary>
    /// Sets the tag first, then the parent, then the position, which is local to the parent (x 1
    /// under a parent at x 2 lands at world x 3), then the active state; the object is always
    /// recorded in objects.
    /// </summary>
    GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true, string tag = null)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        objects.Add(go);
        return go;
    }

    /// <summary>
    /// The same as Obj at the parent's origin, with the object also recorded in panels for
    /// Game.State.
    /// </summary>
    GameObject Panel(string name, GameObject parent, bool active = true)
    {
        var go = Obj(name, parent, 0, 0, active);
        panels.Add(go);
        return go;
    }

    /// <summary>
    /// The command invokes the whole onClick event, so every listener on the button runs, not only
    /// the one added here. A null command leaves the button unregistered.
    /// </summary>
    Button Btn(string command, string name, GameObject parent, UnityAction click, bool active = true)
    {
        var button = Obj(name, parent, 0, 0, active).AddComponent<Button>();
        button.gameObject.AddComponent<Image>();
        button.onClick.AddListener(click);
        if (command != null) Register(command, button.gameObject, button.onClick.Invoke);
        return button;
    }

    /// <summary>
    /// Commands accumulate: a second registration under the same word is added to that word's list,
    /// and Game tries the entries in this order.
    /// </summary>
    void Register(string command, GameObject shown, UnityAction click)
    {
        if (!controls.ContainsKey(command)) controls[command] = new List<(GameObject, UnityAction)>();
        controls[command].Add((shown, click));
    }

    Toggle Toggle(string command, string name, GameObject parent, UnityAction<bool> changed)
    {
        // A toggle gets no Image, unlike a button, and is always created active.
        var toggle = Obj(name, parent).AddComponent<Toggle>();
        toggle.onValueChanged.AddListener(changed);
        Register(command, toggle.gameObject, () => toggle.isOn = !toggle.isOn);
        return toggle;
    }

    Text Text(string name, GameObject parent, string text)
    {
        // The Text starts with the given string, such as "0" for the floor counters.
        var t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static void Box(GameObject go, float width, float height)
    {
        // The collider's size is the given width and height; its position comes from the object.
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
    }

    /// <summary>
    /// Both helpers make an object carrying only its name.
    /// </summary>
    static Sprite Art(string name) { return new Sprite { name = name }; }

    static AudioClip Sound(string name) { return new AudioClip { name = name }; }

    // A prefab is built like a scene object, then taken out of the scene with its children.
    GameObject Prefab(string name)
    {
        var go = new GameObject(name);
        prefabs.Add(go);
        return go;
    }

    static GameObject Lifetime(GameObject prefab, float seconds)
    {
        // Returns the same prefab, so a call can wrap Prefab(...) directly.
        prefab.AddComponent<DestroyOverTime>().lifetime = seconds;
        return prefab;
    }

    /// <summary>
    /// Creates the prefab with one mover script of type T and nothing else.
    /// </summary>
    GameObject Mover<T>(string name) where T : MonoBehaviour, new()
    {
        var prefab = Prefab(name);
        prefab.AddComponent<T>();
        return prefab;
    }

    // Six coins, each named by its speed in units a second (the scripts parse the name), all
    // reaching CheckCoin. The coins at 4.6 and 5.5 start the counter's animations.
    GameObject Coins<T>(string name) where T : MonoBehaviour, new()
    {
        // The parent carries the 5-second lifetime, and its six coin children each carry one T.
        // Their names are parsed as numbers, which works because Game's constructor sets the
        // invariant culture, where "5.2" reads as 5.2.
        var prefab = Lifetime(Prefab(name), 5f);
        foreach (var speed in new[] { "4.6", "4.8", "5", "5.2", "5.5", "5.8" })
        {
            var coin = new GameObject(speed);
            coin.transform.parent = prefab.transform;
            coin.AddComponent<T>();
        }
        return prefab;
    }

    // A firm has no gravity and is light enough for its tiny impulses to reach the tower.
    GameObject Firm<T>(string name, string tag) where T : MonoBehaviour, new()
    {
        var prefab = Prefab(name);
        // The tags are "Firm Left" and "Firm Right", with a space, unlike the prefab names.
        prefab.tag = tag;
        var body = prefab.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        body.mass = 0.0005f;
        // A 0.8 by 0.5 box.
        Box(prefab, 0.8f, 0.5f);
        prefab.AddComponent<T>();
        return prefab;
    }
}
