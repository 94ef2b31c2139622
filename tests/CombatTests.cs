// Covers Gathering, Weapons, Fishing, Animals, Survival stats and death, Sleeping.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class CombatTests : SceneTest
{
    static void Set(object o, string field, object value)
    {
        // Sets a private instance field by name. GetField returns null for an unknown name, so a
        // misspelt field makes SetValue throw instead of being skipped.
        o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
    }

    static int Count(ItemType type)
    {
        InventoryItem item;
        // A type missing from the backpack counts as 0, so tests can check that an item was used
        // up completely.
        return InventoryBackpack.Instance.itemsDictionary.TryGetValue(type, out item) ? item.count : 0;
    }

    /// <summary>
    /// The CharacterController serves as the player's collider in trigger messages, since it
    /// derives from Collider.
    /// </summary>
    static Collider PlayerCollider(GameController gc) { return gc.pltr.GetComponent<CharacterController>(); }

    /// <summary>
    /// Stands in for a swing landing: the player's MeleeTrigger gets the target's collider as a
    /// trigger contact, wherever the target is.
    /// </summary>
    static void Hit(Component target) { GameObject.Find("MeleeTrigger").SendMessage("OnTriggerEnter", target.GetComponent<Collider>()); }

    // A live animal: built under the inactive prefabs, then cloned into the scene.
    static BotController Animal(Vector3 at)
    {
        var bot = Object.Instantiate(GameScene.Animal("Wolf", GameScene.prefabs)).GetComponent<BotController>();
        bot.transform.position = at;
        return bot;
    }

    [Fact]
    public void Gathering_chops_a_tree_into_loot_scores_and_xp()
    {
        var gc = StartGame();
        var wc = gc.weaponController;
        var tree = GameScene.Tree("Palm", null, ItemType.Wood, 3);
        var water = GameScene.Tree("Flotsam", null, ItemType.Fiber, 2);
        water.isWater = true;
        // Recording a campfire build under the tree's transform ties it to the tree. When the tree
        // falls the record is dropped and the saved build count becomes 0.
        gc.buildsaver.AddBuild(ItemType.Campfire, tree.transform, false);
        gc.playerXP = 99;
        FrameDriver.Step();

        // Fists take 1 point off the palm: health 4 of 5, bar at 0.8. Two club hits of 3 then take
        // it from 4 to 1 and past 0.
        wc.SetFire(true); // a blow with the fists the game starts with
        FrameDriver.Step();
        wc.SetFire(false);
        Assert.True(wc.meleeTrigger.enabled);
        Hit(tree);
        Assert.Equal(4f, tree.treeHealth);
        Assert.True(gc.healthBarForResources.bar.activeSelf);
        Assert.Equal(0.8f, gc.healthBarForResources.ind.fillAmount, 3);
        Assert.Equal(0, Count(ItemType.Wood));

        gc.Equip(ItemType.Club);
        Hit(tree);
        Assert.Equal(1f, tree.treeHealth);
        Hit(tree);
        FrameDriver.Step();
        Assert.True(tree == null);
        Assert.Equal(3, Count(ItemType.Wood));
        Assert.Equal(1, gc.scores);
        // XP starts at 99 and chopping the tree is expected to bring it to 100/200 at level 2,
        // while scores reach 1.
        Assert.Equal("100/200", GameObject.Find("TextXP").GetComponent<Text>().text);
        Assert.Equal("2", GameObject.Find("TextLevel").GetComponent<Text>().text);
        Assert.Empty(gc.buildsaver.builds);
        Assert.Equal(0, PlayerPrefs.GetInt("builds", -1));

        // A water tree gives its 2 fiber on the hit itself, before any frame runs.
        Hit(water);
        Assert.Equal(2, Count(ItemType.Fiber));
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Weapons_melee_gun_and_bow()
    {
        var gc = StartGame();
        var wc = gc.weaponController;
        gc.Equip(ItemType.Club);
        wc.SetFire(true);
        FrameDriver.Step();
        wc.SetFire(false);
        // One club swing is expected to use 10 energy. Thirty frames of 0.05 seconds later the
        // melee trigger is off again.
        Assert.Equal(90f, gc.playerData.energyCurrent);
        Assert.True(wc.meleeTrigger.enabled);
        FrameDriver.Step(30, 0.05f);
        Assert.False(wc.meleeTrigger.enabled);

        gc.LootTheItem(ItemType.PistolBullet, 2);
        gc.Equip(ItemType.Pistol);
        var gun = wc.GetCurrentWeapon();
        Assert.Equal(6, gun.bulletsInMag);
        // With one round left, firing empties the magazine. After 1.5 seconds the gun is expected
        // back at 6 rounds, with one bullet gone from the backpack.
        gun.bulletsInMag = 1;
        var target = Animal(new Vector3(0, 2.8f, 10));
        wc.SetFire(true);
        FrameDriver.Step();
        wc.SetFire(false);
        Assert.Equal(0, gun.bulletsInMag);
        Assert.True(target.HealthCurrent < target.HealthMax);
        FrameDriver.Step(30, 0.05f);
        Assert.Equal(6, gun.bulletsInMag);
        Assert.Equal(1, Count(ItemType.PistolBullet));

        gc.LootTheItem(ItemType.Arrow, 2);
        gc.Equip(ItemType.Bow);
        var bow = wc.GetCurrentWeapon();
        wc.SetFire(true);
        FrameDriver.Step();
        var arrow = bow.arrow;
        Assert.NotNull(arrow);
        FrameDriver.Step(30, 0.05f);
        // Holding fire for 30 frames pulls the bow. Releasing it frees the arrow from the bow,
        // enables its collider and empties the magazine, and a later reload takes one of the two
        // arrows.
        Assert.True(bow.bowIsPulled);
        wc.SetFire(false);
        Assert.Null(arrow.transform.parent);
        Assert.True(arrow.coll.enabled);
        Assert.Equal(0, bow.bulletsInMag);
        FrameDriver.Step(30, 0.05f);
        Assert.Equal(1, Count(ItemType.Arrow));
        Assert.Equal(1, bow.bulletsInMag);

        var bot = Animal(new Vector3(0, 0, 20));
        // Sending a collision with the animal's collider is expected to hurt it and parent the
        // arrow to it.
        arrow.SendMessage("OnCollisionEnter", new Collision(bot.GetComponent<Collider>()));
        Assert.True(bot.HealthCurrent < bot.HealthMax);
        Assert.Equal(bot.transform, arrow.transform.parent);

        // A bot's gun shoots once a shot and is ready again after one delay.
        var botGun = GameScene.Obj("BotGun", null).AddComponent<Weapon>();
        botGun.isBot = botGun.isActive = true;
        botGun.weaponType = WeaponType.Gun;
        botGun.bulletsInMag = 3;
        botGun.shootDelay = 0.5f;
        botGun.transform.position = new Vector3(0, 100, 0);
        FrameDriver.Step();
        botGun.Fire();
        // Twelve frames of 0.05 seconds make 0.6 seconds, longer than the 0.5 second shootDelay.
        // The bot gun has spent one of its 3 rounds and canFire is true again.
        FrameDriver.Step(12, 0.05f);
        Assert.Equal(2, botGun.bulletsInMag);
        Assert.True(botGun.canFire);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Weapon_wears_and_breaks_back_to_fists()
    {
        var gc = StartGame();
        gc.LootTheItem(ItemType.Club, 1);
        gc.Equip(ItemType.Club);
        var club = gc.weaponController.GetCurrentWeapon();
        var rock = GameScene.Tree("Rock", null, ItemType.Stone, 1);
        rock.treeHealthMax = 100;
        FrameDriver.Step();

        Hit(rock);
        // Each hit takes one point of durability, 10 down to 9. At 1 the next hit breaks the club,
        // which returns the player to fists, removes the club and resets its durability to the
        // maximum.
        Assert.Equal(9f, club.Durability);
        club.Durability = 1f;
        Hit(rock);
        FrameDriver.Step(40, 0.05f);
        Assert.Equal(ItemType.Fists, gc.weaponController.currentWeaponType);
        Assert.Equal(0, Count(ItemType.Club));
        Assert.Equal(club.DurabilityMax, club.Durability);

        // Another weapon taken up while the worn club breaks stays; the club goes.
        gc.LootTheItem(ItemType.Club, 1);
        gc.Equip(ItemType.Club);
        club.Durability = 1f;
        Hit(rock);
        // Equipping the pistol right after the breaking hit does not stop the break from removing
        // the club. The pistol stays equipped and in the backpack.
        gc.LootTheItem(ItemType.Pistol, 1);
        gc.Equip(ItemType.Pistol);
        FrameDriver.Step(40, 0.05f);
        Assert.Equal(0, Count(ItemType.Club));
        Assert.Equal(1, Count(ItemType.Pistol));
        Assert.Equal(club.DurabilityMax, club.Durability);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Fishing_cast_in_water_runs_the_timer_and_loots_a_fish()
    {
        var gc = StartGame();
        var wc = gc.weaponController;
        var fill = GameScene.UI<Image>("Fill", gc.ScreenGameGUI.transform);
        // The clock's fill image is what the fishing timer shows. Its being active, and how full
        // it is, are checked below.
        var clock = GameScene.Obj("Clock", gc.ScreenGameGUI.transform).AddComponent<ClockWiseFillArea>();
        clock.fillArea = fill;
        clock.parent = fill.gameObject;
        gc.Equip(ItemType.FishingPole);
        var rod = wc.GetCurrentWeapon();
        rod.fishTime = 2f;
        rod.fishingChance = 2f; // always a bite
        var sea = WorldController.Instance.water.GetComponent<Collider>();

        wc.SetFire(true); // cast from the raft, out over the sea
        FrameDriver.Step();
        wc.SetFire(false);
        Assert.True(rod.fishing.tipCollider.enabled);
        FrameDriver.Step(30, 0.05f);
        Assert.True(rod.bowIsPulled);
        Assert.True(rod.fishTimer > 0f); // the line found the sea below
        // The line touching the sea turns off the tip collider. After one of the two fishing
        // seconds the fill is about half, between 0.4 and 0.6, and a fish is looted after 1.5 more
        // seconds.
        rod.fishing.SendMessage("OnTriggerEnter", sea);
        Assert.False(rod.fishing.tipCollider.enabled);
        FrameDriver.Step(20, 0.05f);
        Assert.True(fill.gameObject.activeSelf);
        Assert.InRange(fill.fillAmount, 0.4f, 0.6f);
        Assert.Equal(0, Count(ItemType.Fish));

        FrameDriver.Step(30, 0.05f);
        Assert.Equal(1, Count(ItemType.Fish));
        Assert.False(fill.gameObject.activeSelf);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Animals_spawn_by_weight_in_the_distance_window()
    {
        var gc = StartGame();
        var point = GameScene.Obj("SpawnPoint", null, false);
        point.transform.position = new Vector3(100, 0, 0);
        var spawn = point.AddComponent<BotSpawnPoint>();
        spawn.randomInstancePercent = 100;
        // Weights 0 and 1 leave the second prefab as the only pick, so the far point spawns a Wolf
        // and the bird point, copied with the same weights, a Crow.
        spawn.p = new[] { 0, 1 };
        spawn.botAnimals = new[] { GameScene.Animal("Boar", GameScene.prefabs), GameScene.Animal("Wolf", GameScene.prefabs) };
        // Cloning the inactive point copies its settings and keeps the clones inactive, so all
        // three points wake together when activated below.
        var near = Object.Instantiate(point);
        near.transform.position = new Vector3(10, 0, 0);
        var birds = Object.Instantiate(point).GetComponent<BotSpawnPoint>();
        birds.transform.position = new Vector3(-100, 0, 0);
        birds.botType = BotType.Bird;
        birds.botBirds = new[] { GameScene.Animal("Gull", GameScene.prefabs), GameScene.Animal("Crow", GameScene.prefabs) };
        point.SetActive(true);
        near.SetActive(true);
        birds.gameObject.SetActive(true);
        FrameDriver.Step(70, 0.1f);

        Assert.Single(spawn.bots);
        Assert.StartsWith("Wolf", spawn.bots[0].name);
        // The point only 10 units away spawns nothing, while those at 100 do. Every spawned bot is
        // also listed in the static allBots.
        Assert.Empty(near.GetComponent<BotSpawnPoint>().bots);
        Assert.StartsWith("Crow", Assert.Single(birds.bots).name);
        Assert.Equal(spawn.bots.Concat(birds.bots).OrderBy(b => b.name), BotSpawnPoint.allBots.OrderBy(b => b.name));
        // The animal is not expected exactly one unit above its spawn point.
        Assert.NotEqual(new Vector3(100, 1, 0), spawn.bots[0].transform.position);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Animals_follow_hurt_take_hits_die_and_disappear()
    {
        var gc = StartGame();
        var bot = Animal(new Vector3(0, 2, 30));
        FrameDriver.Step(10, 0.1f);
        Assert.True(Vector3.Distance(bot.transform.position, gc.pltr.position) < 30f);

        bot.transform.position = new Vector3(0, 2, 1);
        FrameDriver.Step();
        // At distance 1 the wolf is expected to bite for 2, leaving health at 98.
        Assert.Equal(98f, gc.playerData.healthCurrent);

        bot.GetHit(4f);
        FrameDriver.Step();
        var bar = bot.GetComponentInChildren<BotHealthBar>();
        // A hit of 4 leaves 60% health on the animal's own bar and on the shared resource bar. Its
        // maximum is therefore 10.
        Assert.Equal(0.6f, bar.barIndicatorTransform.localScale.x, 3);
        Assert.Equal(0.6f, gc.healthBarForResources.ind.fillAmount, 3);

        bot.GetHit(100f);
        FrameDriver.Step();
        // Killing it is expected to give 50 scores and 50 XP, enable its LootItem and tag it as
        // Loot. 64 seconds later the body is gone.
        Assert.Equal(50, gc.scores);
        Assert.Equal(50, gc.playerXP);
        Assert.True(bot.GetComponent<LootItem>().enabled);
        Assert.Equal("Loot", bot.tag);
        Assert.Equal(BotState.Death, bot.State);

        FrameDriver.Step(64, 1f);
        Assert.True(bot == null);

        // An animal made without one of its sounds still dies, silently.
        var mutePrefab = GameScene.Animal("Mute", GameScene.prefabs);
        mutePrefab.GetComponent<BotController>().SoundDeath = null;
        var mute = Object.Instantiate(mutePrefab).GetComponent<BotController>();
        mute.transform.position = new Vector3(0, 2, 20);
        mute.GetHit(100f);
        FrameDriver.Step();
        Assert.Equal(BotState.Death, mute.State);

        // A shooter close by hits far more often than not.
        Random.InitState(7);
        var shooter = Animal(gc.pltr.position + new Vector3(0, 0, 3));
        shooter.canShoot = true;
        shooter.DistanceToAttack = 30f;
        shooter.Damage = 1;
        float health = gc.playerData.healthCurrent;
        FrameDriver.Step(150, 0.1f);
        Assert.InRange(health - gc.playerData.healthCurrent, 7f, 10f); // of about ten shots
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Fish_swims_and_turns_back()
    {
        StartGame();
        var fish = GameScene.Obj("Fish", null).AddComponent<BotSimpleFish>();
        FrameDriver.Step(50, 0.1f);
        // After 5 seconds the fish is expected at x 5. It must turn back before reaching x 8, even
        // after 10 more seconds.
        Assert.Equal(5f, fish.transform.position.x, 1);
        FrameDriver.Step(100, 0.1f);
        Assert.True(fish.transform.position.x < 8f);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Survival_zone_damage_fade_clothes_and_death()
    {
        var gc = StartGame();
        var data = gc.playerData;
        gc.LootTheItem(ItemType.ClothShirt, 1);
        gc.Wear(ItemType.ClothShirt);
        // Wearing the shirt raises maximum health to 120, which is why the grid shows "98/120".
        Assert.Equal(120f, data.healthMax);
        var grid = GameScene.Obj("InfoGrid", gc.ScreenGameGUI.transform).AddComponent<InfoGrid>();
        grid.Health = GameScene.UI<Text>("H", grid.transform);
        grid.Energy = GameScene.UI<Text>("E", grid.transform);
        grid.Food = GameScene.UI<Text>("F", grid.transform);
        grid.Oxygen = GameScene.UI<Text>("O", grid.transform);
        grid.Gold = GameScene.UI<Text>("G", grid.transform);
        var zone = GameScene.Obj("Thorns", null).AddComponent<PeriodicAttackZone>();
        zone.damage = 2.2f;

        zone.SendMessage("OnTriggerEnter", PlayerCollider(gc));
        FrameDriver.Step(4, 0.1f);
        Assert.Equal(98f, data.healthCurrent, 3);
        // A hit flashes the fader red, with its alpha above half right after the damage.
        Assert.Equal(1f, gc.simpleFader.GetComponent<Image>().color.r);
        Assert.True(gc.simpleFader.GetComponent<Image>().color.a > 0.5f);
        Assert.Equal("98/120", grid.Health.text);
        FrameDriver.Step(100, 0.1f);
        Assert.True(data.healthCurrent < 70f);
        // Repeated zone hits push health below 70 and wear the worn shirt's durability below 1.
        Assert.True(gc.clothController.clothes[ItemType.ClothShirt].Durability < 1f);

        zone.SendMessage("OnTriggerExit", PlayerCollider(gc));
        float health = data.healthCurrent;
        FrameDriver.Step(10, 0.1f);
        Assert.Equal(health, data.healthCurrent);
        zone.period = 0.4f; // its timer lands on exactly 0
        zone.SendMessage("OnTriggerEnter", PlayerCollider(gc));
        FrameDriver.Step(3, 0.1f);
        Assert.True(data.healthCurrent < health);

        zone.damage = 1000f;
        zone.SendMessage("OnTriggerEnter", PlayerCollider(gc));
        FrameDriver.Step(10, 0.1f);
        // Damage of 1000 leaves health at 0 rather than negative. The game enters the Lose state
        // with the lose screen shown, time stopped and "lose" in GBNHZshow's shown list.
        Assert.Equal(0f, data.healthCurrent);
        Assert.Equal(GameState.Lose, data.gameState);
        Assert.True(gc.ScreenLose.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("lose", GBNHZshow.Instance.shown);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Drowning_spends_energy_then_health()
    {
        var gc = StartGame();
        var fx = GameScene.Obj("WaterFX", null, false).AddComponent<WaterFX>();
        fx.tr = gc.pltr;
        fx.sndWaterFX = fx.gameObject.AddComponent<AudioSource>();
        fx.sndSteps = GameScene.Obj("Steps", fx.transform).AddComponent<AudioSource>();
        fx.sndDamage = GameScene.Obj("Damage", fx.transform).AddComponent<AudioSource>();
        fx.sndWaterFX.volume = 0f;
        fx.gameObject.SetActive(true);
        // At y -3 the player is under water. Breath costs energy first; once it drops below 0,
        // health goes.
        gc.pltr.position = new Vector3(0, -3, 0);
        gc.playerData.energyCurrent = 5f;

        FrameDriver.Step(10, 0.1f);
        Assert.True(gc.playerData.energyCurrent < 0f);
        Assert.True(gc.playerData.healthCurrent < 100f);
        // Under water the water sound is at full volume and the footsteps are muted.
        Assert.Equal(1f, fx.sndWaterFX.volume);
        Assert.Equal(0f, fx.sndSteps.volume);
        FrameDriver.Step(10, 0.1f);
        Assert.True(fx.sndDamage.isPlaying);
        Assert.Equal(1f, gc.simpleFader.GetComponent<Image>().color.r);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Campfire_status_icons_stat_bar()
    {
        var gc = StartGame();
        var fire = GameScene.Obj("CampfireZone", null).AddComponent<CampfireZone>();
        fire.SendMessage("OnTriggerEnter", PlayerCollider(gc));
        Assert.True(gc.playerData.nearFire);
        fire.SendMessage("OnTriggerExit", PlayerCollider(gc));
        Assert.False(gc.playerData.nearFire);

        var item = GameScene.Prefab("StatusItem").AddComponent<StatusItem>();
        item.statusIcon = GameScene.UI<Image>("Icon", item.transform);
        item.statusText = GameScene.UI<Text>("Text", item.transform);
        var status = GameScene.Obj("Status", null, false).AddComponent<StatusController>();
        status.statusContainer = GameScene.Obj("List", status.transform).transform;
        status.iconContainer = GameScene.Obj("Icons", status.transform).transform;
        status.statusPrefab = status.iconPrefab = item.gameObject;
        // This status watches PlayerData.healthCurrent with minValue -1 and maxValue 50. Losing 60
        // health brings it inside that range, and its icon appears.
        var hurt = new StatusController.Status { statusText = "Hurt", minValue = -1, maxValue = 50, className = "PlayerData", variableName = "healthCurrent", gameObject = gc.gameObject };
        Set(status, "statuses", new List<StatusController.Status> { hurt });
        Set(status, "allRightStatus", new StatusController.Status { statusText = "All right" });
        status.gameObject.SetActive(true);
        FrameDriver.Step();
        Assert.Equal(0, status.iconContainer.childCount);
        status.UpdateStatus(true);
        // Status entries and icons are named after their text. The first child shows the all-right
        // entry while nothing matches.
        Assert.Equal("All right", status.statusContainer.GetChild(0).name);
        status.UpdateStatus(false);
        gc.playerData.ChangeHealth(-60f);
        FrameDriver.Step(12, 0.1f);
        Assert.Equal("Hurt", status.iconContainer.GetChild(0).name);
        status.UpdateStatus(true);
        Assert.Equal("Hurt", status.statusContainer.GetChild(status.statusContainer.childCount - 1).GetComponent<StatusItem>().statusText.text);

        var bar = GameScene.Obj("Bar", null, false).AddComponent<StatBar>();
        bar.indicatorImage = GameScene.UI<Image>("Ind", bar.transform);
        bar.textIndicator = GameScene.UI<Text>("Text", bar.transform);
        bar.gameObject.SetActive(true);
        bar.SetMax(120);
        // The bar maps current over max to a 0–100 text. 200 of 120 clamps to "100", and 30 of 120
        // gives fill 0.25 and "25".
        bar.SetCurrent(200);
        Assert.Equal("100", bar.textIndicator.text);
        bar.SetCurrent(30);
        Assert.Equal(0.25f, bar.indicatorImage.fillAmount);
        Assert.Equal("25", bar.textIndicator.text);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Sleeping_fades_heals_restores_energy_and_advances_the_day()
    {
        var gc = StartGame();
        var data = gc.playerData;
        data.ChangeHealth(-60f);
        data.ChangeMaxEnergy(-70f);
        var bed = GameScene.Obj("Bed", null).AddComponent<Sleeping>();
        bed.SendMessage("OnTriggerEnter", PlayerCollider(gc));
        Assert.True(gc.btnSleep.activeSelf);
        float day = gc.daynight.stime;

        // Sleeping is started through the first EventTrigger callback of the sleep button, not a
        // Button click.
        gc.btnSleep.GetComponent<EventTrigger>().triggers[0].callback.Invoke(null);
        Assert.True(gc.textSleeping.activeSelf);
        Assert.False(gc.btnSleep.activeSelf);
        FrameDriver.Step(32, 0.1f);
        Assert.Equal(1f, gc.faderBlack1.color.a);
        Assert.Equal(1f, gc.faderBlack2.color.a);
        // After 3.2 seconds of sleep, health has gone from 40 to 65, energy and its maximum are
        // back to 100, and daynight.stime has moved on by more than 108.
        Assert.Equal(65f, data.healthCurrent);
        Assert.Equal(100f, data.energyMax);
        Assert.Equal(100f, data.energyCurrent);
        Assert.True(gc.daynight.stime - day > 108f);

        FrameDriver.Step(30, 0.1f);
        // Three more seconds end the sleep: the sleeping text hides and the black fader clears.
        Assert.False(gc.textSleeping.activeSelf);
        Assert.Equal(0f, gc.faderBlack1.color.a);
        Assert.Empty(FrameDriver.Errors);
    }
}
