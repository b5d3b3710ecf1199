/*
 * Starts the jump animation that fits this enemy, and reports Running until the GroundEnemy
 * component stops jumping, then Failure.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

public class AJump : Action
{
    public string str;
    public override void OnStart()
    {
        // Component.name is the game object's name, so only an object named thin takes this
        // branch, which picks its jump clip by canThrow.
        if (GetComponent<EnemyBase>().name == "thin")
        {
            Thin t = GetComponent<EnemyBase>() as Thin;
            if (!t.canThrow)
            {
                GetComponent<EnemyBase>().animator.Play("Thin_BJump", 0);
            }
            else
            {
                GetComponent<EnemyBase>().animator.Play("Thin_AJump", 0);
            }
        }
        else
        {
            GetComponent<EnemyBase>().animator.Play("ninja_jump", 0);
        }
        
    }

    public override TaskStatus OnUpdate()
    {
        return GetComponent<GroundEnemy>().IsJumping() ? TaskStatus.Running : TaskStatus.Failure;
    }


}
