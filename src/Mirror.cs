/*
 * Equipping sets the player's mirror flag, and using it sets noDeHp for seven seconds. Remove
 * clears both flags, which ends any active window early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mirror : ItemBase {

    public override void Effect()
    {
        Player.instance.mirror = true;
    }

    public override void Remove()
    {
        Player.instance.mirror = false;
        Player.instance.noDeHp = false;
    }

    public override void ActiveFunc()
    {
        StartCoroutine(Do());
    }

    public IEnumerator Do()
    {
        Player.instance.noDeHp = true;

        yield return new WaitForSeconds(7);

        Player.instance.noDeHp = false;
    }
}
