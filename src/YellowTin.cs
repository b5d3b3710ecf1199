/*
 * One-shot item: activation runs the player's KeepEp10 coroutine on the Player object, so it keeps
 * running after this item's object is destroyed.
 */
using UnityEngine;

/// <summary>
/// 黄金罐头
/// </summary>
public class YellowTin : ItemBase
{

    public override void ActiveFunc()
    {
        Player.instance.StartCoroutine(Player.instance.KeepEp10());
        Destroy(this.gameObject);
    }
}
