/*
 * Once Effect starts it, a loop deals 20% of the player's damage value, truncated, to every enemy
 * within 2 units of the player. It then waits one second and starts itself again, so the first
 * pulse lands immediately.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CiHuan : ItemBase
{
    public override void Effect()
    {
        StartCoroutine(Do());
    }

    public override void ActiveFunc()
    {
        
    }

    public override void Remove()
    {

    }
    public IEnumerator Do()
    {
        List<EnemyBase> bs = EnemyManager.instance.enemyBaseList;
        for (int i = 0; i < bs.Count; i++)
        {
            if(2>Vector2.Distance(bs[i].transform.position,Player.instance.transform.position))
            {
                // For example, damage 12 gives 2.4, which is sent as 2.
                float value = Player.instance.attribute.demageValue * 0.2f;
                bs[i].SendMessage("Msg_DeHP",
                    new EnemyBase.Msg_DeHP_Parameter
                    {
                        value = (int)value,
                        type = FloatCanvas.NumberType.White
                    }
                    );
            }
        }
        yield return new WaitForSeconds(1);
        StartCoroutine(Do());
    }
}
