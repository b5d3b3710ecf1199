/*
 * Runs a timed throw on top of the Wait task. It waits waitTime, or a random time between
 * randomWaitMin and randomWaitMax, and then fails. A first tween plays the pre-throw clip and, on
 * each update, turns the enemy and creeps at a fifth of moveSpeed. Its completion starts a second
 * tween that plays the throw clip for the last animThrowEndTime seconds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using DG.Tweening;

public class AThrow : Wait
{
    public SharedGameObject enemyObj;
    public SharedGameObject targetObj;
    EnemyBase enemyBase;
    public SharedString animPreThrow;
    public SharedString animThrow;
    public float animThrowEndTime;

    Tweener tw, tw2;

    public override void OnAwake()
    {
        enemyBase = GetComponent<EnemyBase>();
    }

    public override void OnStart()
    {
        startTime = Time.time;
        if(randomWait.Value)
        {
            waitDuration = Random.Range(randomWaitMin.Value, randomWaitMax.Value);
        }
        else
        {
            waitDuration = waitTime.Value;
        }

        float t = 0;

        // Example: waitDuration 2 and animThrowEndTime 0.5 give 1.5 seconds of pre-throw and 0.5
        // seconds of throw. animThrowEndTime is expected not to exceed waitDuration.
        tw = DOTween.To(() => t, x => t = x, waitDuration - animThrowEndTime, waitDuration - animThrowEndTime).OnStart(() =>
        {
            enemyBase.animator.Play(animPreThrow.Value, 0, float.NegativeInfinity);
        }).OnComplete(() =>
        {
            enemyBase.rigidbody.velocity = new Vector2(0, 0);
            float t2 = 0;
            tw2 = DOTween.To(() => t2, x => t2 = x, animThrowEndTime, animThrowEndTime).OnStart(() =>
            {
                enemyBase.animator.Play(animThrow.Value, 0, float.NegativeInfinity);
            });
        }).OnUpdate(() =>
        {
            enemyBase.ForwardToTarget();
            MoveX();
        });


    }

    public override TaskStatus OnUpdate()
    {
        // The task ends with Failure, not Success, once the duration has passed.
        if (startTime + waitDuration < Time.time)
        {
            return TaskStatus.Failure;
        }
        else
        {
            return TaskStatus.Running;
        }
    }

    void MoveXY()
    {
        Vector2 targetPos = new Vector2(targetObj.Value.transform.position.x, targetObj.Value.transform.position.y + 0.4f);
        Vector2 dir = ((Vector3)targetPos - enemyObj.Value.transform.position).normalized;
        enemyBase.rigidbody.velocity = dir * enemyBase.attribute.moveSpeed;
    }

    void MoveX()
    {

        if (enemyBase.sprite.flipX)
        {
            enemyBase.rigidbody.velocity = new Vector2(enemyBase.attribute.moveSpeed / 5, 0);
        }
        else
        {
            enemyBase.rigidbody.velocity = new Vector2(-enemyBase.attribute.moveSpeed / 5, 0);
        }

    }

    public override void OnEnd()
    {
        // Kill(true) completes each tween before killing it. tw goes before tw2 because completing
        // tw is what creates tw2.
        tw.Kill(true);
        tw2.Kill(true);
    }
    
    public override void OnPause(bool paused)
    {
        if (paused) {
            pauseTime = Time.time;
        } else {
            // Shifting the start by the paused span keeps pauses from counting. Example: paused at
            // 3 s and resumed at 5 s moves startTime 2 s later.
            startTime += (Time.time - pauseTime);
        }
    }

    public override void OnReset()
    {
        // Reset the public properties back to their original values
    
        waitTime = 1f;
        randomWait = false;
        randomWaitMin = 1f;
        randomWaitMax = 1f;
    }
}
