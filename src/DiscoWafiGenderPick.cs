/*
 * At start, keeps one of two dancer objects at random and destroys the other. The camera target
 * and the controller's dance animator field are then pointed at the one that remains.
 */
using UnityEngine;

public class DiscoWafiGenderPick : MonoBehaviour {

    public GameObject wafiFemale;
    public GameObject wafiMale;
    public DiscoInGameCamera inGameCamera;
    private DiscoGameController controller;

	// Use this for initialization
	void Start () {
        controller = SingletonMonoBehaviour<DiscoGameController>.Instance;

        // Randomly choose wich player animatior to chose
        if (Random.Range(1, 100) % 2 == 1) {
            // Random.Range(1, 100) on ints yields 1 to 99, so odd values (50 of 99) reach this
            // branch. The male animator is still stored in the field named
            // wafiFemaleDanceAnimator.
            controller.wafiFemaleDanceAnimator = wafiMale.GetComponent<Animator>();
            inGameCamera.target = wafiMale.transform;
            Destroy(wafiFemale);
        } else {
            controller.wafiFemaleDanceAnimator = wafiFemale.GetComponent<Animator>();
            inGameCamera.target = wafiFemale.transform;
            Destroy(wafiMale);
        }
        
	}
}
