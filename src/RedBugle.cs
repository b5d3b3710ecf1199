/*
 * Item with a passive and an active damage effect. Each second, Do adds 8% of current damage for
 * every enemy within 2 units, then takes it back and restarts itself. ActiveFunc multiplies
 * animator speed and damage by 1.7 for 15 seconds. Remove stops both coroutines and restores the
 * values saved in Effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 炽热号角
/// </summary>
public class RedBugle : ItemBase
{
    float demage;
    float actionSpeed;

    // Update is called once per frame
    void Update()
    {

    }

    public override void Effect()
    {
        demage = Player.instance.attribute.demageValue;
        actionSpeed = Player.instance.GetComponent<Animator>().speed;
        StartCoroutine(Do());
    }

    public override void ActiveFunc()
    {
        Player.instance.GetComponent<Animator>().speed *= 1.7f;
        StartCoroutine(Do2());
    }

    public override void Remove()
    {
        StopAllCoroutines();
        Player.instance.attribute.demageValue = demage;
        Player.instance.GetComponent<Animator>().speed = actionSpeed;

    }

    public IEnumerator Do2()
    {

        Player.instance.attribute.demageValue *= 1.7f;
        yield return new WaitForSeconds(15);
        Player.instance.attribute.demageValue = demage;
        Player.instance.GetComponent<Animator>().speed = actionSpeed;
    }

    public IEnumerator Do()
    {
        float value = 0;
        // With damage 50 and three enemies in range, per is 4 and the one-second bonus is 12.
        float per = Player.instance.attribute.demageValue * 0.08f;
        List<EnemyBase> list = EnemyManager.instance.enemyBaseList;
        for (int i = 0; i < list.Count; i++)
        {
            if (2 > Vector2.Distance(list[i].transform.position, Player.instance.transform.position))
            {
                value += per;
            }
        }
        Player.instance.attribute.demageValue += value;
        yield return new WaitForSeconds(1);
        Player.instance.attribute.demageValue -= value;
        // Do2 may reset damage to the saved base while this bonus is applied, so the subtraction
        // is clamped to keep damage from falling below that base.
        if (Player.instance.attribute.demageValue < demage)
        {
            Player.instance.attribute.demageValue = demage;
        }
        StartCoroutine(Do());
    }
}
