// Covers Backpack, Eating, Crafting, Recipe data, Enchanting, Clothes, Ads and cloud data.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// Most tests start a game, act on the backpack and panels through GameController, and read results
/// through the Bag and Journal helpers. Each test ends by checking FrameDriver.Errors.
/// </summary>
public class InventoryTests : SceneTest
{
    /// <summary>
    /// Returns the backpack's item for the type, or null when the backpack holds none of it.
    /// </summary>
    static InventoryItem Bag(ItemType t)
    {
        InventoryItem i;
        return InventoryBackpack.Instance.itemsDictionary.TryGetValue(t, out i) ? i : null;
    }

    static int EmptySlots()
    {
        // A frame is stepped first so the slots reflect the latest loot or removal. Empty slots
        // are the children that have no InventoryItem.
        FrameDriver.Step();
        var bp = InventoryBackpack.Instance.transform;
        return Enumerable.Range(0, bp.childCount).Count(i => bp.GetChild(i).GetComponent<InventoryItem>() == null);
    }

    // As the event system drives a drag: begin, frames of dragging, the drop on a panel, end.
    static void Drag(InventoryItem item, InventoryPanel target)
    {
        // One event object is passed through the whole drag; with a null target no panel receives
        // the drop.
        var e = new PointerEventData();
        item.OnBeginDrag(e);
        FrameDriver.Step();
        item.OnDrag(e);
        if (target != null) target.OnDrop(e);
        item.OnEndDrag(e);
        FrameDriver.Step();
    }

    static bool Journal(string text)
    {
        // Returns true when any row still shown in the loot journal has exactly this text.
        return LootJournal.Instance.GetComponentsInChildren<LootJournalItem>().Any(j => j.text.text == text);
    }

    // Presses the inventory button of the playing panel; the recipe window starts on its first showing.
    static void OpenInventory()
    {
        GameObject.Find("ButtonInventory").GetComponent<Button>().onClick.Invoke();
        FrameDriver.Step();
    }

    static string CountText()
    {
        // Reads the backpack counter's text, which shows kinds held and the maximum, such as 2 /
        // 20.
        return Object.FindObjectOfType<InventoryCount>().GetComponent<Text>().text;
    }

    [Fact]
    public void Backpack_loot_consume_click_and_full()
    {
        var gc = StartGame();
        var pd = gc.playerData;
        // A fresh game's backpack has 20 slots, all of them empty.
        Assert.Equal(20, EmptySlots());
        gc.LootTheItem(ItemType.Wood, 3);
        gc.LootTheItem(ItemType.Coconut, 2);
        // counterGathered holds units per item type, while InventorySize counts kinds. So 3 wood
        // and 2 coconuts give size 2 and fill two slots, leaving 20 − 2 = 18.
        Assert.Equal(3, pd.counterGathered[(int)ItemType.Wood]);
        Assert.Equal(2, pd.InventorySize);
        Assert.Equal("3", Bag(ItemType.Wood).countText.text);
        Assert.True(Journal("+3 Wood"));
        Assert.Equal(18, EmptySlots());
        Assert.Equal("2 / 20", CountText());

        // Dragging the food onto the hot panel puts a button there and the backpack keeps its own;
        // wood is refused and a drag dropped nowhere changes nothing. Eating from the hot panel
        // lowers both counts.
        var hot = InventoryHotPanel.Instance;
        OpenInventory();
        // The coconut is first dropped nowhere, then on the hot panel; wood is then refused by the
        // hot panel.
        Drag(Bag(ItemType.Coconut), null);
        Drag(Bag(ItemType.Coconut), hot);
        Drag(Bag(ItemType.Wood), hot);
        Assert.True(hot.HaveItem(ItemType.Coconut));
        Assert.False(hot.HaveItem(ItemType.Wood));
        // The backpack still holds both its items, and no dragged copy is left under
        // floatingParent.
        Assert.Equal(2, InventoryBackpack.Instance.GetComponentsInChildren<InventoryItem>().Length);
        Assert.Equal(0, InventoryItem.floatingParent.childCount);
        Assert.Equal(18, EmptySlots());
        // Clicking the coconut on the hot panel eats one, taking the count from 2 to 1 on both
        // panels.
        hot.itemsDictionary[ItemType.Coconut].ItemClick();
        Assert.Equal(1, hot.itemsDictionary[ItemType.Coconut].count);
        Assert.Equal("1", Bag(ItemType.Coconut).countText.text);
        // Consuming the last coconut removes it from both panels and from the gathered counter,
        // and frees its slot: 19 slots empty, 1 kind held.
        gc.ConsumeItem(ItemType.Coconut);
        Assert.False(hot.HaveItem(ItemType.Coconut));
        Assert.Null(Bag(ItemType.Coconut));
        Assert.Equal(0, pd.counterGathered[(int)ItemType.Coconut]);
        Assert.Equal(1, pd.InventorySize);
        Assert.Equal(19, EmptySlots());
        Assert.Equal("1 / 20", CountText());

        // Clicking a weapon button equips it.
        gc.LootTheItem(ItemType.Club, 1);
        Bag(ItemType.Club).ItemClick();
        Assert.Equal(ItemType.Club, gc.weaponController.currentWeaponType);
        // The equipped panel now shows the club as well.
        Assert.True(InventoryEquipped.Instance.HaveItem(ItemType.Club));
        // Dragging a weapon onto the equipped panel equips it in place of the other.
        gc.LootTheItem(ItemType.FishingPole, 1);
        OpenInventory();
        Drag(Bag(ItemType.FishingPole), InventoryEquipped.Instance);
        Assert.Equal(ItemType.FishingPole, gc.weaponController.currentWeaponType);
        // The equipped panel holds only the pole, and the pole also stays in the backpack.
        Assert.Equal(new[] { ItemType.FishingPole }, InventoryEquipped.Instance.itemsDictionary.Keys);
        Assert.NotNull(Bag(ItemType.FishingPole));

        // Full: a new kind is refused, more of a held kind is taken.
        pd.InventoryMaxSize = pd.InventorySize;
        // With size equal to the maximum, a new kind is refused: canloot is cleared, nothing is
        // added and the journal reports it.
        gc.LootTheItem(ItemType.Stone, 1);
        Assert.False(gc.canloot);
        Assert.Null(Bag(ItemType.Stone));
        Assert.True(Journal("Your inventory is full"));
        // More of a kind already held is still taken. Wood goes from 3 to 4, and the kinds stay at
        // 3: wood, club and pole.
        gc.LootTheItem(ItemType.Wood, 1);
        Assert.Equal(4, Bag(ItemType.Wood).count);
        Assert.Equal(3, pd.InventorySize);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Eating_food_stats_go_to_player_and_one_is_eaten()
    {
        var gc = StartGame();
        var pd = gc.playerData;
        gc.LootTheItem(ItemType.Coconut, 2);
        // The stats are set to 50 so the gains can be read off directly: a coconut gives 5 health,
        // 5 energy and 20 fulness.
        pd.healthCurrent = pd.energyCurrent = pd.fulnessCurrent = 50f;
        Bag(ItemType.Coconut).ItemClick();
        Assert.Equal(55f, pd.healthCurrent);
        Assert.Equal(55f, pd.energyCurrent);
        Assert.Equal(70f, pd.fulnessCurrent);
        // Only one of the two coconuts is eaten, and the gathered counter falls with it.
        Assert.Equal(1, Bag(ItemType.Coconut).count);
        Assert.Equal(1, pd.counterGathered[(int)ItemType.Coconut]);
        Assert.Empty(FrameDriver.Errors);
    }

    static void Wait(float seconds)
    {
        // Steps at 30 frames a second for the given time plus two frames; for example, 2 s gives
        // 62 steps of 1/30 s.
        FrameDriver.Step((int)(seconds * 30) + 2, 1f / 30f);
    }

    [Fact]
    public void Crafting_at_a_campfire_area_consumes_and_loots()
    {
        var gc = StartGame();
        var pd = gc.playerData;
        var player = gc.pltr.GetComponent<Collider>();
        Assert.True(gc.plaingpanel.activeSelf);
        Assert.False(gc.inventorypanel.activeSelf);
        Assert.False(gc.weaponController.BoxPanel.activeSelf);
        var area = GameScene.Obj("CookArea", null).AddComponent<CraftArea>();
        area.recList = RecipeList.Cook;
        // Entering the area with the player's collider selects the area's recipe list, swaps the
        // playing panel for the inventory panel and sets timeScale to 0.
        area.SendMessage("OnTriggerEnter", player);
        FrameDriver.Step();
        Assert.Equal(RecipeList.Cook, pd.recList);
        Assert.True(gc.inventorypanel.activeSelf);
        Assert.False(gc.plaingpanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        var window = RecipesWindow.Instance;
        var details = RecipeDetails.Instance;
        // The Cook list holds only fried meat, which the details panel shows at once; its list
        // button is in the inactive colour.
        Assert.Equal(new[] { ItemType.FriedMeat }, window.recipeItems.Select(r => r.craftingRecipe.result));
        Assert.Equal(ItemType.FriedMeat, details.recipe.result);
        Assert.Equal(window.inactiveColor, window.recipeItems[0].button.colors.normalColor);
        var meat = details.ingredients[0];
        // Without meat the ingredient is marked not enough and shown red, and the craft button
        // text names the campfire requirement.
        Assert.False(meat.isEnough);
        Assert.Equal(Color.red, meat.bgrImage.color);
        Assert.False(details.CheckCanCraft());
        Assert.Equal("Campfire is required", details.CraftButtonText.text);

        gc.LootTheItem(ItemType.Meat, 2);
        // Meat is looted and a campfire zone is entered. Clicking the recipe again refreshes the
        // details, which are now green with a white craft button.
        GameScene.Obj("Fire", null).AddComponent<CampfireZone>().SendMessage("OnTriggerEnter", player);
        window.recipeItems[0].ItemClick();
        Assert.True(meat.isEnough);
        Assert.Equal(Color.green, meat.bgrImage.color);
        Assert.Equal(Color.white, details.CraftButton.color);
        // One frame after Craft the meat count is still 2. The ingredients are taken and the
        // result looted only after gc.craftCooldown, which runs out here while timeScale is still
        // 0.
        details.Craft();
        FrameDriver.Step();
        Assert.Equal(2, Bag(ItemType.Meat).count);
        Wait(gc.craftCooldown);
        Assert.Equal(1, Bag(ItemType.Meat).count);
        Assert.Equal(1, Bag(ItemType.FriedMeat).count);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Crafting_rules_level_full_backpack_tools()
    {
        var gc = StartGame();
        var pd = gc.playerData;
        OpenInventory();
        var details = RecipeDetails.Instance;
        // The rope recipe from ItemsSetup is changed in place to need a club as a tool. The club
        // shows as a second ingredient line after the fiber.
        var rope = ItemsSetup.Instance.recipes.First(r => r.result == ItemType.Rope);
        rope.needItems = new[] { ItemType.Club };
        gc.LootTheItem(ItemType.Fiber, 3);
        details.Set(rope);
        Assert.False(details.ingredients[1].isEnough);
        Assert.False(details.CheckCanCraft());
        gc.LootTheItem(ItemType.Club, 1);
        // The recipe is set again after looting so the ingredient lines are rebuilt; with the club
        // in the backpack it can now be crafted.
        details.Set(rope);
        Assert.True(details.CheckCanCraft());

        // A level requirement above the player's level blocks crafting, and the button text names
        // that level.
        rope.LvlNeed = 3;
        Assert.False(details.CheckCanCraft());
        Assert.Equal("Level 3 is required", details.CraftButtonText.text);
        rope.LvlNeed = 0;
        // With the backpack full, crafting is blocked as well.
        pd.InventoryMaxSize = pd.InventorySize;
        Assert.False(details.CheckCanCraft());
        Assert.Equal("Inventory    is full", details.CraftButtonText.text);
        pd.InventoryMaxSize = 20;

        // The club is looked up in the weapon list so its durability can be checked after
        // crafting.
        var club = gc.weaponController.weapons[gc.weaponController.GetNumber(ItemType.Club)];
        details.Craft();
        Wait(gc.craftCooldown);
        // Crafting took all 3 fiber and made one rope, and the club, used as a tool, lost 1
        // durability.
        Assert.Equal(1, Bag(ItemType.Rope).count);
        Assert.Null(Bag(ItemType.Fiber));
        Assert.Equal(club.DurabilityMax - 1f, club.Durability);
        // The open recipe shows the new counts and cannot be crafted again.
        Assert.Equal("Fiber 0/3", details.ingredients[0].text.text);
        // The open recipe shows the new counts and cannot be crafted again.
        Assert.False(details.CheckCanCraft());
        Assert.Equal(Color.red, details.CraftButton.color);

        // A worn-out tool breaks: it leaves the backpack and its durability is reset.
        gc.LootTheItem(ItemType.Fiber, 3);
        details.Set(rope);
        // At 1 durability one more use breaks the club. It leaves the backpack, its durability is
        // reset to the maximum and the journal reports it.
        club.Durability = 1f;
        details.Craft();
        Wait(gc.craftCooldown);
        Assert.Equal(2, Bag(ItemType.Rope).count);
        Assert.Null(Bag(ItemType.Club));
        Assert.Equal(club.DurabilityMax, club.Durability);
        Assert.True(Journal("Club is broken"));

        // The list buttons switch the recipes shown.
        RecipesWindow.Instance.changeReclist("Main");
        // The Main list has three recipes, and the details switch to its first one, the club.
        Assert.Equal(3, RecipesWindow.Instance.recipeItems.Count);
        Assert.Equal(ItemType.Club, details.recipe.result);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Recipe_data_is_read_into_recipes()
    {
        // DataLoader is given about 7 s, 215 frames of 1/30 s, to read the recipe data.
        var loader = GameScene.Obj("DataLoader", null).AddComponent<DataLoader>();
        FrameDriver.Step(215, 1f / 30f);
        Assert.Equal(4, loader.recipes.Length);
        // Four recipes are read in order. The first is the club, needing 2 wood and 1 stone.
        var club = loader.recipes[0];
        Assert.Equal(ItemType.Club, club.result);
        Assert.Equal(new[] { ItemType.Wood, ItemType.Stone }, club.ingredients.Select(i => i.type));
        Assert.Equal(new[] { 2, 1 }, club.ingredients.Select(i => i.count));
        // The last recipe is fried meat, with a single ingredient of count 1.
        Assert.Equal(ItemType.FriedMeat, loader.recipes[3].result);
        Assert.Equal(1, loader.recipes[3].ingredients.Single().count);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Enchanting_the_equipped_weapon_uses_a_crystal()
    {
        var gc = StartGame();
        gc.LootTheItem(ItemType.Club, 1);
        gc.LootTheItem(ItemType.MagicCrystal, 2);
        var modal = ModalWindow.Instance;
        // Before the club is equipped, clicking a crystal opens no confirm window.
        Bag(ItemType.MagicCrystal).ItemClick();
        Assert.False(modal.window.activeSelf);
        gc.Equip(ItemType.Club);
        var club = gc.weaponController.weapons[gc.weaponController.GetNumber(ItemType.Club)];
        // Durability is lowered so that the restore to the maximum can be seen.
        club.Durability = 3f;
        OpenInventory();
        // With the club equipped, clicking a crystal asks for confirmation. Confirming plays the
        // enchant sound, enchants the club, restores its durability and uses up one crystal.
        Bag(ItemType.MagicCrystal).ItemClick();
        Assert.True(modal.window.activeSelf);
        modal.TakeResult(true);
        Assert.False(modal.window.activeSelf);
        Assert.True(GameObject.Find("MagicCrystalEnchant").GetComponent<AudioSource>().isPlaying);
        Assert.True(club.isEnchanted);
        Assert.Equal(club.DurabilityMax, club.Durability);
        Assert.Equal(1, Bag(ItemType.MagicCrystal).count);
        // Both the backpack and the equipped panel mark the club with a crystal sprite.
        Assert.NotNull(Bag(ItemType.Club).crystalSprite);
        Assert.NotNull(InventoryEquipped.Instance.itemsDictionary[ItemType.Club].crystalSprite);
        gc.Equip(ItemType.Fists);
        gc.Equip(ItemType.Club); // its model is still inactive when the particles take its mesh
        // Equipping the enchanted club again turns on the magic particles and shapes them on the
        // club's mesh.
        var ps = MagicWeaponParticles.Instance.GetComponent<ParticleSystem>();
        Assert.Equal(ItemType.Club, gc.weaponController.currentWeaponType);
        Assert.True(ps.emission.enabled);
        Assert.Same(club.weaponObject.GetComponent<MeshFilter>().sharedMesh, ps.shape.mesh);
        FrameDriver.Step();
        Assert.Empty(FrameDriver.Errors);
    }

    static ArmoryItemSprite Slot(Slot s)
    {
        // Finds the armory sprite showing the given slot; First throws if no such sprite exists.
        return Object.FindObjectsOfType<ArmoryItemSprite>().First(a => a.slot == s);
    }

    [Fact]
    public void Clothes_worn_raise_maxima_wear_out_and_come_off()
    {
        var gc = StartGame();
        var pd = gc.playerData;
        OpenInventory();
        gc.LootTheItem(ItemType.ClothShirt, 1);
        // Clicking the shirt wears it. The maxima rise to 120 health and 110 energy, and the shirt
        // leaves the backpack entirely.
        Bag(ItemType.ClothShirt).ItemClick();
        Assert.Equal(120f, pd.healthMax);
        Assert.Equal(110f, pd.energyMax);
        Assert.Null(Bag(ItemType.ClothShirt));
        Assert.Equal(0, pd.InventorySize);
        // global::Slot names the type, because the helper method Slot hides that name inside this
        // class.
        var body = Slot(global::Slot.body);
        Assert.Equal(ItemType.ClothShirt, body.Type);
        Assert.True(body.DurabilityBar.gameObject.activeSelf);

        var shirt = gc.clothController.clothes[ItemType.ClothShirt];
        // Twenty hits of 2 health each wear the shirt below 1 durability.
        for (int i = 0; i < 20; i++) pd.ChangeHealth(-2f);
        Assert.True(shirt.Durability < 1f);

        // Clicking the slot takes the shirt off. The slot falls back to Fists, the shirt returns
        // to the backpack and the maxima go back to 100.
        body.Onclick();
        Assert.Equal(ItemType.Fists, body.Type);
        Assert.Equal(1, Bag(ItemType.ClothShirt).count);
        Assert.Equal(100f, pd.healthMax);
        Assert.Equal(100f, pd.energyMax);
        Assert.Empty(gc.clothController.weared);
        body.Onclick(); // now an empty slot
        Assert.Equal(ItemType.Fists, body.Type);
        Assert.Equal(1, Bag(ItemType.ClothShirt).count);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Clothes_rules_bag_full_backpack_and_breaking()
    {
        var gc = StartGame();
        var pd = gc.playerData;
        OpenInventory();
        gc.LootTheItem(ItemType.SmallBag, 1);
        // Wearing the small bag raises the backpack to 24 slots, all of them empty.
        Bag(ItemType.SmallBag).ItemClick();
        Assert.Equal(24, pd.InventoryMaxSize);
        Assert.Equal(24, EmptySlots());
        var bag = Slot(global::Slot.bag);
        // Clicking the bag slot leaves the bag on and the size at 24.
        bag.Onclick();
        Assert.Equal(ItemType.SmallBag, bag.Type);
        Assert.Equal(24, pd.InventoryMaxSize);

        gc.LootTheItem(ItemType.ClothShirt, 1);
        Bag(ItemType.ClothShirt).ItemClick();
        var body = Slot(global::Slot.body);
        gc.LootTheItem(ItemType.Wood, 1);
        // With the backpack full, clicking the body slot does not take the shirt off; it stays
        // worn and out of the backpack.
        pd.InventoryMaxSize = pd.InventorySize;
        body.Onclick();
        Assert.Equal(ItemType.ClothShirt, body.Type);
        Assert.Null(Bag(ItemType.ClothShirt));
        pd.InventoryMaxSize = 24;

        // At 0.05 durability the shirt breaks within a few hits. The loop stops once the body slot
        // is empty, with 50 hits as an upper bound.
        gc.clothController.clothes[ItemType.ClothShirt].Durability = 0.05f;
        for (int i = 0; i < 50 && gc.clothController.weared.ContainsKey(global::Slot.body); i++) pd.ChangeHealth(-2f);
        Assert.False(gc.clothController.weared.ContainsKey(global::Slot.body));
        // Breaking removes the shirt's health bonus, and the journal reports it.
        Assert.Equal(100f, pd.healthMax);
        Assert.True(Journal("Shirt is broken"));
        Assert.Empty(FrameDriver.Errors);
    }

    static BuyResource Shop(ItemType type, int count, int cost)
    {
        // The object is created inactive so every field is set before the shop component is
        // enabled.
        var go = GameScene.Obj("Buy" + type, null, false);
        var b = go.AddComponent<BuyResource>();
        b.gc = GameController.Instance;
        b.imgRes = go.AddComponent<Image>();
        b.txtRes = GameScene.UI<Text>("Res", go.transform);
        b.txtCount = GameScene.UI<Text>("Count", go.transform);
        b.txtCost = GameScene.UI<Text>("Cost", go.transform);
        b.itemt = type; b.count = count; b.cost = cost;
        go.SetActive(true);
        return b;
    }

    static void SetField(object o, string name, object value)
    {
        // Sets a non-public instance field by reflection. If the name is wrong, GetField returns
        // null and the SetValue call throws.
        o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(o, value);
    }

    static GameObject LoadingScreen(string folder, bool book)
    {
        // The cloud folder is static and is changed here; callers restore it and delete the folder
        // afterwards.
        LANRIDORCloud.folder = folder;
        System.IO.Directory.CreateDirectory(System.IO.Path.Combine(folder, "book"));
        // The characters.tsv file is written only when book is true, which gives the two cases the
        // tests compare.
        if (book) System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "book", "characters.tsv"), "name\tage\thealth\nBob\t30\t1.5\n");
        var t = GameScene.Obj("TestAds", null).AddComponent<TestAds>();
        // The loading panel is a child of TestAds and starts active. Private fields are set by
        // reflection, and one frame is stepped before the panel is returned.
        var panel = GameScene.Obj("Loading", t.transform);
        SetField(t, "loadingPanel", panel);
        SetField(t, "charText", GameScene.UI<Text>("Text", t.transform));
        SetField(t, "bookId", "book");
        FrameDriver.Step();
        return panel;
    }

    [Fact]
    public void Ads_interval_buying_and_loading_panel()
    {
        var gc = StartGame();
        GBNHZshow.Instance.shown.Clear();
        // 3599 steps of 0.1 s make 359.9 s with no interval ad shown. Twenty more steps, up to
        // 361.9 s, show exactly one.
        FrameDriver.Step(3599, 0.1f);
        Assert.DoesNotContain("interval", GBNHZshow.Instance.shown);
        FrameDriver.Step(20, 0.1f);
        Assert.Equal(new[] { "interval" }, GBNHZshow.Instance.shown);

        gc.scores = 50;
        // 50 scores buy 10 arrows costing 30: the arrows are added and 20 scores remain.
        Shop(ItemType.Arrow, 10, 30).BuyR();
        Assert.Equal(10, Bag(ItemType.Arrow).count);
        Assert.Equal(20, gc.scores);

        // Each run uses a unique temp folder; finally restores the old cloud folder and deletes
        // this one.
        string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "inv-cloud-" + System.Guid.NewGuid().ToString("N"));
        string old = LANRIDORCloud.folder;
        try
        {
            // With the book file present, the panel stays up after the loaded notice and hides
            // within 3 frames.
            var panel = LoadingScreen(folder, true);
            Assert.True(panel.activeSelf);
            GBNHZinit.NotifyLoaded(true);
            Assert.True(panel.activeSelf);
            FrameDriver.Step(3, 1f / 30f);
            Assert.False(panel.activeSelf);
        }
        finally { LANRIDORCloud.folder = old; System.IO.Directory.Delete(folder, true); }
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Buying_refusals_and_loading_panel_other_order()
    {
        var gc = StartGame();
        var pd = gc.playerData;
        gc.scores = 20;
        // 20 scores fall short of the cost of 30, so nothing is bought and nothing is charged.
        var shop = Shop(ItemType.Arrow, 10, 30);
        shop.BuyR();
        Assert.Null(Bag(ItemType.Arrow));
        Assert.Equal(20, gc.scores);

        gc.scores = 100;
        // With the backpack full the purchase is refused, the scores stay at 100 and the journal
        // reports it.
        pd.InventoryMaxSize = pd.InventorySize;
        shop.BuyR();
        Assert.Null(Bag(ItemType.Arrow));
        Assert.Equal(100, gc.scores);
        Assert.True(Journal("Your inventory is full"));

        string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "inv-cloud-" + System.Guid.NewGuid().ToString("N"));
        string old = LANRIDORCloud.folder;
        try
        {
            // Without the book file the panel stays up for 3 frames, and a failed loaded notice
            // hides it at once.
            var panel = LoadingScreen(folder, false);
            FrameDriver.Step(3, 1f / 30f);
            Assert.True(panel.activeSelf);
            GBNHZinit.NotifyLoaded(false);
            Assert.False(panel.activeSelf);
        }
        finally { LANRIDORCloud.folder = old; System.IO.Directory.Delete(folder, true); }
        Assert.Empty(FrameDriver.Errors);
    }
}
