// The game's scenes as Unity's scene files hold them, with blank placeholders for art.
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Engine.Load clears the old objects, calls the scene method, then sends Awake and Start, so
    /// the builders below only set fields.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["Home"] = Home;
        Engine.scenes["Game"] = Game;
    }

    /// <summary>
    /// Position is set before the parent, and the parent setter keeps world position, so x and y
    /// are world coordinates. For example, Destroyer Effect at (2, 2) under Destroyer at (2, 2)
    /// ends with local offset (0, 0).
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        g.transform.parent = parent;
        return g;
    }

    static T Add<T>(string name, float x = 0, float y = 0, Transform parent = null) where T : Component, new()
        => Obj(name, x, y, parent).AddComponent<T>();

    static Animator Anim(Component c) => c.gameObject.AddComponent<Animator>();

    /// <summary>
    /// Both scenes share these. Their Awake methods set Transition.main and Purchaser.main, and
    /// GameController aims through this camera.
    /// </summary>
    static void Common()
    {
        Add<Camera>("Main Camera");
        var transition = Add<Transition>("Transition");
        transition.animator = Anim(transition);
        Add<Purchaser>("Purchaser");
    }

    static void Home()
    {
        Common();
        var background = Add<Background>("Background");
        // Prefab takes the building out of the active objects, so only copies made by Instantiate
        // appear.
        background.building = Engine.Prefab(Obj("Building"));
        background.buildingHeight = 2;
        background.depthMultiplier = 1;
        background.movement = 0.15f;

        var play = Add<GotoScene>("Play");
        play.sceneName = "Game";
        play.useSceneTransition = true;
        play.gameObject.AddComponent<Layout>().square = new Vector2(0.5f, 0.25f);

        Add<RankingButton>("Ranking", -2, -4);
        var ranking = Add<RankingController>("Ranking Panel");
        ranking.animator = Anim(ranking);
        Add<RankingCloseButton>("Ranking Close", 2, 4, ranking.transform);

        Add<HomeSettingsButton>("Settings", 2, -4);
        var settings = Add<HomeSettingsController>("Home Settings");
        settings.animator = Anim(settings);
        var removeAds = Add<RemoveAdsButton>("Remove Ads", -1, 0, settings.transform);
        removeAds.homeSettings = settings;
        // The links run both ways: the button holds the panel, and the panel holds the button's
        // GameObject.
        settings.adsButton = removeAds.gameObject;
        settings.rateButton = Obj("Rate", 1, 0, settings.transform).transform;
        Add<HomeSettingsClose>("Settings Close", 2, 4, settings.transform);
    }

    /// <summary>
    /// Each block gets a child TextMesh at the same point, which Block.Start and Block.Proceed fill
    /// with hp.
    /// </summary>
    static T Block<T>(string name, float x, float y, Transform parent) where T : Block, new()
    {
        var block = Add<T>(name, x, y, parent);
        block.hpText = Add<TextMesh>(name + " HP", x, y, block.transform);
        return block;
    }

    static void Game()
    {
        Common();
        var map = Add<MapGenerator>("MapGenerator");
        map.size = 1;
        map.length = 5;
        map.startPoint = new Vector2(-2.5f, 0);
        map.blockHP = 2;
        map.effectContainer = Obj("Effects").transform;
        // The template has no parent and is then taken out of the scene, so its Start never runs
        // and only copies of it act.
        map.block = Engine.Prefab(Block<Block>("Block", 0, 0, null).gameObject);

        var healing = Obj("Healing");
        Add<TextMesh>("Healing Text", 0, 0, healing.transform);
        var death = Obj("Second Death");
        Add<SpriteRenderer>("Piece", 0, 0, death.transform);
        var jokerEffect = Engine.Prefab(Obj("Joker Effect"));
        // Instantiate copies the tag, so every Joker Effect copy carries it.
        jokerEffect.tag = "Joker Effect";
        // Each Prefab call removes the object with everything under it at that moment, so the
        // children are added first.
        Engine.Prefab(healing);
        Engine.Prefab(death);

        // hp is set because Block defaults to -1, and Hit changes nothing while hp is at or below
        // zero.
        Block<Block>("Block 1", -2, 3, map.transform).hp = 2;
        Block<Block>("Block 2", 0, 0, map.transform).hp = 2;
        var joker = Block<Joker>("Joker", -1, 3, map.transform);
        joker.healing = healing;
        joker.secondDeathAnimation = death;
        joker.jokerEffect = jokerEffect;
        var destroyer = Block<Destroyer>("Destroyer", 2, 2, map.transform);
        destroyer.healing = healing;
        destroyer.secondDeathAnimation = death;
        destroyer.deathColor = new Color(1, 0, 0);
        destroyer.effect = Anim(Obj("Destroyer Effect", 2, 2, destroyer.transform).transform);
        var minion = Block<EndlessMinion>("Endless Minion", -2, 1, map.transform);
        minion.hp = 2;
        minion.healing = healing;
        var major = Block<Major>("Major", 2, 1, map.transform);
        major.healing = healing;
        major.secondDeathAnimation = death;
        major.majorEffect = Engine.Prefab(Obj("Major Effect"));

        var game = Add<GameController>("GameController", 0, -4);
        game.bullet = Add<Bullet>("Bullet");
        game.bullet.speed = 10;
        // The Rigidbody2D is added to the prefab itself, so each bullet GameController clones has
        // one for Bullet.Fire to set.
        Engine.Prefab(game.bullet.gameObject).AddComponent<Rigidbody2D>();
        // A bullet destroys itself on touching this tag. That empties GameController's children
        // and ends the turn.
        Obj("Floor", 0, -5).tag = "Floor";

        Add<SettingButton>("Setting", 2.5f, 4.5f);
        var settings = Add<SettingsController>("Settings Panel");
        settings.animator = Anim(settings);
        var slider = Add<SliderController>("Sound Slider", 0, -1, settings.transform);
        slider.range = 1;
        slider.prefs = "sound";
        slider.defaultValue = 0.5f;
        var cursor = Add<SliderControl>("Sound Cursor", 0, -1, slider.transform);
        cursor.controller = slider;
        slider.cursor = cursor.transform;
        var audio = Add<AudioController>("Block Die");
        // AudioController.Awake finds this source with GetComponent, and its Update copies the
        // slider's value into the volume each frame.
        audio.gameObject.AddComponent<AudioSource>();
        audio.sound = slider;
        // Each purchase button gets only the controller of the panel it sits in; its other panel
        // fields stay unset.
        Add<RemoveAdsButton>("Settings Remove Ads", -1, -2, settings.transform).settings = settings;
        Add<RestorePurchaseButton>("Settings Restore", 1, -2, settings.transform).settings = settings;
        var levelUp = Add<LevelUpController>("Level Up Panel");
        Add<RemoveAdsButton>("Level Up Remove Ads", -1, -3, levelUp.transform).levelUp = levelUp;
        Add<RestorePurchaseButton>("Level Up Restore", 1, -3, levelUp.transform).levelUp = levelUp;

        Add<RestartButton>("Restart", -2.5f, 4.5f);
        var restart = Add<RestartController>("Restart Dialog");
        restart.animator = Anim(restart);
        Add<RestartSelect>("Restart Yes", -1, 0, restart.transform).isYes = true;
        Add<RestartSelect>("Restart No", 1, 0, restart.transform);

        var review = Add<ReviewController>("Review");
        // ReviewController.Start shows this root only on every third start, and the buttons sit
        // under it so they hide with it.
        review.root = Obj("Review Dialog", 0, 0, review.transform);
        Add<ReviewControllerButton>("Review Yes", -1, 0, review.root.transform).isYes = true;
        Add<ReviewControllerButton>("Review No", 1, 0, review.root.transform);

        var guide = Add<GuideController>("Guide");
        guide.root = Obj("Guide Root", 0, 0, guide.transform);
        // The guide starts hidden; objects under an inactive root get no Start or Update until it
        // is shown.
        guide.root.SetActive(false);
        Add<GuideClose>("Guide Close", 0, -2, guide.root.transform).controller = guide;
        guide.shareToPlay = Obj("Share To Play", 0, 0, guide.transform);
        Add<ShareToPlay>("Share", -1, -1, guide.shareToPlay.transform);
        Add<PurchaseSupport>("Support", 1, -1, guide.shareToPlay.transform);

        Add<GotoScene>("Home", 0, 4.5f).sceneName = "Home";
    }
}
