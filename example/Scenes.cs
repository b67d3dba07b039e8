// The host's part that Unity's scene and prefab assets would play: builds the start scene (0) and
// the game scene (1) in code, every field the scripts read filled, the inspector's button calls
// wired, animator states, particle systems and audio sources set as the scripts expect them.
// Art is a blank placeholder: sprites and images have no picture.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Scene 0 holds only the start canvas. Scene 1 holds the camera, the background, the map, the game
/// canvas and the GameManager, which is handed one level prefab for each number from 1 to
/// LevelCount.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Sets both the number of level prefabs and the number of ordinary map buttons. The map adds
    /// one end button at index LevelCount, so 3 gives four buttons with levelNum 1 to 4.
    /// </summary>
    public const int LevelCount = 3;

    public static void Register()
    {
        // Program loads index 0 right after this call, so the start scene must be registered under
        // 0.
        Host.RegisterScene(0, StartScene);
        Host.RegisterScene(1, GameScene);
    }

    static GameObject Make(string name, Transform parent, float x, float y, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        // The parent is set before the position, and the position is world space, so x and y are
        // world coordinates whatever the parent is. For example, a child made at (1, 6) under a
        // parent at (1, 6) sits on the parent, not at (2, 12).
        go.transform.SetParent(parent, false);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static T Make<T>(string name, Transform parent, float x, float y) where T : Component
    {
        return Make(name, parent, x, y, typeof(T)).GetComponent<T>();
    }

    static T Ui<T>(string name, Transform parent, float x, float y, float alpha = 1) where T : Graphic
    {
        // The RectTransform comes before the Graphic in the type list, so the graphic is created
        // on a UI transform.
        T g = Make(name, parent, x, y, typeof(RectTransform), typeof(T)).GetComponent<T>();
        // An alpha of 0 gives a graphic that starts invisible, as the click catcher, the ready
        // images and the flash images below do.
        g.color = new Color(1, 1, 1, alpha);
        return g;
    }

    static Button UiButton(string name, Transform parent, float x, float y, UnityAction onClick = null)
    {
        // The button's Image sits on the same object, so the button has a graphic to show.
        Button b = Ui<Image>(name, parent, x, y).gameObject.AddComponent<Button>();
        // Without onClick the button gets no listener here. The pause, replay, continue and
        // Vectory buttons are built this way.
        if (onClick != null)
        {
            b.onClick.AddListener(onClick);
        }
        return b;
    }

    static Animator Anim(GameObject go, params string[] states)
    {
        // Each state: "name length [enterBool [endEvent]]"; the first is the entry state.
        Animator a = go.AddComponent<Animator>();
        foreach (string s in states)
        {
            // Parts are split on single spaces. A "-" in the third place means no enter bool,
            // which still allows an end event. For example, "explo 0.3 - CreateOneMore" gives
            // state explo, 0.3 long, no bool, with end event CreateOneMore.
            string[] p = s.Split(' ');
            // The invariant culture makes "0.5" parse the same on any machine locale.
            a.AddState(p[0], float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture),
                p.Length > 2 && p[2] != "-" ? p[2] : null, p.Length > 3 ? p[3] : null);
        }
        return a;
    }

    static ParticleSystem Particles(string name, Transform parent, float duration, bool playOnAwake, bool selfRemoving)
    {
        ParticleSystem ps = Make<ParticleSystem>(name, parent, 0, 0);
        // Make placed the system at world (0, 0), so this moves it onto its parent's origin
        // instead.
        ps.transform.localPosition = Vector3.zero;
        ps.duration = duration;
        ps.playOnAwake = playOnAwake;
        // selfRemoving only adds a Particle component; nothing else changes.
        if (selfRemoving)
        {
            ps.gameObject.AddComponent<Particle>();
        }
        return ps;
    }

    static SpriteRenderer Sprite(string name, Transform parent, float x, float y, float alpha = 1)
    {
        SpriteRenderer sr = Make<SpriteRenderer>(name, parent, x, y);
        sr.color = new Color(1, 1, 1, alpha);
        return sr;
    }

    static void StartScene()
    {
        // The canvas is a root object with no parent, and its StartGame fields are filled right
        // after the component is added.
        Transform canvas = Make("StartCanvas", null, 0, 0, typeof(RectTransform)).transform;
        StartGame start = canvas.gameObject.AddComponent<StartGame>();
        start.monthText = Ui<Text>("MonthText", canvas, 300, 1500);
        start.dayText = Ui<Text>("DayText", canvas, 780, 1500);
        // Clicking StartButton calls StartGame.OnStartBtn.
        UiButton("StartButton", canvas, 540, 400, start.OnStartBtn);
        UIPlayer uiPlayer = Make<UIPlayer>("UIPlayer", canvas, 540, 900);
        // UIPlayerAni is made as a separate root object, not as a child of UIPlayer, with one idle
        // state.
        uiPlayer.playerAni = Anim(Make("UIPlayerAni", null, 0, 0), "idle 1");
        start.bgImg = Ui<Image>("Cover", canvas, 540, 960);
    }

    static void GameScene()
    {
        Camera camera = Make<Camera>("MainCamera", null, 0, 0);
        // The camera sits at z -10, in front of every object built here, since they all lie at z
        // 0.
        camera.transform.position = new Vector3(0, 0, -10);

        GameBackground background = Make<GameBackground>("Background", null, 0, 0);
        background.moreBg = Make("MoreBg", background.transform, 0, 0);
        background.bgmenu = Sprite("Bg1", background.transform, 0, 0);
        // The second background is placed 10 units up, so the two 6 by 10 sprites stack with no
        // gap.
        background.bgmenu1 = Sprite("Bg2", background.transform, 0, 10);
        background.bgmenu.size = background.bgmenu1.size = new Vector2(6, 10);
        GameSound sound = background.gameSound = Make<GameSound>("GameSound", background.transform, 0, 0);
        // Every AudioSource made by this helper is a child of GameSound.
        Func<string, AudioSource> audio = n => Make<AudioSource>(n, sound.transform, 0, 0);
        sound.bgm = audio("bgm");
        sound.clickAudio = audio("clickAudio");
        sound.flyAudio = audio("flyAudio");
        sound.starAudio = audio("starAudio");
        sound.successStarAudio = audio("successStarAudio");
        sound.vectorAudio = audio("vectorAudio");
        sound.enterEnemyAudio = audio("enterEnemyAudio");
        sound.failAudio = audio("failAudio");
        sound.daodaAudio = audio("daodaAudio");

        // The map and the game canvas are built before the GameManager, so they already exist when
        // its fields are filled below.
        Menu menu = BuildMap();
        UIManager ui = BuildCanvas();

        GameManager gm = Make<GameManager>("GameManager", null, 0, 0);
        gm.menu = menu;
        gm.background = background;
        gm.mainCamera = camera;
        // The run player gets a collider; the map player built in BuildMap does not.
        gm.playerPrefab = Host.Prefab(BuildPlayer("Player", true));
        gm.emiterexploPrefab = Host.Prefab(BuildExplosion());
        gm.disParticlePrefab = Host.Prefab(Particles("DisParticle", null, 0.5f, true, true).gameObject);
        gm.dieParticlePrefab = Host.Prefab(Particles("DieParticle", null, 0.5f, true, true).gameObject);
        gm.levelAssets = ScriptableObject.CreateInstance<LevelAssets>();
        // Levels are added in the order 1, 2, 3, so list index n - 1 holds level n.
        for (int n = 1; n <= LevelCount; n++)
        {
            gm.levelAssets.levels.Add(Host.Prefab(BuildLevel(n)));
        }
    }

    static Player BuildPlayer(string name, bool withCollider)
    {
        Player p = Make<Player>(name, null, 0, 0);
        p.playerAni = Anim(Make("PlayerAni", p.transform, 0, 0), "idle 1");
        // The trail does not play on awake and is not self-removing, so it stays on the player
        // until something plays it.
        p.particle = Particles("Trail", p.transform, 1, false, false);
        p.hudun = Make("Hudun", p.transform, 0, 0);
        if (withCollider)
        {
            // Only the run player gets this 0.5 by 0.5 box.
            p.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        }
        return p;
    }

    static StarLine BuildStarLine(float length)
    {
        StarLine line = Make<StarLine>("StarLine", null, 0, 0);
        // The length sets the sprite's width at a thickness of 0.05. The map uses 0.3 and the
        // victory stars use 30.
        line.gameObject.AddComponent<SpriteRenderer>().size = new Vector2(length, 0.05f);
        return Host.Prefab(line);
    }

    static Emiterexplo BuildExplosion()
    {
        Emiterexplo e = Make<Emiterexplo>("Emiterexplo", null, 0, 0);
        // The explosion object's own animator has a single 0.3 s state that ends with the
        // CreateOneMore event.
        Anim(e.gameObject, "explo 0.3 - CreateOneMore");
        Particles("ExploParticle", e.transform, 0.5f, true, true);
        // EmiterAni is its own root object with an AnimationControler. Its 0.4 s boom state ends
        // with DestroySelf.
        GameObject ani = Make("EmiterAni", null, 0, 0, typeof(AnimationControler));
        e.emiterAni = Host.Prefab(Anim(ani, "boom 0.4 - DestroySelf"));
        return e;
    }

    static Menu BuildMap()
    {
        Menu menu = Make<Menu>("Map", null, 0, 0);
        menu.buttonContainer = Make("Buttons", menu.transform, 0, 0).transform;
        // One MenuStar, with its line and two animators, is shared by every level button as
        // menuStarPrefab.
        MenuStar star = Make<MenuStar>("MenuStar", null, 0, 0);
        star.linePrefab = BuildStarLine(0.3f);
        // Both animators start in idle and enter a 0.5 s play state when isPlay is set. That state
        // ends with the MenuStarAniStop event.
        star.starAni = Anim(Make("StarAni", star.transform, 0, 0, typeof(AnimationControler)), "idle 1", "play 0.5 isPlay MenuStarAniStop");
        star.quanAni = Anim(Make("QuanAni", star.transform, 0, 0, typeof(AnimationControler)), "idle 1", "play 0.5 isPlay MenuStarAniStop");
        Host.Prefab(star);
        GameObject initStar = Host.Prefab(Sprite("InitStar", null, 0, 0).gameObject);
        // All buttons share these three sprite instances, which carry names but no picture.
        Sprite up = new Sprite { name = "up" }, down = new Sprite { name = "down" }, un = new Sprite { name = "locked" };
        for (int i = 0; i <= LevelCount; i++)
        {
            bool isEnd = i == LevelCount;
            // x alternates between -1 and 1, and y rises by 3 per button. This gives (-1, -3), (1,
            // 0), (-1, 3) and the end button at (1, 6) when LevelCount is 3.
            float x = i % 2 == 0 ? -1 : 1, y = -3 + 3 * i;
            // Program's click command finds buttons by these names: LevelButton1 to LevelButton3,
            // and LevelButtonEnd.
            LevelButton lb = Make<LevelButton>(isEnd ? "LevelButtonEnd" : "LevelButton" + (i + 1), menu.buttonContainer, x, y);
            lb.gameObject.AddComponent<BoxCollider2D>();
            lb.levelNum = i + 1;
            lb.isEnd = isEnd;
            lb.spriteRenderer = Sprite("Sprite", lb.transform, x, y);
            Anim(lb.spriteRenderer.gameObject, "idle 1", "btnLevelScal 0.5 isBoom");
            lb.upSp = up;
            lb.downSp = down;
            lb.unSp = un;
            lb.levelText = Ui<Text>("LevelText", lb.transform, x, y);
            // The first button has no line. The others get an invisible line sprite placed on the
            // button itself.
            lb.line = i > 0 ? Sprite("Line", lb.transform, x, y, 0).gameObject : null;
            lb.circleTop = Make("CircleTop", lb.transform, x, y + 0.5f);
            lb.circleBottom = Make("CircleBottom", lb.transform, x, y - 0.5f);
            // The three star slots are 0.8 above the button: slot 1 in the centre, slot 2 0.4 to
            // the left and slot 3 0.4 to the right.
            lb.allStarPos = Make("Stars", lb.transform, x, y + 0.8f).transform;
            lb.starPos1 = Make("StarPos1", lb.allStarPos, x, y + 0.8f).transform;
            lb.starPos2 = Make("StarPos2", lb.allStarPos, x - 0.4f, y + 0.8f).transform;
            lb.starPos3 = Make("StarPos3", lb.allStarPos, x + 0.4f, y + 0.8f).transform;
            lb.menuStarPrefab = star;
            lb.initStarPrefab = initStar;
            lb.playText = Sprite("PlayText", lb.transform, x, y + 1.2f).gameObject;
        }
        menu.menuPlayer = BuildPlayer("MenuPlayer", false);
        // With worldPositionStays false, the map player keeps its local (0, 0), which is the map's
        // origin.
        menu.menuPlayer.transform.SetParent(menu.transform, false);
        // GameEnd sits at y 9 when LevelCount is 3, three units above the end button.
        menu.gameEnd = Sprite("GameEnd", menu.transform, 0, 3 * LevelCount).transform;
        return menu;
    }

    static UIManager BuildCanvas()
    {
        // In this canvas, (540, 960) is the position used for full-panel items, and the top bar
        // sits at y 1820.
        Transform canvas = Make("Canvas", null, 0, 0, typeof(RectTransform)).transform;
        UIManager ui = canvas.gameObject.AddComponent<UIManager>();
        ui.text1 = Ui<Text>("Text1", canvas, 100, 1800);
        ui.text2 = Ui<Text>("Text2", canvas, 100, 1750);

        ui.gameUI = Make("GameUI", canvas, 0, 0, typeof(RectTransform));
        // The click catcher is an invisible image. The Button added next calls
        // OnClickImage.OnClick, so clicking ClickImage reaches it.
        ui.clickImage = Ui<Image>("ClickImage", ui.gameUI.transform, 540, 960, 0).gameObject.AddComponent<OnClickImage>();
        ui.clickImage.gameObject.AddComponent<Button>().onClick.AddListener(ui.clickImage.OnClick);
        ui.pausedButton = UiButton("PauseButton", ui.gameUI.transform, 100, 1820);
        ui.replayButton = UiButton("ReplayButton", ui.gameUI.transform, 980, 1820);
        ui.levelNumText = Ui<Text>("LevelNumText", ui.gameUI.transform, 540, 1820);

        ui.menuUI = Make("MenuUI", canvas, 0, 0, typeof(RectTransform));
        ui.takeStarText = Ui<Text>("TakeStarText", ui.menuUI.transform, 900, 1820);
        UiButton("BackButton", ui.menuUI.transform, 100, 1820, ui.BackToStartScene);
        BtnLevel btn = Make<BtnLevel>("BtnLevel", ui.menuUI.transform, 540, 200);
        btn.button = UiButton("BtnLevelButton", btn.transform, 540, 200);
        btn.levelText = Ui<Text>("BtnLevelText", btn.transform, 540, 200);
        btn.lineImg = Ui<Image>("BtnLevelLine", btn.transform, 540, 150);
        btn.particle = Particles("BtnLevelParticle", btn.transform, 1, false, false);
        // The level panel starts at level 1.
        btn.levelNum = 1;

        ui.soundToggle = Make<Toggle>("SoundToggle", canvas, 980, 1700);
        ui.zhunbeiBgImg = Ui<Image>("ZhunbeiBg", canvas, 540, 960, 0);
        ui.zhunbeiTextImg = Ui<Image>("ZhunbeiText", ui.zhunbeiBgImg.transform, 540, 960, 0);

        // The shield panel has three buttons: FreeShieldButton, AdShieldButton and NoShieldButton.
        // The locked image and the timer are laid over the ad button's place.
        IsHudun hudun = ui.isHudun = Make<IsHudun>("IsHudun", canvas, 540, 960);
        hudun.mianfeiBtn = UiButton("FreeShieldButton", hudun.transform, 540, 1100, hudun.OnMianfeiBtn);
        hudun.shouxiaBtn = UiButton("AdShieldButton", hudun.transform, 540, 900, hudun.OnShouxiaBtn);
        hudun.unClickImg = Ui<Image>("AdShieldLocked", hudun.transform, 540, 900);
        hudun.timeGo = Make("HudunTime", hudun.transform, 540, 820, typeof(RectTransform));
        hudun.timeText = Ui<Text>("HudunTimeText", hudun.timeGo.transform, 540, 820);
        UiButton("NoShieldButton", hudun.transform, 540, 700, hudun.OnFangqiBtn);

        ui.vectory = BuildVectory(canvas);

        GameOver over = ui.gameOver = Ui<Image>("GameOver", canvas, 540, 960).gameObject.AddComponent<GameOver>();
        // The panel's own Image, made by Ui just above, doubles as its bg.
        over.bg = over.GetComponent<Image>();
        over.gameover = Ui<Image>("GameOverTitle", over.transform, 540, 1300);
        over.fuhuoBtn = UiButton("ReviveButton", over.transform, 540, 900, over.OnFuhuoBtn);
        over.replayBtn = UiButton("GameOverReplayButton", over.transform, 540, 600, over.OnReplayBtn);
        // ReviveLocked covers ReviveButton at the same spot, and the timer sits just below it.
        over.unFuhuoImag = Ui<Image>("ReviveLocked", over.transform, 540, 900);
        over.timeGo = Make("ReviveTime", over.transform, 540, 820, typeof(RectTransform));
        over.timeText = Ui<Text>("ReviveTimeText", over.timeGo.transform, 540, 820);

        GamePaused paused = ui.gamePaused = Ui<Image>("GamePaused", canvas, 540, 960).gameObject.AddComponent<GamePaused>();
        paused.pausedImg = Ui<Image>("PausedTitle", paused.transform, 540, 1300);
        paused.playButton = UiButton("ContinueButton", paused.transform, 540, 900);
        paused.menuButton = UiButton("PausedMenuButton", paused.transform, 300, 600);
        paused.replayButton = UiButton("PausedReplayButton", paused.transform, 780, 600);
        // Each Pos transform is placed where its button or title starts, at the same coordinates.
        paused.imgPos = Make("PausedTitlePos", paused.transform, 540, 1300).transform;
        paused.playPos = Make("ContinuePos", paused.transform, 540, 900).transform;
        paused.menuPos = Make("PausedMenuPos", paused.transform, 300, 600).transform;
        paused.replayPos = Make("PausedReplayPos", paused.transform, 780, 600).transform;

        ui.shanWhite_image = Ui<Image>("ShanWhite", canvas, 540, 960, 0);
        ui.shanYellow_image = Ui<Image>("ShanYellow", canvas, 540, 960, 0);
        ui.shanRed_image = Ui<Image>("ShanRed", canvas, 540, 960, 0);
        ui.guodu_image = Ui<Image>("Guodu", canvas, 540, 960);
        // Setting the colour after Ui overrides the default white with opaque black, so Guodu
        // starts fully covering the screen.
        ui.guodu_image.color = Color.black;
        return ui;
    }

    static Vectory BuildVectory(Transform canvas)
    {
        Vectory v = Make<Vectory>("Vectory", canvas, 540, 960);
        ShowStar star = Make<ShowStar>("ShowStar", null, 0, 0);
        // The victory star line is 30 long, against 0.3 on the map.
        star.star_line = BuildStarLine(30);
        v.starPrefab = Host.Prefab(star);
        v.bgImage = Ui<Image>("VectoryBg", v.transform, 540, 960, 0);
        v.logHightImg = Ui<Image>("VectoryTitle", v.transform, 540, 1400);
        v.log = v.logHightImg.transform;
        v.logPos = Make("VectoryTitlePos", v.transform, 540, 1400).transform;
        v.oneStarPos = Make("OneStarPos", v.transform, 540, 1100).transform;
        // The two-star slots are 100 to each side of the centre, at x 440 and 640.
        v.twoStarPos = new List<Transform> { Make("TwoStarPos1", v.transform, 440, 1100).transform, Make("TwoStarPos2", v.transform, 640, 1100).transform };
        // The three-star layout reuses oneStarPos as its first entry, so the centre slot is
        // shared, with the side slots at x 340 and 740.
        v.threeStarPos = new List<Transform> { v.oneStarPos, Make("ThreeStarPos2", v.transform, 340, 1100).transform, Make("ThreeStarPos3", v.transform, 740, 1100).transform };
        v.playButton = UiButton("VectoryNextButton", v.transform, 540, 700);
        v.menuButton = UiButton("VectoryMenuButton", v.transform, 300, 500);
        v.replayButton = UiButton("VectoryReplayButton", v.transform, 780, 500);
        v.playPos = Make("VectoryNextPos", v.transform, 540, 700).transform;
        v.menuPos = Make("VectoryMenuPos", v.transform, 300, 500).transform;
        v.replayPos = Make("VectoryReplayPos", v.transform, 780, 500).transform;
        return v;
    }

    /// <summary>
    /// Five platforms going up; stars on the second, fourth and last; a ring of four enemies
    /// around the third; a row of three enemies crossing below the fourth.
    /// </summary>
    static Level BuildLevel(int n)
    {
        // The level's collider is a rectangle from x -3 to 3 and y -5 to 12, which holds all five
        // platforms.
        Level level = Make<Level>("Level" + n, null, 0, 0);
        level.levelNum = n;
        level.gameObject.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-3, -5), new Vector2(3, -5), new Vector2(3, 12), new Vector2(-3, 12) };
        GamePlaces places = level.gamePlaces = Make<GamePlaces>("GamePlaces", level.transform, 0, 0);
        // Each level makes its own circle-point and line prefabs. The line is 1 unit wide, so a
        // script can scale it to length.
        places.circlePointPrefab = Host.Prefab(Sprite("CirclePoint", null, 0, 0).gameObject);
        places.linePrefab = Host.Prefab(Sprite("Line", null, 0, 0).gameObject);
        places.linePrefab.GetComponent<SpriteRenderer>().size = new Vector2(1, 0.05f);
        for (int i = 0; i < 5; i++)
        {
            // Platforms sit at y -3, -0.5, 2, 4.5 and 7, with x alternating -1, 1, -1, 1, -1.
            float x = i % 2 == 0 ? -1 : 1, y = -3 + 2.5f * i;
            Rombo r = Make<Rombo>("Rombo" + (i + 1), places.transform, x, y);
            r.rombo = Anim(Sprite("RomboSprite", r.transform, x, y).gameObject, "idle 1", "rombo 0.4 isBoom");
            r.circleBottom = Make("CircleBottom", r.transform, x, y - 0.3f);
            r.circleTop = Make("CircleTop", r.transform, x, y + 0.3f);
            r.particle = Particles("RomboParticle", r.transform, 0.5f, false, false);
            r.isEnd = i == 4;
            if (r.isEnd)
            {
                // Only the last platform gets TapToWin, placed one unit above it.
                r.tapToWinOver = Anim(Make("TapToWin", r.transform, x, y + 1), "idle 1", "over 0.5 isOver");
            }
            // This puts stars on platforms 2, 4 and 5, at indexes 1, 3 and 4.
            if (i % 2 == 1 || r.isEnd)
            {
                Star star = Make<Star>("Star", r.transform, x, y - 0.3f);
                star.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
                star.getParticle = Particles("GetParticle", star.transform, 0.5f, false, true);
                star.disPartical = Particles("DisParticle", star.transform, 0.5f, false, true);
                star.animator = Anim(Make("StarAni", star.transform, x, y - 0.3f), "idle 1");
            }
            if (i == 2)
            {
                EnemyRotate ring = Make<EnemyRotate>("EnemyRotate", r.transform, x, y);
                for (int k = 0; k < 4; k++)
                {
                    // The ring has a radius of 1.2 at angles 0, 90, 180 and 270 degrees: right of,
                    // above, left of and below the third platform, at (-1, 2).
                    Enemy("EnemyItem", ring.transform, x + 1.2f * Mathf.Cos(k * Mathf.PI / 2), y + 1.2f * Mathf.Sin(k * Mathf.PI / 2));
                }
            }
            if (i == 3)
            {
                // The row is centred at x 0, 1.2 below the fourth platform: y 3.3.
                EnemyHorizontal row = Make<EnemyHorizontal>("EnemyHorizontal", r.transform, 0, y - 1.2f);
                row.canDestroy = false;
                // Speed grows with the level number: 0.5 in level 1 and 1.5 in level 3.
                row.speed = 0.5f * n;
                for (int k = 0; k < 3; k++)
                {
                    // All three enemies are created at the same point, the row's own position.
                    Enemy("EnemyItem", row.transform, 0, y - 1.2f);
                }
            }
        }
        return level;
    }

    static void Enemy(string name, Transform parent, float x, float y)
    {
        EnemyItem item = Make<EnemyItem>(name, parent, x, y);
        // Each enemy gets a 0.4 by 0.4 box, a sprite, a Rigidbody2D and a single idle animator
        // state.
        item.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
        item.gameObject.AddComponent<SpriteRenderer>();
        item.gameObject.AddComponent<Rigidbody2D>();
        Anim(item.gameObject, "idle 1");
    }
}
