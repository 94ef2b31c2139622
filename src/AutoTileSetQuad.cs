/*
 * A square auto-tile that meets the AutoTile contract with an UpdateDisplay override that does
 * nothing.
 */
using UnityEngine;

// You need to inherit from AutoTile abstract class and
// create the logic for your custom AutoTileSet.
[ExecuteInEditMode]
[RequireComponent (typeof(MeshRenderer))]
public class AutoTileSetQuad : AutoTile {
	protected override void UpdateDisplay() {
	}
}
