/*
 * Shows the box pack's fill as "current / max" every frame, turning the text red once the pack
 * reaches its maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxCounter : MonoBehaviour
{
	private Text text;
	private bool cantloot=false;
	  public float CoafSize = 1.000005f;
    // Use this for initialization
    void Start()
    {
        text = GetComponent<Text>();
    }
	float t;
	float cupT;
    // Update is called once per frame
    void Update()
    {
        UpdateCount();
    }

    public void UpdateCount()
    {
        if (BoxPack.Instance.CurrentSize < BoxPack.Instance.MaxSize)
        {
            text.color = Color.white;
        }
        else
        {
            text.color = Color.red;
			cantloot=true;
			t=4f;
			cupT = t/2;
        }
        // Runs every frame through Update, so the label follows BoxPack with no event wiring; e.g.
        // 5 and 8 display as "5 / 8".
        text.text = string.Format("{0} / {1}", BoxPack.Instance.CurrentSize, BoxPack.Instance.MaxSize);
    }
}
