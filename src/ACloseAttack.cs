/*
 * Condition that keeps its branch running while the enemy is within close-attack range, and fails
 * as soon as the enemy leaves that range.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

public class ACloseAttack : Conditional
{
    EnemyBase enemyBase;
    AnimatorStateInfo info;

    public override void OnAwake()
    {
        enemyBase = GetComponent<EnemyBase>();
    }

    public override void OnStart()
    {
        info = enemyBase.animator.GetCurrentAnimatorStateInfo(0);
    }

    public override TaskStatus OnUpdate()
    {
        return enemyBase.InCloseAttackRange() ? TaskStatus.Running : TaskStatus.Failure;
    }
}
