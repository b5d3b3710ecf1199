/*
 * Teleports the enemy next to the target in two timed phases, then succeeds. A 0.35-second DOTween
 * counter plays the smoke clip and leaves a smoke object at the starting spot. When it completes,
 * a 0.67-second counter moves the enemy 0.6 units beside the target. That counter's completion
 * destroys the smoke and sets arrived, which OnUpdate turns into Success.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using DG.Tweening;

public class AFlash : Action
{
    public SharedGameObject enemy;
    public SharedGameObject target;
    public EnemyBase enemyBase;

    Vector3 pos;
    bool arrived;

    public override void OnAwake()
    {
        enemyBase = GetComponent<EnemyBase>();
    }

    public override void OnStart()
    {
        GameObject pObj = null;
        pos = transform.position;
        arrived = false;

        float t = 0, mt = 0;

        // The enemy faces the player first, so the facing-flag comparison in the second phase
        // starts from an enemy turned toward the player.
        if (Player.instance.transform.position.x > enemyBase.transform.position.x)
        {
            enemyBase.sprite.flipX = true;
        }
        else
        {
            enemyBase.sprite.flipX = false;
        }

        DOTween.To(() => mt, x => mt = x, 0.35f, 0.35f).OnStart(() =>
        {
            enemyBase.animator.Play("ninja_smoke");
            GameObject s = Resources.Load("NinjaSmoking") as GameObject;
            pObj = GameObject.Instantiate(s);
            pObj.transform.position = transform.position;
        }).OnComplete(() =>
        {
            DOTween.To(() => t, x => t = x, 0.67f, 0.67f).OnStart(() =>
            {
                // Differing flags keep the enemy on the side it came from, and matching flags put
                // it on the far side. Example: the enemy is at x=3 and the target and player are
                // at x=5, so the enemy's flag is true. If the player's flag is false, the enemy
                // lands at 4.4; if it is true, the enemy lands at 5.6.
                if (Player.instance.sprite.flipX != enemyBase.sprite.flipX)
                {
                    if (transform.position.x > Player.instance.transform.position.x)
                    {
                        transform.position = target.Value.transform.position + new Vector3(0.6f, 0, 0);
                        enemyBase.sprite.flipX = !Player.instance.sprite.flipX;
                    }
                    else
                    {
                        transform.position = target.Value.transform.position + new Vector3(-0.6f, 0, 0);
                        enemyBase.sprite.flipX = !Player.instance.sprite.flipX;
                    }
                }
                else
                {
                    if (transform.position.x > Player.instance.transform.position.x)
                    {
                        transform.position = target.Value.transform.position + new Vector3(-0.6f, 0, 0);
                        enemyBase.sprite.flipX = !Player.instance.sprite.flipX;
                    }
                    else
                    {
                        transform.position = target.Value.transform.position + new Vector3(0.6f, 0, 0);
                        enemyBase.sprite.flipX = !Player.instance.sprite.flipX;
                    }
                }
            }).OnComplete(() =>
            {
                // The smoke object is removed here, after the full 1.02 seconds of both counters.
                Destroy(pObj);
                arrived = true;
            });

        });
    }

    public override TaskStatus OnUpdate()
    {
        return arrived ? TaskStatus.Success : TaskStatus.Running;
    }


}
