/*
 * Animates a level button: MarkRedraw pops it in from zero scale after a delay that grows with
 * level number, then sets it to normal. In the normal state, Update widens x and shrinks y by
 * scaleFactor times the absolute horizontal speed.
 */
using DG.Tweening;
using UnityEngine;

public class LevelButtonAnimator : MonoBehaviour
{
	enum State
	{
		drawing,
		normal,
		closing
	}

	State _state = State.normal;
	LevelInfo _levelInfo;
	Vector3 lastPosition;
	Vector3 velocity;
	public float scaleFactor = .001f;
	
	public void Init(LevelInfo levelInfo)
	{
		_levelInfo = levelInfo;
	}
	
	public void MarkRedraw()
	{
		_state = State.drawing;
		transform.localScale = Vector3.zero;
		// Level 5 waits 5 * 0.04 + 0.2 = 0.4 s, plus up to 0.02 s of random jitter.
		transform.DOScale(Vector3.one, .3f).SetDelay(_levelInfo.levelNum * .04f + .2f + Random.value * .02f).SetEase(Ease.OutBack).OnComplete(()=>SetState(State.normal));
	}

	void Update () {
		switch(_state)
		{
			case State.drawing:
				break;
			case State.normal:
				velocity = (transform.position - lastPosition) / Time.deltaTime;
				float x = scaleFactor * Mathf.Abs(velocity.x);
				transform.localScale = new Vector3(1 + x, 1- x, 1);
				break;
			case State.closing:
				break;
			default:
				throw new System.ArgumentOutOfRangeException();
		}
		// Updated in every state, so velocity has a valid previous position on the first normal
		// frame.
		lastPosition = transform.position;
	}

	void SetState(State newState)
	{
		_state = newState;
	}
}
