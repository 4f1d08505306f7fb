/*
 * Shows one sprite, chosen by index, at the position transform, then fades it out while it drifts
 * toward newPosition, and destroys the object once it is fully transparent.
 */
using UnityEngine;

public class DiscoStatusInspirationLabel : MonoBehaviour {

    public Transform position;
    public int index;
    public Sprite[] statusLabelSprites;
    private Vector3 newPosition;
    private float alpha;
    private float time;

    // Use this for initialization
    void Start () {
        alpha = 1;
        gameObject.GetComponent<SpriteRenderer>().sprite = statusLabelSprites[index];
        gameObject.transform.position = position.position;
        // The target lies three units up on y and three back on z from the start point.
        newPosition = position.position + new Vector3(0, 3, -3);
    }
	
	// Update is called once per frame
	void Update () {
        // Alpha drops 0.03 per frame, so the label is destroyed on about the 34th frame whatever
        // the frame rate. The move uses deltaTime, so Lerp reaches newPosition after one second.
        alpha -= 0.03f;
        gameObject.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, alpha);

        if (gameObject.GetComponent<SpriteRenderer>().color.a <= 0) {
            Destroy(gameObject);
        }

        time += Time.deltaTime;
        transform.position = Vector3.Lerp(position.position, newPosition, time);
	}
}
