/*
 * Shows a multiplier status sprite on a UI Image by fading it in, pulsing its scale twice and
 * fading it out three seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiscoStatusLabel : MonoBehaviour 
{

    public Sprite[] multiplierStatuses;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// label indexes multiplierStatuses. The chain shrinks to 0.7 and back to 1 twice, taking 3
    /// seconds in all (0.7 + 0.8 + 0.7 + 0.8). A second call within three seconds does not cancel
    /// the first call's scheduled fade-out.
    /// </summary>
    public void ChangeLabel(int label) {
        gameObject.GetComponent<Image>().CrossFadeAlpha(1, 0.5f, false);
        gameObject.GetComponent<Image>().sprite = multiplierStatuses[label];

        Invoke("FadeOutLabel", 3);

        GoTween firstTween = new GoTween(gameObject.transform, 0.7f, new GoTweenConfig().scale(new Vector3(0.7f, 0.7f, 0.7f)));
        GoTween secondTween = new GoTween(gameObject.transform, 0.8f, new GoTweenConfig().scale(new Vector3(1f, 1f, 1f)));
        
        GoTween thirdTween = new GoTween(gameObject.transform, 0.7f, new GoTweenConfig().scale(new Vector3(0.7f, 0.7f, 0.7f)));
        GoTween fourthTween = new GoTween(gameObject.transform, 0.8f, new GoTweenConfig().scale(new Vector3(1f, 1f, 1f)));

        GoTweenChain overallChain = new GoTweenChain();
        overallChain.append(firstTween);
        overallChain.append(secondTween);
        overallChain.append(thirdTween);
        overallChain.append(fourthTween);
        overallChain.play();
    }
  
    /// <summary>
    /// Fades out at once; a fade-out already scheduled by ChangeLabel stays pending.
    /// </summary>
    public void HideLabel() {
        gameObject.GetComponent<Image>().CrossFadeAlpha(0, 0.5f, false);
    }

    private void FadeOutLabel() {
        gameObject.GetComponent<Image>().CrossFadeAlpha(0, 0.5f, false);
    }
}
