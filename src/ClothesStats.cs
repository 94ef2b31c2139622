/*
 * Serializable ItemStats extension for clothing: stat bonuses, extra bag slots, warmth,
 * resistance, durability and equip slot.
 */
using UnityEngine;

[System.Serializable]
public class ClothesStats : ItemStats
{
	[Header("Параметры одежды")]
	public int AddHealth;
	public int AddEnergy;
	public int AddWarm;
	public int BagSlotAdd;
	public float WarmCoaf;
	public float Resistance;
	public float DurabilityMax;
	public Slot slot;
}
