/*
 * Vanishes in smoke, reappears spyDistance to the left or right, and heals. A 0.35-second counter
 * plays the smoke clip. Its completion starts a 0.67-second counter that spawns the smoke, moves
 * the enemy and places the smoke at the new spot. When that counter completes, it heals 30% of
 * maxHp and destroys the smoke.
 */
using DG.Tweening;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

public class ANinjaEscape : Action
{

    EnemyBase enemyBase;
    bool escaped;

    public override void OnAwake()
    {
        enemyBase = GetComponent<EnemyBase>();
        escaped = false;
    }

    public override void OnStart()
    {
        float mt = 0;
        DOTween.To(() => mt, x => mt = x, 0.35f, 0.35f).OnStart(() =>
        {
            enemyBase.animator.Play("ninja_smoke");
        }).OnComplete(() =>
        {
            float t = 0;
            GameObject pObj = null;
            DOTween.To(() => t, x => t = x, 0.67f, 0.67f).OnStart(() =>
            {
                GameObject s = Resources.Load("NinjaSmoking") as GameObject;
                pObj = GameObject.Instantiate(s);

                // Right and left have even odds, and the position is set directly rather than
                // through the rigidbody.
                bool toRight = (UnityEngine.Random.Range(0f, 1f) >= 0.5f) ? true : false;

                if (toRight)
                {
                    transform.position = transform.position + new Vector3(GetComponent<EnemyBase>().attribute.spyDistance, 0, 0);
                }
                else
                {
                    transform.position = transform.position - new Vector3(GetComponent<EnemyBase>().attribute.spyDistance, 0, 0);
                }


                pObj.transform.position = transform.position;
            }).OnComplete(() =>
            {
                escaped = true;
                // The cast truncates: maxHp 95 gives 28.5, which heals 28.
                int addHp = (int)(enemyBase.attribute.maxHp * 0.3f);
                
                enemyBase.Msg_ReHP(new EnemyBase.Msg_ReHP_Parameter() { value = addHp, type = FloatCanvas.NumberType.Green });
                Destroy(pObj);
            });
        });
        
    }

    public override TaskStatus OnUpdate()
    {
        // Both branches return Running, so the task ends only when the tree aborts it.
        return escaped ? TaskStatus.Running : TaskStatus.Running;
    }
}
