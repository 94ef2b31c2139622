/*
 * A grid offset that RaftPart adds to its own cell to decide whether this child stays visible.
 */
using UnityEngine;

public class RaftReference : MonoBehaviour {
	public int dx;
	public int dy;
}
