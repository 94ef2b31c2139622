/*
 * Tracks raft pieces on an integer grid through a lazily found single instance. Each new piece
 * takes its parent's cell plus the offset of the connection point it was built from. Every
 * connection point whose target cell is taken is then hidden, and trigger boxes for the new cell
 * are added to the VehicleBoat's enter and exit objects and moved into place after a short delay.
 * Entering steer mode turns off kinematic control and disables box colliders on flagged saved
 * builds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RaftController : MonoBehaviour {
    public static RaftController Instance
    {
        get
        {
            // Found on first access and cached afterwards.
            if (_instance == null)
                _instance = FindObjectOfType<RaftController>();
            return _instance;
        }
    }
    static RaftController _instance;

    [Header("References")]
    public List<RaftPart> parts;
    [HideInInspector]
    public Rigidbody rb;

    BoxCollider[] boxes;

    void Start() {
        rb = GetComponent<Rigidbody>();
    }

    public void ChangeRaftMode(bool enter) {
        // Entering makes the body physics-driven; leaving makes it kinematic.
        rb.isKinematic = !enter;

        BuildSaver bs = GameController.Instance.buildsaver;
        for (int i = 0; i < bs.builds.Length; i++)
        {
            if (bs.builds[i].r && bs.builds[i].G_O.GetComponent<BoxCollider>())
                bs.builds[i].G_O.GetComponent<BoxCollider>().enabled = !enter;
        }
    }

    public void BuildRaftPart(GameObject go, RaftPart parent, RaftReference refer) {
        go.transform.SetParent(transform);

    RaftPart newpart = go.GetComponent<RaftPart>();
    newpart.neighbor.SetActive(true);
    // Example: parent at (1,0) and a point with dx 0, dy 1 gives cell (1,1).
    newpart.x = parent.x + refer.dx;
    newpart.y = parent.y + refer.dy;
    newpart.CalcChildrens();

        parts.Add(newpart);
print("newpart" + newpart.x+" "+newpart.y);
        CheckNeighbors();

        AddTrigger(newpart.x, newpart.y);
    }
    void AddTrigger(int x, int y)
    {
        BoxCollider enterCollider = GetComponent<VehicleBoat>().enterButton.AddComponent<BoxCollider>();
        enterCollider.isTrigger = true;
        // 5.42 is the cell spacing, the same factor that turns cells into centres.
        enterCollider.size = new Vector3(5.42f, 10f, 5.42f);
        enterCollider.center = new Vector3(0, 5.5f, 0);
        BoxCollider exitCollider = GetComponent<VehicleBoat>().exitButton.AddComponent<BoxCollider>();
        exitCollider.isTrigger = true;
        exitCollider.size = new Vector3(5.42f, 10f, 5.42f);
        exitCollider.center = new Vector3(0, 5.5f, 0);

        StartCoroutine(LateResize(enterCollider, exitCollider, x * 5.42f, y * 5.42f));
    }
    IEnumerator LateResize(BoxCollider enter, BoxCollider exit, float sx, float sy)
    {
        yield return new WaitForSeconds(0.1f);

        // Cell (2,-1) gives centre (10.84, 5.5, -5.42).
        exit.center = new Vector3(sx, 5.5f, sy);
        enter.center = new Vector3(sx, 5.5f, sy);
    }

    /// <summary>
    /// Rescans every piece each time and only ever hides points, never shows them again.
    /// </summary>
    void CheckNeighbors()
    {
        foreach (var p in parts)
        {
            RaftReference[] refs = p.GetComponentsInChildren<RaftReference>();
            for (int i = 0; i < refs.Length; i++)
            {
                int sx = p.x + refs[i].dx;
                int sy = p.y + refs[i].dy;

                foreach (var q in parts)
                {
                    if (q.x == sx && q.y == sy)
                    {
                        refs[i].gameObject.SetActive(false);
                        break;
                    }
                }
            }
        }
    }
}
