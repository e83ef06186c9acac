/*
 * Keeps the single current start point and, after a delay of respawnTime seconds, asks that start
 * point to release a bubble once its animation finishes. With no start point set, the respawn only
 * logs a message and does nothing.
 */
using System.Collections;
using UnityEngine;

public class BubbleSpawnController : MonoBehaviour
{
    public static BubbleSpawnController instance;

    public SpitkisserController currentStartPosition { get; private set; }
    public float respawnTime;

    private void Awake()
    {
        instance = this;
    }

    public void SetStartPosition(SpitkisserController newStartPosition)
    {
        currentStartPosition = newStartPosition;
    }

    public void ScheduleRespawn()
    {
        StartCoroutine(ScheduleRespawnCr());
    }

    private IEnumerator ScheduleRespawnCr()
    {
        yield return new WaitForSeconds(respawnTime);
        Spawn();
    }

    private void Spawn()
    {
        if (!currentStartPosition)
        {
            Debug.Log("Missing start position for spawn");
            return;
        }

        currentStartPosition.SpitWhenDoneWithAnimation();
    }
}
