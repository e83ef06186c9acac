/*
 * Saves the scale at Awake and restores it on every enable, so a reused pooled blob starts from
 * its original size.
 */
using UnityEngine;

public class ZoomBlob : MonoBehaviour
{
	Vector3 _orgScale;

	void Awake()
	{
		_orgScale = transform.localScale;
	}

	void OnEnable()
	{
		transform.localScale = _orgScale;
	}
}
