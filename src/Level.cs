/*
 * Holds one level's tuning: its scene prefab, health drain, spawn range and threshold, and score
 * per donut.
 */
using UnityEngine;

[System.Serializable]
public class Level
{
    public GameObject prefab;

    public Vector2 randomTimeRange;
    public float healthStart;
    public float healthTimer;

    public float donutScore;
    public int thresholdEnableSpawner;
    public int nbDonutsOrigin;
    public bool isCompleted;
}
