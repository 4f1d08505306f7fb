/*
 * Sets up a cutout shader on this UI Image's material so that a hole appears around a target. It
 * selects the shape keyword, converts the target's position to screen coordinates and passes it as
 * _ObjectScreenPos. When asked, it also sizes the hole from the target's RectTransform. Show runs
 * at Start and can be called again after the target moves. Without a target it changes nothing.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Image))]
public class UICutoutImage : MonoBehaviour {

	public enum CutoutShape {
		Circular,
		Rectangular
	};
	public CutoutShape cutoutShape;

	public Camera renderCamera;			// Camera through which to draw handprints.
	public Transform target;			// Target for the handprint shader
	public bool useTargetDimensions;	// Whether to use size of target for radii

	private UnityEngine.UI.Image image;
	
	void Start () {
		image = GetComponent<UnityEngine.UI.Image>();

		Show();
	}

	public void Show() {
		if (target == null) {
			return;
		}

		SetShape(image.material, cutoutShape);

		Canvas parentCanvas = Utils.FindInParents<Canvas>(gameObject);
		Vector2 targetPos = Vector2.zero;
		RectTransform rectTransform = target.GetComponent<RectTransform>();
		Vector3 pos = target.position;
		float targetScale = 1.0f;

		// Overlay canvases place UI transforms in screen pixels, so a RectTransform target's
		// position is used as it is; other targets are projected through renderCamera.
		switch (parentCanvas.renderMode)
		{
		case RenderMode.ScreenSpaceOverlay:
			if (rectTransform != null)
			{
				targetPos = new Vector2(pos.x, pos.y);
			}
			else
			{
				targetPos = renderCamera.WorldToScreenPoint(pos);
			}
			break;

		// Camera-space canvases fall back to the canvas's worldCamera, and the canvas scaleFactor
		// is kept to scale the target's size below.
		case RenderMode.ScreenSpaceCamera:
			if ( renderCamera == null )
			{
				renderCamera = parentCanvas.worldCamera;
			}

			targetPos = renderCamera.WorldToScreenPoint(pos);
			targetScale = parentCanvas.scaleFactor;
			break;
		// Other render modes need an explicit renderCamera; without one, the method returns before
		// setting any shader value.
		default:
			if ( renderCamera == null ) {
				return;
			}
			
			targetPos = renderCamera.WorldToScreenPoint(pos);
			break;
		}

		image.material.SetVector("_ObjectScreenPos", new Vector4(targetPos.x, targetPos.y, 0, 0));
		
		// Use target's dimensions for radii
		if ( useTargetDimensions && rectTransform != null ) {
			float fracX = 0, fracY = 0, shapeX = 1.0f, shapeY = 1.0f;
			switch (cutoutShape)
			{
			case CutoutShape.Circular:
				// Sizes become fractions of the screen size; a 200-pixel-wide target at scale 1 on
				// a 1000-pixel-wide screen gives a radius of 0.2. Rectangles add a 0.01 margin on
				// each axis.
				float cutoutRadius = rectTransform.rect.width * targetScale / UnityEngine.Screen.width;
				fracX = cutoutRadius;
				shapeX = .5f;
				break;
			case CutoutShape.Rectangular:
				fracX = rectTransform.rect.width * targetScale / UnityEngine.Screen.width + 0.01f;
				fracY = rectTransform.rect.height * targetScale / UnityEngine.Screen.height + 0.01f;
				break;
			}
			image.material.SetFloat("_X", fracX);
			image.material.SetFloat("_Y", fracY);
			image.material.SetFloat("_FracX", shapeX);
			image.material.SetFloat("_FracY", shapeY);
		}
		
	}
	
	/// <summary>
	/// Disables one keyword before enabling the other, so the material never has both shape
	/// variants active.
	/// </summary>
	private void SetShape(Material shaderTarget, CutoutShape shape) {
		switch (shape)
		{
		case CutoutShape.Circular:
			shaderTarget.DisableKeyword("RECTANGULAR");
			shaderTarget.EnableKeyword("CIRCULAR");
			break;
		case CutoutShape.Rectangular:
			shaderTarget.DisableKeyword("CIRCULAR");
			shaderTarget.EnableKeyword("RECTANGULAR");
			break;
		}
	}
}
