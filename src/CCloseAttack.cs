/*
 * Succeeds while the enemy is within close-attack range and fails otherwise, checked on every
 * tick.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

public class CCloseAttack : Conditional
{

    EnemyBase enemyBase;

    public override void OnAwake()
    {
        enemyBase = GetComponent<EnemyBase>();
    }

    public override TaskStatus OnUpdate()
    {
        return enemyBase.InCloseAttackRange() ? TaskStatus.Success : TaskStatus.Failure;
    }
}
