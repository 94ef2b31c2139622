/*
 * Keeps a short stack of loot messages on screen. Each call instantiates a row prefab, places it
 * below the rows still alive and records its expiry in a queue. Rows destroy themselves through
 * LootJournalItem after lifetime; the queue here keeps their order and drops the oldest once more
 * than three are queued.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class LootMessage
{
    public string text;
    public float time;
    public GameObject screenObject;
}

public class LootJournal : MonoBehaviour {
    private static LootJournal _instance;

    [Header("References/Prefab")]
    public Object lootJournalItem;
    Queue<LootMessage> messages;

    [Header("Stats")]
    public float lifetime = 3f;

    /// <summary>
    /// Compared with the queue's Count, so a fourth entry makes the oldest one go.
    /// </summary>
    private float MAX_MESSAGES_SIZE = 3;

    public static LootJournal Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<LootJournal>();
            }

            return _instance;
        }
    }

    // Use this for initialization
    void Start () {
        messages = new Queue<LootMessage>();
	}
	
    public void AddText(string txt)
    {
        AddText(txt, null);
    }

	/// <summary>
    /// Creates text message that appears on the left screen and slides of after time
    /// </summary>
    /// <param name="str"></param>
    /// <param name="image"></param>
	public void AddText(string str,Sprite image = null )
    {
        GameObject o = (GameObject) Instantiate(lootJournalItem, Vector3.zero, Quaternion.identity);
        o.GetComponent<LootJournalItem>().text.text = str;
        o.GetComponent<LootJournalItem>().lifetime = lifetime;

        // Without a sprite the text is stretched to the left edge and the image's parent is
        // hidden.
        if (image == null) //if there is no image needed to be shown
        {
            Vector2 offsetMin = o.GetComponent<LootJournalItem>().text.GetComponent<RectTransform>().offsetMin;
            offsetMin.x = 0;
            o.GetComponent<LootJournalItem>().text.GetComponent<RectTransform>().offsetMin = offsetMin;

            o.GetComponent<LootJournalItem>().imag.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            o.GetComponent<LootJournalItem>().imag.sprite = image;
        }
        o.transform.SetParent(transform);
        while (messages.Count > 0 && messages.Peek().time < Time.unscaledTime) messages.Dequeue(); // rows that expired by themselves
        // The first position uses the number of live entries before this one is added, one row
        // height each, e.g. two live rows of height 40 put it at y = -80.
        o.transform.localPosition = new Vector3(0, 0 - messages.Count * o.GetComponent<RectTransform>().sizeDelta.y);
        o.transform.localScale = Vector3.one;

        LootMessage msg = new LootMessage();
        msg.text = str;
        // Expiry uses unscaled time, matching LootJournalItem, so messages also expire while the
        // game is paused.
        msg.time = Time.unscaledTime + lifetime;
        msg.screenObject = o;
        messages.Enqueue(msg);

        if (messages.Count > MAX_MESSAGES_SIZE)
        {
            // The oldest row is destroyed at once instead of waiting for its own lifetime.
            DeleteItem(messages.Dequeue());
        }
        int row = 0;
        // Repacks the remaining rows from the top so gaps left by removed rows close; rows already
        // destroyed by their own timer are skipped.
        foreach (LootMessage m in messages) if (m.screenObject != null) m.screenObject.transform.localPosition = new Vector3(0, 0 - row++ * o.GetComponent<RectTransform>().sizeDelta.y);
    }

    private void DeleteItem(LootMessage it)
    {
        Destroy(it.screenObject);
    }

}
