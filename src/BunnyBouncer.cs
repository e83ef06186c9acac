/*
 * Loops forever: squashes to 0.9 by 1.1 scale over 0.4 s, then returns to normal over 0.2 s.
 */
using DG.Tweening;
using UnityEngine;

public class BunnyBouncer : MonoBehaviour {

	private Sequence _sequence;

	// Use this for initialization
	void Start () {
		_sequence = DOTween.Sequence();
		_sequence.Append(transform.DOScale(new Vector3(0.9f, 1.1f, 1f), 0.4f));
		_sequence.Append(transform.DOScale(new Vector3(1f, 1f, 1f), 0.2f));
		_sequence.SetLoops(-1);
		_sequence.Play();
	}
}
