/*
 * Opens one fixed YouTube channel link when a button's click event calls OpenUrlYouTube.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonYouTube : MonoBehaviour {
    public void OpenUrlYouTube() {
        Application.OpenURL("https://www.youtube.com/channel/UCEzPv5QrIUbaIru7z2ddOsA?sub_confirmation=1");
    }
}
