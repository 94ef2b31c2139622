/*
 * Records what the player builds and keeps it in PlayerPrefs. Each Build holds the item type, its
 * place (position and euler angles: in the raft's space for a raft child, in the world otherwise),
 * the raft flag and, for a box, its contents. The record is written again whenever a build is
 * added, one is cleared, or a box is closed. LoadBuilds stands every saved build again from the
 * item's prefab: at its saved place, under the raft for a raft child (a raft piece back on the
 * raft's grid), a box with its contents.
 *
 * Keys: "builds" holds the count; for build i, "build{i}_type" (item name), "build{i}_x", "_y",
 * "_z" (position), "build{i}_a", "_b", "_c" (euler angles), "build{i}_raft" (1 or 0) and
 * "build{i}_box" (box contents as "Wood:5,Stone:2", empty for other builds).
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildSaver : MonoBehaviour
{
    private static BuildSaver _instance;

    public Build[] builds = new Build[0];

    public static BuildSaver Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<BuildSaver>();
            }
            return _instance;
        }
    }

    public void AddBuild(ItemType type, Transform tr, bool raftChild)
    {
        Build build = new Build();
        build.it = type;
        build.r = raftChild;
        build.G_O = tr.gameObject;
        LootItem loot = tr.GetComponent<LootItem>();
        if (type == ItemType.BBox && loot != null)
        {
            loot.isBox = true;
            build.lootM = loot;
        }

        List<Build> list = new List<Build>(builds);
        list.Add(build);
        builds = list.ToArray();
        Save();
    }

    public void ClearBuild(GameObject go)
    {
        List<Build> list = new List<Build>(builds);
        if (list.RemoveAll(b => b.G_O == go || b.G_O == null) > 0)
        {
            builds = list.ToArray();
            Save();
        }
    }

    public void Save()
    {
        PlayerPrefs.SetInt("builds", builds.Length);
        for (int i = 0; i < builds.Length; i++)
        {
            Build b = builds[i];
            if (b.G_O != null)
            {
                Transform t = b.G_O.transform;
                Vector3 p = b.r ? t.localPosition : t.position;
                Vector3 e = b.r ? t.localEulerAngles : t.eulerAngles;
                b.x = p.x; b.y = p.y; b.z = p.z;
                b.a = e.x; b.b = e.y; b.c = e.z;
            }
            if (b.lootM != null)
            {
                b.typeM = (ItemType[])b.lootM.type.Clone();
                b.countM = (int[])b.lootM.count.Clone();
                b.Length = b.typeM.Length;
            }

            string k = "build" + i + "_";
            PlayerPrefs.SetString(k + "type", b.it.ToString());
            PlayerPrefs.SetFloat(k + "x", b.x);
            PlayerPrefs.SetFloat(k + "y", b.y);
            PlayerPrefs.SetFloat(k + "z", b.z);
            PlayerPrefs.SetFloat(k + "a", b.a);
            PlayerPrefs.SetFloat(k + "b", b.b);
            PlayerPrefs.SetFloat(k + "c", b.c);
            PlayerPrefs.SetInt(k + "raft", b.r ? 1 : 0);

            List<string> items = new List<string>();
            for (int j = 0; b.typeM != null && j < b.typeM.Length && j < b.countM.Length; j++)
            {
                items.Add(b.typeM[j].ToString() + ":" + b.countM[j]);
            }
            PlayerPrefs.SetString(k + "box", string.Join(",", items.ToArray()));
        }
    }

    // A raft piece rejoins the grid as when it was built: through the loaded piece and point that
    // lead to its cell, found from its place (5.42 apart).
    void JoinRaft(GameObject go, Vector3 position)
    {
        int x = Mathf.RoundToInt(position.x / 5.42f), y = Mathf.RoundToInt(position.z / 5.42f);
        foreach (RaftPart part in RaftController.Instance.parts)
        {
            foreach (RaftReference point in part.GetComponentsInChildren<RaftReference>())
            {
                if (part.x + point.dx == x && part.y + point.dy == y)
                {
                    RaftController.Instance.BuildRaftPart(go, part, point);
                    return;
                }
            }
        }
    }

    public void LoadBuilds()
    {
        int n = PlayerPrefs.GetInt("builds", 0);
        List<Build> list = new List<Build>();
        for (int i = 0; i < n; i++)
        {
            string k = "build" + i + "_";
            Build b = new Build();
            b.it = ItemsSetup.Instance.GetType(PlayerPrefs.GetString(k + "type", string.Empty));
            ItemStats stats;
            if (!ItemsSetup.Instance.itemsDictionary.TryGetValue(b.it, out stats) || stats.prefab == null)
            {
                continue;
            }
            b.x = PlayerPrefs.GetFloat(k + "x", 0f);
            b.y = PlayerPrefs.GetFloat(k + "y", 0f);
            b.z = PlayerPrefs.GetFloat(k + "z", 0f);
            b.a = PlayerPrefs.GetFloat(k + "a", 0f);
            b.b = PlayerPrefs.GetFloat(k + "b", 0f);
            b.c = PlayerPrefs.GetFloat(k + "c", 0f);
            b.r = PlayerPrefs.GetInt(k + "raft", 0) == 1;

            GameObject go = Instantiate(stats.prefab);
            Vector3 position = new Vector3(b.x, b.y, b.z);
            Quaternion rotation = Quaternion.Euler(b.a, b.b, b.c);
            if (b.r && RaftController.Instance != null)
            {
                go.transform.SetParent(RaftController.Instance.transform);
                go.transform.localPosition = position;
                go.transform.localRotation = rotation;
                if (go.GetComponent<RaftPart>()) JoinRaft(go, position);
            }
            else
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
            }
            b.G_O = go;

            LootItem loot = go.GetComponent<LootItem>();
            if (b.it == ItemType.BBox && loot != null)
            {
                loot.isBox = true;
                List<ItemType> types = new List<ItemType>();
                List<int> counts = new List<int>();
                foreach (string item in PlayerPrefs.GetString(k + "box", string.Empty).Split(','))
                {
                    string[] pair = item.Split(':');
                    int count;
                    if (pair.Length == 2 && int.TryParse(pair[1], out count))
                    {
                        types.Add(ItemsSetup.Instance.GetType(pair[0]));
                        counts.Add(count);
                    }
                }
                loot.type = types.ToArray();
                loot.count = counts.ToArray();
                b.lootM = loot;
                b.typeM = loot.type;
                b.countM = loot.count;
                b.Length = types.Count;
            }
            list.Add(b);
        }
        builds = list.ToArray();
    }
}
