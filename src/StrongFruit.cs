/*
 * Item whose coroutine raises max HP by 1 right away and then every 3 seconds by restarting
 * itself. Remove stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 强者果实
/// </summary>
public class StrongFruit : ItemBase
{
    public override void Effect()
    {
        StartCoroutine(Do());
    }

    public override void Remove()
    {
        StopAllCoroutines();
    }

    public IEnumerator Do()
    {
        Player.instance.Msg_CMaxHP(1);
        yield return new WaitForSeconds(3);
        StartCoroutine(Do());
    }



}
