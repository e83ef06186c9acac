using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Each pooled line replays its animation on every enable, then returns itself to the pool.
/// </summary>
public class ZoomLine : MonoBehaviour
{
	[Header("Scale")]
	public Ease scaleEase;
	public float scaleTime;
	public float scaleSize;

	[Header("Move")]
	public Ease moveEase;
	public float moveTime;
	public float moveAmount;
	
	[Header("Alpha")]
	public Ease alphaEase;
	public float endAlpha;
	public float alphaTime;
	public float waitAfterScale = 0.1f;
	
	[Header("References")]
	public Image image;

	private Color _startColor;

	void Awake()
	{
		_startColor = image.color;
	}

	void OnEnable()
	{
		StartCoroutine(AnimateCr());
	}

	IEnumerator AnimateCr()
	{
		// Zero scale hides the line for the frame before it is reparented and rotated; a pooled
		// line gets back the alpha its last fade took away.
		image.color = _startColor;
		transform.localScale = new Vector3(0f, 0f, transform.localScale.z);
		
		yield return null;
		// Rotation is set after one frame, so the spawner's SetParent call has already run.
		transform.rotation = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0, 360));

    // This WaitForCompletion result is not yielded, so the scale tween and the wait below run
    // together.
    transform.DOScale(scaleSize, scaleTime).SetEase(scaleEase).WaitForCompletion();

		yield return new WaitForSecondsRealtime(waitAfterScale);

		image.DOFade(endAlpha, alphaTime).SetEase(alphaEase);
		// transform.up follows the random rotation, so each line moves outward in its own
		// direction.
		yield return transform.DOMove(transform.position + transform.up * moveAmount, moveTime).SetEase(moveEase).WaitForCompletion();

		SimplePool.Despawn(gameObject);

	}
}
