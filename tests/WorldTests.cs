// Covers world tiles, day, weather, water, map and scene helpers.
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test is built through SceneTest, which resets FrameDriver, gives PlayerPrefs a fresh temp
/// file and seeds UnityEngine.Random with 1. No fact sees another fact's saved world or fog mask.
/// </summary>
public class WorldTests : SceneTest
{
    // Each tile's offset and, per point, the island kind and its resource indices ("-" when empty).
    static string Islands(WorldController w)
    {
        // Tiles are joined by ';' and points by spaces, so the whole ring becomes one string that
        // changes if any ident, yaw or resource list changes. For example, tile (1,0) with island
        // 2 turned 90 degrees holding resources 0 and 3, then an empty point, gives "1,0:2@90[0,3]
        // -".
        return string.Join(";", w.parts.Select(p => p.dx + "," + p.dy + ":" + string.Join(" ", p.points.Select(pt =>
        {
            // The point itself may hold no Island. Unity's bool conversion of the component is
            // then false, and the point prints as "-".
            var isl = pt.GetComponentInChildren<Island>();
            // Yaw is rounded to whole degrees, so float noise in the stored rotation cannot make
            // two equal layouts compare different.
            return isl ? isl.islandIdent + "@" + Mathf.RoundToInt(isl.transform.localEulerAngles.y) + "[" + string.Join(",", isl.resources) + "]" : "-";
        }))));
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Positions come out of float math, so vectors are compared by distance under 0.01 rather
        // than exactly; the message shows both.
        Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + " got " + actual);
    }

    [Fact]
    public void World_ring_generates_saves_loads_and_shifts()
    {
        StartGame();
        var w = WorldController.Instance;
        Assert.Equal(9, w.parts.Count);
        foreach (var p in w.parts)
        {
            // Each tile sits at its offset times 400 on x and z; for example, dx = -1, dy = 1 is
            // expected at (-400, 0, 400).
            Near(new Vector3(p.dx * 400, 0, p.dy * 400), p.transform.position);
        }
        // Nine distinct offset strings prove that no offset is repeated and no tile is missing.
        Assert.Equal(9, w.parts.Select(p => p.dx + "," + p.dy).Distinct().Count());
        Assert.Equal(1, PlayerPrefs.GetInt("initWorld"));
        var islands = Object.FindObjectsOfType<Island>();
        Assert.NotEmpty(islands);
        // Every point of every generated island must carry a TreeController somewhere beneath it.
        Assert.All(islands, i => Assert.All(i.points, pt => Assert.NotNull(pt.GetComponentInChildren<TreeController>())));
        string first = Islands(w);

        // Fifty frames of 0.05 s give 2.5 s of game time.
        FrameDriver.Step(50, 0.05f);
        // Only the centre tile (0,0) has its box collider disabled; the eight around it stay
        // enabled.
        Assert.All(w.parts, p => Assert.Equal(p.dx != 0 || p.dy != 0, p.GetComponent<BoxCollider>().enabled));
        // Each tile must have between 6 and 9 resource slots that hold a child.
        Assert.All(w.parts, p => Assert.InRange(p.resources.Count(r => r.childCount > 0), 6, 9));
        // FrameDriver.Errors gathers errors raised during frames; it must stay empty through the
        // whole run.
        Assert.Empty(FrameDriver.Errors);

        // A later run with the same PlayerPrefs loads the same islands.
        FrameDriver.Reset();
        // FrameDriver.Reset clears the scene, but PlayerPrefs.path set by the constructor is
        // unchanged. The second start therefore reads the keys the first one wrote.
        var gc = StartGame();
        w = WorldController.Instance;
        Assert.Equal(first, Islands(w));

        // Entering the east tile shifts the ring; the west column moves to the far east and regenerates.
        var player = gc.pltr.gameObject;
        // (400, 2, 0) is the east tile's own position, one tile east of the centre.
        player.transform.position = new Vector3(400, 2, 0);
        var east = w.parts.Single(p => p.dx == 1 && p.dy == 0);
        var centre = w.parts.Single(p => p.dx == 0 && p.dy == 0);
        var west = w.parts.Where(p => p.dx == -1).ToArray();
        // The west islands are captured before the shift, so their destruction can be checked
        // afterwards.
        var oldWest = west.SelectMany(p => p.GetComponentsInChildren<Island>()).ToArray();
        var centreIslands = centre.GetComponentsInChildren<Island>();
        // SendMessage calls the trigger handler directly with the player's collider, in place of a
        // physics contact.
        east.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        FrameDriver.Step();
        // Offsets are relative to the player's tile: after the shift the east tile becomes 0 and
        // the old centre becomes -1.
        Assert.Equal(0, east.dx);
        Assert.Equal(-1, centre.dx);
        // The water follows the new centre tile to (400, 0, 0).
        Near(new Vector3(400, 0, 0), w.water.transform.position);
        // The former west column, offset -1, becomes +1 and sits at 800 on x, which is the new
        // centre 400 plus one tile of 400.
        Assert.All(west, p => { Assert.Equal(1, p.dx); Assert.Equal(800f, p.transform.position.x, 2); });
        // Unity's overloaded == reports destroyed objects as null, so this requires every old west
        // island to be gone.
        Assert.All(oldWest, i => Assert.True(i == null));
        Assert.NotEmpty(west.SelectMany(p => p.GetComponentsInChildren<Island>()));
        // Only the moved column is regenerated; the old centre keeps its islands.
        Assert.All(centreIslands, i => Assert.True(i != null));
        FrameDriver.Step(50, 0.05f);
        // After frames run, the disabled collider has moved to the new centre tile, and the old
        // centre's collider is enabled again.
        Assert.False(east.GetComponent<BoxCollider>().enabled);
        Assert.True(centre.GetComponent<BoxCollider>().enabled);

        // SaveParts stores the shifted ring under the tiles' new offsets.
        w.SaveParts();
        // This is the former west-middle tile, now at offset (1,0).
        var farEast = west.Single(p => p.dy == 0);
        for (int i = 0; i < farEast.points.Length; i++)
        {
            var isl = farEast.points[i].GetComponentInChildren<Island>();
            // Keys are "dx dy_isl" plus the point index, such as "1 0_isl0". An empty point must
            // be stored as -1; the default -2 would expose a key that was never written.
            Assert.Equal(isl ? isl.islandIdent : -1, PlayerPrefs.GetInt("1 0_isl" + i, -2));
        }

        // Entering a corner tile shifts only the axis each tile left by: the ring stays whole.
        player.transform.position = new Vector3(800, 2, 400);
        // The corner tile (1,1) lies at (800, 400), which is where the player now stands, so both
        // axes shift in one trigger.
        w.parts.Single(p => p.dx == 1 && p.dy == 1).SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        // After the diagonal shift the nine offsets within -1..1 must still be distinct.
        Assert.Equal(9, w.parts.Where(p => Mathf.Abs(p.dx) <= 1 && Mathf.Abs(p.dy) <= 1).Select(p => p.dx + "," + p.dy).Distinct().Count());
        // Every tile must sit at the new centre (800, 400) plus its offset times 400; for example,
        // (-1,-1) gives (400, 0, 0).
        Assert.All(w.parts, p => Near(new Vector3(800 + p.dx * 400, 0, 400 + p.dy * 400), p.transform.position));

        // The start menu island and InitWorld's spawns.
        var menu = GameScene.Obj("MenuIsland", null).AddComponent<StartMenuIsland>();
        // The object is made with false and activated only after prefabs is set, so InitWorld runs
        // with its list in place.
        var init = GameScene.Obj("Init", null, false);
        init.AddComponent<InitWorld>().prefabs = new Object[] { GameScene.Prefab("Spawned") };
        init.SetActive(true);
        FrameDriver.Step();
        // Instantiate appends "(Clone)" to the copy's name, which is how the spawned prefab is
        // found.
        Assert.NotNull(GameObject.Find("Spawned(Clone)"));
        var menuIsland = menu.GetComponentInChildren<Island>();
        // The menu island must end up with exactly three points carrying trees.
        Assert.Equal(3, menuIsland.points.Count(pt => pt.GetComponentInChildren<TreeController>() != null));
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Day_night_rain_and_underwater()
    {
        var gc = StartGame();
        var day = DayNightSurvival.Instance;
        // Eighteen one-second frames are enough to reach day 2.
        FrameDriver.Step(18, 1f);
        Assert.Equal(2, gc.Day);
        Assert.Contains(LootJournal.Instance.GetComponentsInChildren<LootJournalItem>(), j => j.text.text == "2 days");
        Assert.StartsWith("DAY 2", day.dayCounter.text);
        // Sun intensity is day.time scaled by maxIntensity, compared to three decimals.
        Assert.Equal(day.time * day.maxIntensity, day.sun.intensity, 3);
        float t = day.time;
        // A tiny step lets the fog update while time stays almost at t. Both fog curves are read
        // at 1 - t.
        FrameDriver.Step(0.001f);
        Assert.Equal(day.startFogCurve.Evaluate(1 - t), RenderSettings.fogStartDistance, 3);
        Assert.Equal(day.endFogCurve.Evaluate(1 - t), RenderSettings.fogEndDistance, 3);

        // Under water: fog, sounds and the oxygen bar switch; back up they switch back.
        var under = gc.playerData.underwaterCamera;
        // y = -5 puts the player below the water.
        gc.pltr.position = new Vector3(0, -5, 0);
        FrameDriver.Step();
        Assert.True(under.isUnder);
        Assert.True(under.WaterDown.activeSelf);
        Assert.True(under.barOxygenObjects[0].activeSelf);
        // Under water the fog ends at 20 and the camera clips at 25; on the surface the clip
        // returns to 85.
        Assert.Equal(20f, RenderSettings.fogEndDistance);
        Assert.Equal(25f, Camera.main.farClipPlane);
        // The seagull sound stops and the underwater AudioSource plays.
        Assert.False(under.seagull.isPlaying);
        Assert.True(under.GetComponent<AudioSource>().isPlaying);
        gc.pltr.position = new Vector3(0, 2, 0);
        FrameDriver.Step();
        Assert.False(under.isUnder);
        Assert.False(under.barOxygenObjects[0].activeSelf);
        Assert.True(under.seagull.isPlaying && under.waterBreeze[0].isPlaying);
        Assert.Equal(85f, Camera.main.farClipPlane);

        // Rain runs until its timer, then stops (silent); it hides under water.
        var rainObj = GameScene.Obj("Rain", null);
        var rain = rainObj.AddComponent<Rain>();
        rain.prain = GameScene.Obj("Drops", rainObj.transform).AddComponent<ParticleSystem>();
        rain.prain2 = GameScene.Obj("Drops2", rainObj.transform).AddComponent<ParticleSystem>();
        rain.aus = rainObj.AddComponent<AudioSource>();
        rain.trCamera = Camera.main.transform;
        // The rain should stop once five seconds have passed.
        rain.timer = 5;
        FrameDriver.Step(1f);
        // While raining, emission is on, the volume is 1 and the drops are placed 195 high.
        Assert.True(rain.on && rain.prain.isPlaying && rain.prain.enableEmission);
        Assert.Equal(1f, rain.aus.volume);
        Assert.Equal(195f, rain.prain.transform.position.y);
        gc.pltr.position = new Vector3(0, -5, 0);
        FrameDriver.Step(1f);
        // Below the water the drop object is deactivated.
        Assert.False(rain.prain.gameObject.activeSelf);
        gc.pltr.position = new Vector3(0, 2, 0);
        // Total time is now 1 + 1 + 4 = 6 seconds, past the timer of 5, so the rain is off.
        FrameDriver.Step(4, 1f);
        Assert.False(rain.on);
        // Stopping turns emission off at once; the volume reaches 0 one second later.
        Assert.False(rain.prain2.enableEmission);
        FrameDriver.Step(1f);
        Assert.Equal(0f, rain.aus.volume);
        // Allows at most 181 one-second frames for the rain to come back on, then requires that it
        // has.
        for (int i = 0; i < 181 && !rain.on; i++) FrameDriver.Step(1f);
        Assert.True(rain.on);

        // RandomRain flips the rain after its timer.
        var random = rainObj.AddComponent<RandomRain>();
        // Rain's own timer is pushed to 1000, so only RandomRain's 2-second timer can switch it
        // off within the 3 seconds.
        random.timer = 2;
        rain.timer = 1000;
        FrameDriver.Step(3, 1f);
        Assert.False(rain.on);

        // The weather changes its particle density once started.
        var weather = GameScene.Obj("Weather", null).AddComponent<WeatherController>();
        var ps = weather.GetComponent<ParticleSystem>();
        var em = ps.emission;
        // Emission is set to 100. After two 0.1 s frames it must differ from 100 and lie between
        // 20 and 180.
        em.rateOverTime = 100f;
        FrameDriver.Step(2, 0.1f);
        Assert.NotEqual(100f, ps.emission.rateOverTime.constantMax);
        Assert.InRange(ps.emission.rateOverTime.constantMax, 20f, 180f);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Map_icons_fog_and_pointer()
    {
        // The scene is built without stepping, so the map and fog are added before the first
        // frame.
        GameScene.Build();
        var gc = GameController.Instance;
        // The map stays inactive until its icon setup is done.
        var map = GameScene.Obj("Map", gc.ScreenGameGUI.transform, false);
        var holder = map.AddComponent<MapPointHolder>();
        // The tree icon is later recognised by GameScene.blank; the other two entries are a 1x1
        // sprite and null.
        holder.sprites = new[] { Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero), GameScene.blank, null };
        holder.iconPrefab = GameScene.Prefab("Icon");
        holder.iconPrefab.AddComponent<Image>();
        // AddFog builds a fog with a 256x256 mask image, links it to whatever holder currently
        // refers to, registers it on the controller and steps one frame. It is called again after
        // the restart.
        FogOfWar AddFog()
        {
            var f = GameScene.Obj("Fog", gc.ScreenGameGUI.transform).AddComponent<FogOfWar>();
            f.stats = holder;
            f.maskSprite = GameScene.UI<Image>("Mask", f.transform);
            ((RectTransform)f.maskSprite.transform).sizeDelta = new Vector2(256, 256);
            gc.fogOfWar = f;
            FrameDriver.Step();
            return f;
        }
        var fog = AddFog();

        // A new mask, cleared around the player at (0, 2, 0), i.e. pixel (10, 43).
        Assert.Equal(64, fog.mask.width);
        // Pixel (10,43) is clear (alpha 0) around the player, while (50,10) is still fogged (alpha
        // 1).
        Assert.Equal(0f, fog.mask.GetPixel(10, 43).a);
        Assert.Equal(1f, fog.mask.GetPixel(50, 10).a);
        // The mask image shows the mask texture itself.
        Assert.Same(fog.mask, fog.maskSprite.sprite.texture);
        gc.pltr.position = new Vector3(-300, 2, -100);
        FrameDriver.Step(6, 1f);
        Vector3 loc = holder.GlobalToMap(gc.pltr.position);
        // A map position becomes a pixel as 32 + value / 4. For example, a map point of (-88, 44)
        // lands on pixel (10, 43).
        int px = Mathf.RoundToInt(32 + loc.x / 4), py = Mathf.RoundToInt(32 + loc.y / 4);
        Assert.Equal(0f, fog.mask.GetPixel(px, py).a);
        // Ground cleared earlier stays cleared.
        Assert.Equal(0f, fog.mask.GetPixel(10, 43).a);
        gc.pltr.position = new Vector3(-300, 2, 100); // later updates on whole-second frames
        loc = holder.GlobalToMap(gc.pltr.position);
        int qx = Mathf.RoundToInt(32 + loc.x / 4), qy = Mathf.RoundToInt(32 + loc.y / 4);
        // Right after the move the new spot is still fogged; six one-second frames later it is
        // clear.
        Assert.Equal(1f, fog.mask.GetPixel(qx, qy).a);
        FrameDriver.Step(6, 1f);
        Assert.Equal(0f, fog.mask.GetPixel(qx, qy).a);

        // Icons at map positions: the player's turns with its yaw, a tree's is flipped.
        var elka = GameScene.Obj("Elka", null);
        // The type Elka makes this object's icon use the blank sprite.
        elka.AddComponent<MapaPoint>().type = MapPointHolder.MapPointType.Elka;
        elka.transform.position = new Vector3(100, 0, 50);
        // The player's yaw is set to 30.
        gc.pltr.localEulerAngles = new Vector3(0, 30, 0);
        map.SetActive(true);
        var icons = map.GetComponentsInChildren<Image>().Where(i => i.name.StartsWith("Icon")).ToArray();
        // Only two icons appear: the player's and the tree's.
        Assert.Equal(2, icons.Length);
        var elkaIcon = icons.Single(i => i.sprite == GameScene.blank);
        var playerIcon = icons.Single(i => i != elkaIcon);
        Near(holder.GlobalToMap(elka.transform.position), elkaIcon.transform.localPosition);
        Near(holder.GlobalToMap(gc.pltr.position), playerIcon.transform.localPosition);
        // The z angle of 330 equals -30, so the player icon turns opposite to the yaw.
        Assert.Equal(330f, playerIcon.transform.localEulerAngles.z, 1);
        map.SetActive(false);
        elka.transform.position = new Vector3(0, 0, 0);
        map.SetActive(true);
        // Reopening the map keeps two icons; the tree's existing icon moves to the object's new
        // position.
        Assert.Equal(2, map.GetComponentsInChildren<Image>().Count(i => i.name.StartsWith("Icon")));
        Near(holder.GlobalToMap(Vector3.zero), elkaIcon.transform.localPosition);

        // The pointer turns to its target; the camera pointer shows it relative to the view.
        var pointer = GameScene.Obj("Pointer", null).AddComponent<Pointer>();
        // The camera pointer mark starts inactive; SetTarget must activate it.
        pointer.camPointer = GameScene.Obj("CamPointerMark", null, false);
        var target = GameScene.Obj("Target", null).transform;
        target.position = new Vector3(10, 0, 0);
        pointer.SetTarget(target);
        Assert.True(pointer.camPointer.activeSelf);
        var cpObj = GameScene.Obj("CameraPointer", null, false);
        // The object stays inactive until pointer and cameraPointer are assigned, then its
        // activation shows the arrow.
        var cp = cpObj.AddComponent<CameraPointer>();
        cp.pointer = pointer.transform;
        cp.cameraPointer = GameScene.Obj("Arrow", null, false).transform;
        cpObj.SetActive(true);
        Assert.True(cp.cameraPointer.gameObject.activeSelf);
        FrameDriver.Step();
        // The target lies on +x, so the pointer's up axis turns to Vector3.right.
        Near(Vector3.right, pointer.transform.up);
        // The camera pointer's up is the pointer's direction turned -30 degrees about y.
        Near(Quaternion.Euler(0, -30, 0) * Vector3.right, cp.transform.up);
        cp.enabled = false;
        Assert.False(cp.cameraPointer.gameObject.activeSelf);
        // Clear must hide the camera pointer mark again.
        pointer.Clear();
        Assert.False(pointer.camPointer.activeSelf);
        Assert.Empty(FrameDriver.Errors);

        // The mask saved on pause is loaded by the next start.
        gc.SendMessage("OnApplicationPause", true);
        FrameDriver.Reset();
        GameScene.Build();
        gc = GameController.Instance;
        // AddFog reads holder when it is called, so reassigning holder here links the new fog to
        // the new holder.
        holder = GameScene.Obj("Map2", null, false).AddComponent<MapPointHolder>();
        fog = AddFog();
        // Pixel (px,py), cleared before the pause, is still clear; (50,10) is still fogged.
        Assert.Equal(0f, fog.mask.GetPixel(px, py).a);
        Assert.Equal(1f, fog.mask.GetPixel(50, 10).a);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Scene_helpers_act_on_their_objects()
    {
        // Optimizer hides tagged objects out of range (squared distance), skipping water layers.
        var near = GameScene.Obj("Near", null); near.tag = "Hide"; near.transform.position = new Vector3(5, 0, 0);
        // With the optimizer at the origin, the squared distances are 25, 2500 and 8100 against
        // dist 100. Near stays shown and far is hidden, while water on layer 4 is skipped.
        var far = GameScene.Obj("Far", null); far.tag = "Hide"; far.transform.position = new Vector3(50, 0, 0);
        var water = GameScene.Obj("Water", null); water.tag = "Hide"; water.layer = 4; water.transform.position = new Vector3(90, 0, 0);
        var opt = GameScene.Obj("Optimizer", null).AddComponent<Optimizer>();
        opt.dist = 100; opt.steps = 3; opt.hidedTag = "Hide";

        var randomObj = GameScene.Obj("RandomObject", null);
        // Three inactive children; RandomObject must leave exactly one of them active.
        for (int i = 0; i < 3; i++) GameScene.Obj("Child" + i, randomObj.transform, false);
        randomObj.AddComponent<RandomObject>();
        var meshes = new[] { new Mesh { name = "a" }, new Mesh { name = "b" } };
        var rm = GameScene.Obj("RandomMesh", null).AddComponent<RandomMesh>();
        rm.array = meshes;
        rm.target = GameScene.Obj("MeshTarget", null);
        var filter = rm.target.AddComponent<MeshFilter>();
        var mats = new[] { new Material(), new Material() };
        var rmat = GameScene.Obj("RandomMaterial", null).AddComponent<RandomMaterial>();
        rmat.mats = mats;
        rmat.target = GameScene.Obj("Skin", null);
        var skin = rmat.target.AddComponent<SkinnedMeshRenderer>();
        var rotate = GameScene.Obj("Rotate", null).AddComponent<SimpleRotate>();
        rotate.range = 10;
        var doomed = GameScene.Obj("Doomed", null).AddComponent<DestroyMeAfter>();
        doomed.timer = 1.5f;
        var frozen = GameScene.Obj("Frozen", null);
        // Y position and x rotation are frozen; the later step checks that both are restored.
        frozen.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX;
        frozen.transform.rotation = Quaternion.Euler(30, 0, 0);
        frozen.AddComponent<FreezeRigidbodyKostil>();

        var changer = GameScene.Obj("Changer", null).AddComponent<ChangeObjectToPrefab>();
        var oldTree = GameScene.Obj("OldTree", changer.transform);
        oldTree.AddComponent<Tree>();
        oldTree.transform.position = new Vector3(3, 0, 4);
        changer.prefab = GameScene.Obj("Pine", null);
        // doIt requests replacing each Tree child with the prefab on a frame.
        changer.doIt = true;

        var menuRain = GameScene.Obj("MenuRain", null).AddComponent<StartMenuRain>();
        menuRain.transform.position = new Vector3(0, 10, 0);
        menuRain.ball = GameScene.Obj("Ball", null).transform;
        var ballBody = menuRain.ball.gameObject.AddComponent<Rigidbody>();
        // The ball falls below the rain spot. The expected result is a reset to height 10 with x
        // within ±2 and zero velocity.
        ballBody.velocity = new Vector3(0, -5, 0);
        menuRain.ball.position = new Vector3(0, -20, 0);

        var particles = GameScene.Obj("Particles", null, false);
        particles.AddComponent<StartParticleOnEnable>();
        // StartParticleOnEnable plays the system when enabled and stops it when disabled.
        particles.SetActive(true);
        Assert.True(particles.GetComponent<ParticleSystem>().isPlaying);
        particles.SetActive(false);
        Assert.False(particles.GetComponent<ParticleSystem>().isPlaying);

        FrameDriver.Step(1f);
        Assert.True(near.activeSelf);
        Assert.False(far.activeSelf);
        Assert.True(water.activeSelf);
        // With the optimizer moved to far's position, far is at distance 0, and near's squared
        // distance of 2025 now hides it.
        opt.transform.position = new Vector3(50, 0, 0);
        FrameDriver.Step(0.1f);
        Assert.True(far.activeSelf);
        Assert.False(near.activeSelf);
        Assert.Equal(1, Enumerable.Range(0, 3).Count(i => randomObj.transform.GetChild(i).gameObject.activeSelf));
        Assert.Contains(filter.sharedMesh, meshes);
        Assert.Contains(skin.material, mats);
        // SimpleRotate with range 10 must have turned x past 1 degree.
        Assert.True(rotate.transform.localEulerAngles.x > 1f);
        // The object is still alive at 1.1 s against its 1.5 s timer and destroyed by 2.1 s.
        Assert.True(doomed != null);
        Assert.Equal(Vector3.zero, ballBody.velocity);
        Assert.Equal(10f, menuRain.ball.position.y);
        Assert.InRange(menuRain.ball.position.x, -2f, 2f);
        // The old tree is destroyed and Pine takes its position (3, 0, 4) under the changer.
        Assert.True(oldTree == null);
        var pine = changer.transform.Find("Pine");
        Near(new Vector3(3, 0, 4), pine.position);

        frozen.transform.position = new Vector3(1, 7, 1);
        frozen.transform.rotation = Quaternion.Euler(10, 90, 0); // turned about y, tipped in x
        FrameDriver.Step(1f);
        Assert.True(doomed == null);
        // Only the frozen axes are restored: y goes back to 0 and x rotation to 30, while y keeps
        // 90.
        Near(new Vector3(1, 0, 1), frozen.transform.position);
        Near(new Vector3(30, 90, 0), frozen.transform.eulerAngles);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Utility_helpers_wait_pick_and_look_up()
    {
        // CoroutineUtil waits real time, so it ends while the game is paused.
        var host = GameScene.Obj("Host", null).AddComponent<RandomObject>();
        bool done = false;
        IEnumerator Wait() { yield return CoroutineUtil.WaitForRealSeconds(2f); done = true; }
        host.StartCoroutine(Wait());
        // With timeScale 0, game time stands still, yet the wait ends: it has not ended after 1 s,
        // and it has ended after 3 s.
        Time.timeScale = 0;
        FrameDriver.Step(1f);
        Assert.False(done);
        FrameDriver.Step(2, 1f);
        Assert.True(done);

        var textures = new[] { new Texture2D(1, 1), new Texture2D(2, 2) };
        Assert.Contains(textures.PickElement(), textures);
        var hex = GameScene.Obj("Hex", null).AddComponent<AutoTileSetHexagon>();
        // The private GetNeighbours is called by reflection on a hex with no neighbours. All six
        // gates in the base class field must be false.
        typeof(AutoTileSetHexagon).GetMethod("GetNeighbours", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(hex, null);
        var gates = (bool[])typeof(AutoTile).GetField("gates", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(hex);
        Assert.Equal(new bool[6], gates);

        // Two items share a name: GetItem returns the one priced 5 and null for an unknown name,
        // and its ToString contains the name.
        var shop = new ShopBalance(new[] {
            new ShopItemBalance { name = "wood", price = 5 }, new ShopItemBalance { name = "wood", price = 9 } });
        Assert.Equal(5, shop.GetItem("wood").price);
        Assert.Null(shop.GetItem("gold"));
        Assert.Contains("wood", shop.GetItem("wood").ToString());
    }
}
