/*
 * Plays a zoom transition by spawning pooled UI blobs and lines at this object's position.
 * Everything runs on unscaled time, so it still plays with timeScale at zero. EffectCr spawns
 * blobs alternating two colour keys, with spacing and scale duration read from curves over
 * normalized time, then one final blob in endColor. While _isZooming, Update spawns lines at
 * intervals read from lineSpawnTime. The returned Coroutine ends waitAfterLastBlobSpawn seconds
 * after the final blob.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TransitionZoomEffect : MonoBehaviour
{
	[Header("Properties")]
	public AnimationCurve zoomTime;
	public AnimationCurve cooldownTime;
	public float endScale;
	public Ease scaleEase;
	public string color1Key;
	public string color2Key;
	public Color endColor;
	public float fullTime;
	public float waitAfterLastBlobSpawn;
	public AnimationCurve lineSpawnTime;
	
	[Header("References")]
	public Transform zoomBlobParent;
	public Transform zoomLineParent;
	
	[Header("Assets")]
	public GameObject zoomBlobPrefab;
	public GameObject zoomLinePrefab;
	
	bool _isColor1 = true;
	/// <summary>
	/// Not reset when an effect starts, so a new run carries over leftover time from the previous
	/// one.
	/// </summary>
	float _timeSinceLastSpawn = 0f;
	float _timeSinceLastLineSpawn = 0f;
	YieldInstruction _latestSpawnYield;
	bool _isZooming;
	float _timer;

	public Coroutine StartZoomEffect() { return StartCoroutine(EffectCr()); }

	void Update()
	{
		_timeSinceLastLineSpawn += Time.unscaledDeltaTime;
		// _timer/fullTime runs from 0 to 1 over the effect; with fullTime 2 and timer 0.5, the
		// curve is read at 0.25.
		if (_isZooming && _timeSinceLastLineSpawn > lineSpawnTime.Evaluate(_timer/fullTime))
		{
      GameObject newFart = SimplePool.Spawn(zoomLinePrefab, transform.position, Quaternion.identity);
			newFart.transform.SetParent(zoomLineParent);
			_timeSinceLastLineSpawn = 0f;
		}
	}
	IEnumerator EffectCr()
	{
		_isZooming = true;
		_timer = 0f;
		// The timer advances after the yield, so the first check reads the curves at 0.
		while (_timer < fullTime)
		{
			_timeSinceLastSpawn += Time.unscaledDeltaTime;
			if (_timeSinceLastSpawn > cooldownTime.Evaluate(_timer/fullTime))
			{
				Spawn(_isColor1 ? ColorManager.instance.GetCurrentColor(color1Key) : ColorManager.instance.GetCurrentColor(color2Key), zoomTime.Evaluate(_timer/fullTime));
				_isColor1 = !_isColor1;
				_timeSinceLastSpawn = 0f;
			}

			yield return null;
			_timer += Time.unscaledDeltaTime;
		}

		// After fullTime, waits out the cooldown at the curve's end before the final endColor
		// blob, keeping the last spacing.
		while (_timeSinceLastSpawn < cooldownTime.Evaluate(1f))
		{
			_timer += Time.unscaledDeltaTime;
			_timeSinceLastSpawn += Time.unscaledDeltaTime;
			yield return null;
		}

		Spawn(endColor, zoomTime.Evaluate(1f));

		yield return new WaitForSecondsRealtime(waitAfterLastBlobSpawn);

		_isZooming = false;
	}
	void Spawn(Color color, float zoomTime)
	{
    // Each blob gets a random whole-degree z rotation from 0 to 359. It goes last among its
    // siblings so the newest draws on top, scales to endScale over zoomTime on unscaled update,
    // and returns to the pool when the tween completes.
    GameObject blob = SimplePool.Spawn(zoomBlobPrefab, transform.position, Quaternion.Euler(0f, 0f, Random.Range(0, 360)));
    blob.transform.SetParent(zoomBlobParent);
    blob.transform.SetAsLastSibling();
		_latestSpawnYield = blob.transform.DOScale(Vector3.one * endScale, zoomTime).SetEase(scaleEase).OnComplete(() =>
		{
      SimplePool.Despawn(blob);
		}).SetUpdate(true).WaitForCompletion();
		blob.GetComponent<Image>().color = color;
	}
}
