/*
 * Builds the game's scene in code and wires every field the scripts read. Start resets the engine,
 * fills one GameManagerData asset and one TipData asset, registers Build as scene 1 and loads it.
 * Build runs while Engine.loading is set, so no script wakes until all its references are in
 * place. The same data asset goes to sound, level, UI, chapters and level buttons.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the game's scene in code, every object the scripts expect with the
/// fields they read wired, as Unity deserialises a scene. Art is blank placeholders.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Static because Build runs later, inside LoadScene, and hands this one asset to every script
    /// it wires, so they all read the same colours, clips and level times.
    /// </summary>
    static GameManagerData data;
    static TipData tips;

    /// <summary>A fresh start of the program: the assets, then the game scene, build index 1.</summary>
    public static void Start()
    {
        // Boot comes first, so a second call to Start destroys the earlier objects and assets and
        // resets time instead of adding a second scene; saved prefs stay.
        Engine.Boot();
        data = ScriptableObject.CreateInstance<GameManagerData>();
        data.BackGround = new[] { new Color(0.9f, 0.9f, 0.9f), new Color(0.2f, 0.3f, 0.4f), new Color(0.3f, 0.2f, 0.3f) };
        data.ClockBackGround = new[] { new Color(0.2f, 0.6f, 0.9f), new Color(0.3f, 0.8f, 0.4f), new Color(0.9f, 0.6f, 0.2f) };
        data.ActiveClock = Color.red;
        // There is one entry per level, and the loop at the end of Build makes a LevelUi button
        // for each, so three entries give buttons Level1 to Level3.
        data.timeLevel = new[] { 20, 25, 30 };
        data.colorUiLock = new Color(0.5f, 0.5f, 0.5f);
        data.colorUiUnlock = Color.white;
        data.colorUiActive = Color.yellow;
        data.Alpha = 0.4f;
        data.pointClip = new AudioClip { name = "point" };
        data.clockClip = new AudioClip { name = "clock" };
        data.winClip = new AudioClip { name = "win" };
        data.gameoverClup = new AudioClip { name = "gameover" };
        tips = ScriptableObject.CreateInstance<TipData>();
        // LoadScene calls Build with loading set, so no Awake, OnEnable or Start runs mid-build;
        // afterwards it wakes each new active root and starts every enabled script.
        Engine.scenes[1] = Build;
        Engine.LoadScene(1);
    }

    static GameObject Go(string name, Transform parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent);
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new() => Go(name, parent, active).AddComponent<T>();

    /// <summary>A button or slider whose child 0 holds an Image.</summary>
    static T WithImage<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
    {
        var c = Add<T>(name, parent, active);
        Add<Image>("Image", c.transform);
        return c;
    }

    static void Build()
    {
        Add<Camera>("Main Camera");
        var sound = Add<SoundManager>("SoundManager");
        sound.gameData = data;
        // The field can be set after AddComponent because AddComponent wakes nothing while
        // loading; SoundManager's Awake comes after Build returns, with audioSound already set.
        sound.audioSound = sound.gameObject.AddComponent<AudioSource>();

        // The clock prefab: an asset, outside play.
        var clock = Add<ClockControl>("Clock", Go("Prefabs", null, false).transform);
        // The Prefabs root is inactive, so this clock never gets Awake, Update or trigger contacts
        // itself; copies made by Instantiate carry these values, with references inside the tree
        // pointed at the copy.
        clock.randomSpeed = new Vector2(20, 30);
        clock.gameObject.AddComponent<Animator>();
        clock.gameObject.AddComponent<CircleCollider2D>();
        // kim is the hand: the host's aim and status commands read its eulerAngles.z to tell where
        // the clock in play points.
        clock.clockData = new ColorClockData {
            colorData = data, clock = clock.gameObject.AddComponent<SpriteRenderer>(), kim = Add<SpriteRenderer>("Kim", clock.transform),
            intClock = Add<SpriteRenderer>("IntClock", clock.transform), center = Add<SpriteRenderer>("Center", clock.transform),
            spriteTarget = new[] { new Sprite { name = "hand" }, new Sprite { name = "hand locked" } } };

        // Level starts inactive, so LoadScene's activation pass skips it and its scripts get no
        // Awake or Start until it is set active.
        var level = Add<LevelControl>("Level", null, false);
        level.gameObject.AddComponent<SpawmPoint>().SetPoint(); // its "Set List Point" context menu
        var point = Add<Pont>("Point", null, false);
        // Contact needs the distance between centres to be below the summed radii times each x
        // scale. Against a clock at the default 0.5 and scale 1, the point touches once closer
        // than 0.6.
        point.gameObject.AddComponent<CircleCollider2D>().radius = 0.1f;
        point.speed = 8;
        point.control = level;
        point.soungMana = sound;
        point.longScore = Add<Animator>("LongScore");
        point.quickScore = Add<Animator>("QuickScore");
        level.clock = clock.gameObject;
        level.point = point;
        level.gameData = data;
        level.soundManager = sound;
        level.RLSlider = WithImage<Slider>("RLSlider");
        level.LRSlider = WithImage<Slider>("LRSlider");

        var canvas = Go("Canvas").transform;
        var ui = canvas.gameObject.AddComponent<UiControl>();
        level.uiControl = ui;
        ui.control = level;
        ui.gameData = data;
        ui.tipData = tips;
        ui.soungMana = sound;
        ui.particleWin = Add<ParticleSystem>("WinParticles", canvas);
        ui.addStar = Add<Animator>("AddStar", canvas);
        Add<Text>("Text", ui.addStar.transform);
        ui.exitPanel = Go("ExitPanel", canvas, false);
        Go("Background", ui.exitPanel.transform);
        Add<TextMeshProUGUI>("Message", Go("Box", ui.exitPanel.transform).transform);
        var home = Go("Home", canvas);
        var over = Go("GameOver", canvas, false).transform;
        ui.uiData = new UiDataBase {
            LevelMenu = WithImage<Button>("LevelMenu", canvas), Gameover = over.gameObject, TitGameHome = home,
            TimeGame = Add<Text>("TimeGame", canvas, false), Score = Add<Text>("Score", canvas, false), Star = Add<Text>("Star", canvas),
            SoundButton = Add<Image>("SoundButton", canvas), Sound = new Sprite { name = "sound on" }, UnSound = new Sprite { name = "sound off" },
            imaRestart1 = WithImage<Button>("RestartFree", over), imaRestart2 = WithImage<Button>("RestartStars", over),
            imaNext = WithImage<Button>("NextStars", over), imaNext2 = Add<Button>("Next", over),
            ScoreOver = Add<Text>("ScoreOver", over), StarOver = Add<Text>("StarOver", over), BestOver = Add<Text>("BestOver", over),
            setting = Go("Setting", canvas), howToPlay = Go("HowToPlay", canvas) };
        Add<Text>("Price", ui.uiData.imaNext.transform.GetChild(0));

        // The level list: pages of 800, a chapter each, and a button per level file.
        var list = new GameObject("LevelList", typeof(RectTransform));
        // SetParent keeps world position, and LevelMenu sits at the origin, so the list's
        // localPosition stays 0 and the host's drag moves it from there.
        list.transform.SetParent(ui.uiData.LevelMenu.transform);
        var scroll = list.AddComponent<ScrollViewControl>();
        scroll.gameData = data;
        scroll.speedScroll = 10;
        // Chapter c sits at x = 800·(c−1), so Chapter1 is at 0 and Chapter2 at 800; only Chapter1
        // gets level buttons.
        for (int c = 1; c <= 2; c++)
        {
            var chapter = Add<ChapterControl>("Chapter" + c, list.transform);
            chapter.transform.localPosition = new Vector3(800 * (c - 1), 0, 0);
            chapter.gameData = data;
            chapter.chapter = c;
            // Levels is made before Lock, so it is child 0 of each chapter; the button loop
            // reaches Chapter1's Levels through GetChild(0).GetChild(0).
            Go("Levels", chapter.transform);
            chapter.Lock = Go("Lock", chapter.transform);
        }
        for (int i = 1; i <= data.timeLevel.Length; i++)
        {
            var button = Add<LevelUi>("Level" + i, list.transform.GetChild(0).GetChild(0));
            button.chapter = 1;
            button.uiControl = ui;
            button.uiData = new LevelUiData {
                data = data, levelIma = button.gameObject.AddComponent<Image>(), button = button.gameObject.AddComponent<Button>(),
                textLevel = Add<Text>("Text", button.transform), StarBackGround = Add<Image>("StarBackGround", button.transform) };
            button.uiData.starIma = Add<Image>("Star", button.uiData.StarBackGround.transform);
        }

        Add<ClockHome>("ClockHome", home.transform);
        var card = Add<MyAdManager>("OurGames", home.transform);
        Add<TextMeshProUGUI>("Title", card.transform);
        Add<Image>("Poster", card.transform);
        card.downloadLink = "https://play.google.com/store/apps/details?id=com.example.othergame";
        card.videoLink = "https://www.youtube.com/watch?v=example";
        card.posterImage = new Sprite { name = "poster" };

        var admob = Add<AdMobManager>("AdMobManager");
        admob.ABannerId = "banner";
        admob.AInterstitialId = "interstitial";
        admob.ARewardId = "video";
        // UnityAdsManager's Awake passes gameId to Initialize, and that Awake runs only after
        // Build returns, so it sees the value set here.
        Add<UnityAdsManager>("UnityAdsManager").gameId = "game";
    }
}
