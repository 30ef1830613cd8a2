// The host's part: the assets and the scenes that Unity would load from asset and scene files, built in
// code with blank art and small plain values. No game logic lives here: the scripts do it all.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static class Scenes
    {
        public static SceneManager sceneManager;
        static AudioClip menuMusic, battleMusic, click, shot, hit, boom, death, step, incoming, victory, defeat;
        static Sprite star, starOutline, on, off, icon;
        static WeaponData stickData, katanaData, grenadeData;
        static FirearmData pistolData, rifleData, demonGunData;
        static ShotgunData shotgunData;
        static WeaponSpriteList weaponSprites;

        /// <summary>Makes the assets and registers every scene by name (the build settings).</summary>
        public static void Register()
        {
            menuMusic = Clip("Menu Music", 60f);
            battleMusic = Clip("Battle Music", 60f);
            click = Clip("Click", 0.1f);
            shot = Clip("Shot", 0.2f);
            hit = Clip("Hit", 0.2f);
            boom = Clip("Boom", 1f);
            death = Clip("Death", 0.5f);
            step = Clip("Step", 0.1f);
            incoming = Clip("Wave Incoming", 1f);
            victory = Clip("Victory", 2f);
            defeat = Clip("Defeat", 2f);
            star = Art("Star");
            starOutline = Art("Star Outline");
            on = Art("On");
            off = Art("Off");
            icon = Art("Weapon Icon");

            LayerMask targets = Mask(0, EnemyLayer);
            stickData = Asset<WeaponData>("Stick", "damage", 15, "durability", -1, "maxDurability", -1, "id", WeaponID.Stick, "weaponClass", WeaponClass.Melee);
            katanaData = Asset<WeaponData>("Katana", "damage", 40, "durability", 5, "maxDurability", 5, "id", WeaponID.Katana, "weaponClass", WeaponClass.Melee);
            grenadeData = Asset<WeaponData>("Grenade", "damage", 0, "durability", -1, "maxDurability", -1, "id", WeaponID.Grenade, "weaponClass", WeaponClass.Other);
            pistolData = Firearm<FirearmData>("Pistol", WeaponID.Pistol, WeaponClass.Handgun, 10, -1, -1, 15f, 0.4f, targets);
            rifleData = Firearm<FirearmData>("Rifle", WeaponID.Rifle, WeaponClass.Rifle, 10, 30, 60, 20f, 0.15f, targets);
            demonGunData = Firearm<FirearmData>("Demon Gun", WeaponID.Pistol, WeaponClass.Handgun, 5, -1, -1, 12f, 1f, Mask(PlayerLayer));
            shotgunData = Firearm<ShotgunData>("Shotgun", WeaponID.Shotgun, WeaponClass.Rifle, 8, 8, 16, 10f, 0.8f, targets);
            shotgunData.pellets = 5;
            shotgunData.spread = new Vector2(0.2f, 0.05f);
            weaponSprites = Asset<WeaponSpriteList>("Weapon Sprites", "_values", new[]
            {
                New<WeaponSprite>("_id", WeaponID.Rifle, "_sprite", Art("Rifle")),
                New<WeaponSprite>("_id", WeaponID.Shotgun, "_sprite", Art("Shotgun")),
                New<WeaponSprite>("_id", WeaponID.Pistol, "_sprite", Art("Pistol")),
                New<WeaponSprite>("_id", WeaponID.Stick, "_sprite", Art("Stick")),
                New<WeaponSprite>("_id", WeaponID.Katana, "_sprite", Art("Katana")),
            });

            sceneManager = Asset<SceneManager>("SceneManager",
                "_scene", new[]
                {
                    Scene("Main Menu", false, menuMusic), Scene("Level Select", true, menuMusic), Scene("Weapon Store", true, menuMusic),
                    Scene("Tutorial", true, battleMusic), Scene("Redirect", false, null), Scene("The End", true, menuMusic),
                },
                "_level", new[]
                {
                    New<Level>("_name", "Arena 1", "_title", "The Yard", "_playOnLoad", true, "_music", battleMusic),
                    New<Level>("_name", "Arena 2", "_title", "The Pit", "_playOnLoad", true, "_music", battleMusic),
                });

            Host.RegisterScene("Main Menu", MainMenu);
            Host.RegisterScene("Level Select", LevelSelect);
            Host.RegisterScene("Weapon Store", WeaponStore);
            Host.RegisterScene("Tutorial", Tutorial);
            Host.RegisterScene("Redirect", () => { Game(); Label("Redirect", Canvas(), "Play the game on its own site"); });
            Host.RegisterScene("The End", End);
            Host.RegisterScene("Arena 1", () => Arena(WaveOf(2, 1f, Enemies(AIType.Demon, 2)), WaveOf(2, 1f, Enemies(AIType.Spider, 1), Enemies(AIType.Zombie, 1))));
            Host.RegisterScene("Arena 2", () => Arena(WaveOf(3, 1f, Enemies(AIType.Skeleton, 2), Enemies(AIType.Demon, 1)), WaveOf(3, 1f, Enemies(AIType.Spider, 2))));
        }

        static SceneObject Scene(string name, bool playOnLoad, AudioClip music)
        {
            return New<SceneObject>("_name", name, "_playOnLoad", playOnLoad, "_music", music);
        }

        static T Firearm<T>(string name, WeaponID id, WeaponClass weaponClass, int damage, int ammo, int maxAmmo, float range, float fireRate, LayerMask layer) where T : FirearmData
        {
            return Asset<T>(name, "damage", damage, "durability", -1, "maxDurability", -1, "id", id, "weaponClass", weaponClass,
                "ammo", ammo, "maxAmmo", maxAmmo, "range", range, "fireRate", fireRate, "layer", layer);
        }

        static Transform Canvas(string name = "Canvas") { return Ui(name, null).transform; }

        /// <summary>An inactive holder: what lies under it is a prefab, as an asset is in Unity.</summary>
        static Transform Prefabs() { return Go("Prefabs").Off().transform; }

        /// <summary>The Game object every scene holds, with its loading screen prefab, and a pool of sound
        /// points for the buttons (the arena has a pool of its own).</summary>
        static void Game(bool soundPool = true)
        {
            Transform prefabs = Prefabs();
            if (soundPool) Go("Pool").Add<Pool>("value", new List<PoolValue> { Pooled(PoolKey.AudioSource, AudioPoint(prefabs), 4) });
            GameObject loading = Ui("Loading Screen", prefabs);
            Image background = Picture("Background", loading.transform);
            Text messageLoading = Label("Loading", loading.transform, "Loading...");
            Slider progress = Bar("Progress", loading.transform, 0f);
            Text messageAd = Label("Ad Message", loading.transform);
            GameObject adIcon = Ui("Ad Icon", loading.transform);
            loading.Add<LoadingUI>("background", background, "messageLoading", messageLoading, "progressBar", progress,
                "messageAd", messageAd, "loadinAdIconRect", (RectTransform)adIcon.transform);

            GameObject game = Go("Game");
            game.AddComponent<AudioSource>();
            game.Add<Game>("loadingScreen", loading, "sceneManager", sceneManager, "ironSourceAppKey", "");
        }

        static ButtonUI ButtonWithSound(string name, Transform parent)
        {
            return Set(Button(name, parent), "audioOnUp", click);
        }

        static void MainMenu()
        {
            Game();
            GameObject rootCamera = Go("Root Camera");
            Go("Main Camera", rootCamera.transform, typeof(Camera));
            Transform canvas = Canvas();
            GameObject menu = Ui("Main Menu", canvas);
            Animator animator = menu.AddComponent<Animator>();
            Host.AddClipEvent(animator, "Start", 0.5f, "StarAnimation");
            Host.AddClipEvent(animator, "Start", 1f, "PlayAudio");
            GameObject debugPanel = Ui("Debug Panel", canvas);
            Text url = Label("Page Address", debugPanel.transform);
            ParticleSystem particles = Go("Particles", canvas).AddComponent<ParticleSystem>();
            Toggle sfx = Toggle("SFX", canvas, true, ToggleUI.SwapType.Sprite);
            Toggle music = Toggle("Music", canvas, true, ToggleUI.SwapType.GameObject);
            menu.Add<MainMenu>("debug", false, "absoluteURL", url, "googleStoreLink", "https://play.google.com/store",
                "audioClip", click, "animator", animator, "rootCamera", rootCamera.AddComponent<RootCamera>(),
                "startButton", ButtonWithSound("Start", canvas), "playButton", ButtonWithSound("Play", canvas),
                "googleStoreButton", Button("Store", canvas), "particles", particles, "sfxToggle", sfx, "musicToggle", music);
        }

        static Toggle Toggle(string name, Transform parent, bool isOn, ToggleUI.SwapType swap)
        {
            GameObject go = Ui(name, parent);
            Image image = go.AddComponent<Image>();
            Toggle toggle = go.AddComponent<Toggle>();
            toggle.isOn = isOn;
            go.Add<ToggleUI>("image", image, "toggle", toggle, "swapType", swap, "spriteOn", on, "spriteOff", off,
                "gameObjectOn", Ui(name + " On", go.transform), "gameObjectOff", Ui(name + " Off", go.transform));
            return toggle;
        }

        static void LevelSelect()
        {
            Game();
            Transform canvas = Canvas();
            Image[] stars = { Picture("Star 1", canvas), Picture("Star 2", canvas), Picture("Star 3", canvas) };
            Ui("Level Select", canvas).Add<LevelSelect>("mainMenuButton", ButtonWithSound("Main Menu", canvas),
                "weaponStoreButton", ButtonWithSound("Weapon Store", canvas), "buttonLeft", ButtonWithSound("Left", canvas),
                "buttonRight", ButtonWithSound("Right", canvas), "buttonLevel", ButtonWithSound("Level", canvas),
                "infiniteModeButton", ButtonWithSound("Endless", canvas), "normalModeButton", ButtonWithSound("Normal", canvas),
                "title", Label("Title", canvas), "score", Label("Best", canvas), "image", Picture("Level Image", canvas),
                "starIcon", star, "starOutlineIcon", starOutline, "stars", stars, "lockpad", Ui("Lock", canvas));
        }

        static void WeaponStore()
        {
            Game();
            Transform canvas = Canvas();
            GameObject store = Ui("Weapon Store", canvas);
            FinderObject storeKey = Set(store.AddComponent<FinderObject>(), "_useKey", true, "_key", F.WeaponStore);
            Go("Finder").Add<Finder>("objects", new List<FinderObject> { storeKey });

            Text actionLabel = Label("Action Label", canvas);
            ButtonUI action = Button("Action", actionLabel.transform.parent);
            GameObject panel = Ui("Stats", canvas);
            Image damage = Picture("Damage Bar", panel.transform); // one damage bar and label, as the scripts share them
            Text damageInfo = Label("Damage", panel.transform);
            WeaponStoreStats stats = panel.Add<WeaponStoreStats>(
                "weaponStats", New<WeaponStoreStats.WeaponStats>("damageMax", 50f, "damage", damage, "damageInfo", damageInfo),
                "firearmStats", New<WeaponStoreStats.FirearmStats>("damageMax", 50f, "damage", damage, "damageInfo", damageInfo,
                    "ammoMax", 60f, "ammo", Picture("Ammo Bar", panel.transform), "ammoInfo", Label("Ammo", panel.transform),
                    "fireRateMax", 1f, "fireRate", Picture("Fire Rate Bar", panel.transform), "fireRateInfo", Label("Fire Rate", panel.transform)));
            TouchPanel touch = Ui("Touch Panel", canvas).Add<TouchPanel>("friction", 400f);

            WeaponStoreSlots[] slots =
            {
                StoreClass("Rifles", WeaponClass.Rifle, true, canvas, touch, action, actionLabel, stats,
                    Item("Rifle", true, 0, WeaponID.Rifle, rifleData), Item("Shotgun", false, 50, WeaponID.Shotgun, shotgunData)),
                StoreClass("Handguns", WeaponClass.Handgun, false, canvas, touch, action, actionLabel, stats,
                    Item("Pistol", true, 0, WeaponID.Pistol, pistolData)),
                StoreClass("Melee", WeaponClass.Melee, false, canvas, touch, action, actionLabel, stats,
                    Item("Stick", true, 0, WeaponID.Stick, stickData), Item("Katana", false, 80, WeaponID.Katana, katanaData)),
            };
            store.Add<WeaponStoreUI>("slots", slots, "closeButton", ButtonWithSound("Close", canvas), "currency", Label("Coins", canvas),
                "adCoinsReward", 0, "adPanelGO", Ui("Ad Panel", canvas).Off(), "adPanelContent", Label("Ad Content", canvas),
                "plusButton", Button("Plus", canvas), "adButton", Button("Watch Ad", canvas), "closeAdPanelButton", Button("Close Ad", canvas));
        }

        delegate GameObject ItemMaker(Transform view, int index);

        static ItemMaker Item(string name, bool isDefault, int price, WeaponID id, WeaponData data)
        {
            return (view, index) =>
            {
                GameObject item = Go(name + " Item", view).At(2f * index, 0f, 0f);
                item.Add<WeaponStoreItem>("isDefault", isDefault, "price", price, "weaponName", name,
                    "priceLabel", Label(name + " Price", item.transform, "$ " + price), "nameLabel", Label(name + " Name", item.transform, name),
                    "indicator", Go(name + " Selected", item.transform), "_id", id, "_weaponData", data);
                return item;
            };
        }

        /// <summary>One class tab: its toggle, its page of items and its one equip slot.</summary>
        static WeaponStoreSlots StoreClass(string name, WeaponClass weaponClass, bool shown, Transform canvas, TouchPanel touch,
            ButtonUI action, Text actionLabel, WeaponStoreStats stats, params ItemMaker[] items)
        {
            GameObject tab = Ui(name, canvas);
            Toggle toggle = tab.AddComponent<Toggle>();
            toggle.isOn = shown;
            GameObject page = Go(name + " Page", canvas);
            GameObject view = Go(name + " View", page.transform);
            Transform[] elements = new Transform[items.Length];
            for (int i = 0; i < items.Length; i++) elements[i] = items[i](view.transform, i).transform;
            Page3D page3D = page.Add<Page3D>("elements", elements, "view", view.transform, "direction", Page3D.Direction.Horizontal,
                "sensitivity", 0.05f, "snapSpeed", 8f, "distance", 0.5f, "selectPoint", Vector3.zero, "spaceX", 2f, "touchPanel", touch);
            page.SetActive(shown);
            GameObject slot = Ui(name + " Slot", canvas);
            WeaponStoreSlots.Element element = New<WeaponStoreSlots.Element>("_image", Picture(name + " Slot Icon", slot.transform),
                "_button", slot.AddComponent<ButtonUI>());
            return Ui(name + " Slots", canvas).Add<WeaponStoreSlots>("elements", new[] { element }, "size", 1, "page", page3D,
                "weaponSpriteList", weaponSprites, "weaponClass", weaponClass, "toggle", toggle, "buttonLabel", actionLabel,
                "button", action, "stats", stats);
        }

        static void Tutorial()
        {
            Game();
            Transform canvas = Canvas();
            GameObject tutorial = Ui("Tutorial", canvas);
            Animator animator = tutorial.AddComponent<Animator>();
            Host.AddClipEvent(animator, "RightJoystick", 0.5f, "InitializeFireButton");
            Host.AddClipEvent(animator, "RightJoystick", 1f, "ShowTapMessage");
            Host.AddClipEvent(animator, "LeftJoystick", 0.5f, "InitializeLeftJoystick");
            Host.AddClipEvent(animator, "LeftJoystick", 1f, "ShowTapMessage");
            Host.AddClipEvent(animator, "Buttons", 0.5f, "InitializeButtons");
            Host.AddClipEvent(animator, "Buttons", 1.5f, "SetButtonText2");
            Host.AddClipEvent(animator, "Buttons", 2.5f, "SetButtonText3");
            Host.AddClipEvent(animator, "Buttons", 3f, "ShowTapMessage");
            Host.AddClipEvent(animator, "Grenade", 0.5f, "InitializeGrenade");
            Host.AddClipEvent(animator, "Grenade", 1f, "ShowTapMessage");
            RectTransform fire = (RectTransform)Ui("Fire", canvas).transform;
            RectTransform joystick = (RectTransform)Ui("Joystick", canvas).transform;
            RectTransform[] buttons = { (RectTransform)Ui("Rifle Button", canvas).transform,
                (RectTransform)Ui("Pistol Button", canvas).transform, (RectTransform)Ui("Melee Button", canvas).transform };
            RectTransform grenade = (RectTransform)Ui("Grenade", canvas).transform;
            RectTransform overlay = (RectTransform)Ui("Overlay", canvas).transform;
            Text message1 = Label("Message", canvas);
            Text message2 = Label("Tap Message", canvas, "Tap Skip to go on").gameObject.Off().GetComponent<Text>();
            tutorial.Add<TutorialUI>("message1", message1, "message2", message2, "panelOverlay", overlay,
                "skipButton", ButtonWithSound("Skip", canvas), "fireButton", fire, "leftJoystick", joystick, "buttons", buttons,
                "grenade", grenade);
        }

        static void End()
        {
            Game();
            Transform canvas = Canvas();
            Label("Credits", canvas, "Thanks for playing");
            GameObject end = Ui("End", canvas);
            end.AddComponent<Animator>();
            end.Add<EndUI>("time", 5f, "skipButton", ButtonWithSound("Skip", canvas), "homeButton", ButtonWithSound("Home", canvas));
        }

        static WaveEnemies Enemies(AIType type, int amount) { return New<WaveEnemies>("_type", type, "_amount", amount); }

        static WaveValue WaveOf(int max, float time, params WaveEnemies[] enemies)
        {
            return New<WaveValue>("_max", max, "_time", time, "_enemies", enemies);
        }

        static PoolValue Pooled(PoolKey key, GameObject original, int amount)
        {
            return New<PoolValue>("expand", true, "amount", amount, "original", original, "key", key, "value", new List<GameObject>());
        }

        static void Arena(params WaveValue[] waves)
        {
            Game(false);
            GameObject finder = Go("Finder");
            Physics.IgnoreLayerCollision(ShotLayer, PlayerLayer);
            Physics.IgnoreLayerCollision(ShotLayer, ItemLayer);
            Physics.IgnoreLayerCollision(ShotLayer, ShotLayer);
            Physics.IgnoreLayerCollision(EnemyLayer, ItemLayer);
            Transform prefabs = Prefabs();

            // Cameras: the rig follows the player, the root camera under it is placed by its spawn point and shaken
            GameObject rig = Go("Camera Rig");
            rig.AddComponent<GameplayCamera>();
            GameObject rootCamera = Go("Root Camera", rig.transform);
            rootCamera.AddComponent<RootCamera>();
            GameObject mainCamera = Go("Main Camera", rootCamera.transform, typeof(Camera));

            // Player
            GameObject player = Go("Player").Layer(PlayerLayer);
            player.tag = "Player";
            player.Sphere(0.5f, false, 1f);
            player.AddComponent<Animator>();
            Player playerScript = player.Add<Player>("handPoint", Go("Hand", player.transform).At(0.4f, 1f, 0.5f).transform);
            Go("Player Spawn").At(0f, 0f, 0f).Add<SpawnPoint>("objectType", SpawnPoint.ObjectType.Player);
            Go("Camera Spawn").At(0f, 10f, -8f).Add<SpawnPoint>("objectType", SpawnPoint.ObjectType.Camera);

            // Pools
            List<PoolValue> pooled = new List<PoolValue>
            {
                Pooled(PoolKey.AudioSource, AudioPoint(prefabs), 8),
                Pooled(PoolKey.Text, Popup(prefabs), 6),
                Pooled(PoolKey.Explosion, Blast(prefabs), 2),
                Pooled(PoolKey.ProjectileSFX, HitEffect(prefabs), 4),
                Pooled(PoolKey.DemonLimbs, Limbs("Demon Limbs", prefabs), 1),
                Pooled(PoolKey.SkeletonLimbs, Limbs("Skeleton Limbs", prefabs), 1),
                Pooled(PoolKey.ZombiLimbs, Limbs("Zombie Limbs", prefabs), 1),
                Pooled(PoolKey.SpiderLimbs, Limbs("Spider Limbs", prefabs), 1),
                Pooled(PoolKey.ItemAmmo, Drop("Ammo", prefabs), 1),
                Pooled(PoolKey.ItemThrowableAmmo, Drop("ThrowableAmmo", prefabs), 1),
                Pooled(PoolKey.ItemHealth, Drop("Health", prefabs), 1),
                Pooled(PoolKey.ItemCurrency, Drop("Currency", prefabs), 1),
                Pooled(PoolKey.KatanaSpecialPickup, Pickup("Katana Pickup", prefabs, WeaponID.Katana), 1),
                Pooled(PoolKey.RifleBullet, Bullet("Rifle Bullet", prefabs, 30f), 6),
                Pooled(PoolKey.ShotgunPellet, Bullet("Shotgun Pellet", prefabs, 25f), 10),
                Pooled(PoolKey.PistolBullet, RayShot(prefabs), 4),
                Pooled(PoolKey.GrenadeProjectile, GrenadeProjectile(prefabs), 2),
            };
            Go("Pool").Add<Pool>("value", pooled);
            Go("Weapon Pool").Add<WeaponPool>("value", new List<WeaponPoolValue>
            {
                Armed(WeaponID.Rifle, Gun<Firearm>("Rifle", prefabs, rifleData, PoolKey.RifleBullet)),
                Armed(WeaponID.Shotgun, Gun<Shotgun>("Shotgun", prefabs, shotgunData, PoolKey.ShotgunPellet)),
                Armed(WeaponID.Pistol, Gun<Firearm>("Pistol", prefabs, pistolData, PoolKey.PistolBullet)),
                Armed(WeaponID.Stick, Melee("Stick", prefabs, stickData)),
                Armed(WeaponID.Katana, Melee("Katana", prefabs, katanaData)),
                Armed(WeaponID.Grenade, Throwable(prefabs)),
            });

            // Waves
            Transform[] spawners =
            {
                Go("Spawner 1").At(-10f, 0f, 10f).transform, Go("Spawner 2").At(10f, 0f, 10f).transform,
                Go("Spawner 3").At(-10f, 0f, -10f).transform, Go("Spawner 4").At(10f, 0f, -10f).transform,
            };
            Go("Wave").Add<Wave>("spawners", spawners, "audioWaveIncoming", incoming, "waveValue", waves,
                "waveEndlessValue", New<WaveEndlessValue>("_max", 2, "_time", 1f, "_increment", 1,
                    "_enemies", new[] { Enemies(AIType.Demon, 0), Enemies(AIType.Spider, 2) }),
                "value", new[]
                {
                    Enemy(AIType.Demon, prefabs, AIBehaviour.Shooter), Enemy(AIType.Skeleton, prefabs, AIBehaviour.Shooter),
                    Enemy(AIType.Zombie, prefabs, AIBehaviour.Explosive), Enemy(AIType.Spider, prefabs, AIBehaviour.Explosive),
                });
            GameObject levelManager = Go("Level Manager");
            levelManager.Add<LevelManager>("starsScore", new[] { 100, 250, 400 }, "endScene", "The End");

            GameplayUI gameplayUI = GameplayUI();

            // Props
            Pickup("Shotgun Pickup", null, WeaponID.Shotgun).At(4f, 0f, 4f);
            GameObject barrel = Go("Barrel").At(-4f, 0f, 4f);
            BoxCollider box = barrel.AddComponent<BoxCollider>();
            box.center = new Vector3(0f, 1f, 0f);
            box.size = new Vector3(1f, 2f, 1f);
            barrel.Add<ExplosiveDamageable>("health", 20, "explosionValues", Values(30, 3f, 5f));

            finder.Add<Finder>("objects", new List<FinderObject>
            {
                Key(player, F.Player), Key(levelManager, F.LevelManager), Key(rootCamera, F.RootCamera),
                Key(gameplayUI.gameObject, F.UIMobile), Key(mainCamera, F.Camera),
            });
        }

        static FinderObject Key(GameObject go, F key)
        {
            return Set(go.AddComponent<FinderObject>(), "_useKey", true, "_key", key);
        }

        static Explosion.Values Values(int damage, float radius, float force)
        {
            return New<Explosion.Values>("damage", damage, "radius", radius, "force", force);
        }

        static GameObject AudioPoint(Transform prefabs)
        {
            GameObject go = Go("Audio Point", prefabs);
            go.AddComponent<AudioSource>();
            go.AddComponent<AudioPoint>();
            return go;
        }

        static GameObject Popup(Transform prefabs)
        {
            GameObject go = Go("Popup", prefabs);
            Label("Popup Text", go.transform);
            go.AddComponent<TextUI>();
            return go;
        }

        static GameObject Blast(Transform prefabs)
        {
            GameObject go = Go("Explosion", prefabs);
            go.Sphere(0.5f, true);
            go.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "Blast" };
            go.Add<Explosion>("expanseTime", 0.2f, "fadeTime", 0.5f, "_values", Values(20, 3f, 5f));
            return go;
        }

        static GameObject HitEffect(Transform prefabs)
        {
            GameObject go = Go("Hit Effect", prefabs);
            go.AddComponent<ParticleSystem>();
            go.AddComponent<ProjectileSFX>();
            return go;
        }

        static GameObject Limbs(string name, Transform prefabs)
        {
            GameObject go = Go(name, prefabs);
            for (int i = 0; i < 3; i++)
            {
                GameObject limb = Go("Limb " + (i + 1), go.transform).At(i - 1f, 1f, 0f);
                limb.AddComponent<Rigidbody>();
                limb.AddComponent<TrailRenderer>();
            }
            go.Add<AIExplosion>("triggerPoint", new Vector3(0f, 0.5f, 0f));
            return go;
        }

        static GameObject Drop(string tag, Transform prefabs)
        {
            GameObject go = Go(tag + " Drop", prefabs).Layer(ItemLayer);
            go.tag = tag;
            go.Sphere(1f, true);
            return go;
        }

        static GameObject Pickup(string name, Transform parent, WeaponID id)
        {
            GameObject go = Go(name, parent).Layer(ItemLayer);
            go.Sphere(1f, true);
            go.Add<WeaponPickup>("type", id == WeaponID.Katana ? WeaponType.melee : WeaponType.firearm, "id", id);
            return go;
        }

        static GameObject Bullet(string name, Transform prefabs, float speed)
        {
            GameObject go = Go(name, prefabs).Layer(ShotLayer);
            go.Sphere(0.1f, true);
            go.Add<ProjectileKinematic>("impactForce", 2f, "speed", speed, "physics", go.AddComponent<Rigidbody>(),
                "trail", go.AddComponent<TrailRenderer>());
            go.GetComponent<Rigidbody>().isKinematic = true;
            return go;
        }

        static GameObject RayShot(Transform prefabs)
        {
            GameObject go = Go("Pistol Ray", prefabs).Layer(ShotLayer);
            SphereCollider collider = go.Sphere(0.1f, true);
            go.Add<ProjectileRay>("impactForce", 1f, "_collider", collider, "line", go.AddComponent<LineRenderer>(),
                "startColor", Color.yellow, "endColor", Color.white);
            return go;
        }

        static GameObject GrenadeProjectile(Transform prefabs)
        {
            GameObject go = Go("Grenade Projectile", prefabs);
            go.Add<Grenade>("force", new Vector3(0f, 4f, 8f), "physics", go.AddComponent<Rigidbody>(), "trail", go.AddComponent<TrailRenderer>(),
                "audioClip", boom, "explosionValues", Values(40, 3f, 6f), "time", 1f, "_renderer", go.AddComponent<MeshRenderer>());
            return go;
        }

        static WeaponPoolValue Armed(WeaponID id, GameObject original)
        {
            return New<WeaponPoolValue>("original", original, "id", id);
        }

        static GameObject Gun<T>(string name, Transform prefabs, FirearmData data, PoolKey key) where T : Firearm
        {
            GameObject go = Go(name, prefabs);
            go.Add<T>("barrelPoint", Go("Barrel Point", go.transform).At(0f, 0f, 0.5f).transform, "poolKey", key,
                "audioAction", shot, "_icon", icon, "_data", data, "type", WeaponType.firearm);
            return go;
        }

        static GameObject Melee(string name, Transform prefabs, WeaponData data)
        {
            GameObject go = Go(name, prefabs).Layer(ShotLayer);
            Animator animator = go.AddComponent<Animator>();
            Host.AddClipEvent(animator, "Action", 0f, "SetActionActive");
            Host.AddClipEvent(animator, "Action", 0.4f, "UnsetActionActive");
            BoxCollider blade = go.AddComponent<BoxCollider>();
            blade.size = new Vector3(0.3f, 0.3f, 1.5f);
            blade.center = new Vector3(0f, 0f, 0.75f);
            blade.isTrigger = true;
            go.Add<Weapon>("audioAction", shot, "_icon", icon, "_data", data, "type", WeaponType.melee);
            return go;
        }

        static GameObject Throwable(Transform prefabs)
        {
            GameObject go = Go("Grenade", prefabs);
            go.Add<ThrowableWeapon>("startAmount", 3, "maxAmount", 5, "coolDownTime", 1f, "layer", Mask(EnemyLayer),
                "poolKey", PoolKey.GrenadeProjectile, "audioAction", shot, "_icon", icon, "_data", grenadeData, "type", WeaponType.throwable);
            return go;
        }

        static WavePoolValue Enemy(AIType type, Transform prefabs, AIBehaviour behaviour)
        {
            GameObject go = Go(type.ToString(), prefabs).Layer(EnemyLayer);
            go.Sphere(0.5f, false, 1f);
            go.Add<EntityAI>("speed", 2f);
            GameObject body = Go(type + " Body", go.transform);
            Animator animator = body.AddComponent<Animator>();
            Host.AddLoopEvent(animator, "Walk", 0.4f, "Action");
            body.AddComponent<Listener>();
            body.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = type.ToString() };
            bool shooter = behaviour == AIBehaviour.Shooter;
            Firearm gun = null;
            if (shooter)
            {
                GameObject gunObject = Go(type + " Gun", go.transform).At(0f, 1f, 0.5f);
                gun = gunObject.Add<Firearm>("barrelPoint", gunObject.transform, "poolKey", PoolKey.PistolBullet, "audioAction", shot,
                    "_data", demonGunData, "type", WeaponType.firearm);
            }
            go.Add<AI>("health", 30, "stopDistance", shooter ? 5f : 1f, "damageTextPosition", new Vector3(0f, 2f, 0f),
                "pointsTextPosition", new Vector3(0.5f, 2.5f, 0f), "_type", type, "behaviour", behaviour,
                "audioStepsClip", step, "audioDamagedClip", hit, "audioDeathClip", death, "audioExplosionClip", boom,
                "explosion", Values(25, 3f, 6f), "attackInterval", 1.5f, "inaccuracy", 0.05f, "firearm", gun,
                "attackLayer", Mask(PlayerLayer), "_itemDrop", new[]
                {
                    New<ItemDrop>("type", ItemType.Ammo, "chance", 0.5f), New<ItemDrop>("type", ItemType.ThrowableAmmo, "chance", 0.5f),
                    New<ItemDrop>("type", ItemType.Health, "chance", 0.5f), New<ItemDrop>("type", ItemType.Currency, "chance", 1f),
                    New<ItemDrop>("type", ItemType.KatanaSpecial, "chance", 0.25f),
                },
                "attackArea", New<EntitySystem.Sphere>("radius", shooter ? 8f : 1.5f));
            return New<WavePoolValue>("expand", true, "amount", 2, "original", go, "_type", type, "value", new List<GameObject>());
        }

        static WeaponSlotUI Slot(string name, Transform parent, WeaponClass weaponClass)
        {
            GameObject slot = Ui(name + " Slot", parent);
            return slot.Add<WeaponSlotUI>("_ammo", Label(name + " Ammo", slot.transform), "_durability", Label(name + " Durability", slot.transform),
                "_ring", Picture(name + " Ring", slot.transform), "_icon", Picture(name + " Icon", slot.transform),
                "_button", slot.AddComponent<ButtonUI>(), "_weaponClass", weaponClass);
        }

        static GameplayUI GameplayUI()
        {
            Transform canvas = Canvas("Gameplay UI");
            GameObject ui = canvas.gameObject;
            Animator animator = ui.AddComponent<Animator>();

            GameObject main = Ui("Main Panel", canvas);
            Transform m = main.transform;
            GameObject stick = Ui("Joystick", m);
            ((RectTransform)stick.transform).rect = new Rect(0f, 0f, 200f, 200f);
            GameObject knob = Ui("Knob", stick.transform);
            Joystick joystick = stick.Add<Joystick>("distance", 100f, "top", (RectTransform)knob.transform, "bottom", (RectTransform)stick.transform);
            ButtonUI resume = ButtonWithSound("Resume", canvas);

            GameObject pause = Ui("Pause Panel", canvas);
            Transform p = pause.transform;
            resume.transform.SetParent(p, false);
            pause.Add<PauseUI>("musicSlider", Bar("Music Volume", p, 1f), "sfxSlider", Bar("SFX Volume", p, 1f),
                "mainMenuButton", ButtonWithSound("Main Menu", p), "levelSelectButton", ButtonWithSound("Level Select", p),
                "retryButton", ButtonWithSound("Retry", p));
            pause.SetActive(false);

            GameObject ammo = Ui("Ammo Panel", canvas);
            Label("Out Of Ammo", ammo.transform, "Out of ammo! Pick up ammo or change weapon");
            AmmoUI ammoUI = ammo.Add<AmmoUI>("closeButton", ButtonWithSound("Close Ammo", ammo.transform));
            ammo.SetActive(false);

            GameObject result = Ui("Result", canvas);
            Transform r = result.transform;
            result.AddComponent<Animator>();
            Image[] stars = { Picture("Star 1", r), Picture("Star 2", r), Picture("Star 3", r) };
            Text[] kills = { Label("Demons", r), Label("Skeletons", r), Label("Zombies", r), Label("Spiders", r) };
            ResultUI resultUI = result.Add<ResultUI>("mainMenuButton", ButtonWithSound("Main Menu", r),
                "levelSelectButton", ButtonWithSound("Level Select", r), "retryButton", ButtonWithSound("Retry", r),
                "nextLevelButton", ButtonWithSound("Next Level", r), "continueButton", ButtonWithSound("Continue", r),
                "watchAdbutton", Button("Watch Ad", r).gameObject.Off().GetComponent<ButtonUI>(), "endlessModeButton", ButtonWithSound("Endless", r),
                "skipButton", ButtonWithSound("Skip", r), "message", Label("Result Message", r),
                "victoryMessage", New<ResultPropertiesUI.Message>("text", "Victory!", "color", Color.yellow),
                "defeatedMessage", New<ResultPropertiesUI.Message>("text", "Defeated", "color", Color.red),
                "killType", kills, "kills", Label("Kills", r), "score", Label("Result Score", r),
                "starIcon", star, "starOutlineIcon", starOutline, "stars", stars, "audioCompleted", victory, "audioFailed", defeat);
            result.SetActive(false);

            GameplayUI gameplayUI = ui.Add<GameplayUI>("_animator", animator, "_joystick", joystick,
                "_fireButton", Button("Fire", m), "_throwableButton", Button("Throw", m), "pausebutton", ButtonWithSound("Pause", m),
                "resumeButton", resume, "_playerHealthSlider", Ui("Health", m).AddComponent<Slider>(), "_HUD", Picture("HUD", m),
                "message", Label("Message", m), "waveLabel", Label("Wave", m), "scoreLabel", Label("Score", m),
                "monstersLabel", Label("Monsters", m), "waveEndlessImage", Picture("Endless Wave", m), "throwLabel", Label("Grenades", m),
                "rifleSlot", Slot("Rifle", m, WeaponClass.Rifle), "handgunSlot", Slot("Handgun", m, WeaponClass.Handgun),
                "meleeSlot", Slot("Melee", m, WeaponClass.Melee), "mainPanel", main, "pausePanel", pause, "_ammoUI", ammoUI,
                "resultUI", resultUI);
            Set(resultUI, "gameplayUI", gameplayUI);
            return gameplayUI;
        }
    }
}
