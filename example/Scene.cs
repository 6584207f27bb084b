// The host's part of the engine: builds the game's scene in code, wired as the engine's inspector
// would, and plays a person's input into it (taps, typing, the joysticks, keys, time passing).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Static host that builds every object of the scene in code and then drives it. Load must run
/// before any other member, because canvas and blank are set there and every path lookup starts at
/// canvas.
/// </summary>
public static class Scene
{
    /// <summary>
    /// One simulated frame in seconds. Wait turns seconds into a frame count with it, so 0.5
    /// seconds gives round(0.5 × 60) = 30 frames.
    /// </summary>
    public const float FrameTime = 1f / 60;
    /// <summary>
    /// Root of the UI tree. Every path given to Path, Add, Find and Tap is read relative to it.
    /// </summary>
    public static Transform canvas;
    /// <summary>
    /// The 1×1 sprite given to every prefab and skin here. Describe leaves out images showing it,
    /// so only images given another sprite appear in its output.
    /// </summary>
    static Sprite blank;

    /// <summary>Unloads whatever ran before and loads the game's scene; its first frame runs on the next Frame.</summary>
    public static void Load()
    {
        Engine.Reset();
        // Must exist before the Sprite calls below, which hand it to each new SpriteRenderer.
        blank = UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));

        // Prefabs, kept out of the running scene under an inactive holder.
        Transform prefabs = new GameObject("Prefabs").transform;
        // Deactivated before any prefab is added, so the prefab objects under it are inactive in
        // the hierarchy and stay out of the running scene.
        prefabs.gameObject.SetActive(false);
        // Player.AddPartsForScore instantiates this for each new body part and reads the
        // SpriteRenderer that Sprite adds to it.
        GameObject aiPrefab = Sprite(prefabs, "snakePart");
        GameObject nameTxtPrefab = Child(prefabs, "nameTxt");
        nameTxtPrefab.AddComponent<Text>();

        var collisions = new GameObject("CollisionSystem").AddComponent<CollisionSystem>();
        collisions.egg1 = Sprite(prefabs, "egg1");
        collisions.egg2 = Sprite(prefabs, "egg2");
        collisions.egg3 = Sprite(prefabs, "egg3");
        collisions.egg4 = Sprite(prefabs, "egg4");

        // Made before any Path, Add or Find call, since they all start their walk here. It carries
        // a RectTransform like every node made by Child.
        canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
        // Creates a Text at each label path, so later Find calls on those paths have a component
        // to return.
        foreach (string path in Labels) Add<Text>(path);
        // Runs i = 1 to 6 inclusive, one count label per coin pack, matching the six price labels
        // and the six pack buttons wired below.
        for (int i = 1; i <= 6; i++) Add<Text>("CoinPanel/grid/pack" + i + "/Image (3)/Text (4)");
        // Must come before the Find on the same path below. Find creates nothing and fails on a
        // missing path.
        Add<InputField>("mainMenuPanel/Name/InputField");

        var game = new GameObject("GameManager").AddComponent<GameManager>();
        var gui = game.gameObject.AddComponent<GUiManager>();
        var camera = new GameObject("Main Camera").AddComponent<Camera>();
        // At z = -10 the camera looks toward the z = 0 plane, where PlayerControl keeps the head
        // by setting its z to 0.
        camera.transform.position = new Vector3(0, 0, -10);
        game.myCamera = camera;
        game.nameCanvas = new GameObject("NameCanvas").transform;
        game.nameTxtPrefab = nameTxtPrefab;
        game.aiPrefab = aiPrefab;
        game.names = game.gameObject.AddComponent<nameScript>();
        game.names.nameField = Find<InputField>("mainMenuPanel/Name/InputField");
        game.leaderboard = game.gameObject.AddComponent<LeaderboardManager>();
        game.leaderboard.leaderList = Add<Text>("InGameMenuPanel/leaderboard");
        game.guiManager = gui;

        game.gameObject.AddComponent<XpManager>();
        var skins = game.gameObject.AddComponent<SkinManager>();
        skins.useSkinManager = true;
        // Twenty skins whose four sprites are all blank, so skin images drawn from them are left
        // out of Describe.
        for (int i = 0; i < 20; i++) skins.skinsVeteran.Add(new Skin { Kafa = blank, Boynuz = blank, Govde = blank, Kuyruk = blank });
        var particles = game.gameObject.AddComponent<ParticleManager>();
        // The particle lives on a child of the GameManager object. ParticleManager.PlayParticle
        // moves it to each eat position before playing it.
        particles.eatParticle = Child(game.transform, "eatParticle").AddComponent<ParticleSystem>();
        var analytics = game.gameObject.AddComponent<AnalyticLogManager>();
        game.gameObject.AddComponent<GameServicesController>();
        var inapp = game.gameObject.AddComponent<InappController>();
        inapp.pack1Price = Add<Text>("CoinPanel/grid/pack1/price");
        inapp.pack2Price = Add<Text>("CoinPanel/grid/pack2/price");
        inapp.pack3Price = Add<Text>("CoinPanel/grid/pack3/price");
        inapp.pack4Price = Add<Text>("CoinPanel/grid/pack4/price");
        inapp.pack5Price = Add<Text>("CoinPanel/grid/pack5/price");
        inapp.pack6Price = Add<Text>("CoinPanel/grid/pack6/price");
        game.gameObject.AddComponent<EnemyDebugger>();

        var ads = game.gameObject.AddComponent<AdvertisementManager>();
        ads.parent = Path("adPanel");
        ads.image = Add<Image>("adPanel/banner");
        // Reuses the object made on the line above; Add only adds a component type the object
        // lacks. The Button lets Tap act on the banner.
        Add<Button>("adPanel/banner");
        ((RectTransform)ads.image.transform).sizeDelta = new Vector2(600, 400);
        ads.miniIcon = Add<RawImage>("adIcon/icon");
        Add<Button>("adIcon/icon");
        ads.iconText = Add<Text>("adIcon/text");

        gui.mainMenuPanel = Path("mainMenuPanel");
        gui.InGameMenuPanel = Path("InGameMenuPanel");
        gui.videoButton = Path("mainMenuPanel/videoButtons");
        gui.loadingPanel = Path("loadingPanel");
        gui.coinInterface = Path("PopUps/coinCountInterface");
        gui.earndCoinPopUp = Path("PopUps/moreVideoPopUp");
        gui.coinBuyPanel = Path("CoinPanel");
        gui.scoreInGameTxt = Add<Text>("InGameMenuPanel/score");
        gui.maxScoreInGameTxt = Add<Text>("InGameMenuPanel/maxScore");
        gui.higheScoreEndGameTxt = Add<Text>("mainMenuPanel/bestScore");
        gui.coinCountTxt = Add<Text>("PopUps/coinCountInterface/count");
        gui.statisticsPopUp = Path("PopUps/statisticsPopUp");
        gui.eatenMass = Add<Text>("PopUps/statisticsPopUp/eatenMass");
        gui.eatenEnemy = Add<Text>("PopUps/statisticsPopUp/eatenEnemy");
        gui.survivalTime = Add<Text>("PopUps/statisticsPopUp/survivalTime");
        gui.yourScore = Add<Text>("PopUps/statisticsPopUp/yourScore");
        gui.doubleXpPopup = Path("PopUps/doubleXpPopup");
        // Find rather than Add: the Labels loop already made these Texts, and Find would fail if
        // the path were missing.
        gui.earnedXPTxtOnDoublePopup = Find<Text>("PopUps/doubleXpPopup/Text (2)");
        gui.yesDoubleXpTxt = Find<Text>("PopUps/doubleXpPopup/doubleBtn/Text (6)");
        gui.noDoubleXpTxt = Find<Text>("PopUps/doubleXpPopup/noBtn/Text (5)");
        gui.earnedXpAnimGo = Path("earnedXpAnim");
        gui.earnedXpAnimText = Add<Text>("earnedXpAnim/Text");
        gui.currentInterXpText = Add<Text>("mainMenuPanel/xpBar/xp");
        gui.currentXpLevelText = Add<Text>("mainMenuPanel/xpBar/level");
        gui.nextXpLevelText = Add<Text>("mainMenuPanel/xpBar/nextLevel");
        gui.currentInterXpProgresImage = Add<Image>("mainMenuPanel/xpBar/fill");
        gui.popUpxpLevelReached = Path("PopUps/popUpxpLevelReached");
        gui.xpLevelStarImage = Path("PopUps/popUpxpLevelReached/xpLevelStarImage");
        gui.nextSkinGos = Path("PopUps/popUpxpLevelReached/nextSkinGos");
        gui.closeBtnLevelReached = Path("PopUps/popUpxpLevelReached/close");
        gui.earnedSkinImage = Add<Image>("PopUps/popUpxpLevelReached/earnedSkinImage");
        gui.newxtXpSkinImage = Add<Image>("PopUps/popUpxpLevelReached/nextSkinGos/skin");
        gui.reachedXpLevelText = Add<Text>("PopUps/popUpxpLevelReached/level");
        gui.rewordForNewXpLevelText = Add<Text>("PopUps/popUpxpLevelReached/reward");
        gui.nextXPSkinText = Add<Text>("PopUps/popUpxpLevelReached/nextSkinGos/level");
        // Builds five pips, pip0 to pip4, under nextSkinGos, in that order.
        gui.newSkinProgresImages = Enumerable.Range(0, 5).Select(i => Add<Image>("PopUps/popUpxpLevelReached/nextSkinGos/pip" + i)).ToList();
        gui.newSkinProgresActiveColor = Color.white;
        gui.newSkinProgresPassiveColor = Color.gray;
        gui.coinParticleNewXpLevel = Add<ParticleSystem>("PopUps/popUpxpLevelReached/coins");
        gui.coinParticleEarndVideo = Add<ParticleSystem>("PopUps/moreVideoPopUp/coins");
        gui.kafaUI = Add<Image>("mainMenuPanel/skinBtn/kafa");
        gui.boynuz1UI = Add<Image>("mainMenuPanel/skinBtn/boynuz1");
        gui.boynuz2UI = Add<Image>("mainMenuPanel/skinBtn/boynuz2");
        gui.govdeUI = Add<Image>("mainMenuPanel/skinBtn/govde");
        gui.kuyrukUI = Add<Image>("mainMenuPanel/skinBtn/kuyruk");
        gui.ghostBoosterCountTxtInGame = Add<Text>("InGameMenuPanel/ghostBtn/count");
        gui.growBoosterCountTxtInGame = Add<Text>("InGameMenuPanel/growBtn/count");
        gui.ghostBoosterTimeImage = Add<Image>("InGameMenuPanel/ghostBtn/time");
        gui.growBoosterTimeImage = Add<Image>("InGameMenuPanel/growBtn/time");
        gui.ghostBoosterCountTxtInMain = Add<Text>("mainMenuPanel/boostersBtn/ghostIcon/count");
        gui.growBoosterCountTxtInMain = Add<Text>("mainMenuPanel/boostersBtn/growIcon/count");
        gui.ghostBoosterCountTxtInPopUp = Add<Text>("BoostersBuyPopUp/ghost/count");
        gui.growBoosterCountTxtInpoUp = Add<Text>("BoostersBuyPopUp/grow/count");
        gui.ghostBuyBtn = Path("BoostersBuyPopUp/ghost/ghostBuyBtn");
        gui.growBuyBtn = Path("BoostersBuyPopUp/grow/growBuyBtn");
        gui.eatAudio = game.gameObject.AddComponent<AudioSource>();

        // The buttons' persistent listeners.
        OnTap("mainMenuPanel/playBtn", () => game.StartGame(false));
        // Through AfterVideo, the game starts doubled only when the video reports it was watched;
        // otherwise the tap does nothing further.
        OnTap("mainMenuPanel/videoButtons/videoBtn", AfterVideo(AnalyticLogManager.VideoForDoubleMassStart, () => game.StartGame(true)));
        OnTap("mainMenuPanel/videoButtons/freeGoldBtn", AfterVideo(AnalyticLogManager.VideoForCoin, gui.AfterEarnCoinWithVideo));
        OnTap("PopUps/moreVideoPopUp/doubleBtn", AfterVideo(AnalyticLogManager.VideoForCoin, gui.AfterEarnCoinWithVideo));
        OnTap("PopUps/moreVideoPopUp/noBtn", () => gui.earndCoinPopUp.SetActive(false));
        OnTap("InGameMenuPanel/ghostBtn", gui.UseGhostBooster);
        OnTap("InGameMenuPanel/growBtn", gui.UseDoubleGrowBooster);
        // This button gets two listeners, and one tap runs both: the popup is shown first, then
        // SetBoostersBtn runs.
        OnTap("mainMenuPanel/boostersBtn", () => Path("BoostersBuyPopUp").SetActive(true));
        OnTap("mainMenuPanel/boostersBtn", gui.SetBoostersBtn);
        OnTap("BoostersBuyPopUp/ghost/ghostBuyBtn", gui.BuyGhostBooster);
        OnTap("BoostersBuyPopUp/grow/growBuyBtn", gui.BuyDoubleGrowBooster);
        OnTap("BoostersBuyPopUp/close", () => Path("BoostersBuyPopUp").SetActive(false));
        for (int i = 1; i <= 6; i++)
        {
            // Copies i because a for loop shares one variable across iterations; lambdas capturing
            // i directly would all see 7 after the loop ends.
            int pack = i;
            OnTap("CoinPanel/grid/pack" + i, () => inapp.BuyConsumable(pack));
        }
        OnTap("PopUps/coinCountInterface", () => gui.coinBuyPanel.SetActive(true));
        OnTap("PopUps/coinCountInterface", analytics.ShowCoinPanel);
        OnTap("CoinPanel/CoinsTitle/close (1)", () => gui.coinBuyPanel.SetActive(false));
        OnTap("mainMenuPanel/skinBtn", () => Path("skinSelect").SetActive(true));
        OnTap("mainMenuPanel/skinBtn", analytics.ShowSkinsPanel);
        OnTap("skinSelect/close", () => Path("skinSelect").SetActive(false));
        OnTap("mainMenuPanel/fbBtn", gui.OpenFace);
        OnTap("adPanel/close", ads.CloseAd);
        OnTap("PopUps/popUpxpLevelReached/close", () => gui.popUpxpLevelReached.SetActive(false));
        // Buttons with no listeners from Load, so Tap on them returns true and runs a frame but
        // calls nothing wired here.
        Add<Button>("PopUps/doubleXpPopup/doubleBtn");
        Add<Button>("PopUps/doubleXpPopup/noBtn");

        var move = Add<MoveJoystick>("InGameMenuPanel/moveJoystick");
        // The two sticks sit at local x 200 and 1080, both at y 200.
        move.transform.localPosition = new Vector3(200, 200, 0);
        move.movementRange = 100;
        // The back is the joystick's own RectTransform; the knob is a child made through Path.
        move.buttonBack = (RectTransform)move.transform;
        move.buttonKnob = (RectTransform)Path("InGameMenuPanel/moveJoystick/knob").transform;
        var fire = Add<FireJoystick>("InGameMenuPanel/fireJoystick");
        fire.transform.localPosition = new Vector3(1080, 200, 0);
        fire.movementRange = 100;
        // The fire stick is marked as a press button; Fire presses it at its own position rather
        // than dragging it.
        fire.isJusrPress = true;
        fire.buttonBack = (RectTransform)fire.transform;
        fire.buttonKnob = (RectTransform)Path("InGameMenuPanel/fireJoystick/knob").transform;

        // Hidden only after everything inside is built. Tap, Drag and Fire check
        // activeInHierarchy, so controls inside these stay dead until a listener shows their
        // panel.
        foreach (string hidden in new[] { "CoinPanel", "skinSelect", "BoostersBuyPopUp", "PopUps/popUpxpLevelReached", "earnedXpAnim", "adPanel", "adIcon" })
            Path(hidden).SetActive(false);
    }

    // The labels that GUiManager's Chinesization and the popups' layout hold.
    static readonly string[] Labels =
    {
        "loadingPanel/Image/Text",
        "mainMenuPanel/videoButtons/freeGoldBtn/Text", "mainMenuPanel/videoButtons/videoBtn/Text", "mainMenuPanel/playBtn/Text",
        "mainMenuPanel/Name/InputField/Placeholder", "mainMenuPanel/Text", "mainMenuPanel/skinBtn/Text", "mainMenuPanel/boostersBtn/Text",
        "mainMenuPanel/boostersBtn/growIcon/Text (1)", "mainMenuPanel/boostersBtn/ghostIcon/Text (1)", "mainMenuPanel/settingsBtn/Text",
        "mainMenuPanel/Help/Text (1)", "mainMenuPanel/videoBtn/golge/Text",
        "CoinPanel/CoinsTitle/Title", "CoinPanel/freeLbl/Text (1)", "CoinPanel/mostPopuler/Text", "CoinPanel/bestDeal/Text",
        "CoinPanel/Text (1)", "CoinPanel/Text (2)", "CoinPanel/NotEnoughTtile/Tİtle",
        "InGameMenuPanel/Text (3)", "InGameMenuPanel/Text (4)", "InGameMenuPanel/ghostBtn/Text (1)", "InGameMenuPanel/growBtn/Text (1)",
        "PopUps/statisticsPopUp/surviveTimeLbl", "PopUps/statisticsPopUp/eatenEnemyLbl", "PopUps/statisticsPopUp/eatenMassLbl",
        "PopUps/statisticsPopUp/yourScoreLbl", "PopUps/statisticsPopUp/title",
        "PopUps/doubleXpPopup/Text", "PopUps/doubleXpPopup/Text (1)", "PopUps/doubleXpPopup/Text (2)",
        "PopUps/doubleXpPopup/doubleBtn/Text (3)", "PopUps/doubleXpPopup/doubleBtn/Text (6)", "PopUps/doubleXpPopup/doubleBtn/Text (7)",
        "PopUps/doubleXpPopup/noBtn/Text (4)", "PopUps/doubleXpPopup/noBtn/Text (5)",
        "PopUps/popUpxpLevelReached/Text", "PopUps/popUpxpLevelReached/earnedSkinImage/Text (1)",
        "PopUps/popUpxpLevelReached/earnedSkinImage/rewordCount (1)", "PopUps/popUpxpLevelReached/earnedSkinImage/rewardLbl (1)",
        "PopUps/popUpxpLevelReached/rewardLbl", "PopUps/popUpxpLevelReached/xpLevelStarImage/subtitle",
        "PopUps/popUpxpLevelReached/nextSkinGos/nextSkinTitle",
        "BoostersBuyPopUp/ghost/Text (1)", "BoostersBuyPopUp/grow/Text (1)",
        "PopUps/moreVideoPopUp/Text", "PopUps/moreVideoPopUp/Text (1)", "PopUps/moreVideoPopUp/doubleBtn/Text (3)", "PopUps/moreVideoPopUp/noBtn/Text (4)",
    };

    /// <summary>
    /// Every node gets a RectTransform. SetParent with false keeps local values, so a new child
    /// sits at its parent's origin.
    /// </summary>
    static GameObject Child(Transform parent, string name)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return go;
    }

    static GameObject Sprite(Transform parent, string name)
    {
        GameObject go = Child(parent, name);
        go.AddComponent<SpriteRenderer>().sprite = blank;
        return go;
    }

    /// <summary>The object at a path under the canvas, made on the way where missing.</summary>
    static GameObject Path(string path)
    {
        // Walks one name at a time, creating what is missing. For example,
        // "PopUps/statisticsPopUp/eatenMass" finds or makes PopUps under canvas, then
        // statisticsPopUp under it, then eatenMass. Transform.Find with a single name searches
        // only direct children, and with repeated names the first match is reused.
        Transform t = canvas;
        foreach (string name in path.Split('/'))
            t = t.Find(name) ?? Child(t, name).transform;
        return t.gameObject;
    }

    static T Add<T>(string path) where T : Component, new()
    {
        GameObject go = Path(path);
        // Calling Add twice on one path with the same type returns the first component. So several
        // OnTap calls on one path share one Button.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// Unlike Path, creates nothing. A missing path makes canvas.Find return null, and the
    /// GetComponent call then throws.
    /// </summary>
    public static T Find<T>(string path) => canvas.Find(path).GetComponent<T>();

    static void OnTap(string path, Action call) => Add<Button>(path).onClick.AddListener(call);

    /// <summary>A listener that shows a rewarded video and, only when it was watched, logs it and gives the reward.</summary>
    static Action AfterVideo(Action log, Action reward) => () => adController._Instance.ShowVideoAd(watched =>
    {
        // The ad's callback decides: only when watched is true does log run, and then reward, in
        // that order.
        if (watched)
        {
            log();
            reward();
        }
    });

    /// <summary>Runs the frames of the given simulated seconds.</summary>
    public static void Wait(float seconds)
    {
        // Rounds to whole frames. 0.01 s gives round(0.6) = 1 frame, while anything under half a
        // frame, or negative, gives none.
        for (int i = 0; i < Mathf.RoundToInt(seconds / FrameTime); i++) Engine.Frame(FrameTime);
    }

    /// <summary>Taps the button at a path under the canvas, if it is shown; then a frame passes.</summary>
    public static bool Tap(string path)
    {
        // A missing path, a missing Button or a hidden ancestor all return false without running a
        // frame. Program then prints "nothing to tap".
        Button button = canvas.Find(path)?.GetComponent<Button>();
        if (button == null || !button.gameObject.activeInHierarchy) return false;
        // Invoking onClick directly runs the listeners without checking whether the button is
        // interactable.
        button.onClick.Invoke();
        Engine.Frame(FrameTime);
        return true;
    }

    /// <summary>
    /// Sets the field's text only. No frame passes, so the next command's frame is the first to see
    /// it.
    /// </summary>
    public static void Type(string text) => Find<InputField>("mainMenuPanel/Name/InputField").text = text;

    /// <summary>Presses the move joystick at a screen point, drags there and lets go; then a frame passes.</summary>
    public static void Drag(float x, float y)
    {
        var stick = Find<MoveJoystick>("InGameMenuPanel/moveJoystick");
        // A hidden stick returns early, and no frame passes.
        if (!stick.gameObject.activeInHierarchy) return;
        // Down, drag and up all happen before the frame runs, so that frame sees whatever state
        // OnPointerUp leaves.
        var point = new PointerEventData { position = new Vector2(x, y) };
        stick.OnPointerDown(point);
        stick.OnDrag(point);
        stick.OnPointerUp(point);
        Engine.Frame(FrameTime);
    }

    /// <summary>Holds the fire button down, or lets it go; then a frame passes.</summary>
    public static void Fire(bool down)
    {
        var button = Find<FireJoystick>("InGameMenuPanel/fireJoystick");
        if (!button.gameObject.activeInHierarchy) return;
        // Presses at the button's own position. Down and up are separate commands, so the button
        // stays held across waits in between.
        var point = new PointerEventData { position = button.transform.position };
        // While held, PlayerControl calls StartFireJoystick every update, so the boost lasts past
        // BoostSeconds until release.
        if (down) button.OnPointerDown(point);
        else button.OnPointerUp(point);
        Engine.Frame(FrameTime);
    }

    public static void Key(KeyCode key)
    {
        // The key press is handed to the engine before exactly one frame runs.
        Engine.PressKey(key);
        Engine.Frame(FrameTime);
    }

    public static void Gui(float x, float y)
    {
        Engine.TapGui(new Vector2(x, y));
        Engine.Frame(FrameTime);
    }

    /// <summary>What the screen shows: the state, the local snake, and the shown panels and popups with their texts.</summary>
    public static string Describe()
    {
        var s = new StringBuilder();
        GameManager game = GameManager.instance;
        // The first line reads game state and the saved item counters, whatever the state.
        s.AppendLine($"state {game.gameState} | coins {Items.coinCountPlayerHas} | best {Items.bestScore} | xp {Items.currentInterXp} level {Items.currentXpLevel} | ghost {Items.ghostBoosterYouHave} grow {Items.doubleGrowBoosterYouHave}");
        Player me = game.myPlayer;
        // The snake line appears only in the InGame state. "boost" shows while speedScale exceeds
        // NormalSpeed, which holds while StartFireJoystick's speed is in effect.
        if (me != null && game.gameState == GameState.InGame)
            s.AppendLine($"snake {me.name} length {me.score} at {me.Position} heading {(Vector2)me.direction}{(me.isDead ? " dead" : "")}{(me.speedScale > Player.NormalSpeed ? " boost" : "")}{(me.isUsingGhostBooster ? " ghost" : "")}{(me.isUsingDoubleGrowBooster ? " grow" : "")}");
        var shown = new List<Transform>();
        // Lists the canvas's top-level children, but replaces PopUps with its own children. Each
        // popup gets its own line, and PopUps itself is never listed.
        foreach (Transform t in Children(canvas))
            shown.AddRange(t.name == "PopUps" ? Children(t) : new[] { t });
        // Checks only each object's own active flag, not its ancestors'.
        foreach (Transform t in shown.Where(t => t.gameObject.activeSelf))
        {
            // Leaves out texts on inactive children. Newlines become " / ", and texts empty after
            // trimming are dropped.
            var texts = t.GetComponentsInChildren<Text>().Select(x => x.text.Replace("\n", " / ").Trim(' ', '/')).Where(x => x != "");
            // Images with no sprite or the blank sprite are skipped. The banner, for instance,
            // would print its sprite size and the 600×400 set in Load.
            var images = t.GetComponentsInChildren<Image>().Where(i => i.sprite != null && i.sprite != blank)
                .Select(i => $"{i.name} {i.sprite.rect.width}x{i.sprite.rect.height} image in {((RectTransform)i.transform).sizeDelta}");
            s.AppendLine($"[{t.name}] {string.Join(" | ", texts.Concat(images))}");
        }
        // Adds a gui line only when GUI.drawn holds any entries.
        if (GUI.drawn.Count > 0) s.AppendLine("[gui] " + string.Join(" | ", GUI.drawn));
        return s.ToString();
    }

    /// <summary>
    /// Yields the direct children in index order.
    /// </summary>
    static IEnumerable<Transform> Children(Transform t) => Enumerable.Range(0, t.childCount).Select(t.GetChild);
}
