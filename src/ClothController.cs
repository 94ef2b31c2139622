/*
 * Tracks one durability record per clothing type and which records are worn in each body slot.
 * Awake builds the records at full durability from ItemsSetup. Hit rolls a slot and wears down the
 * item there; a broken item has its max-stat bonuses subtracted, is unworn and is reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClothController : MonoBehaviour {

	public Dictionary<ItemType, Cloth> clothes;
	public Dictionary<Slot, Cloth> weared;

	void Awake() {
		clothes = new Dictionary<ItemType, Cloth> ();
		weared = new Dictionary<Slot, Cloth> ();
	
		for (int i = 0; i < ItemsSetup.Instance.clothes.Length; i++) {
			Cloth cloth = new Cloth();
			cloth.Durability = ItemsSetup.Instance.clothes[i].DurabilityMax;
			cloth.Stats = ItemsSetup.Instance.clothes[i];
			// Add throws if two entries share a type.
			clothes.Add (ItemsSetup.Instance.clothes[i].type, cloth);
		}
	}
	public void Hit() {
		Slot randomSlot;
		// Bands are head 10%, lags 20%, hand 25%, steps 15% and body 30%; a roll of 0.42 picks
		// hand.
		float value = UnityEngine.Random.Range (0f, 1f);
		if (value < 0.10f) {
			randomSlot = Slot.head;
		} else if (value < 0.30f) {
			randomSlot = Slot.lags;
		} else if (value < 0.55f) {
			randomSlot = Slot.hand;
		} else if (value < 0.70f) {
			randomSlot = Slot.steps;
		} else {
			randomSlot = Slot.body;
		}
		if (weared.ContainsKey (randomSlot)) {
			// From full, an item breaks after about twenty hits.
			weared[randomSlot].Durability -= 0.05f;
			FloatedText.Instance.PrintText("Hit: " + randomSlot.ToString() + " - " +
				Mathf.RoundToInt(weared[randomSlot].Durability * 100f).ToString());
			if(weared[randomSlot].Durability <= 0f) {
				Cloth cloth = weared[randomSlot];
				GameController.Instance.playerData.ChangeMaxStats(
					-cloth.Stats.AddHealth, 
					-cloth.Stats.AddEnergy, 
					-cloth.Stats.AddWarm,
					-cloth.Stats.WarmCoaf,
					-cloth.Stats.BagSlotAdd);
				LootJournal.Instance.AddText (cloth.Stats.itemName + " is broken", 
				                              ItemsSetup.Instance.itemsDictionary [cloth.Stats.type].inventoryItemSprite);
				RemoveCloth(cloth.Stats);
				// The worn entry is the same object held in clothes, so this readies it for reuse.
				cloth.Durability = 1f;
			}
		}
	}
	public float GetFullResistance() {
		float resistance = 0f;
		foreach (Cloth cloth in weared.Values) {
			resistance += cloth.Stats.Resistance;
		}
		return resistance;
	}
	public void WearCloth(ClothesStats stats) {
		if (!weared.ContainsKey (stats.slot)) {
			// An occupied slot keeps its current item.
			weared.Add (stats.slot, clothes [stats.type]);
		}
	}
	public void RemoveCloth(ClothesStats stats) {
		weared.Remove (stats.slot);
	}
}
public class Cloth {
	public float Durability;
	public ClothesStats Stats;
}
