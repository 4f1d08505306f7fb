/*
 * Each frame, scales this element up as its x position nears the grandparent's x minus
 * sensitivity, within the range 1 to maxScale.
 */
using UnityEngine;

public class ScrollElementsScale : MonoBehaviour
{
    public int sensitivity;
    public float maxScale = 1.3f;
    private GameObject parentObj;
    private GameObject grandParentObj;
    private bool isDraging;

    // Use this for initialization
    void Start()
    {
        parentObj = gameObject.transform.parent.gameObject;
        grandParentObj = parentObj.transform.parent.gameObject;
    }

    // Update is called once per frame
    void Update()
    {

        // dist is ten times the horizontal offset, and scale = 1 + 1/(1 + dist) falls from 2
        // toward 1. An offset of 0.1 gives dist 1 and scale 1.5, which is then capped to maxScale
        // 1.3.
        float dist = Mathf.Abs(grandParentObj.transform.position.x - gameObject.transform.position.x - sensitivity) * 10;
        float scale = 1 + 1 / (1 + dist);
        float finalScale = scale;

        if (finalScale > maxScale)
        {
            finalScale = maxScale;
        }
        else if (finalScale < 1)
        {
            finalScale = 1;
        }

        transform.localScale = new Vector3(finalScale, finalScale, finalScale);


    }
}
