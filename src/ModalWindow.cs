/*
 * Confirmation dialog that shows a message and keeps accept and deny callbacks until the player
 * answers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class ModalWindow : MonoBehaviour
{
    static ModalWindow _instance;
    public static ModalWindow Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ModalWindow>();
            }
            return _instance;
        }
    }

    [Header("References")]
    public GameObject window;
    public Text warningText;

    float timescale;

    UnityAction onAccept;
    UnityAction onDenial;

	/// <summary>
	/// Each call replaces any callbacks stored earlier, so only the latest request gets the answer.
	/// </summary>
	public void ShowWindow(string warning, UnityAction accept, UnityAction denial)
    {
        window.SetActive(true);
        warningText.text = warning;
        onAccept = accept;
        onDenial = denial;
    }

    /// <summary>
    /// Runs the callback for the chosen answer, skipping a null one, and then always hides the
    /// window.
    /// </summary>
    public void TakeResult(bool value)
    {
        if (value)
        {
            if (onAccept != null)
            {
                onAccept();
            }
        }
        else
        {
            if (onDenial != null)
            {
                onDenial();
            }
        }
        window.SetActive(false);
    }
}
