/*
 * Animates an Image's fillAmount toward a target with configurable easing, delay and duration, and
 * reports the world position of the fill's leading edge. Fill stops any running animation and
 * starts the new one from the current amount. Start caches the image, so it must run before Fill,
 * ResetBar or GetFillWorldPosition.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ProgressBar : MonoBehaviour {

	protected Image image;
	public float animationDuration = 0.30f;
	public float delay;
	public EASE_TYPE easeType;

	// Use this for initialization
	void Start () {
		image = GetComponent<Image>();
	}

	public void Fill(float amount)
	{
		StopAllCoroutines();
		StartCoroutine(FillOverTime(amount));
	}

	public void ResetBar()
	{
		StopAllCoroutines();
		image.fillAmount = 0f;
	}

	public Vector3 GetFillWorldPosition()
	{
		var imageRect = this.image.rectTransform.rect;
		var localPosition = Vector3.zero;
		// corner is the fill fraction measured from the left or bottom; fillAmount 0.3 with the
		// opposite origin gives 0.7. OriginHorizontal.Left and OriginVertical.Bottom both equal 0,
		// so the test also serves vertical fills.
		var corner = image.fillOrigin == (int)Image.OriginHorizontal.Left
			? image.fillAmount
			: 1 - image.fillAmount;

		switch (image.fillMethod)
		{
		case Image.FillMethod.Horizontal:
			localPosition.x = imageRect.xMin + imageRect.width*corner;
			localPosition.y = imageRect.yMin + imageRect.height*0.5f;
			break;

		case Image.FillMethod.Vertical:
			localPosition.x = imageRect.xMin + imageRect.width*0.5f;
			localPosition.y = imageRect.yMin + imageRect.height*corner;
			break;

		// Radial and other fill methods have no single edge, so the object's own position is
		// returned.
		default:
			return transform.position;
		}

		var worldPosition = image.transform.TransformPoint(localPosition);
		return worldPosition;
	}

	protected virtual IEnumerator FillOverTime(float amount)
	{
		var start = image.fillAmount;
		var change = (amount - start);
		// Duration is clamped to at least 0.1 seconds. The loop can end short of the target, so
		// the last assignment snaps the fill to amount.
		animationDuration = Mathf.Max(0.1f, animationDuration);

		if (delay > 0)
		{
			yield return new WaitForSeconds(delay);
		}

		float time = 0f;
		while(time <= animationDuration)
		{
			image.fillAmount = Easing.ApplyEasing(easeType, start, change, time, animationDuration);
			time += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}

		image.fillAmount = amount;
	}
}
