/*
 * Every half second while equipped, heals the player by one hundredth of maxHp if the player's
 * rigidbody is moving; Remove stops the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BloodShoes : ItemBase {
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
        if (Player.instance.rigidbody.velocity != Vector2.zero)
        {
            // Integer division happens first, so maxHp 250 heals 2 and anything under 100 heals 0.
            float value = Player.instance.attribute.maxHp / 100;
            Player.instance.Msg_ReHP(new Player.Msg_ReHP_Parameter
            {
                value =(int) value,
                type = FloatCanvas.NumberTypeX.SGreen
            });
        }

        yield return new WaitForSeconds(0.5f);

        StartCoroutine(Do());
    }
}
