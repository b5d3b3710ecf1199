/*
 * Moves the enemy horizontally toward the target's x while the enemy is in attack range. It
 * succeeds when the enemy leaves the range or comes within 0.02 units of that x.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
public class AXAixs : Action
{
	public SharedGameObject targetObj;
	public SharedGameObject enemyObj;
	EnemyBase enemyBase;

	public override void OnAwake()
	{
		enemyBase = enemyObj.Value.GetComponent<EnemyBase>();
		// The body is made kinematic, so gravity and collisions no longer move it; only the
		// velocity set in OnUpdate does.
		enemyBase.rigidbody.isKinematic = true;
	}

	public override TaskStatus OnUpdate()
	{
		float distance = Mathf.Abs(targetObj.Value.transform.position.x - enemyObj.Value.transform.position.x);
		if (enemyBase.InAttackRange() == false)
		{
			return TaskStatus.Success;
		}

		if (Mathf.Abs(gameObject.transform.position.y - targetObj.Value.transform.position.y) < 1)
		{
			// This vertical velocity is kept only when the horizontal branch below does not run.
			enemyBase.rigidbody.velocity = new Vector2(0, enemyBase.attribute.moveSpeed);
		}

		if (distance >= 2f * 0.01f)
		{
			if (targetObj.Value.transform.position.x > enemyObj.Value.transform.position.x)
			{
                enemyBase.rigidbody.velocity = new Vector2(enemyBase.attribute.moveSpeed, 0);
			}
			else
			{
                enemyBase.rigidbody.velocity = new Vector2(-enemyBase.attribute.moveSpeed, 0);
			}
			
			return TaskStatus.Running;
		}
		else
		{
			return TaskStatus.Success;
		}
	}
}
