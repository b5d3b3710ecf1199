/*
 * Chases the target each frame until the enemy reaches close-attack range. OnStart caches the
 * EnemyBase from enemyObj and plays the move clip. OnUpdate fails if a ground enemy is mid-jump
 * and succeeds once in close range. Otherwise it turns toward the target and sets the rigidbody
 * velocity, which OnEnd zeroes.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using BehaviorDesigner.Runtime;

public class AMove : Action
{
    public SharedGameObject enemyObj;
    public SharedGameObject targetObj;
    public SharedString AnimMove;
    public SharedString AnimIdle;

    EnemyBase enemyBase;

    public override void OnStart()
    {
        enemyBase = enemyObj.Value.GetComponent<EnemyBase>();
        enemyBase.animator.Play(AnimMove.Value, 0, float.NegativeInfinity);
    }

    public override TaskStatus OnUpdate()
    {
        enemyBase.status = EnemyBase.ActionStatus.Following;

        // Unity objects convert to bool, so this is true only when enemyBase is a GroundEnemy.
        if (enemyBase as GroundEnemy)
        {
            GroundEnemy gEnemy = enemyBase as GroundEnemy;
            if (gEnemy.IsJumping())
            {
                return TaskStatus.Failure;
            }
        }

        if (enemyBase.InCloseAttackRange())
        {
            return TaskStatus.Success;
        }

        ForwardToTarget();

        if (enemyBase.type == EnemyBase.EnemyType.Ground)
        {
            MoveX();
        }
        else
        {
            MoveXY();
        }
        
        return TaskStatus.Running;
    }

    public override void OnEnd()
    {
        enemyBase.rigidbody.velocity = new Vector2(0, 0);

    }

    void MoveXY()
    {
        // Flying enemies aim 0.4 above the target. Example: enemy at (0,0), target at (3,3.6),
        // moveSpeed 5 gives aim point (3,4), dir (0.6,0.8) and velocity (3,4).
        Vector2 targetPos = new Vector2(targetObj.Value.transform.position.x, targetObj.Value.transform.position.y + 0.4f);
        Vector2 dir = ((Vector3)targetPos - enemyObj.Value.transform.position).normalized;
        enemyBase.rigidbody.velocity = dir * enemyBase.attribute.moveSpeed;
    }

    void MoveX()
    {

        // flipX true means facing +x, as ForwardToTarget sets it when the target is to the right.
        if (enemyBase.sprite.flipX)
        {
            enemyBase.rigidbody.velocity = new Vector2(enemyBase.attribute.moveSpeed, 0);
        }
        else
        {
            enemyBase.rigidbody.velocity = new Vector2(-enemyBase.attribute.moveSpeed, 0);
        }

    }

    void ForwardToTarget()
    {
        if (targetObj.Value.transform.position.x > transform.position.x)
        {
            enemyBase.sprite.flipX = true;
        }
        else
        {
            enemyBase.sprite.flipX = false;
        }

    }
}
