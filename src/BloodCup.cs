/*
 * Gives two healing effects. A passive loop, started by Effect and stopped by Remove, restores a
 * quarter of the player's missing health every five seconds. An active use drains nearby enemies
 * and heals the player from part of the drained amount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BloodCup : ItemBase
{
    public override void Effect()
    {
        StartCoroutine(Do());
    }

    public override void Remove()
    {
        StopAllCoroutines();
    }
    public override void ActiveFunc()
    {
        int healValue = 0;

        List<EnemyBase> bas = EnemyManager.instance.enemyBaseList;

        for (int i = 0; i < bas.Count; i++)
        {
            if(bas[i]==null)
                continue;
            if(Vector2.Distance(bas[i].gameObject.transform.position,Player.instance.transform.position)<2)
            {
                // Each non-null enemy within 2 units loses 20% of its own maxHp, truncated; for
                // example, maxHp 55 gives 11.
                float gt = bas[i].attribute.maxHp * 0.2f;
                healValue +=(int) gt;
                bas[i].SendMessage("Msg_DeHP",
                    new EnemyBase.Msg_DeHP_Parameter
                    {
                        value = (int)gt,
                        type = FloatCanvas.NumberType.Red
                    }
                    );
            }
        }
        GetComponent<ItemButton>().timer = 0;
        // Heals 15% of the total drained, truncated, so 31 drained heals 4; with no enemy in range
        // the heal is 0.
        Player.instance.Msg_ReHP(new Player.Msg_ReHP_Parameter
        {
            value = (int)(healValue *0.15),
            type = FloatCanvas.NumberTypeX.MGreen
        });
    }

    public IEnumerator Do()
    {
        yield return new WaitForSeconds(5);
        // For example, maxHp 100 with hp 60 restores 10.
        float plus = (Player.instance.attribute.maxHp - Player.instance.attribute.hp) * 0.25f;
        Player.instance.Msg_ReHP(new Player.Msg_ReHP_Parameter
        {
            value = (int)plus,
            type = FloatCanvas.NumberTypeX.MGreen
        }
        );
        StartCoroutine(Do());
    }
}
