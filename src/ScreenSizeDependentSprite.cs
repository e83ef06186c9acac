/*
 * Scales the sprite to fill the camera view. The view is 2*orthographicSize units tall and aspect
 * times that wide, and the sprite is rect size divided by pixelsPerUnit.
 */
using UnityEngine;

public class ScreenSizeDependentSprite : MonoBehaviour {

  public bool scaleToWidth;

  void Start () {
   SpriteRenderer sr = GetComponent<SpriteRenderer> ();
    transform.localScale = new Vector3 (2f * CameraManager.instance.cam.orthographicSize * sr.sprite.pixelsPerUnit / sr.sprite.rect.height, 2f * CameraManager.instance.cam.orthographicSize * sr.sprite.pixelsPerUnit / sr.sprite.rect.height);
    // Replaces the height fit with a width fit on both axes, e.g. size 5, aspect 2, 100 ppu and
    // 1000 px wide give scale 2.
    transform.localScale = new Vector3 (CameraManager.instance.cam.aspect * 2f * CameraManager.instance.cam.orthographicSize * sr.sprite.pixelsPerUnit / sr.sprite.rect.width, CameraManager.instance.cam.aspect * 2f * CameraManager.instance.cam.orthographicSize * sr.sprite.pixelsPerUnit / sr.sprite.rect.width);
  }

}
