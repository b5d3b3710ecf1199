/*
 * Item that boosts damage and crit scale: ×1.5 each while hp is under 15% of maxHp, otherwise
 * ×1.08 and ×1.15. Effect saves the base values, applies the boost and subscribes to the status
 * update event. Each event resets to the saved base before reapplying, so boosts do not compound.
 * Remove restores the saved values and unsubscribes.
 */
using UnityEngine;

public class MonsterTooth : ItemBase
{
    float demage = 0;
    float critScale = 0;

    public override void Effect()
    {
        demage = Player.instance.attribute.demageValue;
        critScale = Player.instance.attribute.cirtScale;

        // With maxHp 100, the threshold is 15, so at hp 10 damage 100 becomes 150.
        if(Player.instance.attribute.hp < Player.instance.attribute.maxHp * 0.15f)
        {
            Player.instance.attribute.demageValue *= 1.5f;
            Player.instance.attribute.cirtScale *= 1.5f;
        }
        else
        {
            Player.instance.attribute.demageValue *= 1.08f;
            Player.instance.attribute.cirtScale *= 1.15f;
        }

        Player.instance.EventControllerPlayerStatusPanelDataUpdate += OnPlayerHpChanged;
    }

    public override void Remove()
    {
        Player.instance.attribute.demageValue = demage;
        Player.instance.attribute.cirtScale = critScale;

        Player.instance.EventControllerPlayerStatusPanelDataUpdate -= OnPlayerHpChanged;
        
    }

    public void OnPlayerHpChanged()
    {
        // Resets to the values saved in Effect first, so repeated events re-derive the boost
        // rather than multiplying it again.
        Player.instance.attribute.demageValue = demage;
        Player.instance.attribute.cirtScale = critScale;

        if (Player.instance.attribute.hp < Player.instance.attribute.maxHp * 0.15f)
        {
            Player.instance.attribute.demageValue *= 1.5f;
            Player.instance.attribute.cirtScale *= 1.5f;
        }
        else
        {
            Player.instance.attribute.demageValue *= 1.08f;
            Player.instance.attribute.cirtScale *= 1.15f;
        }


    }

}
