/*
 * Shows player conditions by reading named float fields from components through reflection and
 * comparing them with per-status ranges. A coroutine started in Start calls UpdateIcon every
 * second, reusing, creating or destroying icon objects so that one icon shows per active status.
 * UpdateStatus(true) fills a text list with every active status, or with the all-right entry when
 * nothing is listed. UpdateStatus(false) destroys that list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class StatusController : MonoBehaviour {

	private static StatusController _instance;

    /// <summary>
    /// Entry shown by UpdateStatus when no other status entry is listed.
    /// </summary>
    [SerializeField]
    private Status allRightStatus;

    [HeaderAttribute("References")]
    public Transform statusContainer;
    /// <summary>
    /// Must be a GameObject carrying a StatusItem, because instances are cast to GameObject before
    /// that component is read.
    /// </summary>
    public Object statusPrefab;
    public Transform iconContainer;
    public Object iconPrefab;
    public Sprite nullIcon;
	
	[System.Serializable]
	public class Status {
		public string statusText;
		public float maxValue;
		public float minValue;
		public string variableName;
		public string className;
		public GameObject gameObject;
		public Color textColor;
		public Sprite icon;
		
		public bool Check() {
			// GetField with only a name finds public instance fields, and the unboxing cast needs
			// a float; a missing component, a missing field or another field type throws here.
			float value = (float)this.gameObject.GetComponent(this.className).GetType().GetField(this.variableName).GetValue(this.gameObject.GetComponent(this.className));
			// Bounds are exclusive: with min 0 and max 30, a value of 30 is inactive and 29.9 is
			// active.
			return (this.minValue < value && value < this.maxValue)? true : false;
		}
	}

    [SerializeField]
    private List<Status> statuses = new List<Status>();
    /// <summary>
    /// Entries created by UpdateStatus for the open panel.
    /// </summary>
    private List<StatusItem> statusesObjects = new List<StatusItem>();
    /// <summary>
    /// Icons reused across UpdateIcon calls, one per active status in the order of statuses.
    /// </summary>
    private List<StatusItem> iconsObjects = new List<StatusItem>();
	
	public static StatusController Instance {
		get {
			if(_instance == null) {
				_instance = GameObject.FindObjectOfType<StatusController>();
			}
			return _instance;
		}
	}
    
	// Use this for initialization
	void Start () {
        StartCoroutine(CheckStatuses(1f));
	}

    IEnumerator CheckStatuses(float updateTime) {
        // Starts from an empty icon list each time the coroutine begins.
        iconsObjects = new List<StatusItem>();
        while(true) {
            UpdateIcon();
            // With updateTime 1, icons refresh about once a second for the life of this component.
            yield return new WaitForSeconds(updateTime);
        } 
    }

    public void UpdateIcon() {
        int countStatuses = 0;
        for(int i = 0; i < statuses.Count; i++) {
            if(statuses[i].Check()) {
                // An icon is created only when the active count outgrows the existing ones.
                // Otherwise the slot is reused and only its sprite changes, so its name keeps the
                // text of the status it was made for.
                if(countStatuses >= iconsObjects.Count) {
                    StatusItem newStatusItem = (Instantiate(iconPrefab, Vector3.zero, Quaternion.identity) as GameObject).GetComponent<StatusItem>();
                    newStatusItem.name = statuses[i].statusText;
                    newStatusItem.transform.SetParent(iconContainer);
                    newStatusItem.transform.localScale = Vector3.one;                

                    newStatusItem.statusIcon.sprite = statuses[i].icon;
                    iconsObjects.Add(newStatusItem);
                }
                else {
                    iconsObjects[countStatuses].statusIcon.sprite = statuses[i].icon;
                }
                countStatuses++;
            }
        }
        // Destroys surplus icons from the end: if 4 exist and 2 statuses are active, indices 3 and
        // 2 go.
        for(int i = iconsObjects.Count - 1; i >= countStatuses; i--) {
            Destroy(iconsObjects[i].gameObject);
            iconsObjects.RemoveAt(i);
        }
    }

    public void UpdateStatus(bool open) {
        if(open) {
            for(int i = 0; i < statuses.Count; i++) {
                if(statuses[i].Check()) {
                    AddStatus(statuses[i]);
                }
            }

            // The all-right entry is added only when the list is still empty after the checks.
            if(statusesObjects.Count == 0) {
                AddStatus(allRightStatus);
            }
        }
        // closing
        else if(!open) {
            // Destroys every created entry and empties the list, so the next open builds it from
            // scratch.
            for(int i = 0; i < statusesObjects.Count; i++) {
                Destroy(statusesObjects[i].gameObject);
            }
            statusesObjects.Clear();
        }
    }

    private void AddStatus(Status s) {
        StatusItem newStatusItem = (Instantiate(statusPrefab, Vector3.zero, Quaternion.identity) as GameObject).GetComponent<StatusItem>();
        newStatusItem.name = s.statusText;
        newStatusItem.statusText.text = s.statusText;
        newStatusItem.transform.SetParent(statusContainer);
        newStatusItem.transform.localScale = Vector3.one;

        newStatusItem.statusText.color = s.textColor;
        newStatusItem.statusIcon.sprite = s.icon;
        statusesObjects.Add(newStatusItem);
    }
}
