/*
 * Passively restores a small share of health and energy every 1.5 seconds, with the first restore
 * right away. On active use it restores the full maxHp and maxEp amounts at once, and Remove stops
 * the passive loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrystalBottle : ItemBase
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
        int hVal = Player.instance.attribute.maxHp;
        int oVal = Player.instance.attribute.maxEp;
        Player.instance.Msg_ReHP(new Player.Msg_ReHP_Parameter
        {
            value = hVal,
            type = FloatCanvas.NumberTypeX.None
        });
        Player.instance.Msg_ReEP(new Player.Msg_ReEP_Parameter
        {
            value = oVal,
            type = FloatCanvas.NumberTypeX.None
        });
    }

    public IEnumerator Do()
    {
        // Integer division happens before the float conversion, so maxHp 250 gives 2 and values
        // under 100 give 0.
        float hValue =Player.instance.attribute.maxHp /100;
        float eValue =Player.instance.attribute.maxEp/100;

        Player.instance.Msg_ReHP(new Player.Msg_ReHP_Parameter
        {
            value = (int)hValue,
            type = FloatCanvas.NumberTypeX.None
        });

        Player.instance.Msg_ReEP(new Player.Msg_ReEP_Parameter
        {
            value = (int)eValue,
            type = FloatCanvas.NumberTypeX.None
        });

        yield return new WaitForSeconds(1.5f);

        StartCoroutine(Do());
    }
}
