/*
 * Builds the recipes array from the Data/CraftData text resource, spreading the parsing over
 * several frames.
 */
using UnityEngine;
using System.Xml.Serialization;

public class DataLoader : MonoBehaviour {

	public CraftingRecipe[] recipes;
	string[] strLines;
	string[] strLine;
	int k = 0; //iterator
	int framesWaited;
	bool waitOver = false;

	/// <summary>
	/// After more than 10 frames waitOver turns on and k counts frames from then on. At k 10, 50,
	/// 100 and 200 one stage runs: one recipe per line, then the size of each ingredients array,
	/// then the result from column 0, then the ingredient type and count pairs. A tab-split line A,
	/// B, 2, C, 1 has 5 fields, so (5-1)/2 gives 2 ingredients. Recipes are complete only once k
	/// reaches 200.
	/// </summary>
	void Update () {
		if (!waitOver) {
			framesWaited++;
			if (framesWaited>10) 
				waitOver = true;
		}
		if (waitOver) {
			k++;
			if (k == 10) {
				TextAsset bindata = Resources.Load("Data/CraftData") as TextAsset;
				strLines = bindata.text.Split('\n');
				recipes = new CraftingRecipe[strLines.Length];
				for (int i = 0; i<recipes.Length; i++) {
					strLine = strLines[i].Split('\t');
					recipes[i] = new CraftingRecipe();
				}
			} else if (k == 50) {
				for (int i = 0; i<strLines.Length; i++) {
					strLine = strLines[i].Split('\t');
					recipes[i].ingredients = new CraftingIngredient[(strLine.Length - 1)/2];
				}
			} else if (k == 100) {
				for (int i = 0; i<strLines.Length; i++) {
					strLine = strLines[i].Split('\t');
					recipes[i].result = (ItemType)System.Enum.Parse(typeof(ItemType),strLine[0]);
				}
			} else if (k == 200) {
				for (int i = 0; i<strLines.Length; i++) {
					strLine = strLines[i].Split('\t');
					for (int j = 0; j<((strLine.Length - 1)/2); j++) {
						recipes[i].ingredients[j] = new CraftingIngredient();
						recipes[i].ingredients[j].type = (ItemType)System.Enum.Parse(typeof(ItemType),strLine[j*2+1]);
						recipes[i].ingredients[j].count = int.Parse(strLine[j*2+2]);
					}
				}
			}
		}
	}
}
