/*
 * Sizes and places the main orthographic camera, follows the Bubble or its spawn point, and
 * captures screenshots. Update resizes the camera whenever the aspect changes and stores that size
 * as the default. LateUpdate eases the camera toward its target while locking is on.
 * OrderScreenshot stores a request that OnPostRender fulfils once, after the next render.
 */
using System.IO;
using UnityEngine;

public class CameraManager : MonoBehaviour
{
	public static CameraManager instance;

	public float shakeDecay;
  public Camera cam;
	public AnimationCurve shakeCurve;
	public float sizeWidth;
	public float minHeight;
	public float endZoomSize;
	public AnimationCurve zoomOutAnimation;
	public AnimationCurve zoomInAnimation;
	public bool doLockToBubble;

	Vector2 _shakeAmount;

	Vector3 _startPos;
	bool _screenshotOrdered = false;
	string _screenshotFilePath;
	Rect _screenshotRect;
	float _aspect;

	float _defaultOrthographicSize;

	public float zoomOutTime = 2f;
	public float zoomInTime = 1.5f;

	public bool isZooming { get; private set; }

	public static event System.Action OnBeginZoomOut;
	public static event System.Action OnBeginZoomIn;
	public static event System.Action OnEndZoomIn;
	public static event System.Action OnEndZoomOut;

	void Awake()
	{
		instance = this;
    cam = GetComponent<Camera>();
    _startPos = transform.localPosition;
  }

	/// <summary>
	/// Pillarboxes the view to a 9:16 window. For example, a 16:9 screen gives targetaspect 1.778,
	/// so the rect width is 0.5625/1.778 ≈ 0.316, centred with x ≈ 0.342.
	/// </summary>
	void UpdateAspect()
	{
		float targetaspect = (float)Screen.width / (float)Screen.height;
		float windowaspect = 9f / 16f;
		
		var rect = cam.rect;
		rect.width = windowaspect / targetaspect;
		rect.x = (1f - rect.width) / 2f;
		cam.rect = rect;
	}

	void Update()
	{
		// _aspect starts at 0, so the first Update always sizes the camera. The size keeps the
		// half-width at sizeWidth world units (sizeWidth 5 at aspect 0.5 gives 10) but never goes
		// below minHeight.
		if (Mathf.Abs(_aspect - cam.aspect) > float.Epsilon)
		{
			cam.orthographicSize = Mathf.Clamp(sizeWidth / cam.aspect, minHeight, float.PositiveInfinity); 
			_defaultOrthographicSize = cam.orthographicSize;
			_aspect = cam.aspect;
		}
	}

	void LateUpdate()
	{
		if (doLockToBubble)
		{
			// While the Bubble plays, the camera eases toward it at rate 6 per second on x and y,
			// keeping its own z. When the Bubble is dead and not winning, it eases toward the
			// current start position if there is one. While winning, it stays put.
			if (!Bubble.instance.isDead && !Bubble.instance.isWinning)
				transform.position = Vector3.forward * transform.position.z + (Vector3)Vector2.Lerp(transform.position, Bubble.instance.transform.position, Time.deltaTime * 6f);
			else if (!Bubble.instance.isWinning && BubbleSpawnController.instance.currentStartPosition)
				transform.position = Vector3.forward * transform.position.z + (Vector3)Vector2.Lerp(transform.position, BubbleSpawnController.instance.currentStartPosition.transform.position, Time.deltaTime * 6f);
		}
			
	}
	public void SetOrthographicSize(float size)
	{
		_defaultOrthographicSize = cam.orthographicSize = size;
	}
	public void SetWidth(float w)
	{
		// Changes Camera.main's viewport width, not cam's, and leaves its x unchanged.
		Rect tempRect = Camera.main.rect;
		tempRect.width = w;
		Camera.main.rect = tempRect;
	}
	public void OrderScreenshot(string filepath, Rect screenshotRect)
	{
		_screenshotOrdered = true;
		_screenshotFilePath = filepath;
		_screenshotRect = screenshotRect;
	}
	void OnPostRender()
	{
		if (_screenshotOrdered)
		{
			// ReadPixels copies from the current render target, so this must run after the camera
			// has drawn. The rect size is truncated to whole pixels, and the flag is cleared after
			// a single capture.
			Texture2D texture = new Texture2D((int)_screenshotRect.width, (int)_screenshotRect.height);
			texture.ReadPixels(_screenshotRect, 0, 0);
			texture.Apply();

			byte[] bytes = texture.EncodeToPNG();
			Destroy(texture);
			File.WriteAllBytes(_screenshotFilePath, bytes);

			_screenshotOrdered = false;
		}
	}
}
