// The host's part: builds, in code, the objects that the game scene holds and connects them as the
// scene would, since no engine loads a scene here. Prefabs live under an inactive "Prefabs" object,
// so they stay out of the running scene until they are instantiated. Art is a blank placeholder.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Static builder whose two shared fields, prefabs and blank, are set at the start of Build. Every
/// helper that calls Prefab or Item reads them, so these helpers give the intended result only
/// after Build has set both fields.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Parent of every prefab object. Its children are inactive in the hierarchy while it is
    /// inactive, so their components do not run Awake or OnEnable. A clone made with Instantiate
    /// and no parent has no inactive ancestor, so it starts active, because Obj leaves each
    /// prefab's own active flag true.
    /// </summary>
    public static Transform prefabs;
    /// <summary>
    /// A one-pixel sprite given to every item's inventory sprite and to each equipment slot image.
    /// </summary>
    public static Sprite blank;

    // Creates the whole game scene, inactive until every reference is set, then activates it so
    // that Awake and OnEnable run as on a scene load.
    public static GameObject Build()
    {
        // Cutting the whole 1x1 texture (rect 0,0,1,1) with a centre pivot at 100 pixels per unit
        // gives a sprite 0.01 units wide. It must exist before BuildItems, because each Item call
        // copies it.
        blank = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 100f);
        // Created before anything calls Prefab; otherwise Prefab would pass a null parent and make
        // root objects.
        prefabs = Obj("Prefabs", null).transform;
        prefabs.gameObject.SetActive(false);
        var root = Obj("Scene", null);
        // Children made by Obj are active themselves but inactive in the hierarchy under this
        // root. Adding components to them therefore runs no Awake or OnEnable until the root is
        // switched on at the end.
        root.SetActive(false);

        // Must run before BuildPlayer, which looks up the "RaftPiece" prefab made here to read its
        // mesh.
        BuildItems(root.transform);
        // Found by name with root.Find in BuildPlayer, so it has to be a direct child of root
        // created before that call.
        Obj("WaterProDaytime", root.transform);
        Obj("GlobalFire", root.transform);
        Obj("sndDie", root.transform).AddComponent<AudioSource>();
        Obj("ButtonExitFromVehicle", root.transform);
        var sounds = Obj("SoundManager", root.transform);
        sounds.AddComponent<SoundManager>();
        // The clip is an empty AudioClip that carries only a name.
        Obj("MagicCrystalEnchant", sounds.transform).AddComponent<AudioSource>().clip = new AudioClip { name = "MagicCrystalEnchant" };

        // One object holds the controller, player data, cloth, build saver and ads counter
        // components. BuildSaver.Instance falls back to FindObjectOfType, so there should be only
        // one BuildSaver.
        var gameController = Obj("GameController", root.transform);
        var gc = gameController.AddComponent<GameController>();
        var data = gameController.AddComponent<PlayerData>();
        // Set before BuildPlayer and BuildGui, which both read gc.playerData.
        gc.playerData = data;
        gc.clothController = gameController.AddComponent<ClothController>();
        gc.buildsaver = gameController.AddComponent<BuildSaver>();
        gameController.AddComponent<AdsCounter>();
        gc.soundWoodCut = Obj("soundWoodCut", gameController.transform).AddComponent<AudioSource>();
        gc.soundStoneCut = Obj("soundStoneCut", gameController.transform).AddComponent<AudioSource>();
        gc.craftCooldown = 1f;
        gc.deathArrowPrefab = Prefab("DeathArrow");
        gc.crystalSpritePrefab = Prefab("CrystalSprite");
        // The Image is added after Prefab returns, so it sits on the prefab root under the
        // inactive parent.
        gc.crystalSpritePrefab.AddComponent<Image>();

        // The order is required. BuildPlayer sets gc.weaponController and creates "Creator" under
        // root. BuildGui finds "Creator" by name and reads gc.weaponController. BuildGui sets
        // gc.ScreenGameGUI, which BuildWorld uses as the parent of the day counter.
        BuildPlayer(root.transform, gc);
        BuildGui(root.transform, gc);
        BuildWorld(root.transform, gc);

        root.SetActive(true);
        return root;
    }

    /// <summary>
    /// Parents with worldPositionStays false, so the new object keeps an identity local transform
    /// under its parent. A null parent leaves it at the scene root. Passing active false keeps the
    /// object and its whole subtree inactive until it is switched on.
    /// </summary>
    public static GameObject Obj(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Prefabs are ordinary children of the inactive prefabs object; nothing else marks them.
    /// </summary>
    public static GameObject Prefab(string name) { return Obj(name, prefabs); }

    /// <summary>
    /// Returns the added component, not the GameObject, so callers that need the object go through
    /// its gameObject or transform.
    /// </summary>
    public static T UI<T>(string name, Transform parent) where T : Component { return Obj(name, parent).AddComponent<T>(); }

    /// <summary>
    /// Fills the shared fields and returns the same instance it was given. Food and Clothes rely on
    /// this to cast the result back to their subclass.
    /// </summary>
    static ItemStats Item(ItemStats s, ItemType type, string name, ItemClass itemClass, ItemUsingType use)
    {
        s.type = type; s.itemName = name; s.itemClass = itemClass; s.usingType = use;
        s.inventoryItemSprite = blank;
        return s;
    }

    static FoodStats Food(ItemType type, string name, int healing, int energy, int fulness)
    {
        // The cast succeeds because Item hands back the FoodStats that was passed in.
        var f = (FoodStats)Item(new FoodStats(), type, name, ItemClass.Food, ItemUsingType.Eat);
        f.healingAmount = healing; f.energyAmount = energy; f.fulnessAmount = fulness;
        return f;
    }

    static ClothesStats Clothes(ItemType type, string name, Slot slot, int health, int energy, int bagSlots)
    {
        var c = (ClothesStats)Item(new ClothesStats(), type, name, ItemClass.Clothes, ItemUsingType.Wear);
        c.slot = slot; c.AddHealth = health; c.AddEnergy = energy; c.BagSlotAdd = bagSlots;
        // Every clothes item gets the same resistance, 0.1, and maximum durability, 1, whatever
        // its slot.
        c.Resistance = 0.1f; c.DurabilityMax = 1f;
        return c;
    }

    /// <summary>
    /// Overloads the parameterless Build. It gives the prefab a MeshFilter holding a new empty mesh
    /// named after the item, plus a ReferenceOnMeshFilter pointing at that filter. Later code reads
    /// this mesh back from the prefab.
    /// </summary>
    static ItemStats Build(ItemType type, string name, buildMode mode, GameObject prefab)
    {
        var s = Item(new ItemStats(), type, name, ItemClass.Others, ItemUsingType.Use);
        s.buildMode = mode; s.prefab = prefab;
        var mesh = prefab.AddComponent<MeshFilter>();
        mesh.mesh = new Mesh { name = name };
        prefab.AddComponent<ReferenceOnMeshFilter>().Mesh = mesh;
        return s;
    }

    /// <summary>
    /// Ingredients are read as pairs of item type and count. Recipe(Club, Main, Wood, 2, Stone, 1)
    /// gives two ingredients, Wood x2 and Stone x1. An odd number of values throws
    /// IndexOutOfRangeException at ingredients[i + 1]. needItems is always empty here.
    /// </summary>
    public static CraftingRecipe Recipe(ItemType result, RecipeList list, params object[] ingredients)
    {
        var r = new CraftingRecipe { result = result, recList = list, needItems = new ItemType[0] };
        var ings = new List<CraftingIngredient>();
        for (int i = 0; i < ingredients.Length; i += 2)
            ings.Add(new CraftingIngredient { type = (ItemType)ingredients[i], count = (int)ingredients[i + 1] });
        r.ingredients = ings.ToArray();
        return r;
    }

    static void BuildItems(Transform root)
    {
        var setup = Obj("ItemsSetup", root).AddComponent<ItemsSetup>();
        var pistol = Item(new ItemStats(), ItemType.Pistol, "Pistol", ItemClass.Weapon, ItemUsingType.Equip);
        // bullettype ties each ranged weapon to the item it uses as ammunition: pistol bullets for
        // the pistol, arrows for the bow.
        pistol.bullettype = ItemType.PistolBullet;
        var bow = Item(new ItemStats(), ItemType.Bow, "Bow", ItemClass.Weapon, ItemUsingType.Equip);
        bow.bullettype = ItemType.Arrow;
        // ItemType.Club is shown to the player as "Stone Axe".
        setup.weapons = new[] {
            Item(new ItemStats(), ItemType.Fists, "Fists", ItemClass.Weapon, ItemUsingType.Equip),
            Item(new ItemStats(), ItemType.Club, "Stone Axe", ItemClass.Weapon, ItemUsingType.Equip),
            pistol, bow,
            Item(new ItemStats(), ItemType.FishingPole, "Fishing Pole", ItemClass.Weapon, ItemUsingType.Equip),
        };
        // Arguments after the name are healing, energy and fulness, so a Coconut gives 5 healing,
        // 5 energy and 20 fulness.
        setup.foods = new[] {
            Food(ItemType.Coconut, "Coconut", 5, 5, 20), Food(ItemType.Meat, "Meat", 0, 0, 10),
            Food(ItemType.FriedMeat, "Fried Meat", 10, 10, 40), Food(ItemType.Fish, "Fish", 0, 5, 15),
            Food(ItemType.Water, "Water", 0, 10, 5), Food(ItemType.Carrot, "Carrot", 2, 2, 10),
        };
        // Arguments after the slot are added health, energy and bag slots. The shirt adds 20 and
        // 10; the small bag adds 4 bag slots.
        setup.clothes = new[] {
            Clothes(ItemType.ClothShirt, "Shirt", Slot.body, 20, 10, 0),
            Clothes(ItemType.SmallBag, "Small Bag", Slot.bag, 0, 0, 4),
        };
        // The same Box object is later passed to Build for BBox. BuildSaver.AddBuild and
        // LoadBuilds treat a build as a box only when its type is BBox and it has a LootItem,
        // which this prefab supplies.
        var box = Prefab("Box");
        box.tag = "Loot";
        box.AddComponent<BoxCollider>().isTrigger = true;
        box.AddComponent<LootItem>();
        // Build must run first because RaftPiece reads the MeshFilter mesh that Build creates.
        // Each connection point then offers exactly the mesh of the raft item.
        var raftPiece = Build(ItemType.BRaft, "Raft", buildMode.OnlyFloorCraft, Prefab("RaftPiece"));
        RaftPiece(raftPiece.prefab, raftPiece.prefab.GetComponent<MeshFilter>().sharedMesh);
        setup.others = new[] {
            Item(new ItemStats(), ItemType.Wood, "Wood", ItemClass.Others, ItemUsingType.None),
            Item(new ItemStats(), ItemType.Stone, "Stone", ItemClass.Others, ItemUsingType.None),
            Item(new ItemStats(), ItemType.Fiber, "Fiber", ItemClass.Others, ItemUsingType.None),
            Item(new ItemStats(), ItemType.Rope, "Rope", ItemClass.Others, ItemUsingType.None),
            Item(new ItemStats(), ItemType.CarrotSeed, "Carrot Seed", ItemClass.Others, ItemUsingType.None),
            Item(new ItemStats(), ItemType.PistolBullet, "Pistol Bullet", ItemClass.Others, ItemUsingType.None),
            Item(new ItemStats(), ItemType.Arrow, "Arrow", ItemClass.Others, ItemUsingType.None),
            Item(new ItemStats(), ItemType.MagicCrystal, "Magic Crystal", ItemClass.Others, ItemUsingType.Enchant),
            Build(ItemType.Campfire, "Campfire", buildMode.Normal, Prefab("Campfire")),
            Build(ItemType.BFloor, "Floor", buildMode.Normal, Prefab("Floor")),
            Build(ItemType.BBox, "Box", buildMode.Normal, box), raftPiece,
        };
        // Fried meat is on the Cook list; the other three recipes are on Main.
        setup.recipes = new[] {
            Recipe(ItemType.Club, RecipeList.Main, ItemType.Wood, 2, ItemType.Stone, 1),
            Recipe(ItemType.Rope, RecipeList.Main, ItemType.Fiber, 3),
            Recipe(ItemType.Campfire, RecipeList.Main, ItemType.Wood, 3, ItemType.Stone, 2),
            Recipe(ItemType.FriedMeat, RecipeList.Cook, ItemType.Meat, 1),
        };
    }

    /// <summary>
    /// The weapon object is a child of the arm named after its item type. Its "Model" child has a
    /// named empty mesh.
    /// </summary>
    static Weapon AddWeapon(Transform arm, ItemType type, WeaponType kind, int damage)
    {
        var go = Obj(type.ToString(), arm);
        go.AddComponent<AudioSource>();
        var w = go.AddComponent<Weapon>();
        w.itemType = type; w.weaponName = type.ToString(); w.weaponType = kind;
        // The chained assignment starts each weapon at full durability, 10 of 10.
        w.baseDamage = damage; w.DamageCoaf = 1f; w.Durability = w.DurabilityMax = 10f;
        w.weaponObject = Obj("Model", go.transform);
        w.weaponObject.AddComponent<MeshFilter>().mesh = new Mesh { name = type.ToString() };
        w.attackDistance = 2f; w.shootDelay = 0.5f; w.swingTime = 0.5f;
        // Sets a private field by name through reflection. If Weapon has no private instance field
        // with exactly this name, GetField returns null and the SetValue call throws.
        typeof(Weapon).GetField("_ResourcesCoafW", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(w, 1f);
        return w;
    }

    static void BuildPlayer(Transform root, GameController gc)
    {
        // The player stands at (0, 2, 0), tagged "Player" and on the layer named "Player".
        var player = Obj("FPSController", root);
        player.tag = "Player";
        player.layer = LayerMask.NameToLayer("Player");
        player.transform.position = new Vector3(0, 2, 0);
        player.AddComponent<Rigidbody>();
        player.AddComponent<CharacterController>();
        player.AddComponent<BoxCollider>().enabled = false;
        player.AddComponent<AudioSource>();
        player.AddComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
        var pc = player.AddComponent<PlayerController>();
        // Only one AudioSource has been added to the player at this point, so GetComponent returns
        // that one.
        pc.getHitSound = player.GetComponent<AudioSource>();
        pc.playerData = gc.playerData;
        var wc = player.AddComponent<WeaponController>();
        player.AddComponent<MapaPoint>().type = MapPointHolder.MapPointType.Player;
        // The controller keeps the player's transform, PlayerController and WeaponController.
        // BuildGui later reads gc.weaponController.
        gc.pltr = player.transform;
        gc.playerController = pc;
        gc.weaponController = wc;

        var cam = Obj("Camera", player.transform);
        cam.tag = "MainCamera";
        // The camera sits 0.8 above the player's origin. Its Animator is stored in gc and later
        // handed to the weapon controller as well.
        cam.transform.localPosition = new Vector3(0, 0.8f, 0);
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        gc.cameraAnimator = cam.AddComponent<Animator>();
        var under = cam.AddComponent<UnderwaterCamera>();
        // Transform.Find on root matches direct children by name, so this needs the object that
        // Build created before calling BuildPlayer.
        under.WaterUp = root.Find("WaterProDaytime").gameObject;
        under.WaterDown = Obj("WaterDown", cam.transform, false);
        under.seagull = Obj("Seagull", cam.transform).AddComponent<AudioSource>();
        under.waterBreeze = new[] { Obj("Breeze", cam.transform).AddComponent<AudioSource>() };
        under.barOxygenObjects = new[] { Obj("OxygenBar", cam.transform, false) };
        gc.playerData.underwaterCamera = under;

        var arm = Obj("Arm", cam.transform);
        // One transform serves as both arm and armRotator.
        wc.arm = wc.armRotator = arm.transform;
        wc.gameController = gc;
        wc.cameraAnimator = gc.cameraAnimator;
        // Base damages are 1 for fists, 3 for the club, 10 for the pistol, 5 for the bow and 1 for
        // the rod. Fists keep no weapon-model reference.
        var fists = AddWeapon(arm.transform, ItemType.Fists, WeaponType.Melee, 1);
        fists.weaponObject = null;
        var club = AddWeapon(arm.transform, ItemType.Club, WeaponType.Melee, 3);
        var pistol = AddWeapon(arm.transform, ItemType.Pistol, WeaponType.Gun, 10);
        // The pistol overrides the 2-unit attack distance from AddWeapon with 100 and holds 6
        // shots; the bow holds 1.
        pistol.bulletsMagSize = 6; pistol.attackDistance = 100f;
        var bow = AddWeapon(arm.transform, ItemType.Bow, WeaponType.Bow, 5);
        bow.bulletsMagSize = 1; bow.arrowPlace = Obj("ArrowPlace", bow.transform).transform;
        // The arrow prefab is an empty root whose child "Arrow" carries the components. That child
        // has a disabled collider, a kinematic Rigidbody and a disabled ConstantForce.
        var arrowPrefab = Prefab("ArrowPrefab");
        var arrow = Obj("Arrow", arrowPrefab.transform);
        arrow.AddComponent<BoxCollider>().enabled = false;
        arrow.AddComponent<Rigidbody>().isKinematic = true;
        arrow.AddComponent<ConstantForce>().enabled = false;
        arrow.AddComponent<Arrow>();
        bow.arrowPrefab = arrowPrefab;
        var rod = AddWeapon(arm.transform, ItemType.FishingPole, WeaponType.FishingRod, 1);
        // The rod tip is a trigger with a Fishing component, and the two are linked both ways:
        // rod.fishing and fishing.fishingRodWeapon.
        var tip = Obj("Tip", rod.transform);
        tip.AddComponent<BoxCollider>().isTrigger = true;
        rod.fishing = tip.AddComponent<Fishing>();
        rod.fishing.fishingRodWeapon = rod;
        // Listed in the same order as the weapons in ItemsSetup: fists, club, pistol, bow, rod.
        wc.weapons = new[] { fists, club, pistol, bow, rod };

        // The melee trigger is a child of the player, not of the arm, and starts disabled.
        var melee = Obj("MeleeTrigger", player.transform);
        var trigger = melee.AddComponent<BoxCollider>();
        trigger.isTrigger = true; trigger.enabled = false;
        melee.AddComponent<WeaponTrigger>();
        wc.meleeTrigger = trigger;

        var particles = Obj("MagicParticles", player.transform);
        particles.AddComponent<ParticleSystem>();
        particles.AddComponent<MagicWeaponParticles>();

        // Placed directly under root so that BuildGui can find it with root.Find("Creator").
        var creator = Obj("Creator", root);
        creator.AddComponent<MeshFilter>();
        creator.AddComponent<MeshRenderer>();
        var cr = creator.AddComponent<Creator>();
        cr.soundBuild = creator.AddComponent<AudioSource>();
        cr.plrtr = player.transform;
        cr.target = Obj("BuildTarget", cam.transform).transform;
        // The target is a child of the camera. With the camera 0.8 above the player, a local
        // offset of -0.8 puts it at the player's origin height, 3 units ahead of the camera.
        cr.target.localPosition = new Vector3(0, -0.8f, 3f);
        cr.On = new Material(); cr.Of = new Material();

        var raft = Obj("Raft", root);
        // A kinematic Rigidbody that carries the VehicleBoat and RaftController. BuildSaver
        // parents saved raft builds under the RaftController's transform.
        raft.AddComponent<Rigidbody>().isKinematic = true;
        var boat = raft.AddComponent<VehicleBoat>();
        boat.enterButton = Obj("EnterRaft", raft.transform);
        // The exit button starts inactive. Both vehicle positions point at the raft's own
        // transform.
        boat.exitButton = Obj("ExitRaft", raft.transform, false);
        boat.inVehiclePosition = boat.outVehiclePosition = raft.transform;
        var raftController = raft.AddComponent<RaftController>();
        var enter = boat.enterButton.AddComponent<Button>().onClick;
        enter.AddListener(boat.Enter);
        // Each button calls the boat first and then switches the raft mode: true on entering,
        // false on leaving.
        enter.AddListener(() => raftController.ChangeRaftMode(true));
        var exit = boat.exitButton.AddComponent<Button>().onClick;
        exit.AddListener(boat.Exit);
        exit.AddListener(() => raftController.ChangeRaftMode(false));
        // The first raft piece reuses the RaftPiece prefab's mesh for its connection points.
        // Adding it to parts makes it a piece that BuildSaver.JoinRaft can search when reloaded
        // raft pieces rejoin the grid.
        var first = RaftPiece(Obj("RaftPart", raft.transform), prefabs.Find("RaftPiece").GetComponent<MeshFilter>().sharedMesh);
        raftController.parts.Add(first);
    }

    // A raft piece: a floor that the builder's ray finds and, on each side, a connection point that
    // shows and takes the raft piece item (its mesh) while that item is being built.
    static RaftPart RaftPiece(GameObject go, Mesh mesh)
    {
        // One raft cell is 5.42 by 5.42 units; the same size is used for the points' colliders and
        // offsets and in BuildSaver.JoinRaft.
        go.AddComponent<BoxCollider>().size = new Vector3(5.42f, 0.5f, 5.42f);
        var part = go.AddComponent<RaftPart>();
        part.neighbor = Obj("Neighbor", go.transform, false);
        for (int i = 0; i < 4; i++)
        {
            // The four points give the offsets (1,0), (-1,0), (0,1) and (0,-1). Worked through:
            // i=0 gives dx 1-0=1; i=1 gives dx 1-2=-1; i=2 gives dy 5-4=1; i=3 gives dy 5-6=-1.
            // Each point sits one cell away along x or z. BuildSaver adds dx to a part's x and dy
            // to its y to reach a neighbouring cell.
            var point = Obj("Point" + i, go.transform).AddComponent<RaftReference>();
            point.dx = i < 2 ? 1 - 2 * i : 0;
            point.dy = i < 2 ? 0 : 5 - 2 * i;
            point.transform.localPosition = new Vector3(point.dx * 5.42f, 0, point.dy * 5.42f);
            var box = point.gameObject.AddComponent<BoxCollider>();
            // The point colliders and renderers start disabled, and each point offers only the
            // given mesh.
            box.isTrigger = true; box.size = new Vector3(5.42f, 0.5f, 5.42f); box.enabled = false;
            point.gameObject.AddComponent<MeshRenderer>().enabled = false;
            point.gameObject.AddComponent<CreatorMeshPlace>().meshes = new[] { mesh };
        }
        return part;
    }

    /// <summary>
    /// An inventory item prefab: an Image, CanvasGroup and InventoryItem on the root, with "Image",
    /// "Count" and "Bar" children. The backpack and both box panels share it.
    /// </summary>
    static GameObject ItemPrefab(string name)
    {
        var item = Prefab(name);
        item.AddComponent<Image>();
        item.AddComponent<CanvasGroup>();
        item.AddComponent<InventoryItem>();
        UI<Image>("Image", item.transform);
        UI<Text>("Count", item.transform);
        UI<Image>("Bar", item.transform);
        return item;
    }

    static void BuildGui(Transform root, GameController gc)
    {
        var canvas = Obj("Canvas", root);
        canvas.AddComponent<Canvas>();
        var game = Obj("Game", canvas.transform);
        // Stored so that BuildWorld can parent the day counter under this panel.
        gc.ScreenGameGUI = game;
        gc.plaingpanel = Obj("PlayingPanel", game.transform);
        // The loot and sleep buttons and the sleeping text start inactive. The loot button calls
        // gc.TakeLoot, and the sleep button has one empty EventTrigger entry.
        gc.btnLoot = Obj("ButtonLoot", game.transform, false);
        gc.btnLoot.AddComponent<Button>().onClick.AddListener(gc.TakeLoot);
        gc.btnSleep = Obj("ButtonSleep", game.transform, false);
        gc.btnSleep.AddComponent<EventTrigger>().triggers.Add(new EventTrigger.Entry());
        gc.textSleeping = Obj("TextSleeping", game.transform, false);
        gc.faderBlack1 = UI<Image>("FaderBlack1", game.transform);
        gc.faderBlack2 = UI<Image>("FaderBlack2", game.transform);
        gc.btnCreator = Obj("ButtonCreate", game.transform);
        gc.btnCreatorCancel = Obj("ButtonCreateCancel", game.transform);
        // Needs BuildPlayer to have created "Creator" as a direct child of root; otherwise Find
        // returns null and this line throws.
        var creator = root.Find("Creator").GetComponent<Creator>();
        gc.btnCreator.AddComponent<Button>().onClick.AddListener(creator.CreateObj);
        gc.btnCreatorCancel.AddComponent<Button>().onClick.AddListener(creator.CancelCreate);
        gc.Slider = Obj("Slider", game.transform);
        gc.Slider.AddComponent<Slider>();
        gc.ScreenLose = Obj("ScreenLose", canvas.transform, false);
        var fader = Obj("Fader", canvas.transform);
        fader.AddComponent<Image>();
        gc.simpleFader = fader.AddComponent<SimpleFader>();

        // The resource health bar's bar and elite image start inactive; its indicator is an Image
        // inside the bar.
        var bars = Obj("HealthBarResources", game.transform).AddComponent<HealthBarResources>();
        bars.bar = Obj("Bar", bars.transform, false);
        bars.ind = UI<Image>("Indicator", bars.bar.transform);
        bars.eliteImage = Obj("Elite", bars.transform, false);
        gc.healthBarForResources = bars;

        var journal = UI<LootJournal>("LootJournal", game.transform);
        // The journal's item prefab is a LootJournalItem with a text, and an image nested under an
        // "ImageHolder" child.
        var journalItem = Prefab("LootJournalItem");
        var ji = journalItem.AddComponent<LootJournalItem>();
        ji.text = UI<Text>("Text", journalItem.transform);
        ji.imag = UI<Image>("Image", Obj("ImageHolder", journalItem.transform).transform);
        journal.lootJournalItem = journalItem;
        var floated = UI<FloatedText>("FloatedText", game.transform);
        var floatedPrefab = Prefab("FloatedTextItem");
        floatedPrefab.AddComponent<Text>();
        floatedPrefab.AddComponent<FloatedTextItem>();
        floated.textPrefab = floatedPrefab;
        // The Text and the InventoryCount are put on the same object by chaining through
        // gameObject.
        Obj("InventoryCount", game.transform).AddComponent<Text>().gameObject.AddComponent<InventoryCount>();
        var xp = Obj("TextXP", game.transform);
        xp.AddComponent<Text>();
        xp.AddComponent<TextXP>().ind = UI<Image>("Indicator", xp.transform);
        Obj("TextLevel", game.transform).AddComponent<Text>().gameObject.AddComponent<TextLevel>();
        UI<InventoryHotPanel>("HotPanel", game.transform);
        // The durability panel gets the weapon controller and a ScreenItem with its percent text
        // and fill image.
        var strength = UI<WeaponsStrenght>("WeaponsStrenght", game.transform);
        strength.WC = gc.weaponController;
        strength.screenItem = UI<ScreenItem>("ScreenItem", game.transform);
        strength.screenItem.PercentText = UI<Text>("Percent", strength.screenItem.transform);
        strength.screenItem.FillArea = UI<Image>("Fill", strength.screenItem.transform);
        // Shown only for guns and bows; the durability panel above must keep running for every weapon.
        gc.playerData.WeaponStats = UI<Text>("WeaponStats", game.transform);

        var inventory = Obj("Inventory", canvas.transform);
        gc.inventorypanel = inventory;
        // The open button sits in the playing panel. Its listeners run in the order added: pause,
        // hide the playing panel, show the inventory.
        var open = Obj("ButtonInventory", gc.plaingpanel.transform).AddComponent<Button>().onClick;
        open.AddListener(() => gc.SetPause(true));
        open.AddListener(() => gc.plaingpanel.SetActive(false));
        open.AddListener(() => inventory.SetActive(true));
        var backpack = UI<InventoryBackpack>("Backpack", inventory.transform);
        backpack.itemPrefab = ItemPrefab("Item");
        backpack.emptyItemPrefab = Prefab("EmptyItem");
        UI<InventoryEquipped>("Equipped", inventory.transform);
        // One slot object per equipment slot, named from the enum, such as "Slot_head". Each
        // starts showing ItemType.Fists and has its own durability bar.
        foreach (Slot slot in new[] { Slot.head, Slot.body, Slot.lags, Slot.hand, Slot.steps, Slot.bag })
        {
            var s = Obj("Slot_" + slot, inventory.transform);
            s.AddComponent<Image>().sprite = blank;
            var armory = s.AddComponent<ArmoryItemSprite>();
            armory.slot = slot; armory.Type = ItemType.Fists;
            armory.DurabilityBar = UI<Image>("Bar", s.transform);
        }
        // The recipe window builds its list under the "Grid" child from the RecipeItem prefab and
        // reads the player data.
        var recipes = UI<RecipesWindow>("Recipes", inventory.transform);
        recipes.recipesGridTrf = Obj("Grid", recipes.transform).transform;
        var recipeItem = Prefab("RecipeItem");
        recipeItem.AddComponent<Image>();
        recipeItem.AddComponent<Button>();
        recipeItem.AddComponent<RecipeItem>();
        UI<Text>("Text", recipeItem.transform);
        recipes.recipeItemPrefab = recipeItem;
        recipes.pdata = gc.playerData;
        var details = UI<RecipeDetails>("RecipeDetails", inventory.transform);
        details.icon = UI<Image>("Icon", details.transform);
        details.Recname = UI<Text>("Name", details.transform);
        details.soundCraft = details.gameObject.AddComponent<AudioSource>();
        details.CraftButton = UI<Image>("CraftButton", details.transform);
        details.CraftButtonText = UI<Text>("CraftButtonText", details.transform);
        details.AttText = UI<Text>("AttText", details.transform);
        // Four ingredient rows are prepared. Each has a background image, an item image, a text
        // and a line image held by its IngredientItem.
        for (int i = 0; i < 4; i++)
        {
            var ing = Obj("Ingredient" + i, details.transform);
            ing.AddComponent<Image>();
            UI<Image>("Image", ing.transform);
            UI<Text>("Text", ing.transform);
            ing.AddComponent<IngredientItem>().lineImage = UI<Image>("Line", ing.transform);
        }
        var modal = UI<ModalWindow>("ModalWindow", canvas.transform);
        // The modal window's inner window starts inactive and holds the warning text.
        modal.window = Obj("Window", modal.transform, false);
        modal.warningText = UI<Text>("Warning", modal.window.transform);

        var boxPanel = Obj("BoxPanel", canvas.transform);
        var boxPack = UI<BoxPack>("BoxPack", boxPanel.transform);
        boxPack.itemPrefab = backpack.itemPrefab;
        // The box holds up to 8 entries, set here. It and the player's side of the box panel use
        // the same item prefab as the backpack.
        boxPack.MaxSize = 8;
        UI<InventoryBackpackBox>("BackpackBox", boxPanel.transform).itemPrefab = backpack.itemPrefab;
        Obj("BoxCounter", boxPanel.transform).AddComponent<Text>().gameObject.AddComponent<BoxCounter>();

        // The weapon controller gets the three panels: inventory, playing panel and box panel.
        var wc = gc.weaponController;
        wc.inventoryPanel = inventory;
        wc.playingPanel = gc.plaingpanel;
        wc.BoxPanel = boxPanel;
    }

    /// <summary>
    /// Wraps a name, a prefab and the value p into a WorldController.Resource.
    /// </summary>
    static WorldController.Resource Resource(string name, GameObject prefab, float p)
    {
        return new WorldController.Resource { name = name, prefab = prefab, p = p };
    }

    // A tree or rock: a TreeController that gives its loot when its health runs out.
    public static TreeController Tree(string name, Transform parent, ItemType loot, int count)
    {
        var go = Obj(name, parent);
        // Uses the fixed layer index 8 rather than a layer looked up by name.
        go.layer = 8;
        go.AddComponent<BoxCollider>();
        var tree = go.AddComponent<TreeController>();
        // The loot is reused as a recipe with result None and one ingredient, so Tree(..., Wood,
        // 2) yields two wood.
        tree.loot = Recipe(ItemType.None, RecipeList.Main, loot, count);
        tree.treeHealthMax = 5;
        return tree;
    }

    // A ground animal that gives meat when killed.
    public static GameObject Animal(string name, Transform parent)
    {
        // Created inactive so that its components wake only after every field below is set; it is
        // switched on just before returning.
        var go = Obj(name, parent, false);
        go.tag = "Animal";
        // Direction 1 stands the capsule along the Y axis.
        go.AddComponent<CapsuleCollider>().direction = 1;
        go.AddComponent<Rigidbody>();
        go.AddComponent<AudioSource>();
        var loot = go.AddComponent<LootItem>();
        // Type and count are parallel arrays: one entry, 2 meat.
        loot.type = new[] { ItemType.Meat };
        loot.count = new[] { 2 };
        var bot = go.AddComponent<BotController>();
        bot.WithAnimation = true;
        bot.AnimationObject = Obj("Model", go.transform);
        bot.AnimationObject.AddComponent<Animator>();
        bot.AttackingPlace = bot.deathArrowPosition = go.transform;
        bot.particleWhileAttack = Obj("AttackParticles", go.transform, false);
        bot.SoundAttack = new AudioClip { name = "attack" };
        bot.SoundGetHit = new AudioClip { name = "hit" };
        bot.SoundDeath = new AudioClip { name = "death" };
        bot.WaterHeight = -2f;
        var bar = Obj("HealthBar", go.transform).AddComponent<BotHealthBar>();
        bar.gameObject.AddComponent<MeshRenderer>();
        bar.barIndicatorTransform = Obj("Indicator", bar.transform).transform;
        bar.barBackTransform = Obj("Back", bar.transform).transform;
        go.SetActive(true);
        return go;
    }

    static void BuildWorld(Transform root, GameController gc)
    {
        // The fog curves run from 60 to 20 for the start and from 90 to 40 for the end as their
        // input goes from 0 to 1.
        var dayNight = Obj("DayNight", root).AddComponent<DayNightSurvival>();
        dayNight.sun = UI<Light>("Sun", dayNight.transform);
        // Needs BuildGui to have set gc.ScreenGameGUI.
        dayNight.dayCounter = UI<Text>("DayCounter", gc.ScreenGameGUI.transform);
        dayNight.startFogCurve = new AnimationCurve(new Keyframe(0, 60), new Keyframe(1, 20));
        dayNight.endFogCurve = new AnimationCurve(new Keyframe(0, 90), new Keyframe(1, 40));
        gc.daynight = dayNight;

        var water = Obj("Water", root);
        water.layer = LayerMask.NameToLayer("Water");
        // The sea: its top is the sea level, and it lies under the whole 3x3 ring of tiles (400
        // apart) around the player, where WorldController moves it.
        var sea = water.AddComponent<BoxCollider>();
        // A height of 10 centred at -5 puts the top face at y 0 of the water object, from -5 + 10
        // / 2.
        sea.isTrigger = true; sea.size = new Vector3(2400, 10, 2400); sea.center = new Vector3(0, -5, 0);
        var part = Prefab("WorldPart");
        part.AddComponent<BoxCollider>().isTrigger = true;
        var wp = part.AddComponent<WorldPart>();
        var points = new List<Transform>();
        for (int i = 0; i < 4; i++)
        {
            var p = Obj("Point" + i, part.transform).transform;
            // The four tile points lie at (-100,-100), (100,-100), (-100,100) and (100,100). i % 2
            // picks the x side and i / 2 picks the z side.
            p.localPosition = new Vector3(-100 + 200 * (i % 2), 0, -100 + 200 * (i / 2));
            points.Add(p);
        }
        wp.points = points.ToArray();
        var slots = new List<Transform>();
        for (int i = 0; i < 12; i++)
        {
            var p = Obj("Resource" + i, part.transform).transform;
            // Twelve resource slots run along z = 150, with x from -150 up to 125 in steps of 25.
            p.localPosition = new Vector3(-150 + 25 * i, 0, 150);
            slots.Add(p);
        }
        wp.resources = slots.ToArray();

        var islands = new List<GameObject>();
        for (int k = 0; k < 2; k++)
        {
            var island = Prefab("Island" + k);
            var isl = island.AddComponent<Island>();
            var ground = island.AddComponent<BoxCollider>(); // the ground the trees stand on
            // Centred at 0.5 with a height of 1, the ground's top is at y 1. That is the height of
            // the island's three points.
            ground.size = new Vector3(40, 1, 40); ground.center = new Vector3(0, 0.5f, 0);
            isl.points = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                isl.points[i] = Obj("Point" + i, island.transform).transform;
                // The points sit at x -10, 0 and 10; the second island's row is shifted 5 along z.
                isl.points[i].localPosition = new Vector3(10 * i - 10, 1, 5 * k);
            }
            islands.Add(island);
        }
        var barrel = Prefab("Barrel");
        barrel.tag = "Loot";
        barrel.AddComponent<BoxCollider>().isTrigger = true;
        var barrelLoot = barrel.AddComponent<LootItem>();
        // Each barrel gives 2 wood. Like the box, it is a trigger tagged "Loot".
        barrelLoot.type = new[] { ItemType.Wood };
        barrelLoot.count = new[] { 2 };

        var world = Obj("WorldController", root).AddComponent<WorldController>();
        world.water = water;
        world.worldPart = part;
        world.islands = islands.ToArray();
        // Tree prefabs are made under prefabs, so they stay inactive until cloned. Palms get p 3
        // and rocks p 1.
        world.resources = new[] {
            Resource("Palm", Tree("Palm", prefabs, ItemType.Wood, 2).gameObject, 3),
            Resource("Rock", Tree("Rock", prefabs, ItemType.Stone, 2).gameObject, 1),
        };
        world.floatingResources = new[] { Resource("Barrel", barrel, 1) };
    }
}
