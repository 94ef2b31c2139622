// Covers Building, Saved builds, Boxes, Pickups, Planting and desalting, Vehicles.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class BuildingTests : SceneTest
{
    /// <summary>
    /// Each access goes through GameController.Instance, so the helper still finds the player after
    /// StartGame is called again in the same test, as the restart test does.
    /// </summary>
    static GameObject Player { get { return GameController.Instance.pltr.gameObject; } }
    static InventoryBackpack Backpack { get { return InventoryBackpack.Instance; } }

    // Uses the item from the backpack as its button does, meets the spot to build on if any, then
    // presses the build button if it is shown.
    static GameObject Place(ItemType type, Collider spot = null)
    {
        // Clicking the backpack entry is what puts a Creator ghost in the scene, so the
        // FindObjectOfType call below has something to find.
        Backpack.itemsDictionary[type].ItemClick();
        var creator = Object.FindObjectOfType<Creator>();
        // The built object is read before the first step, so the caller gets it back even if
        // placing is refused. In that case it is the ghost that the cancel button later destroys.
        var obj = creator.obj;
        FrameDriver.Step();
        // Entering the trigger by message stands in for the physics contact that would tell the
        // creator which raft point it is over. Without it a raft piece has no cell to take.
        if (spot != null) creator.SendMessage("OnTriggerEnter", spot);
        var button = GameController.Instance.btnCreator;
        // A build button at zero scale counts as hidden, meaning the spot is not allowed. The
        // helper then leaves the ghost in place instead of building.
        if (button.transform.localScale != Vector3.zero) button.GetComponent<Button>().onClick.Invoke();
        FrameDriver.Step();
        return obj;
    }

    // Brings the loot within the player's reach and presses the loot button.
    static void Take(GameObject loot)
    {
        // Reach is given by sending the loot's collider to the player's trigger handler. The loot
        // button only does something while a collider is in range.
        Player.SendMessage("OnTriggerEnter", loot.GetComponent<Collider>());
        GameController.Instance.btnLoot.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        FrameDriver.Step();
    }

    static LootItem OpenBox(GameObject box)
    {
        // Same approach as Take, but with no frame step afterwards. The box panel can then be
        // checked straight after opening, and the box's LootItem is returned so its saved contents
        // can be read.
        Player.SendMessage("OnTriggerEnter", box.GetComponent<Collider>());
        GameController.Instance.btnLoot.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        return box.GetComponent<LootItem>();
    }

    static GameObject LootPrefab(string name, ItemType type)
    {
        var p = GameScene.Prefab(name);
        // A trigger BoxCollider lets the player's trigger handler accept the clone as loot. Type
        // and count are one-element arrays holding a single unit of the given item.
        p.AddComponent<BoxCollider>().isTrigger = true;
        var loot = p.AddComponent<LootItem>();
        loot.type = new[] { type };
        loot.count = new[] { 1 };
        return p;
    }

    static string LastJournalText()
    {
        // Reads the text of the newest entry, taking the last LootJournalItem child. The test
        // relies on a new message being appended after the earlier ones.
        return LootJournal.Instance.GetComponentsInChildren<LootJournalItem>().Last().text.text;
    }

    [Fact]
    public void Building_stands_on_the_raft_and_islands_but_not_on_the_sea_and_cancels()
    {
        var gc = StartGame();
        gc.LootTheItem(ItemType.BFloor, 3);
        // The spot carries a CreatorMeshPlace with a mesh named Floor, so it counts as a place
        // that fits a floor. Its MeshRenderer starts enabled, and the cancel step is expected to
        // switch it off.
        var spot = GameScene.Obj("FloorSpot", null);
        spot.transform.position = new Vector3(10f, 0f, 10f);
        spot.AddComponent<BoxCollider>();
        var spotMesh = spot.AddComponent<MeshRenderer>();
        spot.AddComponent<CreatorMeshPlace>().meshes = new[] { new Mesh { name = "Floor" } };
        var creator = Object.FindObjectOfType<Creator>();

        // Aimed at open sea the ghost turns red and there is no build button to press.
        gc.pltr.position = new Vector3(1.3f, 2f, 0.2f); // build target at (1.3, 2, 3.2)
        var ghost = Place(ItemType.BFloor);
        // Seeing the creator's material as its Of material is how the test spots the red ghost.
        // The backpack still holds all 3 floors and no build was recorded.
        Assert.Same(creator.Of, creator.GetComponent<MeshRenderer>().material);
        Assert.Equal(Vector3.zero, gc.btnCreator.transform.localScale);
        Assert.Equal(3, Backpack.itemsDictionary[ItemType.BFloor].count);
        Assert.Empty(gc.buildsaver.builds);
        Assert.True(spotMesh.enabled); // a floor in hand shows the spots it fits
        gc.btnCreatorCancel.GetComponent<Button>().onClick.Invoke();
        FrameDriver.Step();
        // The ghost object returned by Place is expected to be destroyed by cancelling. Unity's
        // overloaded == then compares it equal to null.
        Assert.True(ghost == null);
        Assert.False(spotMesh.enabled);
        Assert.Equal(Vector3.zero, gc.btnCreatorCancel.transform.localScale);

        // Standing at z -2.8 and aiming 3 units ahead puts the target near z 0.2, over the raft.
        // The floor is expected at (1, 0.25, 0) as a child of the raft, and its saved record has r
        // set.
        gc.pltr.position = new Vector3(1.3f, 2f, -2.8f); // over the raft's floor
        var floor = Place(ItemType.BFloor);
        Assert.StartsWith("Floor", floor.name);
        Assert.Equal(new Vector3(1f, 0.25f, 0f), floor.transform.position);
        Assert.Same(RaftController.Instance.transform, floor.transform.parent);
        Assert.True(gc.buildsaver.builds.Single().r);
        Assert.Equal(Vector3.zero, gc.btnCreator.transform.localScale);

        var island = Object.FindObjectOfType<Island>().transform;
        // From this spot beside the island's trees the floor is expected one unit up, with no
        // parent. Its record, the second entry, has r false, and 1 of the 3 floors is left.
        gc.pltr.position = island.position + new Vector3(15f, 3f, -3f); // beside its trees
        var onIsland = Place(ItemType.BFloor);
        Assert.Equal(1f, onIsland.transform.position.y, 3);
        Assert.Null(onIsland.transform.parent);
        Assert.False(gc.buildsaver.builds[1].r);
        Assert.Equal(1, Backpack.itemsDictionary[ItemType.BFloor].count);
        Assert.Empty(FrameDriver.Errors);
    }

    static RaftReference Point(RaftPart part, int dx)
    {
        // Searches inactive children too, since the test checks points that were hidden. It
        // returns the first attachment point whose offset is dx cells along x with no offset along
        // y; First throws if there is none.
        return part.GetComponentsInChildren<RaftReference>(true).First(r => r.dx == dx && r.dy == 0);
    }

    [Fact]
    public void Raft_piece_built_on_a_point_takes_its_cell_and_hides_taken_points()
    {
        var gc = StartGame();
        var raft = RaftController.Instance;
        var first = raft.parts[0];
        var east = Point(first, 1);
        gc.LootTheItem(ItemType.BRaft, 2);
        // The creator's otherGameObject starts as the sea's water. That is the case in which a
        // raft piece needs a raft point as its spot.
        Assert.Same(WorldController.Instance.water, Object.FindObjectOfType<Creator>().otherGameObject); // looking out to sea
        var part = Place(ItemType.BRaft, east.GetComponent<Collider>()).GetComponent<RaftPart>();
        // Five short frames give the raft time to settle the new part before its grid, neighbours
        // and enter button are checked.
        FrameDriver.Step(5, 0.05f);

        Assert.Equal(1, part.x);
        Assert.Equal(0, part.y);
        Assert.Same(raft.transform, part.transform.parent);
        // Cell x = 1 maps to a local x of 5.42, so one grid cell is 5.42 units wide. The enter
        // button's collider centre is expected over that same x, 5.5 units up.
        Assert.Equal(new Vector3(5.42f, 0f, 0f), part.transform.localPosition);
        Assert.Contains(part, raft.parts);
        Assert.True(part.neighbor.activeSelf);
        // The point that was built on is hidden. So is the new piece's point back toward the first
        // piece at dx -1, while the first piece's point on its other side stays open.
        Assert.False(east.gameObject.activeSelf);
        Assert.False(Point(part, -1).gameObject.activeSelf);
        Assert.True(Point(first, -1).gameObject.activeSelf);
        Assert.True(gc.buildsaver.builds.Single().r);
        Assert.Equal(1, Backpack.itemsDictionary[ItemType.BRaft].count);
        var enter = raft.GetComponent<VehicleBoat>().enterButton.GetComponent<BoxCollider>();
        Assert.Equal(new Vector3(5.42f, 5.5f, 0f), enter.center);

        // At the edge of the grid (-2..2) a point leads nowhere and is hidden.
        var edge = Place(ItemType.BRaft, Point(part, 1).GetComponent<Collider>()).GetComponent<RaftPart>();
        Assert.Equal(2, edge.x);
        // The piece placed from cell 1 lands on cell 2, the grid's edge. Its outward point is
        // expected to be hidden rather than offered.
        Assert.False(Point(edge, 1).gameObject.activeSelf);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Saved_builds_are_cleared_when_destroyed_and_stand_again_after_restart()
    {
        var gc = StartGame();
        gc.LootTheItem(ItemType.BRaft, 1);
        gc.LootTheItem(ItemType.BFloor, 1);
        gc.LootTheItem(ItemType.Campfire, 1);
        gc.LootTheItem(ItemType.BBox, 1);
        gc.LootTheItem(ItemType.Wood, 3);
        // The raft piece goes on cell (1,0). The next three placements stand 3 units behind the
        // targets at x 4, 6 and 8, so floor, box and campfire are placed along the row.
        Place(ItemType.BRaft, Point(RaftController.Instance.parts[0], 1).GetComponent<Collider>()); // cell (1,0)
        gc.pltr.position = new Vector3(4f, 2f, -3f); // over that piece
        Place(ItemType.BFloor);
        gc.pltr.position = new Vector3(6f, 2f, -3f);
        var box = Place(ItemType.BBox);
        gc.pltr.position = new Vector3(8f, 2f, -3f);
        var fire = Place(ItemType.Campfire);
        Assert.Equal(4, gc.buildsaver.builds.Length);

        // A build that can be chopped down is cleared from the record when it goes.
        var tree = fire.AddComponent<TreeController>();
        tree.loot = GameScene.Recipe(ItemType.None, RecipeList.Main, ItemType.Stone, 1);
        FrameDriver.Step();
        tree.ChangeHealth(-10);
        FrameDriver.Step();
        Assert.True(fire == null);
        Assert.Equal(3, gc.buildsaver.builds.Length);

        OpenBox(box);
        // Clicking the wood in the side panel moves all 3 into the box before the inventory is
        // closed. This gives the box contents to check after the restart.
        InventoryBackpackBox.Instance.itemsDictionary[ItemType.Wood].ItemClick();
        gc.weaponController.CloseInventory();
        FrameDriver.Step();

        // Resetting the frame driver and calling StartGame again stands in for relaunching the
        // game. Everything checked afterwards has to come from saved data.
        FrameDriver.Reset();
        gc = StartGame();
        var builds = gc.buildsaver.builds;
        // The records come back in placing order without the chopped campfire. The floor and box
        // stand at x 4 and 6 at height 0.25.
        Assert.Equal(new[] { ItemType.BRaft, ItemType.BFloor, ItemType.BBox }, builds.Select(b => b.it));
        Assert.StartsWith("Floor", builds[1].G_O.name);
        Assert.Equal(new Vector3(4f, 0.25f, 0f), builds[1].G_O.transform.position);
        Assert.Equal(new Vector3(6f, 0.25f, 0f), builds[2].G_O.transform.position);

        // The raft piece is back on the raft's grid, as it was before the restart.
        var raft = RaftController.Instance;
        var piece = builds[0].G_O.GetComponent<RaftPart>();
        Assert.Equal(new[] { 1, 0 }, new[] { piece.x, piece.y });
        Assert.Contains(piece, raft.parts);
        // After loading, the first part's point into cell 1 and the piece's point back toward it
        // are hidden again, just as straight after building. A new piece placed from cell 1 then
        // takes cell 2.
        Assert.False(Point(raft.parts[0], 1).gameObject.activeSelf);
        Assert.False(Point(piece, -1).gameObject.activeSelf);
        FrameDriver.Step(5, 0.05f);
        Assert.Equal(new Vector3(5.42f, 5.5f, 0f), raft.GetComponent<VehicleBoat>().enterButton.GetComponent<BoxCollider>().center);
        gc.LootTheItem(ItemType.BRaft, 1);
        var next = Place(ItemType.BRaft, Point(piece, 1).GetComponent<Collider>()).GetComponent<RaftPart>();
        Assert.Equal(2, next.x);
        Assert.Null(GameObject.Find("Campfire(Clone)"));
        var loot = builds[2].G_O.GetComponent<LootItem>();
        // The restored box must still be marked as a box and hold the 3 wood moved in before the
        // restart.
        Assert.True(loot.isBox);
        Assert.Equal(new[] { ItemType.Wood }, loot.type);
        Assert.Equal(new[] { 3 }, loot.count);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Box_opens_beside_the_backpack_moves_items_both_ways_and_keeps_contents()
    {
        var gc = StartGame();
        gc.LootTheItem(ItemType.BBox, 1);
        gc.LootTheItem(ItemType.Wood, 3);
        gc.LootTheItem(ItemType.Stone, 2);
        gc.pltr.position = new Vector3(0f, 2f, -3f); // over the raft
        var box = Place(ItemType.BBox);
        var loot = OpenBox(box);

        var pack = BoxPack.Instance;
        var side = InventoryBackpackBox.Instance;
        // BoxCounter's text shows kinds held against capacity. The test expects "2 / 8" after wood
        // and stone go in, and "1 / 8" after the stone comes back.
        var counter = Object.FindObjectOfType<BoxCounter>().GetComponent<Text>();
        Assert.True(gc.weaponController.BoxPanel.activeSelf);
        Assert.False(gc.plaingpanel.activeSelf);
        Assert.Empty(pack.itemsDictionary);
        Assert.Equal(3, side.itemsDictionary[ItemType.Wood].count);
        Assert.Equal(2, side.itemsDictionary[ItemType.Stone].count);

        // A click in the side panel moves the whole stack into the box. Backpack and side panel
        // both drop the kind, so both panels mirror one inventory.
        side.itemsDictionary[ItemType.Wood].ItemClick();
        side.itemsDictionary[ItemType.Stone].ItemClick();
        FrameDriver.Step();
        Assert.Equal(3, pack.itemsDictionary[ItemType.Wood].count);
        Assert.Equal(2, pack.itemsDictionary[ItemType.Stone].count);
        Assert.False(Backpack.HaveItem(ItemType.Wood));
        Assert.False(side.HaveItem(ItemType.Wood));
        Assert.Equal("2 / 8", counter.text);

        // A click on a box entry moves the whole stack back. The stone reappears with count 2 in
        // both the backpack and the side panel.
        pack.itemsDictionary[ItemType.Stone].ItemClick();
        FrameDriver.Step();
        Assert.False(pack.HaveItem(ItemType.Stone));
        Assert.Equal(2, Backpack.itemsDictionary[ItemType.Stone].count);
        Assert.Equal(2, side.itemsDictionary[ItemType.Stone].count);
        Assert.Equal("1 / 8", counter.text);

        gc.weaponController.CloseInventory();
        FrameDriver.Step();
        Assert.False(gc.weaponController.BoxPanel.activeSelf);
        Assert.True(gc.plaingpanel.activeSelf);
        // Closing the panel writes the box's contents into its LootItem arrays: one kind, wood,
        // with count 3.
        Assert.Equal(new[] { ItemType.Wood }, loot.type);
        Assert.Equal(new[] { 3 }, loot.count);
        Assert.True(box != null);

        // Seven more kinds fill the box; the next kind is refused, more of a kind it holds still moves.
        var kinds = new[] { ItemType.Fiber, ItemType.Rope, ItemType.CarrotSeed, ItemType.Arrow, ItemType.Coconut, ItemType.Meat, ItemType.Water, ItemType.Stone, ItemType.Wood };
        foreach (var k in kinds) gc.LootTheItem(k, 3);
        OpenBox(box);
        Assert.Equal(3, BoxPack.Instance.itemsDictionary[ItemType.Wood].count);
        foreach (var k in kinds) side.itemsDictionary[k].ItemClick();
        FrameDriver.Step();
        Assert.Equal(5, Backpack.itemsDictionary[ItemType.Stone].count);
        Assert.Equal(6, pack.itemsDictionary[ItemType.Wood].count);
        Assert.False(Backpack.HaveItem(ItemType.Wood));
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Pickups_take_a_dead_animal_into_the_backpack()
    {
        var gc = StartGame();
        var deer = Object.Instantiate(GameScene.Animal("Deer", GameScene.prefabs), new Vector3(0f, 0f, 3f), Quaternion.identity);
        var loot = deer.GetComponent<LootItem>();
        bool collected = false;
        // The test attaches its own afterCollect event and listener to see whether collecting
        // fires it.
        loot.afterCollect = new UnityEngine.Events.UnityEvent();
        loot.afterCollect.AddListener(() => collected = true);
        FrameDriver.Step();

        Player.SendMessage("OnTriggerEnter", deer.GetComponent<Collider>());
        // While the deer is alive, reaching it does not show the loot button.
        Assert.False(gc.btnLoot.activeSelf); // alive: nothing to take

        // A hit of 100 kills the deer. Taking it then yields 2 meat, fires afterCollect and
        // destroys the body.
        deer.GetComponent<BotController>().GetHit(100);
        FrameDriver.Step();
        Take(deer);
        Assert.Equal(2, Backpack.itemsDictionary[ItemType.Meat].count);
        Assert.True(collected);
        Assert.True(deer == null);
        Assert.False(gc.btnLoot.activeSelf);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Pickups_leave_what_does_not_fit_and_hide_the_button_out_of_reach()
    {
        var gc = StartGame();
        gc.LootTheItem(ItemType.Stone, 1);
        // The single slot is already taken by stone, so the barrel's wood cannot enter. The barrel
        // keeps its count of 2 and the journal reports a full inventory.
        gc.playerData.InventoryMaxSize = 1;
        FrameDriver.Step(); // the world's tiles set their barrels afloat
        var barrel = Object.FindObjectsOfType<LootItem>().First(l => l.name.StartsWith("Barrel")).gameObject;

        Take(barrel);
        Assert.True(barrel != null);
        Assert.False(Backpack.HaveItem(ItemType.Wood));
        Assert.Equal(2, barrel.GetComponent<LootItem>().count[0]);
        Assert.True(gc.btnLoot.activeSelf);
        Assert.Equal("Your inventory is full", LastJournalText());

        // Leaving the trigger hides the loot button. Raising the limit to 2 slots then lets the
        // whole stack of 2 wood in and removes the barrel.
        Player.SendMessage("OnTriggerExit", barrel.GetComponent<Collider>());
        Assert.False(gc.btnLoot.activeSelf);
        gc.playerData.InventoryMaxSize = 2;
        Take(barrel);
        Assert.Equal(2, Backpack.itemsDictionary[ItemType.Wood].count);
        Assert.True(barrel == null);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Planting_and_desalting_count_down_and_taking_resets_the_spot()
    {
        var gc = StartGame();
        var plant = GameScene.Obj("Plant", null).AddComponent<Plant>();
        plant.plantPosition = GameScene.Obj("Place", plant.transform).transform;
        plant.plantButtonTrigger = GameScene.Obj("PlantButton", plant.transform, false);
        plant.clock = GameScene.Obj("Clock", plant.transform, false);
        plant.arrow = GameScene.Obj("Arrow", plant.transform).transform;
        plant.resource = GameScene.Obj("Resource", plant.transform, false);
        plant.clockText = GameScene.UI<Text>("ClockText", plant.transform);
        plant.plantPrefab = LootPrefab("CarrotPlant", ItemType.Carrot);
        // The prefab gets a grow clip so the planted clone can play it. With plantGrowTime 10 the
        // clip's speed is expected to be 1/10 = 0.1.
        plant.plantPrefab.AddComponent<Animation>().AddClip("grow");
        plant.plantGrowTime = 10f;

        var desalter = GameScene.Obj("Desalter", null).AddComponent<Desalter>();
        desalter.desalterButtonTrigger = GameScene.Obj("DesalterButton", desalter.transform, false);
        desalter.particles = GameScene.UI<ParticleSystem>("Steam", desalter.transform);
        desalter.water = LootPrefab("FreshWater", ItemType.Water);
        desalter.water.transform.SetParent(desalter.transform, false);
        desalter.clock = GameScene.Obj("Clock", desalter.transform, false);
        desalter.arrow = GameScene.Obj("Arrow", desalter.transform).transform;
        desalter.resource = GameScene.Obj("Resource", desalter.transform, false);
        desalter.clockText = GameScene.UI<Text>("ClockText", desalter.transform);
        // Both timers run for 10 seconds. Stepping 4 then 6 one-second frames is enough to finish
        // both.
        desalter.desalterTime = 10f;
        FrameDriver.Step();
        Assert.True(plant.plantButtonTrigger.activeSelf);
        Assert.True(desalter.desalterButtonTrigger.activeSelf);

        // Planting with no seed in the backpack only adds a journal entry, the line checked next,
        // and isGrow stays false.
        plant.PlantSeed();
        Assert.Equal("де семки?", LastJournalText());
        Assert.False(plant.isGrow);

        gc.LootTheItem(ItemType.CarrotSeed, 1);
        plant.PlantSeed();
        desalter.SetWater();
        Assert.False(Backpack.HaveItem(ItemType.CarrotSeed));
        Assert.False(plant.plantButtonTrigger.activeSelf);
        Assert.True(plant.clock.activeSelf);
        Assert.Equal(0.1f, plant.plant.GetComponent<Animation>()["grow"].speed, 4);

        FrameDriver.Step(4, 1f);
        // These are the clock texts expected after four one-second frames: the plant shows 0:08
        // and the desalter 0:07.
        Assert.Equal("0:08", plant.clockText.text);
        Assert.Equal("0:07", desalter.clockText.text);
        Assert.False(plant.resource.activeSelf);
        FrameDriver.Step(6, 1f);
        Assert.True(plant.resource.activeSelf);
        Assert.False(plant.clock.activeSelf);
        Assert.True(desalter.resource.activeSelf);

        Take(plant.plant);
        // The desalter's water clone is taken as its last LootItem child. The water template
        // parented under it earlier is also a LootItem child.
        var water = desalter.GetComponentsInChildren<LootItem>().Last().gameObject;
        Take(water);
        Assert.Equal(1, Backpack.itemsDictionary[ItemType.Carrot].count);
        Assert.Equal(1, Backpack.itemsDictionary[ItemType.Water].count);
        Assert.True(plant.plantButtonTrigger.activeSelf);
        // Taking the produce sets progress to -1 for both the plant and the desalter. Their button
        // triggers come back and the resource objects hide.
        Assert.Equal(-1f, plant.progress);
        Assert.False(plant.resource.activeSelf);
        Assert.True(desalter.desalterButtonTrigger.activeSelf);
        Assert.Equal(-1f, desalter.progress);
        Assert.False(desalter.resource.activeSelf);
        Assert.Empty(FrameDriver.Errors);
    }

    static T Ride<T>(string name) where T : MonoBehaviour
    {
        var go = GameScene.Obj(name, null);
        // The vehicle starts at z 10 with a Rigidbody. Its seat sits one unit above it and its
        // wheel at the root, and only a car or airplane gets these fields filled in.
        go.transform.position = new Vector3(0f, 0f, 10f);
        go.AddComponent<Rigidbody>();
        var v = go.AddComponent<T>();
        var wheel = GameScene.Obj("Wheel", go.transform).transform;
        var seat = GameScene.Obj("Seat", go.transform).transform;
        seat.localPosition = Vector3.up;
        if (v is VehicleCar car) { car.wheel = wheel; car.playerPlace = seat; car.speed = 100f; }
        if (v is VehicleAirplane plane) { plane.wheel = wheel; plane.playerPlace = seat; plane.speed = 100f; plane.speedRot = 30f; }
        return v;
    }

    [Fact]
    public void Vehicles_take_the_player_in_and_out_and_steer_with_forces()
    {
        var gc = StartGame();
        var player = Player;
        var body = player.GetComponent<Rigidbody>();
        var raft = RaftController.Instance;
        var boat = raft.GetComponent<VehicleBoat>();
        // Pressing the raft's enter button turns off the player's gravity, character controller
        // and first-person controller. It parents the player to the raft and swaps enter for exit.
        boat.enterButton.GetComponent<Button>().onClick.Invoke();
        Assert.False(body.useGravity);
        Assert.False(player.GetComponent<CharacterController>().enabled);
        Assert.False(player.GetComponent<FirstPersonController>().enabled);
        Assert.False(boat.enterButton.activeSelf);
        Assert.True(boat.exitButton.activeSelf);
        Assert.Same(raft.transform, player.transform.parent);

        var car = Ride<VehicleCar>("Car");
        var plane = Ride<VehicleAirplane>("Plane");
        car.transform.position = new Vector3(5f, 0f, 10f);
        // A box collider one unit below the car keeps it on the ground, so it is expected not to
        // be in the air while driving. The plane has no ground and lifts off.
        GameScene.Obj("Ground", null).AddComponent<BoxCollider>().transform.position = new Vector3(5f, -1f, 10f);
        car.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.True(car.inCar);
        Assert.Equal(Vector3.one, GameObject.Find("ButtonExitFromVehicle").transform.localScale);
        plane.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.True(plane.inAirplane);

        // Vertical input of 1 for three frames of 0.02 seconds is expected to push the raft, car
        // and plane forward along z and tip the plane's pitch. The axis is reset to 0 so later
        // frames get no input.
        CrossPlatformInputManager.SetAxis("Vertical", 1f);
        FrameDriver.Step(3, 0.02f);
        CrossPlatformInputManager.SetAxis("Vertical", 0f);
        Assert.True(raft.GetComponent<Rigidbody>().velocity.z > 0f);
        Assert.True(plane.inAir);
        Assert.True(plane.GetComponent<Rigidbody>().velocity.z > 0f);
        Assert.NotEqual(0f, plane.transform.eulerAngles.x);
        Assert.False(car.inAir);
        Assert.True(car.GetComponent<Rigidbody>().velocity.z > 0f);

        boat.exitButton.GetComponent<Button>().onClick.Invoke();
        // Leaving a vehicle is expected to keep the player's yaw: 90 after leaving the car and 300
        // after leaving the plane. The player's AudioSource is off while riding and back on
        // afterwards.
        player.transform.rotation = Quaternion.Euler(10, 90, 0);
        car.SetInCarFalse();
        Assert.Equal(90f, player.transform.eulerAngles.y, 1); // the heading stays
        Assert.True(player.GetComponent<AudioSource>().enabled);
        plane.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.False(player.GetComponent<AudioSource>().enabled);
        player.transform.rotation = Quaternion.Euler(0, 300, 0);
        plane.SetInCarFalse();
        Assert.Equal(300f, player.transform.eulerAngles.y, 1);
        Assert.True(player.GetComponent<AudioSource>().enabled);
        Assert.True(body.useGravity);
        Assert.True(player.GetComponent<CharacterController>().enabled);
        Assert.True(player.GetComponent<FirstPersonController>().enabled);
        Assert.True(boat.enterButton.activeSelf);
        Assert.False(boat.exitButton.activeSelf);
        Assert.Null(player.transform.parent);
        Assert.Equal(Vector3.zero, GameObject.Find("ButtonExitFromVehicle").transform.localScale);
        Assert.True(raft.GetComponent<Rigidbody>().isKinematic);
        Assert.Empty(FrameDriver.Errors);
    }
}
