/*
 * Item that subscribes to the enemy death event while equipped and grants 10 gold through
 * Player.Msg_GetGold on each death. Remove unsubscribes.
 */
using UnityEngine;


/// <summary>
/// 钱包
/// </summary>
public class Purse : ItemBase
{
    public override void Effect()
    {
        EnemyManager.instance.OnEnemyDead += OnEnemyDead;
    }

    public override void Remove()
    {
        EnemyManager.instance.OnEnemyDead -= OnEnemyDead;
    }


    private void OnEnemyDead()
    {
        Debug.Log("+10g");
        Player.instance.Msg_GetGold(new Player.Msg_GetGold_Parameter { value = 10 });
    }



}
