/*
 * On each enable, pops the object from zero to full scale over 0.3 s after a 0.2 s delay,
 * overshooting with OutBack.
 */
using DG.Tweening;
using UnityEngine;
using static DG.Tweening.Ease;

public class WorldImage : MonoBehaviour
{
    private void OnEnable()
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.3f).SetDelay(0.2f).SetEase(OutBack);
    }
}
