using UnityEngine;
using UnityEngine.UI;

public class LootJournalItem : MonoBehaviour
{
    [HideInInspector]
    public float lifetime;
    public Image imag;
    public Text text;
    private float startTime;

    // Use this for initialization
    void Start()
    {
        startTime = Time.unscaledTime;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.unscaledTime > this.startTime + lifetime)
        {
            Destroy(this.gameObject);
        }
    }
}
