/*
 * Checks attack range on every tick, succeeding while the enemy is in range and failing otherwise.
 * targetObj and the empty OnStart play no part.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// 確認是否接近
/// </summary>
public class CAttack : Conditional
{
    public SharedGameObject enemyObj;
    public SharedGameObject targetObj;
	EnemyBase enemyBase;

	public override void OnAwake()
	{
		enemyBase = enemyObj.Value.GetComponent<EnemyBase>();
	}

	public override void OnStart()
	{
		
	}

	public override TaskStatus OnUpdate()
	{
		return enemyBase.InAttackRange() ? TaskStatus.Success : TaskStatus.Failure;
	}
	

}
