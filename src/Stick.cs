/*
 * Places a stick graphic at the shot's input start while shooting. Otherwise it parks the stick
 * far off-screen, or eases it back to its Awake position by 20% of the gap each frame; the Vector2
 * assignments set z to 0.
 */
using UnityEngine;

public class Stick : MonoBehaviour {
    public bool hideWhenNotShooting;

    Vector3 _originalPos;

    void Awake () {
        _originalPos = transform.position;
    }

	void Update () {
        if (ShotManager.instance.isShooting) {
            transform.position = ShotManager.instance.inputStartPosition;
        } else if (hideWhenNotShooting) {
            transform.position = Vector2.one * -9999;
        } else {
            transform.position = Vector2.Lerp (transform.position, _originalPos, 0.2f);
        }
	}
}
