/*
 * Shows an on-screen button while the player is inside this object's trigger and routes each press
 * to the action event. The EventTrigger is either assigned or, at Start, found by name under the
 * game screen GUI. inTriggers counts overlapping player colliders so the button hides only when
 * the last one leaves. OnDisable hides the button and resets the count.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ButtonTrigger : MonoBehaviour {
	
	public EventTrigger button;
	public UnityEvent enterTrigger;
	public UnityEvent exitTrigger;
    public UnityEvent action;
    public bool playerInTrigger;
    /// <summary>
    /// Number of player colliders currently inside; the button hides when it drops to 0.
    /// </summary>
    public int inTriggers = 0;

    public string orYouCanFindByName = string.Empty;

    private UnityAction<BaseEventData> buttonListener;

    void Start () {
        if (button == null)
        {
            if (orYouCanFindByName.Length > 0)
            {
                Transform root = GameController.Instance.ScreenGameGUI.transform;
                button = GameController.FindTransform(root, orYouCanFindByName).gameObject.GetComponent<EventTrigger>();
            }
            else
            {
                Debug.LogError("type button name " + orYouCanFindByName);
            }
        }        
	}
	
	void OnDisable() {
        if (button) {
            HideButton();
        }
        inTriggers = 0;
        playerInTrigger = false;
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            if (!playerInTrigger)
            {
                playerInTrigger = true;
                // The first entry sets the count to 1 outright, which discards any stale count.
                inTriggers = 1;
                ShowButton();
            }
            else
            {
                inTriggers++;
            }
        }
    }
	
	void OnTriggerExit(Collider col) {
		if (col.CompareTag("Player")) {
            print("exit "+name);
            inTriggers--;
            if (inTriggers == 0) {
                playerInTrigger = false;

                HideButton();
            }
		}
    }


    public void ShowButton() {
        enterTrigger.Invoke();
        button.gameObject.SetActive(true);
        // The delegate is created once and reused so RemoveListener can match the same one that
        // was added.
        if (buttonListener == null)
            buttonListener = data => { action.Invoke(); };
        // Only the first entry of the EventTrigger is used, so the button needs at least one
        // entry.
        button.triggers[0].callback.AddListener(buttonListener);
    }
    public void HideButton() {
        exitTrigger.Invoke();
        button.gameObject.SetActive(false);
        if (buttonListener != null)
            button.triggers[0].callback.RemoveListener(buttonListener);
    }

}
