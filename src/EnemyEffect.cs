/*
 * Data holder with no logic, linking one enemy to a tag, an active flag, callbacks and per-phase
 * effect attributes.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyEffect
{
    public System.Action selfAction;

    public EnemyBase obj;

    public string effectTag;
    public bool active;

    /// <summary>
    /// A bare callback, separate from the typed OnIdle attribute.
    /// </summary>
    public System.Action OnIdleA;
    public System.Action OnFollowingA;
    public EffectAttribute<EnemyBase.EnemyAttribute> OnStart;
    public EffectAttribute<EnemyBase.EnemyAttribute> OnIdle;
    public EffectAttribute<EnemyBase.EnemyAttribute> OnFollowing;
}
