// The scenes of the game, built in code as their scene files would hold them, with the inspector
// values set here. Each is built under an inactive root that is then switched on, so that every
// object exists before the first Awake. Widgets that a component only shows (labels, sprites,
// panels) are made for it from its public fields.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Holder for the prefabs of the scene being built; each Build replaces it, so Menu and
    /// Gameplay put their prefabs under the current scene's holder.
    /// </summary>
    static GameObject prefabs;

    public static void Register()
    {
        // Each name maps to a builder that runs when that scene is loaded; gameplay and tutorial
        // share one builder and differ only in the flag they pass.
        Host.RegisterScene("splash", () => Build(Splash));
        Host.RegisterScene("menu", () => Build(Menu));
        Host.RegisterScene("gameplay", () => Build(root => Gameplay(root, false)));
        Host.RegisterScene("tutorial", () => Build(root => Gameplay(root, true)));
    }

    static void Build(System.Action<GameObject> content)
    {
        GameObject root = new GameObject("Scene");
        root.SetActive(false);
        // Prefabs stay under an inactive holder: they get no messages, and their copies do.
        prefabs = Obj("Prefabs", root);
        prefabs.SetActive(false);
        // Common runs before the scene's own content, so every scene holds the shared objects
        // first, and a depth-first search such as Commands.Find reaches them before the scene's
        // own objects.
        Common(root);
        content(root);
        // Activating the root switches on every descendant active in itself; the Prefabs holder
        // and objects made by Hidden stay off.
        root.SetActive(true);
    }

    static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps local values, so the coordinates set next are relative to the
        // parent; z is set to 0 for every object made here.
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static UILabel Label(GameObject parent, string name)
    {
        return Obj(name, parent).AddComponent<UILabel>();
    }

    static GameObject Hidden(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        // It stays switched off when the root is activated, so it and its whole subtree start
        // hidden.
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Gives each empty public widget field of the component a child of that name.
    /// </summary>
    static void Fill(Component c)
    {
        // Only public instance fields declared on the component's own class are filled; inherited
        // fields are left alone.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            // A field the builder has already set keeps its value, so hand-made children must be
            // assigned before Fill runs, as the shop and menu builders do.
            if (f.GetValue(c) != null)
            {
                continue;
            }
            if (f.FieldType == typeof(GameObject))
            {
                f.SetValue(c, Obj(f.Name, c.gameObject));
            }
            else if (f.FieldType == typeof(Transform))
            {
                f.SetValue(c, Obj(f.Name, c.gameObject).transform);
            }
            else if (f.FieldType == typeof(UILabel) || f.FieldType == typeof(UISprite) || f.FieldType == typeof(BoxCollider))
            {
                // Fields of any other type, such as ints, arrays or UISlider, are left null here.
                f.SetValue(c, Obj(f.Name, c.gameObject).AddComponent(f.FieldType));
            }
        }
    }

    /// <summary>
    /// Sets a private [SerializeField] value, as the inspector does.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        // The field is looked up on the object's runtime type; a misspelt name finds no field and
        // the SetValue call throws.
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }

    static void Common(GameObject root)
    {
        GameData data = Obj("GameData", root).AddComponent<GameData>();
        data.LanguageList = new[] { "English", "Русский", "Tiếng Việt" };
        data.ControlList = new[] { "Joystick", "Buttons" };
        // One mission whose stages are reached at counts 1, 3 and 5; a saved count of 4 gives
        // stage 2 in DailyMissionItemData.getStage.
        data.dailymissions = new List<DailyMissionItemData>
        {
            new DailyMissionItemData { id = (int)DAILY_MISSION.BUY_COINS, targets = new[] { 1, 3, 5 } }
        };
        Obj("GameConfig", root).AddComponent<GameConfig>();

        GameMusicPlayer music = Obj("GameMusicPlayer", root).AddComponent<GameMusicPlayer>();
        music.music = Obj("Music", music.gameObject).AddComponent<AudioSource>();
        music.sound = Obj("Sound", music.gameObject).AddComponent<AudioSource>();
        // Each clip gets a name, and that name is what `show` prints for an AudioSource playing
        // it.
        music.musicClips = new[] { new AudioClip("menu theme"), new AudioClip("battle theme") };
        music.coinClip = new AudioClip("coins");
        music.buyBoosterClip = new AudioClip("buy booster");
        music.dailyBonusClip = new AudioClip("daily bonus");
        music.unlockClip = new AudioClip("unlock");

        Obj("ShowAdmob", root).AddComponent<ShowAdmob>();
        Obj("SDKManager", root).AddComponent<SDKManager>();
        Obj("PurchaseInappHandler", root).AddComponent<PurchaseInappHandler>();
        GameObject ads = Obj("ButtonAD", root);
        ads.AddComponent<ButtonAD>();
        // ButtonCallBack shares its object with ButtonAD.
        ButtonCallBack callBack = ads.AddComponent<ButtonCallBack>();

        ShopAllUI shops = Obj("ShopAll", root).AddComponent<ShopAllUI>();
        shops.coinUI = CoinShop(shops.gameObject);
        // The callback gets the very array held by the coin shop, so the coin shop must be built
        // before this line; a change to an array element is seen by both.
        callBack.shopCoinItems = shops.coinUI.items;
        shops.boosterUI = BoosterShop(shops.gameObject);
        shops.heroesUI = HeroShop(shops.gameObject);
        shops.saleOffUI = Obj("SaleOff", shops.gameObject).AddComponent<SaleOffUI>();
        // The sale panel starts hidden under its SaleOff object.
        shops.saleOffUI.panel = Hidden("SaleOffPanel", shops.saleOffUI.gameObject);
    }

    static ShopCoinUI CoinShop(GameObject parent)
    {
        ShopCoinUI ui = Obj("ShopCoin", parent).AddComponent<ShopCoinUI>();
        ui.coinshow = Obj("CoinShow", ui.gameObject);
        // coinshow holds the object and coinShow its CoinShowUI component; both fields point into
        // the same object.
        ui.coinShow = ui.coinshow.AddComponent<CoinShowUI>();
        ui.coinShow.lbCoin = Label(ui.coinshow, "lbCoin");
        ui.shopDialog = Hidden("CoinDialog", ui.gameObject);
        // Five items, placed 200 apart along x inside the hidden coin dialog, so none shows until
        // the dialog does.
        ui.items = new ShopCoinItem[5];
        for (int i = 0; i < ui.items.Length; i++)
        {
            ShopCoinItem item = Obj("CoinItem" + i, ui.shopDialog, i * 200).AddComponent<ShopCoinItem>();
            item.id = i;
            item.scUI = ui;
            // FullTimes runs from 2 for item 0 up to 6 for item 4.
            item.FullTimes = i + 2;
            // Each badge is a hidden object holding one label, assigned before Fill so Fill leaves
            // it as built here.
            Label(item.mostpopular = Hidden("mostpopular", item.gameObject), "lbMostPopular");
            Label(item.bestseller = Hidden("bestseller", item.gameObject), "lbBestSeller");
            Fill(item);
            ui.items[i] = item;
        }
        // Fill on the shop comes last, after the fields set above, so it only adds children for
        // fields still empty.
        Fill(ui);
        return ui;
    }

    static ShopBoosterUI BoosterShop(GameObject parent)
    {
        ShopBoosterUI ui = Obj("ShopBooster", parent).AddComponent<ShopBoosterUI>();
        ui.shopBooster = Hidden("BoosterPanel", ui.gameObject);
        // The booster panel starts both inactive and with alpha 0.
        ui.shopBooster.AddComponent<UIPanel>().alpha = 0;
        ui.healItem = Booster(ui.shopBooster, "HealItem");
        ui.shieldItem = Booster(ui.shopBooster, "ShieldItem");
        ui.killItem = Booster(ui.shopBooster, "KillItem");
        ui.weaponItem = Booster(ui.shopBooster, "WeaponItem");
        ui.lbDesc = Label(ui.shopBooster, "lbDesc");
        ui.lbBack = Label(ui.shopBooster, "lbBack");
        return ui;
    }

    static BoosterItem Booster(GameObject parent, string name)
    {
        BoosterItem item = Obj(name, parent).AddComponent<BoosterItem>();
        item.selector = Hidden("selector", item.gameObject);
        Fill(item);
        return item;
    }

    static ShopHeroesUI HeroShop(GameObject parent)
    {
        ShopHeroesUI ui = Hidden("ShopHeroes", parent).AddComponent<ShopHeroesUI>();
        // groupSpine gets eight children, Spine0 to Spine7; the hero buttons are eight sprites 100
        // apart along x, and the array keeps their transforms.
        ui.groupSpine = Obj("groupSpine", ui.gameObject).transform;
        ui.groupHeroButton = new Transform[8];
        for (int i = 0; i < 8; i++)
        {
            Obj("Spine" + i, ui.groupSpine.gameObject);
            ui.groupHeroButton[i] = Obj("HeroButton" + i, ui.gameObject, i * 100).AddComponent<UISprite>().transform;
        }
        ui.lbOldPrice = Label(Obj("OldPrice", ui.gameObject), "lbOldPrice");
        // lbPercent is created under lbOldPrice's parent, the OldPrice object, so the two labels
        // are siblings.
        ui.lbPercent = Label(ui.lbOldPrice.transform.parent.gameObject, "lbPercent");
        ui.groupBuy = Obj("groupBuy", ui.gameObject);
        ui.buttonInapp = Obj("buttonInapp", ui.groupBuy);
        ui.buttonVideo = Obj("buttonVideo", ui.groupBuy);
        ui.buttonRestore = Obj("buttonRestore", ui.groupBuy);
        ui.lbPriceCoin = Label(ui.groupBuy, "lbPriceCoin");
        ui.lbPriceInapp = Label(ui.buttonInapp, "lbPriceInapp");
        ui.lbPriceVideo = Label(ui.buttonVideo, "lbPriceVideo");
        ui.groupUpgrade = Obj("groupUpgrade", ui.gameObject);
        ui.healthUpObject = Obj("healthUpObject", ui.groupUpgrade);
        ui.damageUpObject = Obj("damageUpObject", ui.groupUpgrade);
        ui.lbUpHealth = Label(ui.healthUpObject, "lbUpHealth");
        ui.lbUpDamage = Label(ui.damageUpObject, "lbUpDamage");
        Fill(ui);
        return ui;
    }

    static void Splash(GameObject root)
    {
        LoadScence load = Obj("Splash", root).AddComponent<LoadScence>();
        // WaitTime and ScenceName are private serialized fields, so they are set by name through
        // Set.
        Set(load, "WaitTime", 1f);
        Set(load, "ScenceName", "menu");
    }

    static void Menu(GameObject root)
    {
        MenuUI menu = Obj("Menu", root).AddComponent<MenuUI>();
        menu.menuPanel = Obj("MenuPanel", menu.gameObject);
        menu.currLevel = Label(menu.menuPanel, "currLevel");
        menu.bestEndless = Label(menu.menuPanel, "bestEndless");
        menu.mVisual = Hidden("mVisual", menu.gameObject);

        menu.dailyBonusPanel = Hidden("DailyBonusPanel", menu.gameObject);
        // Five amounts, matched by index to the five DailyItem objects Day1 to Day5 placed 100
        // apart along x.
        menu.listDailyAmount = new[] { 100, 200, 300, 500, 1000 };
        menu.listDailyItem = new DailyItem[5];
        for (int i = 0; i < 5; i++)
        {
            DailyItem day = Obj("Day" + (i + 1), menu.dailyBonusPanel, i * 100).AddComponent<DailyItem>();
            day.collected = Hidden("collected", day.gameObject);
            day.current = Hidden("current", day.gameObject);
            Fill(day);
            menu.listDailyItem[i] = day;
        }
        menu.collectButton = Obj("CollectButton", menu.dailyBonusPanel);

        menu.optionsPanel = Hidden("OptionsPanel", menu.gameObject);
        menu.lbLanguage = Label(menu.optionsPanel, "lbLanguage");
        menu.lbControl = Label(menu.optionsPanel, "lbControl");
        menu.slideSound = Obj("SoundSlider", menu.optionsPanel).AddComponent<UISlider>();
        // Each slider's change list gets the menu method for its setting, as wiring in the
        // inspector would.
        EventDelegate.Add(menu.slideSound.onChange, menu.UpdateSound);
        menu.slideMusic = Obj("MusicSlider", menu.optionsPanel).AddComponent<UISlider>();
        EventDelegate.Add(menu.slideMusic.onChange, menu.UpdateMusic);
        // onoroff is a bare transform with no component of its own.
        menu.onoroff = Obj("ParticlesToggle", menu.optionsPanel).transform;

        menu.selectLevelsPanel = Hidden("SelectLevelsPanel", menu.gameObject);
        menu.worldsPanel = Obj("WorldsPanel", menu.selectLevelsPanel);
        menu.worldScrollView = Obj("WorldScroll", menu.worldsPanel).AddComponent<UIScrollView>();
        menu.gridWorlds = Obj("Worlds", menu.worldScrollView.gameObject).AddComponent<UIGrid>();
        // The centerer sits on the same object as the worlds grid.
        menu.centerer = menu.gridWorlds.gameObject.AddComponent<UICenterOnChild>();
        menu.lbWorldName = Label(menu.selectLevelsPanel, "lbWorldName");
        menu.lbSelect = Label(menu.selectLevelsPanel, "lbSelect");
        menu.levelsPanel = Hidden("LevelsPanel", menu.selectLevelsPanel);
        menu.gridLevels = Obj("Levels", menu.levelsPanel).AddComponent<UIGrid>();

        // The menu keeps this WorldItem and the LevelItem below as templates; both live under this
        // build's Prefabs holder.
        WorldItem world = Obj("WorldItem", prefabs).AddComponent<WorldItem>();
        world.lockObject = Obj("lock", world.gameObject);
        world.lbPrice = Label(world.lockObject, "lbPrice");
        Fill(world);
        menu.worldItemPrefab = world;
        LevelItem level = Obj("LevelItem", prefabs).AddComponent<LevelItem>();
        // The three stars are kept in order, star1 first.
        level.starObjects = new[] { Obj("star1", level.gameObject), Obj("star2", level.gameObject), Obj("star3", level.gameObject) };
        Fill(level);
        menu.levelItemPrefab = level;

        menu.mmLang = Obj("MenuLanguage", menu.gameObject).AddComponent<MenuMultiLanguage>();
        Fill(menu.mmLang);

        LuckySpinUI spin = Obj("LuckySpin", root).AddComponent<LuckySpinUI>();
        spin.prizes = new[] { 100, 200, 500, 1000 };
        Fill(spin);
        LifeShowAD life = Obj("LifeShowAD", root).AddComponent<LifeShowAD>();
        life.m_type = LifeType.START;
        life.m_ADIndex = 1;
        Obj("Banner", root).AddComponent<BannerController>();
    }

    static void Gameplay(GameObject root, bool tutorial)
    {
        GameplayController gameplay = Obj("Gameplay", root).AddComponent<GameplayController>();
        gameplay.tutorial = tutorial;
        gameplay.ingameUI = Obj("IngameUI", root).AddComponent<IngameUIController>();
        Fill(gameplay.ingameUI);
        PanelContinueEndless panel = Obj("ContinuePanel", root).AddComponent<PanelContinueEndless>();
        panel.panel = Hidden("ContinueDialog", panel.gameObject);
        panel.lbTime = Label(panel.panel, "lbTimeLeft");
        HeroHelpUI help = Obj("HeroHelp", root).AddComponent<HeroHelpUI>();
        help.panel = Obj("HelpPanel", help.gameObject);

        // The shake moves the rig and the camera inside it follows the players.
        GameObject rig = Obj("CameraRig", root);
        // This is the global CameraShake; the ShakeRig below carries the separate
        // mycamshake.CameraShake.
        rig.AddComponent<CameraShake>();
        GameObject cam = Obj("MainCamera", rig);
        // The camera stands 10 units back along z from the objects built at z 0; the MainCamera
        // tag is what Unity's Camera.main lookup uses.
        cam.transform.position = new Vector3(0, 0, -10);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>().orthographicSize = 40;
        cam.AddComponent<CameraFollow>().allowFollow = true;
        // The shake's home is where the scene puts it, away from the origin.
        Obj("ShakeRig", root, 0, 5).AddComponent<mycamshake.CameraShake>().tweenTime = 0.2f;

        MapPrefab map = Obj("Map", root).AddComponent<MapPrefab>();
        // The curve runs linearly from (0, 0) to (1, 1).
        map.curve = AnimationCurve.Linear(0, 0, 1, 1);
        // The ground at y -10 gets a sprite and a BoxCollider but no Rigidbody; dat and quad51
        // below get sprites only.
        Obj("ground", map.gameObject, 0, -10).AddComponent<SpriteRenderer>().gameObject.AddComponent<BoxCollider>();
        Obj("dat", map.gameObject, 0, -12).AddComponent<SpriteRenderer>();
        Obj("quad51", map.gameObject, 0, -14).AddComponent<SpriteRenderer>();
        // One player spawn at x -10, two bot spawns at x 10 and 20, and one weapon spawn at (0,
        // 5).
        map.playerSpawnPosition = new List<Transform> { Obj("player spawn", map.gameObject, -10, 0).transform };
        map.botSpawnPosition = new List<Transform> { Obj("bot spawn", map.gameObject, 10, 0).transform, Obj("bot spawn 2", map.gameObject, 20, 0).transform };
        map.weaponsSpawnPosition = new List<Transform> { Obj("weapon spawn", map.gameObject, 0, 5).transform };
        SupplyBox box = Body(Obj("SupplyBox", map.gameObject, 0, -6)).AddComponent<SupplyBox>();
        // The box's content is a body prefab kept under the inactive Prefabs holder.
        box.content = Body(Obj("WeaponDrop", prefabs));
        Body(Obj("Bomb", map.gameObject, 5, -8)).AddComponent<Bomb>();

        GameObject effect = Obj("HitEffect", prefabs);
        effect.AddComponent<Light>().intensity = 2;
        effect.AddComponent<PixelArsenal.PixelArsenalLightFade>();
        effect.AddComponent<PixelArsenal.PixelArsenalRotation>().rotateVector = new Vector3(0, 0, 90);
        // The copy is made before CameraShakeCaller is added, so the scene's "Effect" lacks it
        // while the HitEffect prefab given to the bullets has it; the copy sits under the root and
        // switches on with the scene.
        Object.Instantiate(effect, root.transform).name = "Effect";
        // What the bullets leave where they land shakes the camera.
        effect.AddComponent<CameraShakeCaller>();

        Bullet plain = Shot("Bullet", BULLET_TYPE.NORMAL, effect);
        // The freeze bullet keeps the NORMAL type and differs from the plain one only in
        // freezeEffect and its Ice body prefab.
        Bullet freeze = Shot("FreezeBullet", BULLET_TYPE.NORMAL, effect);
        freeze.freezeEffect = true;
        freeze.freezeObject = Body(Obj("Ice", prefabs));
        Bullet rocket = Shot("Rocket", BULLET_TYPE.ROCKET, effect);
        // The rocket's explosion is itself a TRIGGER bullet prefab with aliveTime 1, a trigger
        // collider and its own CameraShakeCaller.
        rocket.explode = Shot("Explosion", BULLET_TYPE.TRIGGER, effect);
        rocket.explode.aliveTime = 1;
        rocket.explode.GetComponent<BoxCollider>().isTrigger = true;
        rocket.explode.gameObject.AddComponent<CameraShakeCaller>();
        Bullet fire = Shot("FireBullet", BULLET_TYPE.FIRE, effect);
        fire.GetComponent<BoxCollider>().isTrigger = true;

        // Player has allyFlag 0 at x -10 and Bot allyFlag 1 at x 10; both start holding a gun of
        // plain bullets.
        Stickman player = MakeStickman(root, "Player", 0, -10, plain);
        MakeStickman(root, "Bot", 1, 10, plain);
        // The other kinds of shot have guns of their own in the player's hand.
        GameObject hand = player.transform.Find("PlayerHand").gameObject;
        Gun(hand, "FreezeGun", freeze);
        Gun(hand, "RocketGun", rocket);
        Gun(hand, "FireGun", fire);
        Canvas2DirectionJoystick joystick = Obj("Joystick", root, -300, -200).AddComponent<Canvas2DirectionJoystick>();
        // The background image is on the joystick object itself and the button on its child.
        joystick.joyBackground = joystick.gameObject.AddComponent<Image>();
        joystick.joyButton = Obj("JoyButton", joystick.gameObject).AddComponent<Image>();
        joystick.length = 100;
        // Only the player's movement gets the joystick; the bot's is left without one here.
        player.GetComponent<StickmanMovement>().joystick = joystick;

        if (tutorial)
        {
            GameObject hint = Obj("JoystickHint", joystick.gameObject);
            // The hint's TweenPosition is added switched off.
            hint.AddComponent<TweenPosition>().enabled = false;
            hint.AddComponent<MoveRepeat>().side = 1;
        }
    }

    static GameObject Body(GameObject go)
    {
        // Every body starts with drag 2; Shot sets its bullets back to 0 afterwards.
        go.AddComponent<Rigidbody>().drag = 2;
        go.AddComponent<BoxCollider>();
        return go;
    }

    /// <summary>
    /// A bullet prefab; the gun that fires a copy gives it its shooter, target and damage.
    /// </summary>
    static Bullet Shot(string name, BULLET_TYPE type, GameObject effect)
    {
        // The bullet prefab is a Body under Prefabs; its Rigidbody's drag is then set to 0, so
        // nothing slows a shot's flight through linear drag.
        GameObject go = Body(Obj(name, prefabs));
        Bullet bullet = go.AddComponent<Bullet>();
        bullet.type = type;
        bullet.rBody = go.GetComponent<Rigidbody>();
        bullet.rBody.drag = 0;
        bullet.noEffect = effect;
        return bullet;
    }

    static Weapon Gun(GameObject hand, string name, Bullet bullet)
    {
        // Each gun sits one unit right of its hand with damage 30.
        Weapon gun = Obj(name, hand, 1, 0).AddComponent<Weapon>();
        gun.bullet = bullet;
        gun.damage = 30;
        return gun;
    }

    /// <summary>
    /// A ragdoll: hip, neck, legs and knees, each animated limb a "Stickman"-tagged part, and a hand
    /// holding a gun that aims.
    /// </summary>
    static Stickman MakeStickman(GameObject root, string name, int allyFlag, float x, Bullet bullet)
    {
        GameObject go = Obj(name, root, x, 0);
        PartAnimationController anim = go.AddComponent<PartAnimationController>();
        // Limbs in local units: hip (0, 0), neck (0, 2), legs (±0.5, -1), knees (±0.5, -2); hip
        // and neck point up, legs and knees down.
        anim.hip = Limb(go, name + "Hip", 0, 0, Vector3.up);
        anim.neck = Limb(go, name + "Neck", 0, 2, Vector3.up);
        anim.rightleg = Limb(go, name + "RightLeg", 0.5f, -1, Vector3.down);
        anim.rightknee = Limb(go, name + "RightKnee", 0.5f, -2, Vector3.down);
        anim.leftleg = Limb(go, name + "LeftLeg", -0.5f, -1, Vector3.down);
        anim.leftknee = Limb(go, name + "LeftKnee", -0.5f, -2, Vector3.down);
        go.AddComponent<StickmanMovement>();
        Stickman stickman = go.AddComponent<Stickman>();
        stickman.allyFlag = allyFlag;
        // The Stickman's hip is the same transform the animation controller uses for its hip limb.
        stickman.hip = anim.hip.transform;

        // The hand sits at (0.5, 1), and its name is what Gameplay looks up as "PlayerHand".
        GameObject hand = Obj(name + "Hand", go, 0.5f, 1);
        hand.AddComponent<StickmanHolder>().CurrentWeapon = Gun(hand, name + "Gun", bullet);
        AimTarget aim = hand.AddComponent<AimTarget>();
        aim.startPosition = hand.transform;
        // The muzzle is one unit right of the hand, at the same spot as the gun.
        aim.endPosition = Obj("muzzle", hand, 1, 0).transform;
        // The aim pulls with force 1 against the limbs' 10; both damp angular motion by 5.
        aim.force = 1;
        aim.dampenAngularForce = 5;
        return stickman;
    }

    static PartAnimation Limb(GameObject stickman, string name, float x, float y, Vector3 direction)
    {
        GameObject go = Body(Obj(name, stickman, x, y));
        // Every limb carries the Stickman tag; the hand and the stickman's own object do not.
        go.tag = "Stickman";
        go.AddComponent<StickmanPart>();
        PartAnimation part = go.AddComponent<PartAnimation>();
        part.startPosition = go.transform;
        // The end point is one unit from the limb along the direction; only its x and y are used.
        part.directionPosition = Obj("end", go, direction.x, direction.y).transform;
        part.force = 10;
        part.dampenAngularForce = 5;
        return part;
    }
}
