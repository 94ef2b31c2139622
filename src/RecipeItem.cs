/*
 * A button in the recipe list that holds one recipe and, when clicked, shows it in the details
 * panel; its label can be set one frame late.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DentedPixel;

public class RecipeItem : MonoBehaviour
{
    public CraftingRecipe craftingRecipe;

    /// <summary>
    /// Can be assigned in the inspector; otherwise the Button on the same object is found on first
    /// use.
    /// </summary>
    [SerializeField]
    private Button _button;
    private Text _text;

    public Button button
    {
        get
        {
            if (_button == null)
            {
                _button = GetComponent<Button>();
            }

            return _button;
        }
    }
    public Text text
    {
        get
        {
            if (_text == null)
            {
                _text = GetComponentInChildren<Text>();
            }

            return _text;
        }
    }

    /// <summary>
    /// Method that sets the up crafting window(right part) 
    /// </summary>
    public void ItemClick()
    {
        RecipeDetails.Instance.Set(this.craftingRecipe);
    }

    public void UpdateText(string str)
    {
        // The text is written at end of frame by a coroutine, so the object must be active, and it
        // overwrites any text set earlier that frame.
        StartCoroutine(UpdateTextAfterAFrame(str));
    }
    private IEnumerator UpdateTextAfterAFrame(string str)
    {
        yield return new WaitForEndOfFrame();

        text.text = str;
    }
}
