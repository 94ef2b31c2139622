/*
 * The player's figures, kept on the GameController object: backpack size and item counts, the
 * survival stats (health, energy, fulness, oxygen), the warmth and bag slots that clothes add, and
 * a few things the controllers share (recipe list, weapon, game state). Health stays within
 * 0..healthMax; damage through the clothes is lessened by their resistance and, for a blow of at
 * least minHitDamage, wears one of them. Reaching 0 health ends the game once.
 */
using UnityEngine;

public class PlayerData : MonoBehaviour
{
    [Header("Inventory")]
    public int InventorySize = 0;
    public int InventoryMaxSize = 20;
    public int[] counterGathered = new int[(int)ItemType.None + 1];

    [Header("Stats")]
    public float healthCurrent = 100f;
    public float healthMax = 100f;
    public float energyCurrent = 100f;
    public float energyMax = 100f;
    public float maxEnergyMax = 100f;
    public float fulnessCurrent = 100f;
    public float fulnessMax = 100f;
    public float oxygenCurrent = 100f;
    public float oxygenMax = 100f;
    public float warm = 0f;
    public float warmCoaf = 0f;
    public float minHitDamage = 1f;

    [Header("State")]
    public bool nearFire;
    public RecipeList recList = RecipeList.Main;
    public GameState gameState = GameState.Play;
    public ItemType typeofitem = ItemType.Fists;
    public int numberofweapon;

    [Header("References")]
    public Behaviour WeaponStats;
    public UnderwaterCamera underwaterCamera;

    private bool dead;

    public void ChangeHealth(float amount, bool redFade = true, bool throughClothes = true, string reason = "unknown")
    {
        if (dead)
        {
            return;
        }
        if (amount < 0)
        {
            ClothController clothes = GameController.Instance.clothController;
            if (throughClothes && clothes != null)
            {
                amount /= 1f + clothes.GetFullResistance();
                if (-amount >= minHitDamage)
                {
                    clothes.Hit();
                }
            }
            if (redFade && GameController.Instance.simpleFader != null)
            {
                GameController.Instance.simpleFader.StartFade(Color.red, 1f, 1f);
            }
        }

        healthCurrent = Mathf.Clamp(healthCurrent + amount, 0f, healthMax);

        if (healthCurrent <= 0f)
        {
            dead = true;
            gameState = GameState.Lose;
            GameController.Instance.playerController.Death(reason);
        }
    }

    public void ChangeEnergy(float amount)
    {
        energyCurrent = Mathf.Clamp(energyCurrent + amount, 0f, energyMax);
    }

    public void ChangeMaxEnergy(float amount)
    {
        energyMax = Mathf.Clamp(energyMax + amount, 0f, maxEnergyMax);
        energyCurrent = Mathf.Min(energyCurrent, energyMax);
    }

    public void ChangeMaxStats(float health, float energy, float addWarm, float addWarmCoaf, int bagSlots)
    {
        healthMax += health;
        healthCurrent = Mathf.Min(healthCurrent, healthMax);

        maxEnergyMax += energy;
        energyMax = Mathf.Clamp(energyMax + energy, 0f, maxEnergyMax);
        energyCurrent = Mathf.Min(energyCurrent, energyMax);

        warm += addWarm;
        warmCoaf += addWarmCoaf;

        if (bagSlots != 0)
        {
            InventoryMaxSize += bagSlots;
            if (InventoryBackpack.Instance != null)
            {
                InventoryBackpack.Instance.UpdateEmptyButtons();
            }
        }
    }
}
