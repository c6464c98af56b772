/*
 * Holds inspector-set enemy prefabs, spawn points, per-spawn counts and delays, an active flag and
 * a player reference; its own Start and Update are empty, so it acts on none of them.
 */
using System;
using UnityEngine;

[Serializable]
public class StopAndSpawn : MonoBehaviour {
    public GameObject[] Enemies;
    public GameObject[] EnemySpawns;
    public int[] EnemyPerSpawn;
    public int[] DelayBeforeSpawn;
    public bool isActive;
    public GameObject playerObject;
    private int deathCount;

    public void Start()
    {
    }

    public void Update()
    {
    }
}
