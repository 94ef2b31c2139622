/*
 * The game's hub: holds the scene references that other scripts read, the score, experience,
 * level and day, and the item operations (loot, consume, equip, eat, wear, build, craft) that keep
 * PlayerData's counts, the backpack, the hot panel and the equipped panel in step. The backpack's
 * counts win over counterGathered wherever the backpack is found, since reloads and the box move
 * items through it directly. At start, while the inventory is still shown, it lays out the
 * backpack's empty slots and shows the weapon in hand in the equipped panel, then loads the fog of
 * war (a new mask when none is saved) and the saved builds; the fog mask is saved when the
 * application pauses or quits.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Cache for Instance; it stays null until the first read of Instance finds the scene's
    /// controller.
    /// </summary>
    private static GameController _instance;

    [Header("References")]
    public PlayerData playerData;
    public PlayerController playerController;
    public WeaponController weaponController;
    public ClothController clothController;
    public Transform pltr;
    public BuildSaver buildsaver;
    public DayNightSurvival daynight;
    public HealthBarResources healthBarForResources;
    public SimpleFader simpleFader;
    public Animator cameraAnimator;
    public AudioSource soundWoodCut;
    public AudioSource soundStoneCut;
    public FogOfWar fogOfWar;

    [Header("References/UI")]
    public GameObject ScreenGameGUI;
    public GameObject plaingpanel;
    public GameObject inventorypanel;
    public GameObject ScreenLose;
    public GameObject joystick;
    public GameObject tutorPanel;
    public GameObject btnLoot;
    public GameObject btnSleep;
    public GameObject textSleeping;
    public Image faderBlack1;
    public Image faderBlack2;
    public GameObject btnCreator;
    public GameObject btnCreatorCancel;
    public GameObject Slider;

    [Header("References/prefabs")]
    public GameObject deathArrowPrefab;
    public GameObject deathParticlePrefab;
    public GameObject crystalSpritePrefab;

    [Header("Stats")]
    public float craftCooldown = 1f;
    public int scores = 0;
    public int scoresToNewLife = 500;
    public int playerXP = 0;
    public int playerXPtogetLVL = 100;
    public int playerXPtogetLVLprev = 0;
    public int playerLVL = 1;
    public int Day = 1;
    /// <summary>
    /// Result flag of the last LootTheItem call: false when a new kind of item did not fit.
    /// LootItem.Collect reads it right after each call to decide whether that stack was taken.
    /// </summary>
    public bool canloot = true;

    /// <summary>
    /// The loot whose trigger the player is inside; TakeLoot acts on it and the loot button is
    /// shown while it is set.
    /// </summary>
    private LootItem lootInReach;

    /// <summary>
    /// Looked up lazily, so scripts can use it before this object's Start. If the scene has no
    /// GameController, each read searches again and returns null.
    /// </summary>
    public static GameController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameController>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Cooking depends only on the flag the player data keeps for being near a fire.
    /// </summary>
    public bool canCook
    {
        get { return playerData.nearFire; }
    }

    void Start()
    {
        if (InventoryBackpack.Instance != null)
        {
            InventoryBackpack.Instance.UpdateEmptyButtons();
        }
        ShowEquipped(weaponController.currentWeaponType);
        if (fogOfWar != null)
        {
            fogOfWar.LoadMask(LoadFogMask());
        }
        if (buildsaver != null)
        {
            buildsaver.LoadBuilds();
        }
    }

    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            SaveFogMask();
        }
    }

    void OnApplicationQuit()
    {
        SaveFogMask();
    }

    /// <summary>
    /// Each character of the saved string is one pixel, '1' for explored (clear) and anything else
    /// fogged (black). The texture is rebuilt as a square: 4096 characters give a 64 by 64 mask. An
    /// empty string gives side 0, and a length that is not a perfect square gives null. For
    /// example, 2048 characters give a rounded side of 45, and 45 * 45 = 2025 ≠ 2048.
    /// </summary>
    Texture2D LoadFogMask()
    {
        string saved = PlayerPrefs.GetString("fog", string.Empty);
        int side = (int)System.Math.Round(System.Math.Sqrt(saved.Length));
        if (side == 0 || side * side != saved.Length)
        {
            return null;
        }
        Color[] pixels = new Color[saved.Length];
        for (int i = 0; i < pixels.Length; i++)
        {
            pixels[i] = saved[i] == '1' ? Color.clear : Color.black;
        }
        Texture2D mask = new Texture2D(side, side);
        mask.SetPixels(pixels);
        mask.Apply();
        return mask;
    }

    /// <summary>
    /// Pixels with alpha below one half count as explored. Clear pixels written by LoadFogMask come
    /// back as '1' and black ones as '0', so the mask survives a save and load unchanged. Only a
    /// square mask can be read back.
    /// </summary>
    void SaveFogMask()
    {
        if (fogOfWar == null || fogOfWar.mask == null)
        {
            return;
        }
        Color[] pixels = fogOfWar.mask.GetPixels();
        char[] explored = new char[pixels.Length];
        for (int i = 0; i < pixels.Length; i++)
        {
            explored[i] = pixels[i].a < 0.5f ? '1' : '0';
        }
        PlayerPrefs.SetString("fog", new string(explored));
    }

    /// <summary>
    /// Depth-first search by exact name. Each child is checked, then its own subtree, before the
    /// next sibling. Root itself is never matched, and the result is null when no descendant has
    /// the name.
    /// </summary>
    public static Transform FindTransform(Transform root, string name)
    {
        for (int i = 0; i < root.childCount; i++)
        {
            Transform child = root.GetChild(i);
            if (child.name == name)
            {
                return child;
            }
            Transform found = FindTransform(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    // ------------------ Items

    int Have(ItemType type)
    {
        InventoryBackpack backpack = InventoryBackpack.Instance;
        if (backpack != null)
        {
            InventoryItem item;
            playerData.counterGathered[(int)type] = backpack.itemsDictionary.TryGetValue(type, out item) ? item.count : 0;
        }
        return playerData.counterGathered[(int)type];
    }

    /// <summary>
    /// The hot panel only mirrors items already placed on it. A count of 0 takes the item off the
    /// panel, and a type not on the panel is left alone.
    /// </summary>
    public void RefreshItem(ItemType type)
    {
        int count = Have(type);
        InventoryHotPanel hotPanel = InventoryHotPanel.Instance;
        if (hotPanel != null && hotPanel.HaveItem(type))
        {
            if (count > 0)
            {
                hotPanel.UpdateItemCount(type, count);
            }
            else
            {
                hotPanel.RemoveItem(type);
            }
        }
    }

    void Tell(string text, Sprite sprite = null)
    {
        if (LootJournal.Instance != null)
        {
            LootJournal.Instance.AddText(text, sprite);
        }
    }

    /// <summary>
    /// Only a kind the player does not hold yet needs a free backpack slot. Adding to an existing
    /// stack always succeeds. For example, with InventorySize 20 of 20, looting wood already held
    /// works, while a new kind sets canloot to false.
    /// </summary>
    public void LootTheItem(ItemType type, int count, bool showMessage = true)
    {
        if (count <= 0)
        {
            canloot = true;
            return;
        }
        int have = Have(type);
        if (have == 0 && playerData.InventorySize >= playerData.InventoryMaxSize)
        {
            canloot = false;
            Tell("Your inventory is full");
            return;
        }
        canloot = true;
        if (have == 0)
        {
            playerData.InventorySize += 1;
        }
        playerData.counterGathered[(int)type] = have + count;
        if (InventoryBackpack.Instance != null)
        {
            InventoryBackpack.Instance.UpdateItemCount(type, have + count);
        }
        RefreshItem(type);
        if (showMessage)
        {
            Tell("+" + count + " " + ItemsSetup.Instance.GetName(type), ItemsSetup.Instance.GetItemSprite(type));
        }
    }

    public void ConsumeItem(ItemType type)
    {
        // Nothing happens when none is held, so counts never go negative.
        int have = Have(type);
        if (have <= 0)
        {
            return;
        }
        // With a backpack, the removal is left to the backpack and RefreshItem reads the new count
        // back from it. Without one, the count is lowered here and the slot is freed when the last
        // one goes.
        if (InventoryBackpack.Instance != null)
        {
            InventoryBackpack.Instance.RemoveItem(type);
        }
        else
        {
            playerData.counterGathered[(int)type] = have - 1;
            if (have == 1)
            {
                playerData.InventorySize -= 1;
            }
        }
        RefreshItem(type);
    }

    public void Equip(ItemType type)
    {
        weaponController.ChangeWeaponTo(type);
        ShowEquipped(weaponController.currentWeaponType);
    }

    void ShowEquipped(ItemType current)
    {
        InventoryEquipped equipped = InventoryEquipped.Instance;
        ItemStats stats;
        if (equipped == null || InventoryBackpack.Instance == null || !ItemsSetup.Instance.itemsDictionary.TryGetValue(current, out stats))
        {
            return;
        }
        // The panel already shows exactly this item, so it is not rebuilt.
        if (equipped.itemsDictionary.Count == 1 && equipped.HaveItem(current))
        {
            return;
        }
        // Keys are copied with ToList because RemoveItem changes the dictionary being iterated.
        foreach (ItemType old in equipped.itemsDictionary.Keys.ToList())
        {
            equipped.RemoveItem(old);
        }
        InventoryItem item = Instantiate(InventoryBackpack.Instance.itemPrefab).GetComponent<InventoryItem>();
        item.type = current;
        item.itemStats = stats;
        item.count = 1;
        item.showCount = false;
        item.usingType = ItemUsingType.None;
        item.gameObject.name = stats.itemName + item.gameObject.name;
        // The item's icon is the first Image on a child, not the Image on the button object
        // itself.
        Image im = item.GetComponentsInChildren<Image>().First(img => img.gameObject != item.gameObject);
        im.sprite = stats.inventoryItemSprite;
        equipped.AddItemButton(item);
    }

    public void Eat(ItemType type)
    {
        FoodStats food = ItemsSetup.Instance.itemsDictionary[type] as FoodStats;
        if (food == null || Have(type) <= 0)
        {
            return;
        }
        // Fulness and oxygen are clamped here. Energy and health go through PlayerData, where
        // health is clamped and can end the game. Food healing skips the clothes and the red fade.
        playerData.fulnessCurrent = Mathf.Clamp(playerData.fulnessCurrent + food.fulnessAmount, 0f, playerData.fulnessMax);
        playerData.oxygenCurrent = Mathf.Clamp(playerData.oxygenCurrent + food.oxygenAmount, 0f, playerData.oxygenMax);
        playerData.ChangeEnergy(food.energyAmount);
        ConsumeItem(type);
        playerData.ChangeHealth(food.healingAmount, true, false, "food");
    }

    public void Wear(ItemType type)
    {
        ClothesStats cloth = ItemsSetup.Instance.itemsDictionary[type] as ClothesStats;
        if (cloth == null || Have(type) <= 0)
        {
            return;
        }
        Cloth worn;
        // A slot holds one cloth, so the old one must go back into the backpack first. If it is a
        // new kind and the backpack is full, wearing is refused before anything changes.
        if (clothController.weared.TryGetValue(cloth.slot, out worn))
        {
            ClothesStats old = worn.Stats;
            if (old.type == type)
            {
                return;
            }
            if (Have(old.type) == 0 && playerData.InventorySize >= playerData.InventoryMaxSize)
            {
                Tell("Your inventory is full");
                return;
            }
            clothController.RemoveCloth(old);
            LootTheItem(old.type, 1, true);
            // The old cloth's bonuses are subtracted before the new ones are added, so maximum
            // health, energy, warmth and bag slots never carry both.
            playerData.ChangeMaxStats(-old.AddHealth, -old.AddEnergy, -old.AddWarm, -old.WarmCoaf, -old.BagSlotAdd);
        }
        clothController.WearCloth(cloth);
        playerData.ChangeMaxStats(cloth.AddHealth, cloth.AddEnergy, cloth.AddWarm, cloth.WarmCoaf, cloth.BagSlotAdd);
        ConsumeItem(type);

        // Every armory slot picture for this body slot is switched to the worn item.
        foreach (ArmoryItemSprite armory in FindObjectsOfType<ArmoryItemSprite>())
        {
            if (armory.slot == cloth.slot)
            {
                armory.Type = type;
                armory.SlotImage.sprite = cloth.inventoryItemSprite;
                armory.UpdateSprites();
            }
        }
    }

    public void CreateItem(ItemType type)
    {
        ItemStats stats;
        if (!ItemsSetup.Instance.itemsDictionary.TryGetValue(type, out stats) || stats.prefab == null || Have(type) <= 0)
        {
            return;
        }
        Creator creator = FindObjectOfType<Creator>();
        if (creator == null)
        {
            return;
        }
        // A placement already in progress is cancelled first. Fists and None mean the creator
        // holds nothing.
        if (creator.objtype != ItemType.Fists && creator.objtype != ItemType.None)
        {
            creator.CancelCreate();
        }
        creator.type = type;
        creator.objtype = type;
        creator.obj = Instantiate(stats.prefab, Vector3.zero, stats.prefab.transform.rotation);
        creator.UpdateObj2(creator.obj, stats.buildMode);

        // The place and cancel buttons and the slider are shown by scaling them to one.
        btnCreator.transform.localScale = Vector3.one;
        btnCreatorCancel.transform.localScale = Vector3.one;
        Slider.transform.localScale = Vector3.one;

        weaponController.CloseInventory();
    }

    /// <summary>
    /// Every ingredient is checked before any is used, so a failed craft consumes nothing. For
    /// example, a recipe of 3 wood and 2 stone with 3 wood and 1 stone held returns untouched. The
    /// full-backpack test applies only when the result is a new kind.
    /// </summary>
    public void CraftItem(CraftingRecipe recipe)
    {
        canloot = false;
        foreach (CraftingIngredient ingredient in recipe.ingredients)
        {
            if (Have(ingredient.type) < ingredient.count)
            {
                return;
            }
        }
        if (playerData.InventorySize >= playerData.InventoryMaxSize && Have(recipe.result) == 0)
        {
            Tell("Your inventory is full");
            return;
        }
        foreach (CraftingIngredient ingredient in recipe.ingredients)
        {
            // Ingredients are taken one at a time so each unit goes through the same backpack and
            // hot-panel update.
            for (int i = 0; i < ingredient.count; i++)
            {
                ConsumeItem(ingredient.type);
            }
        }
        LootTheItem(recipe.result, 1);
    }

    public IEnumerator WorkAnimation(System.Action action, float seconds)
    {
        // The action runs only after the wait that CoroutineUtil.WaitForRealSeconds gives has
        // passed.
        yield return CoroutineUtil.WaitForRealSeconds(seconds);
        action();
    }

    // ------------------ Loot

    public void ProcessLoot(Collider other, bool entered)
    {
        // GetComponentInParent lets a collider on a child of the loot object count as the loot.
        LootItem loot = other.GetComponentInParent<LootItem>();
        if (entered)
        {
            if (loot != null && loot.enabled)
            {
                lootInReach = loot;
                btnLoot.SetActive(true);
            }
        }
        else if (loot == lootInReach)
        {
            lootInReach = null;
            btnLoot.SetActive(false);
        }
    }

    public void TakeLoot()
    {
        // When Collect returns false (a box opened, or not everything fitted), the loot stays in
        // reach with its button shown. In every other case the reach and the button are cleared.
        if (lootInReach != null && lootInReach.enabled && !lootInReach.Collect())
        {
            return;
        }
        lootInReach = null;
        btnLoot.SetActive(false);
    }

    // ------------------ Game flow

    public void SetPause(bool pause)
    {
        // Lose and Win are final: pausing or resuming cannot leave them.
        if (playerData.gameState == GameState.Lose || playerData.gameState == GameState.Win)
        {
            return;
        }
        playerData.gameState = pause ? GameState.Pause : GameState.Play;
        // A time scale of 0 freezes scaled time while paused.
        Time.timeScale = pause ? 0f : 1f;
    }

    public void HideJOY()
    {
        if (joystick != null)
        {
            joystick.SetActive(false);
        }
    }

    public void ShowJOY()
    {
        if (joystick != null)
        {
            joystick.SetActive(true);
        }
    }

    /// <summary>
    /// Each level doubles the threshold, and one large gain can pass several levels. From 0 XP,
    /// threshold 100, adding 250 reaches level 2 (threshold 200), then level 3 (threshold 400, prev
    /// 200), and stops. The loop stops at a threshold of 0 or less, since doubling 0 would never
    /// pass the XP.
    /// </summary>
    public void PlayerXPAdd(int xp)
    {
        playerXP += xp;
        while (playerXPtogetLVL > 0 && playerXP >= playerXPtogetLVL)
        {
            playerLVL++;
            playerXPtogetLVLprev = playerXPtogetLVL;
            playerXPtogetLVL *= 2;
        }
    }

    public void SwitchIntro(bool finished)
    {
        ScreenGameGUI.SetActive(finished);
        playerData.gameState = finished ? GameState.Play : GameState.Pause;
    }

    /// <summary>
    /// PlayerPrefs key "tutor_" set to 1 means the tutorial was already closed once, so it is not
    /// shown again.
    /// </summary>
    public void OpenTutor()
    {
        if (PlayerPrefs.GetInt("tutor_", 0) == 1)
        {
            return;
        }
        // With no tutorial panel in the scene, the tutorial is marked as seen and play starts at
        // once.
        if (tutorPanel == null)
        {
            CloseTutor();
            return;
        }
        playerData.gameState = GameState.Tutorial;
        tutorPanel.SetActive(true);
    }

    public void CloseTutor()
    {
        // Setting the key here makes OpenTutor skip the tutorial from then on.
        PlayerPrefs.SetInt("tutor_", 1);
        if (tutorPanel != null)
        {
            tutorPanel.SetActive(false);
        }
        playerData.gameState = GameState.Play;
        ShowJOY();
    }
}
