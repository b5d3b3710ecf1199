/*
 * Wanders in a random direction at moveSpeed while the enemy is hidden, and runs until aborted.
 * OnStart picks a sign for x and for y. OnUpdate reapplies the velocity every frame, and OnEnd
 * stops the rigidbody.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using BehaviorDesigner.Runtime;

public class ASpy : Action
{
    public SharedGameObject enemyObj;
    EnemyBase enemyBase;
    float moveX, moveY;
    public SharedString animSpyName;

    public override void OnAwake()
    {
        enemyBase = enemyObj.Value.GetComponent<EnemyBase>();
    }

    public override void OnStart()
    {
        enemyBase.animator.Play(animSpyName.Value, 0, float.NegativeInfinity);
        // Each axis gets +moveSpeed or -moveSpeed with even odds, so flying enemies move
        // diagonally.
        moveX =  (Random.Range(0f, 1f) >= 0.5f) ? enemyBase.attribute.moveSpeed : -enemyBase.attribute.moveSpeed;
        moveY = (Random.Range(0f, 1f) >= 0.5f) ? enemyBase.attribute.moveSpeed : -enemyBase.attribute.moveSpeed;
        
        if(enemyBase.type == EnemyBase.EnemyType.Ground)
        {
            // Ground enemies wander only horizontally.
            moveY = 0;
        }
        
        // The enemy faces its direction of travel, and a moveX of zero counts as +x.
        if(moveX >= 0)
        {
            enemyBase.sprite.flipX = true;
        }
        else
        {
            enemyBase.sprite.flipX = false;
        }
    }

    public override TaskStatus OnUpdate()
    {
        enemyBase.rigidbody.velocity = new Vector2(moveX, moveY);

        return TaskStatus.Running;
    }
    
    public override void OnEnd()
    {
        enemyBase.rigidbody.velocity = new Vector2(0, 0);
    }

}
