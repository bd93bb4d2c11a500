// The host's part (Unity's editor and player stand in here): builds the game's scene in code, with the
// inspector fields each script expects, buttons wired to their handlers and blank placeholder assets,
// and plays the player's and the Android side's input through the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Static builder and input driver for one scene; Find, Click and Send reach objects only by the
/// names given here, so renaming a node changes which typed commands can reach it.
/// </summary>
public static class GameScene
{
    /// <summary>The placeholder level models, one for each prefabName in the level table.</summary>
    public static readonly string[] modelNames = { "Model1", "Model2", "Model3" };

    /// <summary>
    /// Inactive root that holds the level models and the template objects (diamond fly-in, tips).
    /// Because it is inactive, its children do not run as live scene objects. IsPrefab uses it to
    /// hide them from Find. RegisterAssets creates a new one on every Build.
    /// </summary>
    static GameObject prefabs;

    /// <summary>Builds the scene (unloading any earlier one) and wakes it, as loading a Unity scene does.</summary>
    public static void Build(bool redPacket = false)
    {
        // Objects from any earlier build are cleared first. CCResources and CCObjectPool both drop
        // entries that compare equal to null, so they cope with objects from an earlier build.
        SceneManager.UnloadAll();
        RegisterAssets();
        var root = new GameObject("Scene");
        // The root stays inactive while every component is added and its fields are filled. In
        // Unity, components on an inactive object get no Awake until it is activated, so no script
        // wakes up with unset references; activating at the end wakes them all fully wired.
        root.SetActive(false);

        var gameControl = Add<GameControl>(root, "GameControl");
        gameControl.haveAd = true;
        gameControl.gameObject.AddComponent<ExcelToJson>();
        gameControl.gameObject.AddComponent<ResourcesMgr>();
        Add<AdControl>(root, "AdControl");
        var sound = Add<SoundControl>(root, "SoundControl");
        sound.bgmSource = sound.gameObject.AddComponent<AudioSource>();
        sound.soundSource = sound.gameObject.AddComponent<AudioSource>();
        Add<OnlineRewardMgr>(root, "OnlineRewardMgr");

        // 3D part: the model and the ball.
        var gemMgr = Add<GemMgr>(root, "GameScene");
        gemMgr.modelParent = Go("Model", gemMgr.gameObject).transform;
        var shoot = gemMgr.gameObject.AddComponent<ShootBallMgr>();
        shoot.ball = Go("Ball", gemMgr.gameObject);
        shoot.ball.AddComponent<MeshRenderer>();
        shoot.shootPosition = Go("ShootPosition", gemMgr.gameObject).transform;
        shoot.shootPosition.localPosition = new Vector3(0, -4, -6);

        var canvas = Go("Canvas", root);
        var windows = Add<WindowsControl>(canvas, "Windows");
        // BuildMain must come before BuildWindows, because the win and fail windows are handed
        // main.numPosition as their main-screen diamond target.
        var main = BuildMain(canvas, windows);
        BuildGame(canvas, shoot, windows);
        var guide = Add<NoviceGuidanceControl>(canvas, "NoviceGuidance");
        guide.guide = Go("Guide", guide.gameObject, false);
        gameControl.noAgreen = Go("NoAgreen", canvas);

        // The windows are built after the canvas content, so each window is a child of Windows
        // added after the main and game screens exist.
        BuildWindows(windows, main.numPosition);
        var red = Add<RedPacketControl>(canvas, "RedPacketControl");
        red.isRedPacket = redPacket;
        red.mRpWallet = Add<RpWallet>(canvas, "RpWallet");
        red.mRpWallet.moneyText = Txt(red.mRpWallet.gameObject, "Money");
        // The two icon positions differ only in x (-300 shown, -700 hidden). The wallet starts at
        // the hidden one.
        red.iconShowPosition = new Vector3(-300, 700, 0);
        red.iconHidePosition = new Vector3(-700, 700, 0);
        red.mRpWallet.transform.localPosition = red.iconHidePosition;
        // The red packet window sits under Windows and starts inactive like the other windows.
        // State's window list therefore includes it only while it is active.
        red.mRedPacketMgr = Add<RedPacketMgr>(windows.gameObject, "RedPacket", false);
        red.mRedPacketMgr.mParent = Go("Panel", red.mRedPacketMgr.gameObject);
        red.mRedPacketMgr.moneyText = Txt(red.mRedPacketMgr.mParent, "Money");
        Btn(red.mRedPacketMgr.mParent, "RedPacketReceiveBtn", red.mRedPacketMgr.ReceiveBtnOnClickEvent);

        // Activating the root wakes every component built above in one step.
        root.SetActive(true);
    }

    static void RegisterAssets()
    {
        prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        // GemColor values 1 to 6 are registered by enum name. A value with no named member would
        // register under its number instead, for example Materials/Gem/7.
        for (int i = 1; i <= 6; i++)
        {
            Resources.Register("Materials/Gem/" + (GemColor)i, new Material { name = ((GemColor)i).ToString() });
        }
        foreach (SoundName s in Enum.GetValues(typeof(SoundName)))
        {
            Resources.Register("Sound/" + s, new AudioClip { name = s.ToString() });
        }
        // Model m gets 3+m columns and 3 rows: Model1 is 3x3 (9 gems), Model2 is 4x3 (12), Model3
        // is 5x3 (15).
        for (int m = 0; m < modelNames.Length; m++)
        {
            Resources.Register("Prefabs/Level/" + modelNames[m], Model(modelNames[m], 3 + m, 3));
        }
    }

    /// <summary>A grid of touching gems: each one's trigger reaches its four neighbours, not the diagonals.</summary>
    static GameObject Model(string name, int columns, int rows)
    {
        // The model is built under the inactive prefabs root, so it stays out of Find and is not
        // active until something copies it.
        var model = Go(name, prefabs);
        for (int i = 0; i < columns * rows; i++)
        {
            var gem = Add<BaseGem>(model, "Gem" + i);
            gem.gameObject.tag = "BaseGem";
            // i % columns gives the column and i / columns the row, spaced 1 apart, and half the
            // span is subtracted to centre the grid. With 4 columns, x for i = 0 to 3 is -1.5,
            // -0.5, 0.5, 1.5; with 3 rows, y runs -1, 0, 1.
            gem.transform.localPosition = new Vector3(i % columns - (columns - 1) / 2f, i / columns - (rows - 1) / 2f, 0);
            var trigger = gem.gameObject.AddComponent<SphereCollider>();
            trigger.isTrigger = true;
            // With gems 1 apart, two neighbours' 0.55 spheres reach 1.1 and overlap. Diagonal gems
            // are about 1.414 apart, more than 1.1, so their triggers do not touch.
            trigger.radius = 0.55f;
            gem.mMeshRenderer = Add<MeshRenderer>(gem.gameObject, "Mesh");
        }
        return model;
    }

    /// <summary>
    /// Builds the main screen: the top holds the title, gift, four level entries and the diamond
    /// count anchor, and the bottom holds the buttons. It returns the control so Build can pass
    /// numPosition on to the windows.
    /// </summary>
    static MainModelControl BuildMain(GameObject canvas, WindowsControl windows)
    {
        var main = Add<MainModelControl>(canvas, "MainModel");
        var go = main.gameObject;
        main.topModel = Go("Top", go);
        main.bottomModel = Go("Bottom", go);
        main.levelTitle = Txt(main.topModel, "LevelTitle");
        main.mGift = Go("Gift", main.topModel);
        // Each entry's sprites are listed in the order LevelDefault, LevelLight, LevelFinish; any
        // code indexing stateSpriteList depends on that order.
        for (int i = 1; i <= 4; i++)
        {
            var entry = Add<MainLevel>(main.topModel, "MainLevel" + i);
            entry.bg = entry.gameObject.AddComponent<Image>();
            entry.levelText = Txt(entry.gameObject, "Num");
            entry.stateSpriteList = Sprites("LevelDefault", "LevelLight", "LevelFinish");
            main.levelList.Add(entry);
        }
        main.numPosition = Go("DiamondNum", main.topModel);
        // State reads the number shown here through Shown, which looks for a NumberPrefab among
        // this object's children.
        main.numPosition.transform.localPosition = new Vector3(300, -160, 0);
        main.playBtn = Btn(main.bottomModel, "PlayBtn", main.PlayBtnOnClickEvent);
        main.playBtnImage = main.playBtn.GetComponent<Image>();
        Btn(main.bottomModel, "SignBtn", main.SignBtnOnClickEvent);
        Btn(main.bottomModel, "TurntableBtn", main.TurntableBtnOnClickEvent);
        Btn(main.bottomModel, "SettingBtn", windows.ShowSetting);
        var online = Btn(main.bottomModel, "OnlineRewardBtn", main.OnlineRewardBtnOnClicKEvent).gameObject;
        // The red packet image starts hidden and the diamond image shown. State reports "red
        // packet" only while the former is active.
        main.onlineRedPacketImg = Go("OnlineRedPacket", online, false);
        main.onlineDiamondImg = Go("OnlineDiamond", online);
        main.onlineRewardImg = Sprite("Diamond");
        main.onlineProgress = Img(online, "OnlineProgress");
        // The bar starts empty; State prints fillAmount with two decimals.
        main.onlineProgress.fillAmount = 0;
        main.onlineRewardNumPosition = Go("OnlineRewardNum", online);
        return main;
    }

    /// <summary>
    /// Builds the game screen's HUD. The ball count text and finger tips belong to ShootBallMgr but
    /// are placed under the HUD object.
    /// </summary>
    static void BuildGame(GameObject canvas, ShootBallMgr shoot, WindowsControl windows)
    {
        var hud = Add<GameModelControl>(canvas, "GameModel");
        hud.levelTitle = Txt(hud.gameObject, "LevelTitle");
        hud.countDownModel = Add<CountDownModel>(hud.gameObject, "CountDown");
        hud.countDownModel.countDownText = hud.countDownModel.gameObject.AddComponent<Text>();
        hud.diamondModelMgr = Add<DiamondModelMgr>(hud.gameObject, "Diamond");
        hud.diamondModelMgr.numPosition = Go("Num", hud.diamondModelMgr.gameObject);
        Btn(hud.gameObject, "SuspendBtn", hud.SuspendBtnOnClickEvent);
        shoot.ballNumText = Txt(hud.gameObject, "BallNum");
        // The finger tips start inactive.
        shoot.fingerTips = Go("FingerTips", hud.gameObject, false);
    }

    /// <summary>
    /// Each window is added inactive under Windows, and its WindowsControl field is set in the same
    /// statement, so WindowsControl holds every window. mainDiamond is the main screen's diamond
    /// anchor, given to both the win and fail windows.
    /// </summary>
    static void BuildWindows(WindowsControl w, GameObject mainDiamond)
    {
        var win = w.gameWinMgr = Add<GameWinMgr>(w.gameObject, "GameWin", false);
        win.title = Img(win.gameObject, "Title");
        // The stars are added in order Star1 to Star3, so starList index 0 is Star1.
        for (int i = 1; i <= 3; i++) win.starList.Add(Go("Star" + i, win.gameObject));
        win.giftModel = Go("GiftModel", win.gameObject);
        win.giftTitle = Txt(win.giftModel, "GiftTitle");
        win.giftLight = Img(win.giftModel, "GiftLight");
        win.giftFill = Img(win.giftModel, "GiftFill");
        win.masonry = Img(win.gameObject, "Masonry");
        win.masonry.sprite = Sprite("Diamond");
        win.masonryText = Txt(win.gameObject, "MasonryText");
        // Only the button's Image is kept here. Btn builds each button on an Image object, so
        // GetComponent<Image> returns its graphic.
        win.doblueReceiveBtn = Btn(win.gameObject, "WinDoubleBtn", win.DoblueReceiveBtnOnClikEvent).GetComponent<Image>();
        win.receiveBtn = Btn(win.gameObject, "WinReceiveBtn", win.ReceiveBtnOnClickEvent).GetComponent<Image>();
        win.mainModelDiamond = mainDiamond;

        var fail = w.gameFailMgr = Add<GameFailMgr>(w.gameObject, "GameFail", false);
        fail.top = Go("Top", fail.gameObject);
        fail.mainModelDiamond = mainDiamond;
        fail.giftModel = Go("GiftModel", fail.gameObject);
        fail.giftTitle = Txt(fail.giftModel, "GiftTitle");
        fail.giftFill = Img(fail.giftModel, "GiftFill");
        fail.masonry = Img(fail.gameObject, "Masonry");
        fail.masonryText = Txt(fail.gameObject, "MasonryText");
        fail.againBtn = Btn(fail.gameObject, "FailAgainBtn", fail.AgainBtnOnClickEvent).GetComponent<Image>();
        fail.returnBtn = Btn(fail.gameObject, "FailReturnBtn", fail.ReturnBtnOnClickEvent).GetComponent<Image>();

        var revive = w.reviveMgr = Add<ReviveMgr>(w.gameObject, "Revive", false);
        var panel = revive.mParent = Go("Panel", revive.gameObject);
        revive.countDownFill = Img(panel, "CountDownFill");
        revive.countDownNum = Txt(panel, "CountDownNum");
        Btn(panel, "ReviveDiamondBtn", revive.DiamondReviveBtnOnClickEvent);
        revive.videoReviveBtn = Btn(panel, "ReviveVideoBtn", revive.VideoReviveBtnOnClickEvent).gameObject;
        revive.closeBtnImg = Btn(panel, "ReviveCloseBtn", revive.CloseBtnOnClickEvent).GetComponent<Image>();

        var suspend = w.suspenMgr = Add<SuspenMgr>(w.gameObject, "Suspend", false);
        suspend.mParent = Go("Panel", suspend.gameObject);
        Btn(suspend.mParent, "SuspendMainBtn", suspend.MainBtnOnClickEvent);
        Btn(suspend.mParent, "SuspendResetBtn", suspend.ResetBtnOnClickEvent);
        Btn(suspend.mParent, "SuspendContinueBtn", suspend.ContinueBtnOnClickEvent);

        var sign = w.signMgr = Add<SignMgr>(w.gameObject, "Sign", false);
        panel = sign.mParent = Go("Panel", sign.gameObject);
        sign.mLight = Go("Light", panel);
        // The sprite order fixes the index of each title and button sprite in otherSpriteList.
        sign.otherSpriteList = Sprites("SignTitle", "DoubleReceive", "Receive", "SignedTitle", "DoubleReceiveOff", "Close");
        sign.mTitle = Img(panel, "Title");
        sign.rewardImg = Img(panel, "Reward");
        sign.doubleReceiveBtn = Btn(panel, "SignDoubleBtn", sign.DoubleReceiveBtnOnClickEvent);
        sign.doubleReceiveImg = sign.doubleReceiveBtn.GetComponent<Image>();
        Go("VideoIcon", sign.doubleReceiveBtn.gameObject);
        sign.receiveImg = Btn(panel, "SignReceiveBtn", sign.ReceiveBtnOnClickEvent).GetComponent<Image>();
        sign.numPosition = Go("Num", panel);
        sign.rewardSpriteList = Sprites("Diamond", "Diamonds", "Gift");

        var setting = w.settingMgr = Add<SettingMgr>(w.gameObject, "SettingMgr", false);
        panel = setting.mParent = Go("Panel", setting.gameObject);
        // Index 0 is the off sprite and index 1 the on sprite for both lists; Switch sets index 0
        // as the starting state.
        setting.btnImageList = Sprites("SwitchOff", "SwitchOn");
        setting.pointBtnImageList = Sprites("PointOff", "PointOn");
        setting.soundBtn = Switch(setting, "SettingSoundBtn", setting.SoundBtnOnClickEvent);
        setting.bgmBtn = Switch(setting, "SettingBgmBtn", setting.BgmBtnOnClickEvent);
        setting.shockBtn = Switch(setting, "SettingShockBtn", setting.ShockBtnOnClickEvent);
        // The pid and version texts start with only their labels.
        setting.mPid = Txt(panel, "Pid", "pid:");
        setting.mVer = Txt(panel, "Ver", "ver:");
        Btn(panel, "SettingCloseBtn", setting.CloseBtnOnClickEvent);
        Btn(panel, "UserAgreementBtn", setting.UserAgreementBtnOnClickEvent);
        Btn(panel, "PrivacyAgreementBtn", setting.PrivacyAgreementBtnOnClickEvent);

        var turntable = w.turntableMgr = Add<TurntableMgr>(w.gameObject, "Turntable", false);
        turntable.mParent = Go("Panel", turntable.gameObject);
        turntable.wheel = Go("Wheel", turntable.mParent);
        turntable.rewardSpriteList = Sprites("Diamond", "Diamonds", "Gift");
        Btn(turntable.mParent, "SpinBtn", turntable.SpinBtnOnClickEvent);
        Btn(turntable.mParent, "TurntableCloseBtn", turntable.CloseBtnOnClickEvent);

        var reward = w.getRewardMgr = Add<GetRewardMgr>(w.gameObject, "GetReward", false);
        panel = reward.mParent = Go("Panel", reward.gameObject);
        reward.mLight = Go("Light", panel);
        reward.rewardImage = Img(panel, "Reward");
        reward.giftEffect = Add<ParticleSystem>(panel, "GiftEffect");
        reward.numPosition = Go("Num", panel);
        Btn(panel, "RewardCloseBtn", reward.CloseBtnOnClickEvent);

        // GetAnimation and Tips stay active, unlike the windows; State leaves them out of its
        // window list by type.
        w.getAnimationMgr = Add<GetAnimationMgr>(w.gameObject, "GetAnimation");
        // The fly-in template lives under the inactive prefabs root, so Find skips it through
        // IsPrefab.
        var fly = Add<GetDiamondAnimation>(prefabs, "GetDiamondAnimation");
        fly.diamondImage = Img(fly.gameObject, "Diamond").gameObject;
        w.getAnimationMgr.getDiamondAnimationPrefab = fly.gameObject;

        w.tipsMgr = Add<TipsMgr>(w.gameObject, "Tips");
        var tip = Add<TipsPrefab>(prefabs, "TipsPrefab");
        tip.gameObject.AddComponent<Image>();
        tip.mText = Txt(tip.gameObject, "Text");
        w.tipsMgr.tipsPrefab = tip.gameObject;
    }

    /// <summary>
    /// Turns a button under the settings panel into a two-state switch whose model points back at
    /// the SettingMgr and at the button's own images.
    /// </summary>
    static SettingBtnModel Switch(SettingMgr setting, string name, UnityAction onClick)
    {
        var button = Btn(setting.mParent, name, onClick);
        var model = button.gameObject.AddComponent<SettingBtnModel>();
        model.settingMgr = setting;
        model.btn = button;
        model.btnImage = button.GetComponent<Image>();
        model.pointBtnImage = Img(button.gameObject, "Point");
        // As the prefab stands: off (isOpen false), so SetState(false) leaves it as it is.
        model.btnImage.sprite = setting.btnImageList[0];
        model.pointBtnImage.sprite = setting.pointBtnImageList[0];
        // State prints this x, so any move of the point is visible there.
        model.pointBtnImage.transform.localPosition = new Vector3(-30, -0.64f, 0);
        return model;
    }

    /// <summary>
    /// Setting active to false makes the object and all its children inactive in the hierarchy.
    /// </summary>
    static GameObject Go(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each component gets its own child object named after it, so the name passed here is the name
    /// Find, Click and Send use.
    /// </summary>
    static T Add<T>(GameObject parent, string name, bool active = true) where T : Component, new() =>
        Go(name, parent, active).AddComponent<T>();

    static Image Img(GameObject parent, string name) => Add<Image>(parent, name);

    static Text Txt(GameObject parent, string name, string text = "")
    {
        var t = Add<Text>(parent, name);
        t.text = text;
        return t;
    }

    /// <summary>
    /// The button is put on an Image object. A Button on its own would have no graphic for
    /// GetComponent&lt;Image&gt; to return.
    /// </summary>
    static Button Btn(GameObject parent, string name, UnityAction onClick)
    {
        var image = Img(parent, name);
        var button = image.gameObject.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static Sprite Sprite(string name) => new Sprite { name = name };

    /// <summary>
    /// The sprites come back in the same order as the names given.
    /// </summary>
    static List<Sprite> Sprites(params string[] names) => names.Select(Sprite).ToList();

    // ---- the player's and the Android side's input ----

    /// <summary>An object by name, the active ones first (Unity's GameObject.Find sees only those).</summary>
    public static GameObject Find(string name) =>
        SceneManager.objects.Where(o => o.name == name && !IsPrefab(o))
            .OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();

    /// <summary>
    /// Walks up from the object through its parents and returns true if the prefabs root is the
    /// object or one of its ancestors. prefabs must already be set by Build.
    /// </summary>
    static bool IsPrefab(GameObject o)
    {
        for (Transform t = o.transform; t != null; t = t.parent) if (t == prefabs.transform) return true;
        return false;
    }

    /// <summary>A tap on a visible, interactable button.</summary>
    public static string Click(string name)
    {
        // Find prefers an active match. If only an inactive one exists, it is still returned and
        // then rejected by the active check below.
        var button = Find(name)?.GetComponent<Button>();
        if (button == null || !button.gameObject.activeInHierarchy) return "no button " + name + " on screen";
        // Existence and visibility are checked before interactable, so the two messages tell the
        // cases apart.
        if (!button.interactable) return name + " is not interactable";
        button.onClick.Invoke();
        return "clicked " + name;
    }

    /// <summary>UnitySendMessage: what the Android side sends, and a tap on a gem (OnMouseUpAsButton).</summary>
    public static string Send(string name, string method, string arg = null)
    {
        var go = Find(name);
        if (go == null) return "no object " + name;
        // arg is null when no argument was typed. Program passes only the fourth token, so an
        // argument that contains spaces arrives cut short.
        go.SendMessage(method, arg);
        return "sent " + method + " to " + name;
    }

    public static void Drag(float dx)
    {
        Input.Drag(dx);
        // Exactly one frame of frameTime runs, so the drag is seen by one frame's updates.
        PlayerLoop.Frame(PlayerLoop.frameTime);
    }

    public static void Wait(float seconds) => PlayerLoop.Advance(seconds);

    /// <summary>
    /// Reads the singletons without null checks, so it needs a built, awakened scene.
    /// </summary>
    public static string State()
    {
        var game = GameControl.Instance;
        var main = MainModelControl.Instance;
        var setting = WindowsControl.Instance.settingMgr;
        // GetComponentsInChildren without true returns only active components. The windows part
        // therefore lists only the open windows that are direct children of Windows, and the tips
        // part lists only the texts of active tip copies.
        var lines = new List<string>
        {
            "level: " + game.level + "   diamonds: " + DiamondControl.Instance.DiamondNum() + "   screen: " + (game.isMain ? "main" : "game")
                + "   time scale: " + Time.timeScale + "   loadOver: " + ResourcesMgr.Instance.loadOver
                + "   agreement: " + (game.noAgreen.activeSelf ? "shown" : "hidden") + "   music: " + (SoundControl.Instance.bgmSource.isPlaying ? "playing" : "off"),
            "main title: " + main.levelTitle.text + "   entries: " + string.Join(" ", main.levelList.Select(l => l.levelText.text + ":" + l.state))
                + "   gift scale: " + main.mGift.transform.localScale.x.ToString("0.00") + "   diamonds shown: " + Shown(main.numPosition),
            "online: bar " + main.onlineProgress.fillAmount.ToString("0.00") + " icon " + (main.onlineRedPacketImg.activeSelf ? "red packet" : "diamond " + Shown(main.onlineRewardNumPosition))
                + (game.mConfigData == null ? "" : "   reward now: " + OnlineRewardMgr.Instance.GetRewardDiamondNum()),
            "balls: " + ShootBallMgr.Instance.shootBallNum + "   ball colour: " + ShootBallMgr.Instance.nowColor
                + "   time left: " + GameModelControl.Instance.countDownModel.countDownText.text + "   drag: " + game.playerDrag
                + "   game diamonds shown: " + Shown(GameModelControl.Instance.diamondModelMgr.numPosition),
            "windows: " + string.Join(" ", WindowsControl.Instance.GetComponentsInChildren<MonoBehaviour>()
                .Where(m => m.transform.parent == WindowsControl.Instance.transform && !(m is TipsMgr) && !(m is GetAnimationMgr))
                .Select(m => m.name))
                + "   tips: " + string.Join(" | ", WindowsControl.Instance.tipsMgr.GetComponentsInChildren<TipsPrefab>().Select(t => t.mText.text)),
            "settings: " + string.Join(" ", new[] { setting.soundBtn, setting.bgmBtn, setting.shockBtn }
                .Select(b => b.name.Replace("Setting", "").Replace("Btn", "").ToLower() + ": " + b.btnImage.sprite?.name + " " + b.pointBtnImage.sprite?.name + " x" + b.pointBtnImage.transform.localPosition.x))
                + "   " + setting.mPid.text + "   " + setting.mVer.text,
            "gems: " + string.Join(" ", GemMgr.Instance.baseGemList.Select(g => g.name + ":" + g.gemColor))
                + "   model turned: " + (GemMgr.Instance.modelParent.childCount > 0 ? GemMgr.Instance.modelParent.GetChild(0).localEulerAngles.y : 0),
        };
        // The wallet line is added only in red packet mode.
        if (RedPacketControl.Instance.isRedPacket)
        {
            lines.Add("wallet: " + RedPacketControl.Instance.mRpWallet.moneyText.text + "   login day: " + RedPacketControl.Instance.mLoginDay
                + "   max level: " + RedPacketControl.Instance.mMaxLevel);
        }
        return string.Join("\n", lines);
    }

    /// <summary>The number that a NumberPrefab under this position shows, "-" before there is one.</summary>
    public static string Shown(GameObject position) => position.GetComponentsInChildren<NumberPrefab>(true).FirstOrDefault()?.mText.text ?? "-";
}
