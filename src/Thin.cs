using UnityEngine;

/// <summary>
/// 瘦子
/// </summary>
public class Thin : GroundEnemy
{
    public bool canThrow;//是否可以投掷
}
