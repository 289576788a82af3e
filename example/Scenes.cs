// The host's part: builds the menu and level scenes from the game's scripts, with the values a
// designer sets in the Inspector. Templates (prefabs) are inactive objects; art and sound are blank
// placeholders named for what they are.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Builds the shop screen: one Shop script whose fields are wired to freshly made Text, Slider,
    /// Image and Button objects, plus a Settings object, then plays a frame so the scripts start.
    /// </summary>
    public static void Menu()
    {
        // Clear drops every object, every pending Invoke and Destroy, and sets Time.time back to
        // 0, so nothing from an earlier scene stays live or timed.
        World.Clear();
        var shop = Obj("Shop").AddComponent<Shop>();
        shop.coins = Add<Text>("Coins");
        shop.ammoPrice = Add<Text>("AmmoPrice");
        shop.ammoLevelText = Add<Text>("AmmoLevel");
        shop.speedPrice = Add<Text>("SpeedPrice");
        shop.speedLevelText = Add<Text>("SpeedLevel");
        shop.hintsPrice = Add<Text>("HintsPrice");
        shop.hintsLevelText = Add<Text>("HintsLevel");
        shop.leatherCount = Add<Text>("LeatherCount");
        shop.leatherMoney = Add<Text>("LeatherMoney");
        shop.ammoSlider = Slider("AmmoSlider", 5);
        shop.speedSlider = Slider("SpeedSlider", 5);
        shop.hintsSlider = Slider("HintsSlider", 3);
        shop.guns = new[] { Add<Image>("Gun1"), Add<Image>("Gun2"), Add<Image>("Gun3") };
        shop.pricc = Obj("PricePanel");
        // GunPrice is a child of PricePanel, so setting pricc inactive also takes the price text
        // out of World.Live, and so out of Find and show.
        shop.gunPrice = Add<Text>("GunPrice", shop.pricc.transform);
        shop.buyGun = Add<Button>("Buy");
        shop.selectGun = Add<Button>("Select");
        shop.selectedGun = Add<Button>("Selected");
        Obj("Settings").AddComponent<SensivityController>().sensivitySlider = Slider("SensivitySlider", 10);
        // One frame of 0.02 s: each script's Start runs, then its Update, before the first typed
        // line is read.
        Host.Play(Host.Step);
    }

    public static void Level(int level)
    {
        World.Clear();
        // Set before the first frame, so a Start that reads CurrentLevel sees the level being
        // built.
        MApplication.CurrentLevel = level;
        var hearth = Obj("hearth").AddComponent<AudioSource>();
        hearth.isPlaying = true;
        Obj("Noise", tag: "Noise");
        var ui = Obj("UI").AddComponent<UIGame>();
        ui.timeText = Add<Text>("Time");
        ui.hpText = Add<Text>("HP");
        // The result screens and the stars start hidden; UIGame.Complete turns on the ones that
        // apply.
        ui.winScreen = Hidden(Add<Image>("Win")).gameObject;
        ui.loseScreen = Hidden(Add<Image>("Lose")).gameObject;
        ui.stars = new[] { Hidden(Add<Image>("Star1")), Hidden(Add<Image>("Star2")), Hidden(Add<Image>("Star3")) };
        Obj("Timer").AddComponent<Timer>();

        var player = Obj("Player", tag: "Player");
        // Host.Touch sends the player's Collider with enter and exit, so the player needs one; the
        // triggers below get one for the same reason.
        player.AddComponent<Collider>();
        var health = player.AddComponent<PlayerDamage>();
        health.blood = Template("Blood");
        health.deadReplacement = Template("DeadPlayer");
        health.hearthAudio = hearth;
        // Both scare images start hidden; BlinkingSprite toggles the one at index while onceFlag
        // is set.
        player.AddComponent<BlinkingSprite>().sprites = new[] { Hidden(Add<Image>("Scare1")), Hidden(Add<Image>("Scare2")) };
        player.AddComponent<CharacterMotor>();
        // A child of the player, so it moves and turns with it.
        var camera = Add<Camera>("Camera", player.transform);
        camera.nearClipPlane = 0.09f;

        var weapons = Obj("Weapons", player.transform).AddComponent<WeaponSelect>();
        var crosshair = Add<Image>("Crosshair").gameObject;
        // The arguments are clip, reserve and timerFire: the pistol gets 8, 24 and 0.3, the rifle
        // 5, 10 and 1, and both share one crosshair.
        weapons.gun1 = Gun("Pistol", weapons.transform, crosshair, 8, 24, 0.3f);
        weapons.gun2 = Gun("Rifle", weapons.transform, crosshair, 5, 10, 1);
        // The rifle uses the same Pistol script; only it gets the scope fields.
        var rifle = weapons.gun2.GetComponent<Pistol>();
        rifle.scope = true;
        rifle.imgScope = Hidden(Add<Image>("Scope")).gameObject;
        rifle.fpscamera = camera;
        rifle.FirePoint2 = Obj("FirePoint2", rifle.transform, 0, 2).transform;

        var axe = Obj("Axe", player.transform);
        // MeleeWeapon reaches this Animation through Component.animation, and Host reads its
        // playing clip and start time to fire the swing's hit and its return to the walk.
        axe.AddComponent<Animation>();
        axe.AddComponent<AudioSource>();
        var melee = axe.AddComponent<MeleeWeapon>();
        melee.firePoint = Obj("AxePoint", axe.transform, 0, 0.6f).transform;
        // Host matches these names against the playing clip; with a length of 0.4, NormalState
        // comes 0.4 s after the swing started, about 20 frames of 0.02 s.
        melee.damage1 = new AnimationClip { name = "Swing1", length = 0.4f };
        melee.damage2 = new AnimationClip { name = "Swing2", length = 0.4f };
        melee.audio = new MeleeWeapon.AudioClips { woodhit = Sound("WoodHit"), metalhit = Sound("MetalHit"), emptyhit = Sound("Swoosh"), bodyhit = Sound("BodyHit") };
        melee.effects = new MeleeWeapon.Effects { woodimpact = Template("WoodChips"), sparks = Template("Sparks"), bloodSplat = Template("BloodSplat") };

        // A template: inactive, so it never runs itself; the spawner's copies come out active,
        // each with its own head and scripts.
        var enemy = Template("Enemy");
        enemy.tag = "Enemy";
        Solid(enemy, 0.6f);
        // Host reads this Animator's Attack flag each frame and calls EnemyAI.Damage on every 50th
        // frame it stays set, which is once a second.
        enemy.AddComponent<Animator>();
        enemy.AddComponent<AudioSource>();
        var ai = enemy.AddComponent<EnemyAI>();
        ai.speed = 3;
        ai.attackRange = 2;
        ai.audio = new EnemyAI.AudioClips { damageSound = Sound("Bite") };
        // A ragdoll template with a Rigidbody on the body and on its Head child; Instantiate
        // copies the child too.
        var ragdoll = Template("Ragdoll");
        ragdoll.AddComponent<Rigidbody>();
        Obj("Head", ragdoll.transform).AddComponent<Rigidbody>();
        enemy.AddComponent<EnemyStatus>().deadbody = ragdoll;
        enemy.AddComponent<PositionCheck>();
        // The head hangs forward, so a blow aimed straight at an enemy meets it first.
        Solid(Obj("Head", enemy.transform, 0, 0.6f, "hit_head"), 0.25f);
        var spawner = Obj("Spawner", tag: "Respawn").AddComponent<SpawnEnemy>();
        spawner.player = player;
        spawner.enemies = new[] { enemy };
        // Four spawn points at the corners of an 80 by 80 square around the origin, (±40, ±40).
        spawner.spawn_points = new[] { Obj("SpawnPoint", null, 40, 40), Obj("SpawnPoint", null, -40, 40), Obj("SpawnPoint", null, 40, -40), Obj("SpawnPoint", null, -40, -40) };
        spawner.startSpawn = 2;

        Obj("Screamer", null, 10, 0).AddComponent<Collider>().gameObject.AddComponent<ScreamerTrig>();
        // The ground under the start is a live chunk at the origin; CubeGenerator.Start files it
        // under cell 0:0, since 0 / 40 rounds to 0, while the Field and Forest templates stay
        // inactive for copying.
        var ground = Chunk("Ground");
        ground.active = true;
        var generator = Obj("Generator").AddComponent<CubeGenerator>();
        generator.cubes = new[] { Chunk("Field"), Chunk("Forest") };
        generator.firstCube = ground;

        // The portal lies 60 along z, past the boss at 20.
        var portal = Obj("Portal", null, 0, 60);
        portal.AddComponent<Collider>();
        portal.AddComponent<PortalTrigger>();
        Obj("PortalLock", portal.transform).AddComponent<PortalLocker>();
        var boss = Obj("Boss", null, 0, 20, "BOSS");
        Solid(boss, 1);
        var bossStatus = boss.AddComponent<EnemyStatus>();
        bossStatus.hitPoints = 300;
        bossStatus.deadbody = Template("BossRagdoll");
        Solid(Obj("BossHead", boss.transform, 0, -1.2f, "hit_head"), 0.5f);

        var map = Obj("miniMap").AddComponent<MiniMapScript>();
        map.mark = Template("EnemyMark");
        // The mark gets an Image, so each copy MiniMapScript makes appears in show's output.
        map.mark.AddComponent<Image>();
        Obj("ShockWave", null, -10, 0).AddComponent<ShockWaveDamage>();
        var train = Obj("TrainTrigger", null, 0, -10).AddComponent<Collider>().gameObject.AddComponent<TrainTrigger>();
        train.trainStart = Obj("TrainStart", null, -50, -10);
        train.train = Template("Train");
        var crate = Obj("Crate", null, 0, 2, "Wood");
        crate.AddComponent<Collider>();
        crate.AddComponent<Rigidbody>();
        // A crate of 100 hit points: once damage brings them to 0 or below, a BrokenCrate copy
        // appears where it stood and the crate is destroyed.
        crate.AddComponent<DesEnviroment>().broken = Template("BrokenCrate");
        Obj("HealthBox", null, 5, 0, "healthBox").AddComponent<Collider>();
        // As in Menu, one frame to start every script, including CubeGenerator's filing of the
        // first chunk.
        Host.Play(Host.Step);
    }

    /// <summary>
    /// Builds one gun at (0.3, 0, 0.5) from its parent, with its aim points as child objects and
    /// its sounds and templates as blanks.
    /// </summary>
    static GameObject Gun(string name, Transform parent, GameObject crosshair, int clip, int reserve, float timerFire)
    {
        var gun = Obj(name, parent, 0.3f, 0.5f);
        // Inactive, so neither gun's scripts start or update until something sets it active.
        gun.active = false;
        var pistol = gun.AddComponent<Pistol>();
        var sway = gun.AddComponent<WeaponSmouth>();
        sway.smooth = 3;
        sway.amount = 0.05f;
        sway.MaxAmount = 0.1f;
        pistol.source = gun.AddComponent<AudioSource>();
        pistol.FireSound = Sound(name + "Shot");
        pistol.reload = Sound("Reload");
        pistol.empty = Sound("EmptyClick");
        pistol.bullet = Template("Bullet");
        pistol.FirePrefab = Template("MuzzleFlash");
        pistol.FirePoint = Obj("FirePoint", gun.transform, 0, 1).transform;
        // The clip starts full.
        pistol.ammoMax = pistol.ammoNow = clip;
        pistol.ammo = reserve;
        pistol.TimerFire = timerFire;
        pistol.TimerReload = 1.5f;
        // The ammo text is a child of the gun, so it is live, and listed by show, only while that
        // gun is active.
        pistol.textAmmoNow = Add<Text>("Ammo", gun.transform);
        pistol.aim = crosshair;
        pistol.pistol = Obj("Model", gun.transform);
        pistol.aimStart = Obj("AimStart", gun.transform).transform;
        // With the gun at x 0.3, AimEnd at -0.3 lands on x 0 of Weapons, at (0, 0, 0.5), while
        // AimStart sits on the gun itself.
        pistol.aimEnd = Obj("AimEnd", gun.transform, -0.3f, 0).transform;
        pistol.feedbackStart = Obj("FeedbackStart", gun.transform).transform;
        pistol.feedbackEnd = Obj("FeedbackEnd", gun.transform, 0, -0.1f).transform;
        pistol.smooth = 10;
        pistol.FeedbackSmooth = 10;
        return gun;
    }

    // A ground chunk template with its trigger at the centre.
    static GameObject Chunk(string name)
    {
        var chunk = Template(name);
        // Instantiate copies children too, so each chunk copy brings its own GroundTrigger at its
        // centre.
        Obj("GroundTrigger", chunk.transform).AddComponent<Collider>().gameObject.AddComponent<GeneratorTrig>();
        return chunk;
    }

    /// <summary>
    /// Every scene object is made here: y is always 0, x and z are local to the parent, and the tag
    /// defaults to Untagged, which show skips.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float z = 0, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, 0, z);
        return g;
    }

    /// <summary>
    /// An inactive root object: absent from World.Live, so Find, FindObjectOfType and the frame
    /// loop skip it, while Instantiate's copies come out active.
    /// </summary>
    static GameObject Template(string name) => Hidden(Obj(name).transform).gameObject;
    static T Add<T>(string name, Transform parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();
    static AudioClip Sound(string name) => new AudioClip { name = name };

    /// <summary>
    /// Component.active forwards to its GameObject, so this hides the whole object and every
    /// component on it.
    /// </summary>
    static T Hidden<T>(T c) where T : Component
    {
        c.active = false;
        return c;
    }

    static Slider Slider(string name, float maxValue)
    {
        var slider = Add<Slider>(name);
        slider.maxValue = maxValue;
        return slider;
    }

    static void Solid(GameObject g, float radius) => g.AddComponent<Collider>().radius = radius;
}
