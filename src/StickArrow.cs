/*
 * Turns an arrow's up axis toward the thumb, or away from it when ShotManager.invert is 1. The
 * arrow shows in its Awake colour only while shooting and is clear otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class StickArrow : MonoBehaviour {
    public Transform thumb;
    public Image image;

    Color _originalColor;

    void Awake () {
        _originalColor = image.color;
    }
	
	void Update () {
        if (ShotManager.instance.invert == 1) {
            transform.up = -thumb.position + transform.position;
        } else {
            transform.up = thumb.position - transform.position;
        }

        if (ShotManager.instance.isShooting) {
            image.color = _originalColor;
        } else {
            image.color = Color.clear;
        }
    }
}
