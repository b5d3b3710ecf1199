/*
 * Succeeds while spying is off or the target is within spyDistance, and fails once the target is
 * farther away.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// 確認隱身
/// </summary>
public class CAction : Conditional
{
    public SharedGameObject enemyObj;
    public SharedGameObject targetObj;
    EnemyBase enemyBase;

    public override void OnAwake()
    {
        enemyBase = enemyObj.Value.GetComponent<EnemyBase>();


    }

    public override TaskStatus OnUpdate()
    {
        if(enemyBase.openSpy == false)
        {
            return TaskStatus.Success;
        }

        // inRange is true when the target is beyond spyDistance. With spyDistance 4, a distance of
        // 5 fails and a distance of 3 succeeds.
        bool inRange = Vector2.Distance(gameObject.transform.position, targetObj.Value.gameObject.transform.position) > enemyBase.attribute.spyDistance ? true : false;
    
        return inRange ? TaskStatus.Failure : TaskStatus.Success;
    }
}
