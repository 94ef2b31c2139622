/*
 * At Start, hides each child RaftReference whose offset, added to this part's cell, falls outside
 * -2..2 on either axis.
 */
using UnityEngine;

public class RaftPart : MonoBehaviour {
	public int x;
	public int y;
    public GameObject neighbor;
	void Start () {
        CalcChildrens();
    }
    public void CalcChildrens() {
        RaftReference[] childs = GetComponentsInChildren<RaftReference>();
        for (int i = 0; i < childs.Length; i++)
        {
            if (((Mathf.Abs(x + childs[i].dx) > 2 || Mathf.Abs(y + childs[i].dy) > 2)))
            {
                childs[i].gameObject.SetActive(false);
            }
        }
    }
}
