/*
 * Returns a random texture from the array; integer Random.Range never returns the array length, so
 * every index is valid.
 */
using UnityEngine;

public static class AutoTileSetExtensionMethods {
	public static Texture2D PickElement(this Texture2D[] textureArray) {
		return textureArray[Random.Range(0, textureArray.Length)];
	}
}
