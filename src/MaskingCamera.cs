/*
 * Renders a masking camera into a RenderTexture shared by name and binds that texture to a
 * material. Awake copies the main camera's orthographic size, then reuses or creates the texture
 * at the main camera's pixel size, binds it and takes a first snapshot. Each section load or
 * change enables the camera for one frame to refresh the texture, then disables it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MaskingCamera : MonoBehaviour
{
  /// <summary>
  /// Static, so textures outlive the cameras that made them. The first camera to use a name fixes
  /// that texture's size and format.
  /// </summary>
  static Dictionary<string, RenderTexture> _renderTextures = new Dictionary<string, RenderTexture>();

  public string renderTextureName;
  public RenderTexture renderTextureDescriptor;
  public Material applyMaterial;
  public string textureName;

  Camera _maskingCam;
  RenderTexture _renderTexture;

  void Awake()
  {
    _maskingCam = GetComponent<Camera>();
    _maskingCam.orthographicSize = CameraManager.instance.cam.orthographicSize;

    if (_renderTextures.ContainsKey(renderTextureName))
    {
      _renderTexture = _renderTextures[renderTextureName];
    }
    else
    {
      _renderTexture = new RenderTexture(
        CameraManager.instance.cam.pixelWidth,
        CameraManager.instance.cam.pixelHeight,
        renderTextureDescriptor.depth, renderTextureDescriptor.format);
      _renderTextures.Add(renderTextureName, _renderTexture);
    }

    _maskingCam.targetTexture = _renderTexture;
    applyMaterial.SetTexture(textureName, _renderTexture);

    HandleSectionChange();
    LevelSection.OnSectionLoaded += HandleSectionChange;
    LevelSection.OnSectionChange += HandleSectionChange;
  }

  void OnDestroy()
  {
    LevelSection.OnSectionLoaded -= HandleSectionChange;
    LevelSection.OnSectionChange -= HandleSectionChange;
  }

  void HandleSectionChange()
  {
    StartCoroutine(SnapCr());
  }
  /// <summary>
  /// The camera renders only while enabled, so one frame enabled gives one capture.
  /// </summary>
  IEnumerator SnapCr()
  {
    _maskingCam.enabled = true;
    yield return null;
    _maskingCam.enabled = false;
  }

  /// <summary>
  /// Returns null for names that were never registered.
  /// </summary>
  public static RenderTexture GetRenderTexture(string name)
  {
    if (_renderTextures.ContainsKey(name))
      return _renderTextures[name];
    return null;
  }

}
