using System.Collections;
using UnityEngine;

/// <summary>
/// The start block: the spawn point of its section once the section is ready, spitting the bubble
/// out after its spit animation.
/// </summary>
public class SpitkisserController : MonoBehaviour
{
    public float spitTime = 0.3f;

    [Header("References")]
    public Animator animator;
    public Transform spawnPoint;

    void Awake()
    {
        GetComponent<SBlock>().OnSectionReady += HandleSectionReady;
    }

    void HandleSectionReady()
    {
        BubbleSpawnController.instance.SetStartPosition(this);
    }

    public void SpitWhenDoneWithAnimation()
    {
        StartCoroutine(SpitCr());
    }

    IEnumerator SpitCr()
    {
        // The animator is optional; without one the bubble comes after the same wait.
        if (animator)
            animator.SetTrigger(SpitkisserAnimation.spit_excited.ToString());
        yield return new WaitForSeconds(spitTime);
        Bubble.instance.Spawn(spawnPoint.position);
    }
}
