/*
 * Drives a build preview: a hidden mesh that follows a target snapped to a grid, turns by a slider
 * angle and rests on the surface below it. Each frame, Update snaps it through UpdateObj, and then
 * canBuild tints it and shows or hides the build button from the buildNow and canbuild flags. The
 * trigger handlers also change those flags for floor slots and boats. UpdateObj2 starts a
 * placement by copying obj's mesh and offsets. CreateObj places, parents, records and consumes
 * obj, while CancelCreate and DeleteNonBuildOnject end without recording; all three reset the
 * mode, offsets, mesh and UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class Creator : MonoBehaviour
{
    public AudioSource soundBuild;
    


    /// <summary>
    /// Half of the default snap step: UpdateObj snaps with fbGridSize * k, so 0.5 with k = 2 gives
    /// a 1 unit grid.
    /// </summary>
    public float fbGridSize = 0.5f;
    /// <summary>
    /// Overwritten by every UpdateObj call, so the value set in Awake only lasts until the first
    /// Update.
    /// </summary>
    float gridStep;

    public ItemType objtype;
    MeshFilter meshFilter;
    MeshRenderer meshRenderer;
    /// <summary>
    /// The real object being placed; slot triggers move it directly, otherwise CreateObj gives it
    /// the preview's pose.
    /// </summary>
    public GameObject obj;
    public Transform plrtr;
    /// <summary>
    /// Material for an allowed spot; Of marks a blocked spot or water below.
    /// </summary>
    public Material On;
    public Material Of;
    public Transform target;
    GameController gc;


    Slider slide;
    public Vector3 offsetPosition;
    public Vector3 offsetRotation;
    public Vector3 offsetScale;

    public ItemType type;

    /// <summary>
    /// Set by UpdateObj2 and the trigger handlers, and tested first by CreateObj.
    /// </summary>
    public bool canbuild;

    Vector3 closerObj;
    public bool findparent;

    public buildMode buildMode;
    /// <summary>
    /// True while the preview overlaps a CreatorMeshPlace in a non-Normal mode; CreateObj then
    /// keeps the pose the slot gave obj.
    /// </summary>
    public bool FloorBuild;

    /// <summary>
    /// Set by UpdateObj unless water is below; placement exits clear it.
    /// </summary>
    public bool buildNow;

    public LayerMask lms;

    /// <summary>
    /// Last object hit by UpdateObj's downward ray; CreateObj uses it to choose raft parenting.
    /// </summary>
    public GameObject otherGameObject;
    public GameObject buildOn;

    int tmpk;

    /// <summary>
    /// Starts hidden, with the preview, build button and slider at zero scale. It holds Fists,
    /// which Update treats as nothing to build.
    /// </summary>
    private void Awake()
    {
        transform.localScale = new Vector3(0, 0, 0);

        gc = GameObject.Find("GameController").GetComponent<GameController>();
        gc.btnCreator.transform.localScale = new Vector3(0, 0, 0);
        gc.Slider.transform.localScale = new Vector3(0, 0, 0);

        gridStep = fbGridSize * 2;
        meshFilter = GetComponent<MeshFilter>();
        meshRenderer = GetComponent<MeshRenderer>();

        slide = GameController.Instance.Slider.GetComponent<Slider>();

        objtype = ItemType.Fists;
    }


    /// <summary>
    /// Snaps tr to a grid of fbGridSize * k and turns it to slider * 45 degrees plus
    /// offsetRotation. Outside floor-only mode it then drops tr onto what lies below. Example with
    /// step 1: target x 3.4 becomes 3 and 3.6 becomes 4, and a slider value of 2 gives 90 degrees.
    /// </summary>
    void UpdateObj(ItemType it, Transform tr, int k = 2)
    {

        
        gridStep = (fbGridSize * k);
        tr.eulerAngles = new Vector3(offsetRotation.x, (slide.value * 45) + offsetRotation.y, offsetRotation.z);
        tr.position = new Vector3(Mathf.Round(target.position.x / gridStep) * gridStep, Mathf.Round(target.position.y / gridStep) * gridStep, Mathf.Round(target.position.z / gridStep) * gridStep);
        if (buildMode != buildMode.OnlyFloorCraft)
        {
            RaycastHit raycastHit = new RaycastHit();
            // If the ray hits nothing, the preview keeps its snapped height but still gets
            // offsetPosition.
            if (Physics.Raycast(tr.position + (Vector3.up * 0), Vector3.down, out raycastHit))
            {
                otherGameObject = raycastHit.collider.gameObject;
                // Water below blocks placement, and the early return also skips offsetPosition.
                if (otherGameObject.layer == LayerMask.NameToLayer("Water"))
                {
                    buildNow = false;
                    meshRenderer.material = Of;
                    Debug.DrawLine(tr.position, raycastHit.point, Color.blue);
                    return;
                }
                else
                {
                    Debug.DrawLine(tr.position, raycastHit.point, Color.white);
                }
                // Puts the hit point half the renderer's bounds height below the preview, so a
                // mesh centred on its pivot sits on the surface.
                tr.localPosition = new Vector3(tr.localPosition.x, raycastHit.point.y + meshRenderer.bounds.extents.y, tr.localPosition.z);
            }
            tr.position += offsetPosition;
        }
        buildNow = true;
    }

    /// <summary>
    /// Enables the renderer and collider of each CreatorMeshPlace that lists the preview's mesh and
    /// disables the others. The " Instance" suffix matches the name of the per-object copy that
    /// reading MeshFilter.mesh returns.
    /// </summary>
    public void FindAllFloor()
    {
        CreatorMeshPlace[] cmps = FindObjectsOfType<CreatorMeshPlace>();

        foreach (var item in cmps)
        {
            for (int i = 0; i < item.meshes.Length; i++)
            {
                if (item.meshes[i].name + " Instance" == meshFilter.mesh.name)
                {
                    item.GetComponentInChildren<MeshRenderer>().enabled = true;
                    item.GetComponent<BoxCollider>().enabled = true;
                    break;
                }
                // Runs for each non-matching entry before a match, which then re-enables the slot.
                // A slot ends enabled only if some entry matches, and an empty list leaves it
                // unchanged.
                item.GetComponent<BoxCollider>().enabled = false;
                item.GetComponentInChildren<MeshRenderer>().enabled = false;

            }

        }
    }
    /// <summary>
    /// With buildNow set, it tints the preview from canbuild and shows the button only when
    /// allowed; a blocked spot leaves the button as Update set it. Without buildNow, it hides the
    /// button.
    /// </summary>
    public void canBuild()
    {
        if (buildNow)
        {
            if (canbuild)
            {
                meshRenderer.material = On;
                gc.btnCreator.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                meshRenderer.material = Of;
            }
        }
        else
        {
            gc.btnCreator.transform.localScale = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// obj needs a ReferenceOnMeshFilter. Copying obj's scale also undoes the zero scale that hid
    /// the preview.
    /// </summary>
    public void UpdateObj2(GameObject obj , buildMode bMode)
    {
        GetComponent<MeshRenderer>().enabled = true;
        this.buildMode = bMode;
        // Needed because CreateObj destroys the trigger when it finishes.
        if(!gameObject.GetComponent<BoxCollider>())
        {
            gameObject.AddComponent<BoxCollider>().isTrigger = true;
        }

        // The size is local, so the real trigger size follows the scale copied from obj.
        GetComponent<BoxCollider>().size = Vector3.one*0.45f;
        meshFilter.mesh = obj.GetComponent<ReferenceOnMeshFilter>().Mesh.sharedMesh;
        transform.localScale = obj.transform.localScale;
        transform.rotation = obj.transform.rotation;
        offsetPosition = obj.GetComponent<ReferenceOnMeshFilter>().offsetPosition;
        offsetRotation = obj.GetComponent<ReferenceOnMeshFilter>().offsetRotation;
        offsetScale = obj.GetComponent<ReferenceOnMeshFilter>().offsetScale;
        FindAllFloor();

        if (obj.GetComponentInChildren<SetOff>()) obj.GetComponentInChildren<SetOff>().setObject.SetActive(false);

        // Floor-only mode waits for a slot in OnTriggerEnter, and a Boat, checked through the type
        // field, waits for water.
        if (buildMode == buildMode.OnlyFloorCraft)
        {
            canbuild = false;
        }
        else
        {
            canbuild = true;
            if (type == ItemType.Boat)
                canbuild = false;
        }
    }
    /// <summary>
    /// canBuild runs last, so its button choice overrides the one made above.
    /// </summary>
    private void Update()
    {
        if (objtype == ItemType.None || objtype == ItemType.Fists)
        {
            FloorBuild = false;
            gc.btnCreator.transform.localScale = new Vector3(0, 0, 0);
            gc.btnCreatorCancel.transform.localScale = new Vector3(0, 0, 0);
        }
        else
        {
            gc.btnCreator.transform.localScale = new Vector3(1, 1, 1);
            gc.btnCreatorCancel.transform.localScale = new Vector3(1, 1, 1);
        }
        if (buildMode == buildMode.OnlyFloorCraft && !FloorBuild)
        {
            gc.btnCreator.transform.localScale = new Vector3(0, 0, 0);
        }
        UpdateObj(objtype, transform);
        canBuild();

    }

    /// <summary>
    /// In any mode but Normal, touching a CreatorMeshPlace moves obj onto the slot's pose and hides
    /// the preview. For a boat, water allows placement and any collider outside the Player layer
    /// blocks it, so the latest trigger entered decides.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.name);

        if(buildMode != buildMode.Normal)
        {
            if(other.gameObject.GetComponent<CreatorMeshPlace>())
            {
                canbuild = true;
                FloorBuild = true;
                obj.transform.position = other.gameObject.transform.position;
                obj.transform.rotation = other.gameObject.transform.rotation;
                gc.btnCreator.transform.localScale = new Vector3(1, 1, 1);
                GetComponent<MeshRenderer>().enabled = false;
                buildOn = other.gameObject;
            }
        }
        if (objtype == ItemType.Boat)
        {
            if (other.gameObject.layer == LayerMask.NameToLayer("Water"))
            {
                canbuild = true;
            }
            else if (other.gameObject.layer != LayerMask.NameToLayer("Player"))
            {
                canbuild = false;
            }
        }

    }

    /// <summary>
    /// Reverses OnTriggerEnter: a boat leaving water is blocked, and leaving a slot sends obj to
    /// the world origin and shows the preview again.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if(objtype == ItemType.Boat)
        {
            if (other.gameObject.layer == LayerMask.NameToLayer("Water"))
            {
                canbuild = false;
            }
        }


        if (buildMode != buildMode.Normal)
        {
            if (other.gameObject.GetComponent<CreatorMeshPlace>())
            {
                obj.transform.position = Vector3.zero;
                canbuild = false;
                FloorBuild = false;
                GetComponent<MeshRenderer>().enabled = true;
            }
            if (buildMode == buildMode.Normal)
                canbuild = true;
        }

    }

    public void CreateObj()
    {
        if (!canbuild) return;

        // Refuses to build on a cell where another Tree-tagged layer 8 object stands within 0.1;
        // subtracting offsetPosition compares against the point before the offset was added.
        GameObject[] trees = GameObject.FindGameObjectsWithTag("Tree");
        for (int i = 0; i < trees.Length; i++)
        {
            if (trees[i].layer == 8)
            {
                if (trees[i] == obj) continue;
                if (Vector3.Distance(transform.position - offsetPosition, trees[i].transform.position) < 0.1f)
                {
                    return;
                }          
            }
        }
      

        soundBuild.Play();
        buildNow = false;
        if(obj.GetComponentInChildren<SetOff>())obj.GetComponentInChildren<SetOff>().setObject.SetActive(true);

        // In floor modes obj already sits where the slot put it; otherwise it takes the preview's
        // pose, and a boat is turned back by its rotation offset.
        if (buildMode == buildMode.OnlyFloorCraft || FloorBuild)
        {

        }       // обновление трансформ объекта взависимости от его типа
        else
        {
            obj.transform.rotation = transform.rotation;
            obj.transform.position = transform.position;
            obj.transform.localScale = transform.localScale;
            if (objtype == ItemType.Boat)
                obj.transform.Rotate(-offsetRotation);
        }    
        
        bool child = false;

        // Parenting needs a ray hit. A RaftPart obj placed on a slot that has a RaftReference
        // under a RaftPart is joined through BuildRaftPart; other objects on the raft are only
        // parented to it. child tells the build saver which case applied.
        if(otherGameObject)
        {
            if (buildOn)
            {
                RaftPart rp = buildOn.GetComponentInParent<RaftPart>();
                RaftReference rr = buildOn.GetComponent<RaftReference>();
                print(rp != null && rr != null);
                if (rp && rr && obj.GetComponent<RaftPart>())
                {
                    child = true;
                    RaftController.Instance.BuildRaftPart(obj,rp, rr);
                }
                else if(buildOn.GetComponentInParent<RaftController>())
                {
                    child = true;
                    obj.transform.SetParent(RaftController.Instance.transform);
                }
            }
            if (otherGameObject.GetComponentInParent<RaftController>())
            {
                child = true;
                obj.transform.SetParent(RaftController.Instance.transform);
            }            
        }


        // GetComponentInParent also finds a RaftPart on obj itself.
        if (obj.GetComponentInParent<RaftPart>())
        {
            obj.GetComponentInParent<RaftPart>().neighbor.SetActive(true);
        }


        buildMode = buildMode.None;
        transform.localScale = new Vector3(0, 0, 0);

        GameController.Instance.ConsumeItem(objtype);
        GameController.Instance.buildsaver.AddBuild(objtype, obj.transform, child);
        gc.btnCreator.transform.localScale = new Vector3(0, 0, 0);
        gc.btnCreatorCancel.transform.localScale = new Vector3(0, 0, 0);
        gc.Slider.transform.localScale = new Vector3(0, 0, 0);


        offsetPosition = new Vector3(0, 0, 0);
        offsetRotation = new Vector3(0, 0, 0);
        offsetScale = new Vector3(0, 0, 0);

        objtype = ItemType.Fists;
        meshFilter.mesh = null;
        FindAllFloor();
        canbuild = false; // блокирует повтроные клики
        // Without the trigger, no slot or water events arrive until UpdateObj2 adds a new one.
        Destroy(gameObject.GetComponent<BoxCollider>());
    }
    /// <summary>
    /// Ends placement by destroying obj without consuming or recording it; the trigger stays on the
    /// preview.
    /// </summary>
    public void CancelCreate()
    {
        buildMode = buildMode.None;
        buildNow = false;
        transform.localScale = new Vector3(0, 0, 0);
        gc.btnCreator.transform.localScale = new Vector3(0, 0, 0);
        gc.btnCreatorCancel.transform.localScale = new Vector3(0, 0, 0);
        gc.Slider.transform.localScale = new Vector3(0, 0, 0);

        offsetPosition = new Vector3(0, 0, 0);
        offsetRotation = new Vector3(0, 0, 0);
        offsetScale = new Vector3(0, 0, 0);

        Destroy(obj);

        objtype = ItemType.Fists;
        meshFilter.mesh = null;
        FindAllFloor();
        canbuild = false;
    }
    /// <summary>
    /// Ends placement without recording it. In floor modes obj is destroyed only while the build
    /// button shows, tested by a scale x above 0.01; otherwise obj stays in the scene.
    /// </summary>
    public void DeleteNonBuildOnject()
    {
        if (buildMode == buildMode.OnlyFloorCraft || FloorBuild)
        {
            if (gc.btnCreator.transform.localScale.x > 0.01f)
                Destroy(obj);
            objtype = ItemType.Fists;
        }
        else
        {
            objtype = ItemType.Fists;
        }
        buildMode = buildMode.None;
        buildNow = false;
        transform.localScale = new Vector3(0, 0, 0);
        gc.btnCreator.transform.localScale = new Vector3(0, 0, 0);
        gc.btnCreatorCancel.transform.localScale = new Vector3(0, 0, 0);
        gc.Slider.transform.localScale = new Vector3(0, 0, 0);

        offsetPosition = new Vector3(0, 0, 0);
        offsetRotation = new Vector3(0, 0, 0);
        offsetScale = new Vector3(0, 0, 0);

        meshFilter.mesh = null;
        FindAllFloor();
        canbuild = false;
    }
}
