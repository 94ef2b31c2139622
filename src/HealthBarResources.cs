/*
 * Shows the shared health or resource bar with a fill amount and color, along with an optional
 * elite badge. Each SetValue call restarts a countdown, and Update hides the bar and badge once it
 * runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBarResources : MonoBehaviour
{
    public GameObject bar;

    public Image ind;
    public TreeController res;
    public Text text;

    public GameObject eliteImage;

    private float t;
    public float timer = 4f;

    void Update()
    {
        t -= Time.deltaTime;
        if (t < 0 && bar.activeSelf)
        {
            bar.SetActive(false);
            eliteImage.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the localized label for wood and stone, and an empty string for any other type.
    /// </summary>
    private string GetNameOfRes(ItemType it)
    {
        switch (it)
        {
            case ItemType.Wood: return Localization.Get("hbr-fruits");
            case ItemType.Stone: return Localization.Get("hbr-stone");
            default: return string.Empty;
        }
    }
    
    /// <summary>
    /// A negative v hides the bar at once. This is how a kill clears it. Otherwise v is used as the
    /// fill fraction from 0 to 1.
    /// </summary>
    public void SetValue(float v, Color color, bool isElite = false)
    {
        eliteImage.SetActive(isElite);
        ind.color = color;
        if (v < 0)
        {
            bar.SetActive(false);
            eliteImage.SetActive(false);
        }
        else
        {
            ind.fillAmount = v;
            bar.SetActive(true);
            // Keeps the bar visible for timer seconds after the last update.
            t = timer;
        }
    }
}
