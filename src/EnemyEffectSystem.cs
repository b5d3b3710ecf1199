/*
 * Schedules timed effects for one enemy. AddEffcet stores an EnemyEffect by tag, starts its
 * OnStart coroutine, and subscribes closures to the OnIdle and OnFollowing delegates. Do invokes
 * the delegate for a status, so each subscribed effect starts a coroutine for that phase. Each
 * phase waits its interval and then stops at count 0, repeats forever at -1, or counts down while
 * positive, storing func() into attribute on each repeat. DoChange swaps saved counts between the
 * Idle and Following phases before calling Do. Remove marks an effect inactive, so its next run
 * unsubscribes instead of firing.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using System;

public class EnemyEffectSystem
{
    /// <summary>
    /// Only Idle and Following have behavior; the other statuses fall through as no-ops everywhere.
    /// </summary>
    public enum EffectStatus { Idle, Following, Spy, Chase, Escape, Attack };
    private Action OnIdle;
    private Action OnFollowing;
    private Action OnEffect;
    /// <summary>
    /// Keyed by effectTag; adding a tag that is already present throws.
    /// </summary>
    Dictionary<string, EnemyEffect> effcets;
    EnemyBase enemy;
    /// <summary>
    /// The last status passed to Do; a finished phase unsubscribes only if the enemy is still in
    /// that status.
    /// </summary>
    EffectStatus curStatus;



    public void Do(EffectStatus status)
    {
        switch (status)
        {
            case EffectStatus.Idle:
                // ?. skips the call when no effect is subscribed.
                OnIdle?.Invoke();
                curStatus = EffectStatus.Idle;
                break;
            case EffectStatus.Following:
                OnFollowing?.Invoke();
                curStatus = EffectStatus.Following;
                break;
            case EffectStatus.Spy:
                break;
            case EffectStatus.Chase:
                break;
            case EffectStatus.Escape:
                break;
            case EffectStatus.Attack:
                break;
            default:
                break;
        }
    }

    public static EnemyEffectSystem Create(EnemyBase enemyBase)
    {
        // Supplies the enemy and the empty dictionary that AddEffcet needs.
        return new EnemyEffectSystem { enemy = enemyBase, effcets = new Dictionary<string, EnemyEffect>() };
    }

    public void DoChange(EffectStatus status)
    {

        foreach(KeyValuePair<string, EnemyEffect> kvp in effcets)
        {
            switch (status)
            {
                case EffectStatus.Idle:
                    // Example: Idle count 0 and reCount 3, Following count 2. After this, Idle
                    // count is 3, Following reCount is 2 and Following count is 0, so the leftover
                    // repeats of the left phase are saved.
                    kvp.Value.OnIdle.count = kvp.Value.OnIdle.reCount;
                    kvp.Value.OnFollowing.reCount = kvp.Value.OnFollowing.count;
                    kvp.Value.OnFollowing.count = 0;

                    Debug.Log(">Idle:" + kvp.Value.OnIdle.count + " Following Re:" + kvp.Value.OnFollowing.reCount);
                    break;
                case EffectStatus.Following:
                    kvp.Value.OnFollowing.count = kvp.Value.OnFollowing.reCount;
                    kvp.Value.OnIdle.reCount = kvp.Value.OnIdle.count;
                    kvp.Value.OnIdle.count = 0;

                    Debug.Log("<Following:" + kvp.Value.OnFollowing.count + " Idle Re:" + kvp.Value.OnIdle.reCount);
                    break;
                case EffectStatus.Spy:
                    break;
                case EffectStatus.Chase:
                    break;
                case EffectStatus.Escape:
                    break;
                case EffectStatus.Attack:
                    break;
                default:
                    break;
            }
        }
        // Called after the swap, so the coroutines it starts see the restored counts.
        Do(status);
    }

    public void AddEffcet( EnemyEffect effect)
    {
        effect.obj = enemy;
        // A duplicate tag throws here, before any coroutine or subscription is set up.
        effcets.Add(effect.effectTag, effect);

        // Runs on the enemy's MonoBehaviour, so it stops when that object is destroyed or
        // deactivated.
        enemy.StartCoroutine(IEffectStart(effect));

        // The closures are kept on the effect so the same delegate instances can be removed later
        // with -=.
        effect.OnIdleA = () => { enemy.StartCoroutine(IEffectAttribute(effect, EffectStatus.Idle)); };
        OnIdle += effect.OnIdleA;
        effect.OnFollowingA = () => { enemy.StartCoroutine(IEffectAttribute(effect, EffectStatus.Following)); };
        OnFollowing += effect.OnFollowingA;
    }

    public void Remove(string eTag)
    {
        EnemyEffect temp;
        // An unknown tag is ignored. Delegates are not touched here; the next phase run removes
        // them.
        if (effcets.TryGetValue(eTag, out temp))
        {
            temp.active = false;
            effcets.Remove(eTag);
        }
    }

    public IEnumerator IEffectAttribute(EnemyEffect enemyEffect, EffectStatus status)
    {
        if(enemyEffect.active == false)
        {
            // An inactive effect waits one frame and then drops its own handler for that phase.
            yield return 0;
            if(status == EffectStatus.Idle)
            {
                Debug.Log("[Idle Stop]");
                Debug.Log(OnIdle);
                OnIdle -= enemyEffect.OnIdleA;
                Debug.Log(OnIdle);
            }
            else if (status == EffectStatus.Following)
            {
                OnFollowing -= enemyEffect.OnFollowingA;
            }
        }else
        {
            switch (status)
            {
                case EffectStatus.Idle:
                    // Example: interval 1 and count 2 call func at 1s and 2s; at 3s count is 0, so
                    // the phase ends.
                    yield return new WaitForSeconds(enemyEffect.OnIdle.interval);
                    if (enemyEffect.OnIdle.count == 0)
                    {
                        Debug.Log("[Idle Stop]");
                        Debug.Log(OnIdle);
                        // If the status has changed, the handler stays subscribed so a later
                        // Do(Idle) can run it again.
                        if (curStatus == EffectStatus.Idle) OnIdle -= enemyEffect.OnIdleA;
                        Debug.Log(OnIdle);
                        yield return 0;
                    }
                    else if (enemyEffect.OnIdle.count == -1)
                    {
                        //获取该段效果参数修正
                      
                        enemyEffect.OnIdle.attribute = enemyEffect.OnIdle.func();
                        // The outer coroutine waits for the nested one. Counts below -1 match no
                        // branch and end the phase.
                        yield return IEffectAttribute(enemyEffect, EffectStatus.Idle);//递归调用实现每倒计时触发

                    }
                    else if (enemyEffect.OnIdle.count >= 1)
                    {
                        enemyEffect.OnIdle.count -= 1;//持续触发次数减次

                        //获取该段效果参数修正
                        enemyEffect.OnIdle.attribute = enemyEffect.OnIdle.func();
                        
                        yield return IEffectAttribute(enemyEffect,EffectStatus.Idle);//递归调用实现每倒计时触发
                    }
                    break;
                case EffectStatus.Following:

                    // Follows the same interval and count rules as the Idle phase.
                    yield return new WaitForSeconds(enemyEffect.OnFollowing.interval);
                    
                    if (enemyEffect.OnFollowing.count == 0)
                    {
                        Debug.Log("[Following Stop]");
                        if (curStatus == EffectStatus.Following) OnFollowing -= enemyEffect.OnFollowingA;
                        yield return 0;
                    }
                    else if (enemyEffect.OnFollowing.count == -1)
                    {
                        //获取该段效果参数修正

                        enemyEffect.OnFollowing.attribute = enemyEffect.OnFollowing.func();

                        yield return IEffectAttribute(enemyEffect, status);
                    }
                    else if (enemyEffect.OnFollowing.count >= 1)
                    {
                        enemyEffect.OnFollowing.count -= 1;//持续触发次数减次

                        //获取该段效果参数修正
                        enemyEffect.OnFollowing.attribute = enemyEffect.OnFollowing.func();

                        yield return IEffectAttribute(enemyEffect, status);//递归调用实现每倒计时触发
                    }
                    break;
                case EffectStatus.Spy:
                    break;
                case EffectStatus.Chase:
                    break;
                case EffectStatus.Escape:
                    break;
                case EffectStatus.Attack:
                    break;
                default:
                    break;
            }
        }
       
    }

    public IEnumerator IEffectStart(EnemyEffect enemyEffect)
    {
       // Waits a full interval before the first check, so func first runs one interval after the
       // effect is added. A count of 0 ends the coroutine without calling func.
       yield return new WaitForSeconds(enemyEffect.OnStart.interval);
        if (!enemyEffect.active)
        {
            yield return 0;
        }else
        {
            if (enemyEffect.OnStart.count == 0)
            {
                Debug.Log("[Start Stop]");
                yield return 0;
            }
            else if (enemyEffect.OnStart.count == -1)
            {
                //获取该段效果参数修正

                enemyEffect.OnStart.attribute = enemyEffect.OnStart.func();

                yield return IEffectStart(enemyEffect);
            }
            else if (enemyEffect.OnStart.count >= 1)
            {
                enemyEffect.OnStart.count -= 1;//持续触发次数减次

                //获取该段效果参数修正
                enemyEffect.OnStart.attribute = enemyEffect.OnStart.func();

                yield return IEffectStart(enemyEffect);//递归调用实现每倒计时触发
            }
        }
       
    }
}
