/*
 * Ground enemy that adds a foot check: IsJumping tests whether a circle with the enemy's collider
 * radius, placed at the enemy's position plus the collider offset, overlaps anything on
 * groundLayerMask, and reports jumping when nothing is found.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class GroundEnemy : EnemyBase
{
    public bool isJumping;          //是否在跳跃状态中
    public LayerMask groundLayerMask;           //地面层
    public bool isNearTarget;       // 与玩家的相对位置（同一层 or 楼梯层）

    public enum GroundEnemyType
    {
        Quick,
        Nomal,
        Heavy
    }

    public enum JumpStatus
    {
        None,
        Up,
        Down,
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// 是否处于跳跃状态（脚下没有地面）
    /// </summary>
    public bool IsJumping()
    {
        //检测脚下位置 确认是否在地面或者楼梯上
        Vector3 colliderPos = this.enemyCollider.offset + new Vector2(this.transform.position.x, transform.position.y);
        float colliderRadius = this.enemyCollider.radius;

        return !Physics2D.OverlapCircle(colliderPos, colliderRadius, groundLayerMask);
    }

    /// <summary>
    /// 获取玩家距离类型
    /// </summary>
    /// <returns></returns>
    public JumpStatus GetTragetJumpType()
    {
        // Returns None for every target.
        return JumpStatus.None;
    }
}
