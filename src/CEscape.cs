/*
 * Succeeds once hp drops below maxHp times enemyHpP, the flee threshold.
 */
using BehaviorDesigner.Runtime.Tasks;

public class CEscape : Conditional {

    public float enemyHpP;
    float enemyHp;

    public override void OnAwake()
    {
        // The threshold is computed once, so later maxHp changes are ignored. Example: maxHp 100
        // and enemyHpP 0.3 give 30, and hp 29 succeeds.
        enemyHp = GetComponent<EnemyBase>().attribute.maxHp * enemyHpP;
    }

    public override TaskStatus OnUpdate()
    {
        UnityEngine.Debug.Log(enemyHp + " " + GetComponent<EnemyBase>().attribute.maxHp);

        return (enemyHp > GetComponent<EnemyBase>().attribute.hp) ? TaskStatus.Success : TaskStatus.Failure;
    }
}
