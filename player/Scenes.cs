// The game's scenes in build order, built in code with the real components and the objects and
// fields that they use, laid out as the editor's scene files would be.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // The order of these calls gives the build indices 0 to 3, so "Preload" is the scene that
        // Main loads first, and LoadSceneButton's "Level1" names index 3.
        Host.RegisterScene("Preload", Preload);
        Host.RegisterScene("SplashScene", Splash);
        Host.RegisterScene("Level0", Level0);
        Host.RegisterScene("Level1", Level1);
    }

    /// <summary>
    /// The object is parented before its position is set, so x, y and z are local to parent, or
    /// world coordinates when parent is null; active false leaves it inactive from the start.
    /// </summary>
    static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Fields are read in name/value pairs and set by name through Host.Set, so Add&lt;Text&gt;(go,
    /// "text", "0") sets the component's text to "0". The names must match the component's fields
    /// exactly, an odd count of arguments throws at fields[i + 1], and a name that is not a string
    /// throws at the cast.
    /// </summary>
    static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        var c = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            Host.Set(c, (string)fields[i], fields[i + 1]);
        return c;
    }

    /// <summary>
    /// Each image is white, or black when black is true, with the given alpha; alpha 0 gives an
    /// image that is present but fully transparent.
    /// </summary>
    static Image Img(string name, Transform parent, float alpha = 1, bool black = false, bool active = true)
    {
        return Add<Image>(Go(name, parent, active: active), "color", new Color(black ? 0 : 1, black ? 0 : 1, black ? 0 : 1, alpha));
    }

    static Text Txt(string name, Transform parent, string text = "")
    {
        return Add<Text>(Go(name, parent), "text", text);
    }

    /// <summary>
    /// The Button is put on an Image, so every button has a graphic; the click listener is
    /// optional.
    /// </summary>
    static Button Btn(string name, Transform parent, UnityAction onClick = null)
    {
        var image = Img(name, parent);
        var button = Add<Button>(image.gameObject);
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Each sprite is a 1x1 texture with its pivot at the centre, so only the name tells them
    /// apart, for example "throttle" and "brake".
    /// </summary>
    static Sprite Art(string name)
    {
        return Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
    }

    static void Preload()
    {
        Add<Preload>(Go("Preload"));
    }

    static void Splash()
    {
        Add<GlobalStateData>(Go("GSD"));
        Add<LoadCards>(Go("LoadCards"));
        var ads = Go("AdsManager");
        Add<AdsManager>(ads);
        Add<AdPreloader>(ads);
        Add<FacebookManager>(Go("FacebookManager"));

        var sounds = Go("SoundsManager");
        // Both AudioSources sit on the SoundsManager object itself, and each is given a clip
        // before it is assigned. "gritos" and "pisadas" are arrays of two clips each.
        Add<SoundsManager>(sounds,
            "motorAudioSource", Add<AudioSource>(sounds, "clip", new AudioClip("motor")),
            "atrasAudioSource", Add<AudioSource>(sounds, "clip", new AudioClip("marchatras")),
            "bocina", new AudioClip("bocina"), "bricks", new AudioClip("bricks"), "woods", new AudioClip("woods"),
            "woodwall", new AudioClip("woodwall"), "marchatras", new AudioClip("marchatras"), "motor", new AudioClip("motor"),
            "casa", new AudioClip("casa"), "arranque", new AudioClip("arranque"), "alarm1", new AudioClip("alarm1"),
            "alarm2", new AudioClip("alarm2"), "boost", new AudioClip("boost"),
            "gritos", new[] { new AudioClip("grito1"), new AudioClip("grito2") },
            "pisadas", new[] { new AudioClip("pisada1"), new AudioClip("pisada2") });

        var game = Go("GameController");
        var bottle = Go("Bottle", game.transform);
        var camera = Go("MainCamera", game.transform, 0, 0, -10);
        // The "MainCamera" tag lets Camera.main find this camera; CameraFollow keeps it at the
        // offset (0, 2, -10) from the bottle.
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        Add<CameraFollow>(camera, "followingItem", bottle.transform, "offset", new Vector3(0, 2, -10));
        // Both menu levels start inactive. Their two start positions are at x -2 and x 2, y 1,
        // local to GameController.
        Add<GameController>(game, "Bottle", bottle,
            "Levels", new[] { Go("MenuLevel0", game.transform, active: false), Go("MenuLevel1", game.transform, active: false) },
            "LevelsStartPos", new[] { Go("StartPos0", game.transform, -2, 1).transform, Go("StartPos1", game.transform, 2, 1).transform });

        var canvas = Go("Canvas").transform;
        var central = Go("CentralPosition", canvas).transform;
        // SidePosition is at x 2000, the same x at which every panel except the splash panel
        // starts, inactive.
        var side = Go("SidePosition", canvas, 2000).transform;
        var splashBackground = Img("SplashBackground", canvas);
        // The play, game-over and soft black backgrounds start at alpha 0, and only the splash
        // background is opaque.
        var playBackground = Img("GamePlayBackground", canvas, 0);
        var overBackground = Img("GameOverBackground", canvas, 0);
        var softBlack = Img("SoftBlackBackground", canvas, 0, true);
        var splash = Go("SplashPanel", canvas).transform;
        var coins = Go("CoinsPanel", splash);
        var coinsText = Txt("CoinsText", coins.transform);
        Add<CoinsController>(coins, "_coinsText", coinsText);
        var wide = Go("WideBanner", splash);
        // 16f / 9f is about 1.778.
        Add<AspectRatioChecker>(wide, "_aspectRatio", 16f / 9f);
        var sceneButton = Img("PlayDino", splash).gameObject;
        Add<LoadSceneButton>(sceneButton, "scene", "Level1");
        var googlePlay = Add<GooglePlayButtons>(Go("GooglePlay", splash));
        Btn("Leaderboard", splash, googlePlay.ShowLeaderBoard);
        Btn("Achievements", splash, googlePlay.ShowAchievements);
        // The same three icons go to LoadCrossadSystem as Images and to InterfaceController as
        // GameObjects, so both refer to one set of objects.
        var splashIcons = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            splashIcons[i] = Img("CrossIcon" + i, splash);
            Add<WebLauncher>(splashIcons[i].gameObject, "isCrossIcon", true);
        }

        var challenges = Go("ChallengesPanel", canvas, 2000, active: false).transform;
        for (int i = 0; i < 2; i++)
        {
            var image = Img("Challenge" + i, challenges);
            var button = Add<Button>(image.gameObject);
            // Challenge i gets id i (0 or 1), a lock image, three star images and a number text,
            // all of them children of its image.
            var challenge = Add<ChallengeButton>(image.gameObject, "id", i, "lockedSprite", Img("Lock", image.transform),
                "stars", new[] { Img("Star0", image.transform), Img("Star1", image.transform), Img("Star2", image.transform) },
                "challengeNumberText", Txt("Number", image.transform));
            // The click listener is added after the component exists, because StartGame needs the
            // ChallengeButton instance.
            button.onClick.AddListener(challenge.StartGame);
        }

        var gallery = Go("GalleryPanel", canvas, 2000, active: false);
        // The arguments are type, id and price: Bus is type 0, id 0, free; Shooter is type 0, id
        // 1, price 50; Truck is type 1, id 2, free.
        GalleryItem(gallery, "Bus", 0, 0, 0);
        GalleryItem(gallery, "Shooter", 0, 1, 50);
        GalleryItem(gallery, "Truck", 1, 2, 0);
        Add<GalleryArrows>(Go("GalleryArrows", gallery.transform), "rightArrow", Img("Right", gallery.transform), "leftArrow", Img("Left", gallery.transform));
        var model = Go("Model", gallery.transform);
        Add<RotateGallery>(model);
        Add<ConstantRotate>(model);

        var store = Go("StorePanel", canvas, 2000, active: false).transform;
        // The lambda reads InterfaceController.Instance only when the button is clicked, so it
        // works even though InterfaceController is added further down this method.
        Btn("Video", store, () => InterfaceController.Instance.ShowRewardedVideo(AdsManager.rewardType.coins, true));
        var rate = Go("RatePanel", canvas, 2000, active: false);
        Add<Rate>(rate);
        var continuePanel = Go("ContinuePanel", canvas, 2000, active: false).transform;
        var completed = Go("CompletedPanel", canvas, 2000, active: false).transform;
        var nextContainer = Go("NextContainer", completed);
        var resetContainer = Go("ResetContainer", completed);
        // The chained assignment sets both containers to zero scale; the three stars below also
        // start at zero scale, so none of them is visible until something scales them up.
        nextContainer.transform.localScale = resetContainer.transform.localScale = Vector3.zero;
        var stars = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            stars[i] = Img("Star" + i, completed).gameObject;
            stars[i].transform.localScale = Vector3.zero;
        }
        var exit = Go("CrossAdExitPanel", canvas, 2000, active: false).transform;
        var exitIcons = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            exitIcons[i] = Img("ExitIcon" + i, exit);
            Add<WebLauncher>(exitIcons[i].gameObject, "isCrossExit", true);
        }
        var interstitial = Img("CrossAdInterstitial", canvas, active: false);
        Add<WebLauncher>(interstitial.gameObject, "isCrossInters", true);
        // The fade image starts black and fully opaque.
        var fadeBlack = Img("FadeBlackBackground", canvas, 1, true);

        // LoadCrossadSystem is created first because InterfaceController takes it as its
        // crossAdManager field.
        var crossAd = Add<LoadCrossadSystem>(Go("CrossAd"), "splashIcons", splashIcons, "exitIcons", exitIcons, "interstitial", interstitial);
        // The field names are set exactly as written, including "SplashBackgroundg" and the others
        // ending in g. GamePlayBackgroundg takes an array of one image. Most of the buttons are
        // built inline here, so each is parented to its own panel as it is passed in.
        Add<InterfaceController>(Go("InterfaceController"),
            "ease1", DG.Tweening.Ease.OutBack, "ease2", DG.Tweening.Ease.InBack, "easeForce", 1f, "transitionTime", 0.5f,
            "centralPosition", central, "sidePosition", side, "crossAdManager", crossAd,
            "CrossAdSplashIcons", new[] { splashIcons[0].gameObject, splashIcons[1].gameObject, splashIcons[2].gameObject },
            "CrossAdExitIcons", exitIcons, "CrossAdInterstitial", interstitial, "CrossAdExitPanel", exit.gameObject,
            "CrossAdInterstitialClose", Btn("Close", interstitial.transform),
            "SplashBackgroundg", splashBackground, "GamePlayBackgroundg", new[] { playBackground },
            "GameOverBackgroundg", overBackground, "SoftBlackBackgroundg", softBlack, "FadeBlackBackgroundg", fadeBlack,
            "SplashPanel", splash.gameObject, "RatePanel", rate, "ContinuePanel", continuePanel.gameObject,
            "CompletedPanel", completed.gameObject, "CompletedPanelStars", stars, "GalleryPanel", gallery,
            "StorePanel", store.gameObject, "ChallengesPanel", challenges.gameObject,
            "ExitButton", Btn("Exit", splash), "RateButton", Btn("Rate", splash),
            "RateYesButton", Btn("RateYes", rate.transform), "RateNoButton", Btn("RateNo", rate.transform),
            "ContinueYesButton", Btn("ContinueYes", continuePanel), "ContinueNoButton", Btn("ContinueNo", continuePanel),
            "ContinueButtonRetry", Btn("Retry", continuePanel),
            "CompleteNextButton", Btn("Next", nextContainer.transform), "CompleteResetButton", Btn("Reset", resetContainer.transform),
            "CompleteNextButtonContainer", nextContainer, "CompleteResetButtonContainer", resetContainer,
            "OpenGalleryPanel", Btn("Gallery", splash), "CloseGalleryPanel", Btn("CloseGallery", gallery.transform),
            "OpenStorePanel", Btn("Store", splash), "CloseStorePanel", Btn("CloseStore", store),
            "OpenChallengesPanel", Btn("Challenges", splash), "CloseChallengesPanel", Btn("CloseChallenges", challenges),
            "ExitYesButton", Btn("ExitYes", exit), "ExitNoButton", Btn("ExitNo", exit),
            "CoinsPanel", coins, "CoinsText", coinsText);
    }

    static void GalleryItem(GameObject panel, string name, int type, int id, int price)
    {
        var image = Img(name, panel.transform);
        var button = Add<Button>(image.gameObject);
        var buy = Btn("Buy", image.transform);
        // The Select image starts at alpha 0. Clicking the item calls Select, and clicking its
        // child Buy button calls Buy.
        var item = Add<GalleryItem>(image.gameObject, "type", type, "id", id, "price", price, "Panel", panel,
            "_selectImage", Img("Select", image.transform, 0), "_unlockImage", Img("Lock", image.transform),
            "_priceImage", Img("PriceIcon", image.transform), "_priceText", Txt("Price", image.transform), "_buyButton", buy);
        button.onClick.AddListener(item.Select);
        buy.onClick.AddListener(item.Buy);
    }

    /// <summary>
    /// Each stop passed in must already carry an ActionTriggerer, since Ruta is built from
    /// GetComponent on each one. Stop() adds one, and the stops are built before this call runs.
    /// </summary>
    static LevelController Level(int level, Transform[] stops, GameObject[] arrows, GameObject dino = null)
    {
        var canvas = Go("LevelCanvas").transform;
        var complete = Img("Complete", canvas, active: false);
        var continuePanel = Go("ContinuePanel", canvas, active: false);
        var controller = Add<LevelController>(Go("LevelController"), "Level", level, "Dino", dino,
            "Ruta", System.Array.ConvertAll(stops, s => s.GetComponent<ActionTriggerer>()), "PointingArrow", arrows,
            "scoreText", Txt("Score", canvas, "0"), "counterText", Txt("Counter", canvas), "destroyImg", Img("DestroyImage", canvas),
            "completeImg", complete, "FadeImage", Img("Fade", canvas, 1, true), "playTimeBar", Img("TimeBar", canvas),
            "continuePanel", continuePanel);
        // These buttons are wired after the controller exists, because their listeners are methods
        // of that instance.
        Btn("Next", complete.transform, controller.NextLevel);
        Btn("Return", complete.transform, controller.Return);
        Btn("Watch", continuePanel.transform, controller.ShowVideo);
        Btn("Finish", continuePanel.transform, controller.Finish);
        return controller;
    }

    static Transform Stop(string name, float x, float z, int passengers)
    {
        var stop = Go(name, null, x, 0, z);
        // The trigger box is 12 wide, 4 high and 4 deep, centred on the stop.
        Add<BoxCollider>(stop, "isTrigger", true, "size", new Vector3(12, 4, 4));
        var waiting = new WaitingChar[passengers];
        for (int i = 0; i < passengers; i++)
        {
            // Passenger i stands 3 units to the side of the stop at local z = i, so two passengers
            // are at z 0 and 1; with zero passengers the array is empty.
            var passenger = Go("Passenger" + i, stop.transform, 3, 0, i);
            Add<Animation>(passenger);
            waiting[i] = Add<WaitingChar>(passenger, "speed", 2f, "distance", 0.5f);
        }
        Add<ActionTriggerer>(stop, "waitingChars", waiting);
        return stop.transform;
    }

    static GameObject Enemy(string name, bool pacifist, float x, float z, Vector3 from, Vector3 to)
    {
        var enemy = Go(name, null, x, 0, z);
        Add<Animation>(enemy);
        Add<BoxCollider>(Go("Body", enemy.transform, 0, 1), "size", new Vector3(1, 2, 1));
        // The waypoints are root objects, not children, so they stay put while the enemy walks
        // between them.
        var waypoints = new[] { Go(name + "Waypoint0", null, from.x, from.y, from.z).transform, Go(name + "Waypoint1", null, to.x, to.y, to.z).transform };
        Add<Character>(enemy, "pacifist", pacifist, "waypoints", waypoints, "speed", 2f, "rotSpeed", 5f);
        return enemy;
    }

    static GameObject[] Cameras(Transform parent, int count)
    {
        var cameras = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // Camera i sits at y = 4 + 3i and z = -10 + 4i, so with three cameras they are at
            // (0,4,-10), (0,7,-6) and (0,10,-2), and only camera 0 starts active.
            cameras[i] = Go("Camera" + i, parent, 0, 4 + 3 * i, -10 + 4 * i, i == 0);
            Add<Camera>(cameras[i]);
        }
        return cameras;
    }

    static GameObject Vehicle(string name, int id, float x, GameObject[] passengerPrefabs)
    {
        var car = Go(name, null, x, 0, 0);
        Add<Rigidbody>(car);
        Add<BoxCollider>(car, "size", new Vector3(2.5f, 3, 10));
        var wheels = new GameObject[4];
        for (int i = 0; i < 4; i++)
            wheels[i] = Go("Wheel" + i, car.transform, i % 2 == 0 ? -1 : 1, 0, i < 2 ? 3 : -3);
        var cameras = Cameras(car.transform, 3);
        Add<CameraController>(cameras[0]);
        var switcher = Btn("Brake", car.transform);
        var movement = Add<CarMovement>(car, "id", id, "MaxSpeed", 15f, "MinSpeed", -5f, "MaxRotSpeed", 30f,
            "Wheels", new[] { wheels[0], wheels[1] }, "AllWheels", wheels, "Cameras", cameras,
            "frontDoor", Go("FrontDoor", car.transform, 1.5f, 0, 4), "backDoor", Go("BackDoor", car.transform, 1.5f, 0, -3),
            "LookPos", Go("LookPos", car.transform, 4, 0, -3), "charPrefabs", passengerPrefabs,
            "throttleSprite", Art("throttle"), "brakeSprite", Art("brake"), "switcher", switcher.GetComponent<Image>(),
            "boostParticle", Go("BoostParticle", car.transform, active: false));
        // These two fields are set after the component is added, because their buttons' listeners
        // need the CarMovement instance.
        Host.Set(movement, "actionButton", Btn("Action", car.transform, movement.PlayAction));
        Host.Set(movement, "boostButton", Btn("Boost", car.transform, movement.Boost));
        switcher.onClick.AddListener(movement.SwitchBrake);
        Btn("Camera", car.transform, movement.SwitchCamera);
        Btn("Horn", car.transform, movement.Bocina);
        // The returned object is the vehicle's arrow, which the level passes on as one of the
        // PointingArrow entries.
        return Go("Arrow", car.transform, 0, 4);
    }

    static void Level0()
    {
        var prefabs = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The casts give the names PassengerA, PassengerB and PassengerC; the prefabs start
            // inactive.
            prefabs[i] = Go("Passenger" + (char)('A' + i), active: false);
            Add<Animation>(prefabs[i]);
            Add<WaitingChar>(prefabs[i], "speed", 1f, "distance", 1f);
        }
        // The vehicle ids 0 and 2, with the shooter's id 1, match the gallery ids of Bus, Shooter
        // and Truck.
        var busArrow = Vehicle("Bus", 0, 50, prefabs);
        var truckArrow = Vehicle("Truck", 2, 56, prefabs);

        var projectile = Go("Projectile", active: false);
        Add<Rigidbody>(projectile);
        Add<BoxCollider>(projectile, "size", new Vector3(0.2f, 0.2f, 0.2f));
        Add<Projectile>(projectile, "Com", Go("Com", projectile.transform));
        var shooter = Go("Shooter");
        var pool = Add<ProjectilesPool>(Go("Pool", shooter.transform), "projectilePrefab", projectile);
        var scope = Go("Scope", shooter.transform, active: false);
        var shoter = Add<ProjectileShoter>(shooter, "id", 1, "pool", pool, "fireForce", 25f, "fireRate", 0.5f,
            "shootPos", Go("ShootPos", shooter.transform, 0, 1.5f, 1).transform, "shootPosAim", Go("ShootPosAim", shooter.transform, 0, 1.6f, 1).transform,
            "Sniper", Add<MeshRenderer>(Go("Sniper", shooter.transform)), "Mirilla", scope, "MirillaCanvas", Go("Crosshair", shooter.transform),
            "fireParticle", Add<ParticleSystem>(Go("Muzzle", shooter.transform, 0, 1.5f, 1)),
            "camera", Add<Camera>(Go("ShooterCamera", shooter.transform, 0, 1.7f)));
        Btn("Shoot", shooter.transform, shoter.Shoot);
        Btn("Aim", shooter.transform, shoter.Aim);
        var shooterArrow = Go("Arrow", shooter.transform, 0, 3);

        Enemy("Enemy", false, 0, 16, new Vector3(0, 0, 4), new Vector3(0, 0, 20));
        // The arrows are listed as bus, shooter and truck, which is the order of the ids 0, 1 and
        // 2.
        var level = Level(0, new[] { Stop("Stop1", 53, 20, 2), Stop("Stop2", 53, 40, 2) }, new[] { busArrow, shooterArrow, truckArrow });
        // RedImage is created only after the level exists, because it goes on the level canvas,
        // reached as the parent of continuePanel. It starts at alpha 0.
        Host.Set(shoter, "RedImage", Img("RedImage", level.continuePanel.transform.parent, 0));
    }

    static void Level1()
    {
        var dino = Go("Dino");
        Add<Animator>(dino);
        Add<Rigidbody>(dino);
        Add<BoxCollider>(dino, "size", new Vector3(2, 3, 4));
        var movement = Add<DinoMovement>(dino, "MaxSpeed", 10f, "MinSpeed", -3f, "MaxRotSpeed", 30f, "Cameras", Cameras(dino.transform, 2));
        Btn("Attack", dino.transform, movement.Ataque);
        Btn("Camera", dino.transform, movement.SwitchCamera);
        // All three arrows sit at the same spot above the dino.
        var arrows = new[] { Go("Arrow0", dino.transform, 0, 4), Go("Arrow1", dino.transform, 0, 4), Go("Arrow2", dino.transform, 0, 4) };
        // The one stop has no passengers, so its action has no one to send.
        Level(1, new[] { Stop("Stop1", 0, 30, 0) }, arrows, dino);
        Enemy("Person", true, 4, 14, new Vector3(4, 0, 4), new Vector3(4, 0, 20));
        var trozo = Go("Trozo", null, -5, 0, 10);
        trozo.tag = "Trozo";
        Add<Trozo>(trozo, "particles", new[] { Go("Dust", trozo.transform, active: false), Go("Sparks", trozo.transform, active: false) });
    }
}
