/*
 * Fires a ray from xPoint at the object tagged Player. OnStart plays the attack clip and spawns
 * preRay as a child at the enemy's origin. OnUpdate runs until the RayEffect reports complete with
 * no obj left, then fails. OnEnd calls Destory on the ray if it still exists.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class AXShot : Action
{
    EnemyBase enemyBase;
    GameObject targetObj;
    public GameObject preRay;
    public SharedGameObject xPoint;
    GameObject rayObj;

    public override void OnAwake()
    {
        enemyBase = GetComponent<EnemyBase>();
        targetObj = GameObject.FindGameObjectWithTag("Player");
    }
    public override void OnStart()
    {
        enemyBase.animator.Play("mosquito_attack");
        rayObj = GameObject.Instantiate(preRay, Vector3.zero, Quaternion.identity);
        rayObj.transform.SetParent(transform);
        rayObj.transform.localPosition = new Vector3(0, 0, 0);

        rayObj.GetComponent<RayEffect>().Do(xPoint.Value.transform, targetObj.transform);
    }

    public override TaskStatus OnUpdate()
    {
        enemyBase.ForwardToTarget();

        // The rayObj check covers a ray that has already been destroyed.
        if(rayObj && rayObj.GetComponent<RayEffect>().complete && rayObj.GetComponent<RayEffect>().obj == null)
        {
            return TaskStatus.Failure;
        }

        return TaskStatus.Running;
    }

    public override void OnEnd()
    {
        if(rayObj)
        {
            rayObj.GetComponent<RayEffect>().Destory();
        }


    }
}
