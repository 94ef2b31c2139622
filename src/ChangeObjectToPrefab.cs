/*
 * Editor tool: setting doIt replaces each listed transform with a prefab instance at the same
 * position and rotation, parented to this object.
 */
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public class ChangeObjectToPrefab : MonoBehaviour
{
    public Transform[] objects;
    public Object prefab;
    public bool doIt;
    // Use this for initialization
    void Start()
    {
        if (objects == null || objects.Length == 0)
        {
            // An empty or unset list is filled from the Tree components on this object and its
            // children, so an assigned list takes precedence.
            objects = GetComponentsInChildren<Tree>()
                .Select(ob => ob.GetComponent<Transform>()).ToArray();
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	    if (doIt)
        {
            for (int i = 0; i < objects.Length; i++)
            {
                Transform spawnPoint = objects[i];
                GameObject go = Instantiate(prefab, spawnPoint.position, spawnPoint.rotation) as GameObject;
                go.name = prefab.name;
                go.transform.parent = gameObject.transform;
                // Edit mode needs DestroyImmediate, because deferred Destroy does not run there.
                DestroyImmediate(objects[i].gameObject);
            }

            // Clearing the flag makes the replacement one-shot per toggle.
            doIt = false;
        }
    }
}
