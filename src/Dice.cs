/*
 * A single-use roll that hits every enemy within 2 units with one shared random damage value and
 * then destroys the item.
 */
using System.Collections.Generic;
using UnityEngine;

public class Dice : ItemBase
{
    public override void ActiveFunc()
    {
        List<EnemyBase> bs = EnemyManager.instance.enemyBaseList;

        int demage = (int)Player.instance.attribute.demageValue;

        // The integer Random.Range excludes its max, so damage 10 rolls 10 to 29; with cirtScale
        // 1.5 that becomes 15 to 43.
        int demage1 = (int)(Random.Range(demage,demage*3) * Player.instance.attribute.cirtScale);

        for (int i = 0; i < bs.Count; i++)
        {
            if(2>Vector2.Distance(Player.instance.transform.position,bs[i].transform.position))
            {
                bs[i].SendMessage("Msg_DeHP",
                    new EnemyBase.Msg_DeHP_Parameter
                    {
                        value = demage1,
                        type = FloatCanvas.NumberType.Red
                    }
                    );
            }
        }

        Destroy(gameObject);
    }
}
