/*
 * Sets the RandomIdle integer parameter whenever the animator enters this state machine. It uses 6
 * when the controller's multiplier is at least 2, and otherwise a random value other than 6.
 */
using UnityEngine;

public class RandomAnimationPicker : StateMachineBehaviour {

    private int param_RandomIndexIntHash;
    private DiscoGameController controller;
    public int randomMax = 10;

	void OnEnable () {
        this.controller = SingletonMonoBehaviour<DiscoGameController>.Instance;

        this.param_RandomIndexIntHash = Animator.StringToHash("RandomIdle");
	}

    override public void OnStateMachineEnter(Animator anim, int index)
    {
        if (controller.multiplier >= 2)
        {
            anim.SetInteger(this.param_RandomIndexIntHash, 6);
        }
        else
        {
            anim.SetInteger(this.param_RandomIndexIntHash, DontPickThatAnimation());
        }

        
    }

    /// <summary>
    /// Draws from 0 to randomMax minus 1 and redraws on 6, leaving the other values equally likely;
    /// with randomMax 10 that is 0 to 9 without 6.
    /// </summary>
    public int DontPickThatAnimation() {
        int index = Random.Range(0, randomMax);

        while (index == 6) {
            index = Random.Range(0, randomMax);
        }

        return index;
    }
}
