/*
 * Invokes the attack delegate each time the animator leaves the state holding this behaviour.
 */
using UnityEngine;

public class Attack_Animator : StateMachineBehaviour
{
    public AnythingAttack.Attack_D attack;

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        attack();
    }
}
