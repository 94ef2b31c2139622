/*
 * Something the player can take: a dead animal, a grown plant, desalted water, or a placed box.
 * While enabled its object is tagged "Loot", so it comes within reach of the player's trigger.
 * Collect loots the items (kinds in type, amounts in count) into the backpack; once everything has
 * been taken, afterCollect fires and the object is removed, and what did not fit stays. A box
 * (isBox, set by BuildSaver for a placed BBox) opens instead: the box panel shows its contents
 * beside the backpack, and when the panel closes the contents stay with the box and are saved
 * with the builds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class LootItem : MonoBehaviour
{
    public ItemType[] type = new ItemType[0];
    public int[] count = new int[0];
    public bool isBox;
    public UnityEvent afterCollect;

    private string previousTag;
    private bool taken;
    private bool isOpen;
    private ItemType[] openedWith = new ItemType[0];

    void OnEnable()
    {
        if (!gameObject.CompareTag("Loot"))
        {
            previousTag = gameObject.tag;
            gameObject.tag = "Loot";
        }
    }

    void OnDisable()
    {
        if (previousTag != null)
        {
            gameObject.tag = previousTag;
            previousTag = null;
        }
    }

    /// <summary>
    /// Returns true when the loot is gone; a box opens and stays.
    /// </summary>
    public bool Collect()
    {
        if (isBox)
        {
            Open();
            return false;
        }
        if (taken)
        {
            return true;
        }
        GameController gc = GameController.Instance;
        bool all = true;
        for (int i = 0; i < type.Length && i < count.Length; i++)
        {
            if (type[i] == ItemType.None || count[i] <= 0)
            {
                continue;
            }
            gc.LootTheItem(type[i], count[i]);
            if (gc.canloot)
            {
                count[i] = 0;
            }
            else
            {
                all = false;
            }
        }
        if (!all)
        {
            return false;
        }
        taken = true;
        if (afterCollect != null)
        {
            afterCollect.Invoke();
        }
        Destroy(gameObject);
        return true;
    }

    void Open()
    {
        GameController gc = GameController.Instance;
        gc.SetPause(true);
        gc.plaingpanel.SetActive(false);
        gc.weaponController.BoxPanel.SetActive(true);

        BoxPack pack = BoxPack.Instance;
        foreach (ItemType t in pack.itemsDictionary.Keys.ToList())
        {
            pack.RemoveItem(t, true);
        }
        pack.CurrentSize = 0;
        InventoryBackpackBox backpack = InventoryBackpackBox.Instance;
        foreach (ItemType t in backpack.itemsDictionary.Keys.ToList())
        {
            backpack.RemoveItem(t, true);
        }

        Dictionary<ItemType, int> contents = new Dictionary<ItemType, int>();
        for (int i = 0; i < type.Length && i < count.Length; i++)
        {
            if (type[i] != ItemType.None && count[i] > 0)
            {
                int had;
                contents.TryGetValue(type[i], out had);
                contents[type[i]] = had + count[i];
            }
        }
        type = contents.Keys.ToArray();
        count = type.Select(t => contents[t]).ToArray();

        pack.loot = this;
        pack.UpdateItemCount(type, count);
        backpack.GatherAllitem();
        openedWith = type;
        isOpen = true;
    }

    void Update()
    {
        if (isOpen && !GameController.Instance.weaponController.BoxPanel.activeSelf)
        {
            isOpen = false;
            BoxPack pack = BoxPack.Instance;
            if (pack.loot == this)
            {
                type = pack.itemsDictionary.Keys.ToArray();
                count = type.Select(t => pack.itemsDictionary[t].count).ToArray();
            }
            foreach (ItemType t in openedWith.Union(type))
            {
                GameController.Instance.RefreshItem(t);
            }
            if (BuildSaver.Instance != null)
            {
                BuildSaver.Instance.Save();
            }
        }
    }
}
