/*
 * A hexagon auto-tile whose display update does nothing and whose neighbour scan reports no
 * neighbours.
 */
using UnityEngine;
using System.Collections.Generic;

// You need to inherit from AutoTile abstract class and
// create the logic for your custom AutoTileSet.
[ExecuteInEditMode]
[RequireComponent (typeof(MeshRenderer))]
public class AutoTileSetHexagon : AutoTile {
	public GameObject hexagon;
	protected override void UpdateDisplay() {
	}
	
	/// <summary>
	/// Creates the gates array on first use, sets all six gates to false, and replaces contacts
	/// with a new empty list.
	/// </summary>
	protected override void GetNeighbours() {
		if(gates == null){
			gates = new bool[6];
		}
		for(int i = 0; i < 6; i++){
			gates[i] = false;
		}
		contacts = new List<GameObject>();
	}
}
