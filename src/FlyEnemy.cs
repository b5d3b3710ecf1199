/*
 * Flying enemy whose attack check is a single distance test: the target counts as in range
 * whenever it is closer than longRangeAttackDistance, whatever the attack type, the minimum
 * distance or the trigger flag.
 */
using UnityEngine;

public class FlyEnemy : EnemyBase
{
    public enum FlyEnemyTpe
    {
        Entity,
        Non_Entity,
    }

    /// <summary>
    /// 怪物远近距离攻击判断
    /// </summary>
    /// <returns></returns>
    public override bool InAttackRange()
    {
        return (Vector2.Distance(target.transform.position, gameObject.transform.position) < attribute.longRangeAttackDistance);
    }

    void Update()
    {
    }

    /// <summary>
    /// 向玩家移动 (X方向)
    /// </summary>
    public void MoveToTargetX()
    {
    }

    /// <summary>
    /// 向玩家移动（Y方向)
    /// </summary>
    public void MoveToTargetY()
    {
    }
}
