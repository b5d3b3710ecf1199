/*
 * Flies the enemy toward the target until their heights are within 0.32 units, then stops it and
 * succeeds. Leaving attack range makes it fail.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class AYAixs : Action
{
    public bool noseDive;
    public SharedGameObject targetObj;
    public SharedGameObject enemyObj;
    EnemyBase enemyBase;

    public override void OnAwake()
    {
        enemyBase = enemyObj.Value.GetComponent<EnemyBase>();
    }

    public override TaskStatus OnUpdate()
    {
        enemyBase.ForwardToTarget();

        if (enemyBase.InAttackRange() == false)
        {
            return TaskStatus.Failure;
        }

        float distance = Mathf.Abs(targetObj.Value.transform.position.y - transform.position.y);

        if (distance <= 0.32f)
        {
            enemyBase.rigidbody.velocity = new Vector2(0, 0);
            return TaskStatus.Success;
        }

        // The enemy aims at a point 1 unit beside the target, on the side it faces from. Example:
        // flipX true, enemy at (0,0), target at (4,3) gives aim point (3,3) and a direction of
        // about (0.71,0.71).
        if (enemyBase.sprite.flipX)
        {
            Vector3 dir = ((targetObj.Value.transform.position - new Vector3(1F, 0f, 0f)) - transform.position).normalized;
            enemyBase.rigidbody.velocity = dir * enemyBase.attribute.moveSpeed;
        }
        else
        {
            Vector3 dir = ((targetObj.Value.transform.position + new Vector3(1F, 0f, 0f)) - transform.position).normalized;
            enemyBase.rigidbody.velocity = dir * enemyBase.attribute.moveSpeed;
        }


        return TaskStatus.Running;
    }

    public bool XAxis(float x1, float x2)
    {
        // Both values are rounded to one decimal as text, so 1.24 and 1.16 both give 1.2 and
        // compare equal.
        string a = x1.ToString("f1");
        string b = x2.ToString("f1");


        return a == b ? true : false;
    }

}
