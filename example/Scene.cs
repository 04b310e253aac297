// The scenes Level1 and Level2, built from blank placeholders (empty objects, blank materials, silent
// clips) with the objects, names, tags, triggers, references and button wiring the scripts need.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Word sets the count of BonusLetter objects and of WordBonusUI on and off slots, so all three
    /// arrays have five entries and entry i pairs with Word[i].
    /// </summary>
    const string Word = "BONUS";

    /// <summary>
    /// Level ids 1 and 2 differ only in the theme list. Every other object, including the four
    /// sections, is built the same way in both scenes.
    /// </summary>
    public static void Build(int levelId)
    {
        Obj("GameMode").AddComponent<GameMode>().levelId = levelId;

        ScoreManager score = Obj("ScoreManager").AddComponent<ScoreManager>();
        // The first level is unlocked and free. The second leaves isLocked unset and costs 1000.
        score.gameLevels = new[] { new ScoreManager.GameLevel { isLocked = false, price = 0 }, new ScoreManager.GameLevel { price = 1000 } };

        AdsManager ads = Obj("AdsManager").AddComponent<AdsManager>();

        // Blank runs before the audio sources are added. It fills only SoundManager's AudioClip
        // and Material fields, and the next lines set the AudioSource fields.
        SoundManager sound = Blank(Obj("SoundManager").AddComponent<SoundManager>());
        sound.menuAudioSource = sound.gameObject.AddComponent<AudioSource>();
        sound.gameAudioSource = sound.gameObject.AddComponent<AudioSource>();
        sound.coinAudioSource = sound.gameObject.AddComponent<AudioSource>();

        ThemeManager theme = Blank(Obj("ThemeManager").AddComponent<ThemeManager>());
        // Level1 gets two themes and Level2 one. Each theme has its own camera background color,
        // and the Theme helper gives all of them the same dark score text color.
        theme.themes = levelId == 1
            ? new[] { Theme("ICE", new Color(0.75f, 0.9f, 1f)), Theme("SAND", new Color(1f, 0.85f, 0.6f)) }
            : new[] { Theme("LAVA", new Color(0.3f, 0.1f, 0.1f)) };

        ShopManager shop = Obj("ShopManager").AddComponent<ShopManager>();
        // Only the first egg and the first car theme are set unlocked. The second egg is the only
        // EggB and the only one with a second color. The third car is the only one with a decal.
        shop.eggThemes = new[]
        {
            new ShopManager.EggTheme { isLocked = false, eggColor = Color.white },
            new ShopManager.EggTheme { type = ShopManager.EGGTYPE.EggB, eggColor = new Color(1f, 0.5f, 0f), eggColor2 = Color.white },
            new ShopManager.EggTheme { eggColor = new Color(0.4f, 0.8f, 0.3f) },
        };
        shop.carThemes = new[]
        {
            new ShopManager.CarTheme { isLocked = false },
            new ShopManager.CarTheme { carBodyColor = new Color(1f, 0.2f, 0.2f) },
            new ShopManager.CarTheme { hasDecal = true, carBodyColor = new Color(0.2f, 0.8f, 0.2f) },
        };
        // The egg variants hang under the egg preview's Animation object and the decal under the
        // car preview's, so each moves with its parent.
        shop.animationEgg = Obj("ShopEgg", shop).AddComponent<Animation>();
        shop.eggA = Obj("ShopEggA", shop.animationEgg);
        shop.eggB = Obj("ShopEggB", shop.animationEgg);
        shop.animationCar = Obj("ShopCar", shop).AddComponent<Animation>();
        shop.carDecal = Obj("ShopCarDecal", shop.animationCar);
        shop.env1 = Obj("ShopEnv1", shop);
        shop.env2 = Obj("ShopEnv2", shop);
        shop.shopCamera = Obj("ShopCamera", shop).AddComponent<Camera>();
        shop.shopItemPrefab = ShopItemPrefab();

        Obj("InputHandler").AddComponent<InputHandler>();
        Obj("EventSystem").AddComponent<EventSystem>();

        GameCamera gameCamera = Obj("GameCamera").AddComponent<GameCamera>();
        gameCamera.gameCamera = Obj("MainCamera", gameCamera).AddComponent<Camera>();
        // The MainCamera tag lets tag-based lookups of the main camera reach this camera.
        gameCamera.gameCamera.tag = "MainCamera";
        gameCamera.gameCamera.orthographicSize = 18f;
        gameCamera.cameraDistanceZCurve = new AnimationCurve(new Keyframe(0f, -40f), new Keyframe(1f, -55f));
        gameCamera.cameraOffsetInMenu = new Vector3(4f, 3f, 0f);
        gameCamera.cameraOffsetInGame = new Vector3(10f, 5f, 0f);

        // The car is built first so ThemeManager can be handed the same smoke ParticleSystem that
        // Car.carFXSmoke holds.
        Car car = BuildCar();
        theme.carFXSmoke = car.carFXSmoke;

        EggExplode eggExplode = Obj("EggExplode").AddComponent<EggExplode>();
        eggExplode.eggAContainer = Obj("EggA", eggExplode);
        // Each egg container gets four Part children with a Rigidbody2D. EggA's parts go into
        // eggParts and EggB's into eggBParts.
        eggExplode.eggParts = Parts(eggExplode.eggAContainer);
        eggExplode.eggBContainer = Obj("EggB", eggExplode);
        eggExplode.eggBParts = Parts(eggExplode.eggBContainer);

        FXCarLanding landing = Obj("FXCarLanding").AddComponent<FXCarLanding>();
        landing.ps = Obj("Dust", landing).AddComponent<ParticleSystem>();
        FXCollectCoin coinFX = Obj("FXCollectCoin").AddComponent<FXCollectCoin>();
        coinFX.canvas = UIObj("CoinFX", coinFX);
        coinFX.label = Label("CoinFXLabel", coinFX.canvas, "");
        // The explosion and lava objects are marked through Host.MarkPrefab and passed as
        // psPrefab, so they are not held as live scene pieces.
        Obj("FXExplosion").AddComponent<FXExplosion>().psPrefab = Prefab(Obj("Explosion"));
        Obj("FXLava").AddComponent<FXLava>().psPrefab = Prefab(Obj("Lava"));

        // A null parent makes HudNewHighScore a root UI object, because Attach ignores null.
        GameObject hud = UIObj("HudNewHighScore", null);
        hud.AddComponent<Animation>();
        hud.AddComponent<HudNewHighScore>();
        Img("NewHighScore", hud);

        ScreenFadeInOut fade = Obj("ScreenFadeInOut").AddComponent<ScreenFadeInOut>();
        fade.image = Img("Fade", fade);
        fade.imageGO = fade.image.gameObject;

        ScreenshotManager shot = Obj("ScreenshotManager").AddComponent<ScreenshotManager>();
        shot.pivotTR = Obj("Card", shot).transform;
        shot.labelTitle = Label("Title", shot.pivotTR, "");
        shot.labelLevel = Label("Level", shot.pivotTR, "");
        shot.labelScore = Label("Score", shot.pivotTR, "");
        shot.labelBestScore = Label("Best", shot.pivotTR, "");
        shot.screenShotCamera = Obj("CardCamera", shot).AddComponent<Camera>();
        // The render texture is 512 pixels square with a 24-bit depth buffer.
        shot.renderTexture = new RenderTexture(512, 512, 24);

        WordBonusManager word = Obj("WordBonusManager").AddComponent<WordBonusManager>();
        word.bonusLetters = new BonusLetter[Word.Length];
        for (int i = 0; i < Word.Length; i++)
        {
            // Each letter is tagged BONUSLETTER and carries a trigger circle. letterID equals its
            // index in bonusLetters, so Letter0 pairs with the first character of Word.
            GameObject go = Obj("Letter" + i, word);
            go.tag = "BONUSLETTER";
            go.AddComponent<CircleCollider2D>().isTrigger = true;
            BonusLetter letter = word.bonusLetters[i] = go.AddComponent<BonusLetter>();
            letter.letterID = i;
            letter.collectAnim = go.AddComponent<Animation>();
            letter.trAnim = Obj("Anim", go).transform;
        }

        BackgroundCycle background = Obj("BackgroundCycle").AddComponent<BackgroundCycle>();
        background.mountains = new System.Collections.Generic.List<BackgroundCycle.Mountain>();
        // Mountains sit 100 apart along x (0, 100, 200, 300) in local positions under
        // BackgroundCycle. The foreground pieces below sit 160 apart (0, 160, 320, 480).
        for (int i = 0; i < 4; i++) background.mountains.Add(new BackgroundCycle.Mountain { tr = Obj("Mountain" + i, background, i * 100f, 0f).transform });
        background.envIceObjects = new[] { Obj("IceBackdrop", background) };
        background.envSandObjects = new[] { Obj("SandBackdrop", background) };

        ForegroundCycle foreground = Obj("ForegroundCycle").AddComponent<ForegroundCycle>();
        foreground.cycledObjects = new System.Collections.Generic.List<ForegroundCycle.CycledObject>();
        for (int i = 0; i < 4; i++) foreground.cycledObjects.Add(new ForegroundCycle.CycledObject { tr = Obj("Foreground" + i, foreground, i * 160f, 0f).transform });
        foreground.envIceObjects = new[] { Obj("IceForeground", foreground) };
        foreground.envSandObjects = new[] { Obj("SandForeground", foreground) };
        Obj("Sky").AddComponent<FollowCamera>();

        LevelSectionManager sections = Obj("LevelSectionManager").AddComponent<LevelSectionManager>();
        // Four sections are built, and three are on the course at once. Because fewer sit on the
        // course than exist, LaySection's draw loop can always find a section not already laid.
        sections.sections = new[] { Section(1), Section(2), Section(3), Section(4) };
        sections.sectionsInGame = 3;
        sections.startPosition = new Vector3(-10f, 0f, 0f);
        // Ground is the only solid collider tagged GROUND. Water at y -8 and DeadZone at y -20 are
        // trigger boxes with their own tags.
        GameObject ground = Obj("Ground");
        ground.tag = "GROUND";
        ground.AddComponent<BoxCollider2D>();
        GameObject water = Trigger(Obj("Water", null, 0f, -8f), "WATERDEADZONE");
        water.AddComponent<Renderer>().sharedMaterial = new Material("Water");
        water.AddComponent<ScrollingUV>();
        Trigger(Obj("DeadZone", null, 0f, -20f), "DEADZONE");

        MessageHowTo howTo = Obj("MessageHowTo").AddComponent<MessageHowTo>();
        howTo.message = UIObj("HowTo", howTo);
        howTo.label = Label("HowToText", howTo.message, "HOLD TO ACCELERATE");

        // BuildMenu takes sound and shop because some buttons call their methods, and it creates
        // the shop's containerShop under MenuLogic.
        BuildMenu(sound, shop);

        // GameLogic is added after every other object of the scene. Its spawn point sits 2 units
        // above its origin.
        GameLogic logic = Obj("GameLogic").AddComponent<GameLogic>();
        logic.spawnPointPlayer = Obj("SpawnPoint", logic, 0f, 2f).transform;
        logic.gameLight = Obj("Light", logic).AddComponent<Light>();
    }

    static Car BuildCar()
    {
        // The body and both wheels all carry the CAR tag, so a contact with a wheel reports the
        // same tag as one with the body.
        GameObject go = Obj("Car");
        go.tag = "CAR";
        go.AddComponent<Rigidbody2D>().mass = 2f;
        go.AddComponent<BoxCollider2D>();
        // Blank fills Car's AudioClip and Material fields before any other Car reference is set.
        Car car = Blank(go.AddComponent<Car>());
        car.fxCollectCoinPoint = Obj("CoinPoint", go, 0f, 3f).transform;
        car.centerOfMass = Obj("CenterOfMass", go, 0f, -0.5f).transform;
        // The wheels sit 1.5 units ahead of and behind the body's origin and 1 unit below it. Only
        // the front wheel has isFront set.
        car.wheelFront = Wheel("WheelFront", go, 1.5f, true);
        car.wheelBack = Wheel("WheelBack", go, -1.5f, false);
        car.wheelJointFront = go.AddComponent<WheelJoint2D>();
        car.wheelJointBack = go.AddComponent<WheelJoint2D>();
        // Wheel adds the Mesh child before any other child, so GetChild(0) finds it.
        car.wheelFrontMesh = car.wheelFront.transform.GetChild(0).gameObject;
        car.wheelBackMesh = car.wheelBack.transform.GetChild(0).gameObject;
        car.wheelSpeed = -1000f;

        // The egg is built as a root object, not under the car, and marked as a prefab through
        // Prefab before Car.eggPrefab takes it.
        GameObject egg = Obj("Egg");
        egg.tag = "EGG";
        egg.AddComponent<Rigidbody2D>();
        egg.AddComponent<CircleCollider2D>();
        Egg eggScript = egg.AddComponent<Egg>();
        eggScript.eggAMesh = Obj("EggAMesh", egg);
        eggScript.eggBMesh = Obj("EggBMesh", egg);
        eggScript.ps = egg.AddComponent<ParticleSystem>();
        car.eggPrefab = Prefab(egg);
        // Eggs are set to spawn 1.5 units above the car body's origin.
        car.eggSpawnPoint = Obj("EggSpawn", go, 0f, 1.5f).transform;

        car.carEngineAudioSource = go.AddComponent<AudioSource>();
        car.carSFXAudioSource = go.AddComponent<AudioSource>();
        car.carJumpAudioSource = go.AddComponent<AudioSource>();
        car.carFXSmoke = Obj("Smoke", go).AddComponent<ParticleSystem>();
        car.carDecal = Obj("Decal", go);
        return car;
    }

    static CarWheel Wheel(string name, GameObject car, float x, bool isFront)
    {
        GameObject go = Obj(name, car, x, -1f);
        go.tag = "CAR";
        Obj("Mesh", go);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<CircleCollider2D>();
        CarWheel wheel = go.AddComponent<CarWheel>();
        wheel.isFront = isFront;
        return wheel;
    }

    static Rigidbody2D[] Parts(GameObject container)
    {
        Rigidbody2D[] parts = new Rigidbody2D[4];
        // Every container gets exactly four parts, Part0 to Part3, each with a fresh Rigidbody2D.
        for (int i = 0; i < parts.Length; i++) parts[i] = Obj("Part" + i, container).AddComponent<Rigidbody2D>();
        return parts;
    }

    /// <summary>
    /// Every section is 40 long, with a Flag at x 20 and a Checkpoint at x 30. Its coins sit at x
    /// 10 and 12 (8 + 2i for i = 1, 2) at height 3. The obstacles depend on n.
    /// </summary>
    static LevelSection Section(int n)
    {
        LevelSection section = Obj("Section" + n).AddComponent<LevelSection>();
        section.length = 40f;

        // A null tag keeps the default tag and only adds the trigger box. Checkpoint and flag both
        // point back at this section through attachedToSection.
        Checkpoint checkpoint = Trigger(Obj("Checkpoint", section, 30f, 2f), null).AddComponent<Checkpoint>();
        checkpoint.attachedToSection = section;
        TriggerScore flag = Trigger(Obj("Flag", section, 20f, 2f), null).AddComponent<TriggerScore>();
        flag.attachedToSection = section;
        flag.flagPivot = Obj("FlagPivot", flag).transform;
        flag.labelCheckpointNumber = Label("FlagNumber", flag, "");
        for (int i = 1; i <= 2; i++)
        {
            GameObject coin = Trigger(Obj("Coin" + i, section, 8f + i * 2f, 3f), "COIN");
            coin.AddComponent<Coin>().mesh = Obj("Mesh", coin).transform;
        }

        // Section 1 holds a bomb at x 15 and a bumper at x 25. The bumper's force and constant
        // force sit on its Inner child, not on the bumper object.
        if (n == 1)
        {
            GameObject bomb = Obj("Bomb", section, 15f, 1f);
            bomb.AddComponent<Rigidbody2D>();
            bomb.AddComponent<CircleCollider2D>();
            bomb.AddComponent<PointEffector2D>();
            Bomb b = bomb.AddComponent<Bomb>();
            b.isKinematicOnGameStart = true;
            b.meshBomb = Obj("Mesh", bomb);
            b.meshBombExploded = Obj("MeshExploded", bomb);

            Bumper bumper = Obj("Bumper", section, 25f, 0f).AddComponent<Bumper>();
            bumper.bumperInner = Obj("Inner", bumper).transform;
            bumper.bumperInner.gameObject.AddComponent<Rigidbody2D>();
            bumper.bumperConstantForce = bumper.bumperInner.gameObject.AddComponent<ConstantForce2D>();
            bumper.bumpForce = new Vector2(0f, 60f);
            bumper.startRandomWaitMax = 0.5f;
        }
        else if (n == 2)
        {
            GameObject saw = Obj("Saw", section, 15f, 1f);
            // The saw's own collider is a trigger, while its Rigidbody2D and PointEffector2D sit
            // on the Blade child.
            saw.AddComponent<CircleCollider2D>().isTrigger = true;
            Saw s = saw.AddComponent<Saw>();
            GameObject blade = Obj("Blade", saw);
            s.sawRB = blade.AddComponent<Rigidbody2D>();
            blade.AddComponent<PointEffector2D>();
            s.meshSawPivot = Obj("Pivot", blade).transform;
            s.sawAxe = Obj("Axe", saw);

            GameObject ramp = Obj("RampExplode", section, 25f, 0f);
            ramp.AddComponent<BoxCollider2D>();
            ramp.AddComponent<Rigidbody2D>();
            // The exploding ramp keeps an intact mesh and two broken meshes as separate children.
            RampExplode r = ramp.AddComponent<RampExplode>();
            r.mesh = Obj("Mesh", ramp);
            r.meshBroken1 = Obj("MeshBroken1", ramp);
            r.meshBroken2 = Obj("MeshBroken2", ramp);
        }
        else if (n == 3)
        {
            GameObject ice = Obj("RampIce", section, 15f, 0f);
            ice.AddComponent<BoxCollider2D>();
            ice.AddComponent<Rigidbody2D>();
            RampIce r = ice.AddComponent<RampIce>();
            r.mesh = Obj("Mesh", ice);
            r.meshBroken = Obj("MeshBroken", ice);

            Balance balance = Obj("Balance", section, 25f, 0f).AddComponent<Balance>();
            balance.plank = Obj("Plank", balance).transform;
            balance.plank.gameObject.AddComponent<Rigidbody2D>();
            balance.plank.gameObject.AddComponent<BoxCollider2D>();
            balance.cylinder = Obj("Cylinder", balance).transform;
            // Only sections 3 and 4 get a letter spawn point. So only they call
            // WordBonusManager.SpawnBonusLetter when LevelSection.Place lays them.
            section.bonusLetterSpawnPoint = Obj("LetterSpawn", section, 5f, 4f).transform;
        }
        else
        {
            GameObject plank = Obj("BombPlank", section, 15f, 1f);
            plank.AddComponent<Rigidbody2D>();
            plank.AddComponent<BoxCollider2D>();
            plank.AddComponent<BombPlank>();

            GameObject dynamic = Obj("DynamicBumper", section, 25f, 0f);
            dynamic.AddComponent<Rigidbody2D>();
            GameElementDynamicBumper1 d = dynamic.AddComponent<GameElementDynamicBumper1>();
            // Unlike section 1's bumper, this one puts its Rigidbody2D and ConstantForce2D on the
            // object itself, using the same force (0, 60) and 0.5 wait.
            d.bumperConstantForce = dynamic.AddComponent<ConstantForce2D>();
            d.bumpForce = new Vector2(0f, 60f);
            d.startRandomWaitMax = 0.5f;
            section.bonusLetterSpawnPoint = Obj("LetterSpawn", section, 5f, 4f).transform;
        }
        return section;
    }

    static void BuildMenu(SoundManager sound, ShopManager shop)
    {
        MenuLogic menu = Obj("MenuLogic").AddComponent<MenuLogic>();
        menu.panelCommonCoinTotal = Label("CoinTotal", menu, "");
        menu.panelCommonCoinTotal.gameObject.AddComponent<Animation>();

        // The menu panel is a 1080 by 1920 image with a Gradient. Its buttons are children, so
        // deactivating panelMenu hides them all.
        Image menuImage = Img("Menu", menu);
        ((RectTransform)menuImage.transform).sizeDelta = new Vector2(1080f, 1920f);
        menuImage.gameObject.AddComponent<Gradient>();
        menu.panelMenu = menuImage.gameObject;
        Btn("ShopButton", menu.panelMenu, menu.PressMenuButtonShop);
        Btn("ModesButton", menu.panelMenu, menu.PressMenuButtonModes);
        Btn("SoundButton", menu.panelMenu, sound.Toggle);
        // These lambdas read ScoreManager.Instance and AdsManager.Instance when the button is
        // clicked, not while the menu is built.
        Btn("LeaderboardButton", menu.panelMenu, () => ScoreManager.Instance.ShowLeaderboardUI());
        Btn("AchievementsButton", menu.panelMenu, () => ScoreManager.Instance.ShowAchievementUI());
        menu.panelMenuButtonRemoveAds = Btn("RemoveAdsButton", menu.panelMenu, () => AdsManager.Instance.PurchaseIAPNoAds());
        menu.panelMenuButtonRestore = Btn("RestoreButton", menu.panelMenu, () => AdsManager.Instance.RestoreIAP());

        menu.panelGame = UIObj("Game", menu);
        menu.panelGameScore = Label("Score", menu.panelGame, "");
        menu.panelGameBestScore = Label("Best", menu.panelGame, "");
        Label("FPS", menu.panelGame, "").gameObject.AddComponent<DebugFPS>();
        // The Game, GameOver and Modes panels start inactive, along with the video button and
        // reward label. Menu, Shop and WordBonus stay active.
        menu.panelGame.SetActive(false);

        menu.panelGameOver = UIObj("GameOver", menu);
        menu.panelGameOverScore = Label("GameOverScore", menu.panelGameOver, "");
        menu.panelGameOverBestScore = Label("GameOverBest", menu.panelGameOver, "");
        Btn("HomeButton", menu.panelGameOver, menu.PressGameOverButtonHome);
        menu.panelGameOverButtonVideoAd = Btn("VideoButton", menu.panelGameOver, () => AdsManager.Instance.ShowVideoAdForCoinsFromGameOver());
        menu.panelGameOverButtonVideoAd.SetActive(false);
        Btn("ShareButton", menu.panelGameOver, () => ScreenshotManager.Instance.MakePostImage());
        menu.panelVideoReward = Label("VideoReward", menu.panelGameOver, "+20 COINS").gameObject;
        menu.panelVideoReward.SetActive(false);
        menu.panelGameOver.SetActive(false);

        shop.containerShop = UIObj("Shop", menu);
        // containerShop is a ShopManager field but lives under MenuLogic, while
        // panelShopContentShop, its content child, is held by MenuLogic.
        menu.panelShopContentShop = UIObj("ShopContent", shop.containerShop).transform;
        Btn("ShopEggsButton", shop.containerShop, shop.PressShopButtonShowEggs);
        Btn("ShopCarsButton", shop.containerShop, shop.PressShopButtonShowCars);
        menu.panelShopButtonVideoAd = Btn("ShopVideoButton", shop.containerShop, shop.PressShopButtonWatchVideoAd);
        Btn("ShopCloseButton", shop.containerShop, menu.PressShopButtonClose);

        menu.panelModes = UIObj("Modes", menu);
        menu.gameModeItems = new GameModeItem[2];
        for (int i = 1; i <= 2; i++)
        {
            // Level ids start at 1 while the array is zero-based, so gameModeItems[0] has levelId
            // 1. A null action means Btn adds no listener here.
            GameModeItem item = menu.gameModeItems[i - 1] = Btn("Mode" + i, menu.panelModes, null).AddComponent<GameModeItem>();
            item.levelId = i;
            item.buttonMode = item.GetComponent<Button>();
            // Each mode has one best-score label, and its price label sits inside the lock panel,
            // so hiding the lock also hides the price.
            item.labels = new[] { Label("Mode" + i + "Best", item, "") };
            item.panelLock = UIObj("Mode" + i + "Lock", item);
            item.price = Label("Mode" + i + "Price", item.panelLock, "");
        }
        Btn("ModesVideoButton", menu.panelModes, () => AdsManager.Instance.ShowVideoAdForCoinsFromLevelSelection());
        Btn("ModesCloseButton", menu.panelModes, menu.PressModesButtonClose);
        menu.panelModes.SetActive(false);

        GameObject wordUI = UIObj("WordBonus", menu);
        wordUI.AddComponent<Animation>();
        menu.wordBonus = wordUI.AddComponent<WordBonusUI>();
        menu.wordBonus.wordOn = new GameObject[Word.Length];
        menu.wordBonus.wordOff = new GameObject[Word.Length];
        for (int i = 0; i < Word.Length; i++)
        {
            // WordOn0 shows "B", the first character of Word, and so on through the word. Every
            // WordOff label stays blank.
            menu.wordBonus.wordOn[i] = Label("WordOn" + i, wordUI, Word.Substring(i, 1)).gameObject;
            menu.wordBonus.wordOff[i] = Label("WordOff" + i, wordUI, "").gameObject;
        }
    }

    static GameObject ShopItemPrefab()
    {
        // The prefab root has no parent. Its click listener is added here because ShopItem exists
        // only after Btn has made the button. Each Image is stored twice, as the component and as
        // its GameObject.
        GameObject go = Btn("ShopItem", null, null);
        ShopItem item = go.AddComponent<ShopItem>();
        go.GetComponent<Button>().onClick.AddListener(item.OnClick);
        item.imageSelectedGO = UIObj("Selected", go);
        item.imageEgg = Img("Egg", go);
        item.imageEggGO = item.imageEgg.gameObject;
        item.imageEggB = Img("EggB", go);
        item.imageEggBGO = item.imageEggB.gameObject;
        item.imageEggB2 = Img("EggB2", go);
        item.imageEggB2GO = item.imageEggB2.gameObject;
        item.imageCar = Img("Car", go);
        item.imageCarGO = item.imageCar.gameObject;
        item.imageCarDecal = Img("CarDecal", go);
        item.imageCarDecalGO = item.imageCarDecal.gameObject;
        item.panelLocked = UIObj("Locked", go);
        item.price = Label("Price", item.panelLocked, "");
        return Prefab(go);
    }

    static ThemeManager.Theme Theme(string name, Color background)
    {
        // Only the name and background vary by theme; every theme gets the same score text color.
        return new ThemeManager.Theme { themeName = name, gameCameraBackgroundColor = background, scoreTextColor = new Color(0.1f, 0.1f, 0.1f) };
    }

    static GameObject Prefab(GameObject go)
    {
        // The object is returned unchanged, so the call can wrap a new object inside an
        // assignment.
        Host.MarkPrefab(go);
        return go;
    }

    static GameObject Trigger(GameObject go, string tag)
    {
        // A null tag leaves the tag as created. Every trigger made here is a BoxCollider2D with
        // isTrigger set.
        if (tag != null) go.tag = tag;
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    static GameObject Obj(string name, object parent = null, float x = 0f, float y = 0f)
    {
        GameObject go = new GameObject(name);
        // Parenting comes before the position, so x and y are local to the parent. With no parent
        // they are world coordinates, and z is always 0.
        Attach(go, parent);
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    static GameObject UIObj(string name, object parent)
    {
        // The RectTransform exists from creation so the cast holds. Each UI object is 200 by 100
        // before parenting, and no position is set.
        GameObject go = new GameObject(name, typeof(RectTransform));
        ((RectTransform)go.transform).sizeDelta = new Vector2(200f, 100f);
        Attach(go, parent);
        return go;
    }

    static void Attach(GameObject go, object parent)
    {
        // Any GameObject or Component, such as a script or a Transform, can serve as parent. Null
        // or any other type leaves the object at the root.
        if (parent is GameObject) go.transform.SetParent(((GameObject)parent).transform);
        else if (parent is Component) go.transform.SetParent(((Component)parent).transform);
    }

    static Text Label(string name, object parent, string text)
    {
        Text label = UIObj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Img(string name, object parent) { return UIObj(name, parent).AddComponent<Image>(); }

    static GameObject Btn(string name, object parent, UnityAction action)
    {
        // A button is an Image plus Button plus ButtonScaleOnClick. A null action skips the
        // listener so callers can wire the click themselves.
        GameObject go = Img(name, parent).gameObject;
        Button button = go.AddComponent<Button>();
        go.AddComponent<ButtonScaleOnClick>();
        if (action != null) button.onClick.AddListener(action);
        return go;
    }

    /// <summary>Fills the clip and material fields with silent clips and blank materials.</summary>
    static T Blank<T>(T c) where T : Component
    {
        // GetFields with no flags returns public fields of the type argument T. Only fields whose
        // type is exactly AudioClip or Material are filled, each with a new object named after its
        // field.
        foreach (FieldInfo f in typeof(T).GetFields())
        {
            if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip(f.Name));
            else if (f.FieldType == typeof(Material)) f.SetValue(c, new Material(f.Name));
        }
        return c;
    }
}
