/*
 * Serializable data record holding an item type, six floats, item type and count arrays, a loot
 * item, a flag and an object.
 */
using System;
using UnityEngine;

[Serializable]
public class Build {

    public ItemType it;

    public float x;
    public float y;
    public float z;
    public float a;
    public float b;
    public float c;

    public LootItem lootM;
    public ItemType[] typeM;
    public int[] countM;
    public int Length;

    public bool r;


    public GameObject G_O;
}
