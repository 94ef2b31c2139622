/*
 * Holds inspector references to the icon image and text of one status entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusItem : MonoBehaviour {
    [HeaderAttribute("References")]
    public Image statusIcon;
    public Text statusText;
	
}
