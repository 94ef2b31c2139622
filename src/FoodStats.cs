/*
 * Serializable ItemStats extension that holds per-stat amounts for a food item.
 */
using UnityEngine;

[System.Serializable]
public class FoodStats : ItemStats
{
	public int healingAmount;
	public int energyAmount;
	public int fulnessAmount;
	public int oxygenAmount;
	public int waterAmount;
	public int warmAmount;
}
