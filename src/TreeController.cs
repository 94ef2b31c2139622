/*
 * Handles a harvestable object that the player damages. ChangeHealth grants loot at once for water
 * sources. Otherwise it applies the amount, updates the shared resource health bar and plays a
 * sound. At zero health, DestroyTree grants loot and score, then either refills health or removes
 * the object and its saved build record. TakeLoot passes each recipe ingredient to GameController,
 * either at full count or rolled per unit.
 */
using UnityEngine;

public class TreeController : MonoBehaviour
{
    public int treeHealthMax = 5;
    public bool isWater;
    public bool isRandom;
    public bool isNonDestroyed;
    public float treeHealth;
    public float ArmorClassW = 1;
    public float ArmorClassS = 1;
    public float ArmorClassD = 1;
    public int scores = 10;
    public CraftingRecipe loot;

    public float[] P;
    public int[] startCount;

    public AudioSource chopSound;

    Vector3 position;

    private void Start()
    {
        // This overrides the inspector value, so each destruction awards 1.
        scores = 1;

        treeHealth = treeHealthMax;

        gameObject.tag = "Tree";
    }

    public void ChangeHealth(float amount)
    {
        if (isWater)
        {
            TakeLoot();
        }
        else
        {
            // The amount is added, so damage must arrive as a negative value to reach the
            // destruction check.
            treeHealth += amount;

            if (treeHealth <= 0)
            {
                DestroyTree();
            }
            GameController.Instance.healthBarForResources.SetValue(treeHealth / treeHealthMax, Color.red);

            if (chopSound != null)
            {
                chopSound.Play();
            }
            else
            {
                // With no chopSound set, the first ingredient picks the shared sound: Wood plays
                // the wood sound, and any other type plays the stone sound.
                if (loot.ingredients[0].type == ItemType.Wood)
                {
                    GameController.Instance.soundWoodCut.Play();
                }
                else
                {
                    GameController.Instance.soundStoneCut.Play();
                }
            }
        }
    }
    void DestroyTree()
    {
        TakeLoot();

        GameController.Instance.scores += scores;
        GameController.Instance.PlayerXPAdd(scores);
        
        if (isNonDestroyed)
        {
            treeHealth = treeHealthMax;
        }
        else
        {
            BuildSaver.Instance.ClearBuild(gameObject);

            Destroy(gameObject);
        }
        
    }
    void TakeLoot()
    {
        if (!isRandom)
        {
            for (int i = 0; i < loot.ingredients.Length; i++)
            {
                GameController.Instance.LootTheItem(loot.ingredients[i].type, loot.ingredients[i].count);
            }
        }
        else
        {
            for (int i = 0; i < loot.ingredients.Length; i++)
            {
                int count = startCount[i];

                // startCount[i] units are guaranteed, and each further unit up to the ingredient
                // count is rolled. Random.Range(0, 100) gives 0 to 99, so a P[i] of 30 succeeds 31
                // percent of the time.
                for (int j = startCount[i]; j < loot.ingredients[i].count; j++)
                {
                    if (Random.Range(0, 100) <= P[i])
                    {
                        count++;
                    }
                }
                GameController.Instance.LootTheItem(loot.ingredients[i].type, count);
            }
        }

    }
}
