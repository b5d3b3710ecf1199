/*
 * Handles a bullet's 2D trigger hits: when the hit collider's parent is tagged Enemy, it rolls
 * damage from the player's attributes, may multiply it as a crit, and sends damage and blackout
 * messages to that parent object.
 */
using UnityEngine;

public class GoldSXBullet : MonoBehaviour
{
    /// <summary>
    /// When true, hits are ignored; the hit handler sets it back to false at its end.
    /// </summary>
    public bool doB = false;

    public void DestoryThis()
    {
        Destroy(this.gameObject);
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (doB == true)
        {
            return;
        }
        // Damage goes to the parent of the collider that was hit, so a collider without a parent
        // is skipped.
        if (other == null || other.gameObject.transform.parent == null)
        {
            return;
        }
        var hitObj = other.gameObject.transform.parent.gameObject;
        if (hitObj.tag == "Enemy")
        {

            // Damage is spread evenly around the base value: base 10 with float 0.2 gives a roll
            // between 8 and 12.
            float max = Player.instance.attribute.demageValue * (1 + Player.instance.attribute.floatDemage);
            float min = Player.instance.attribute.demageValue * (1 - Player.instance.attribute.floatDemage);
            //浮动范围
            float demageValue = UnityEngine.Random.Range(min, max);
            // A roll below critRate counts as a crit, so a critRate of 0.25 crits on about a
            // quarter of hits.
            bool noCrit = UnityEngine.Random.Range(0, 1.0f) < Player.instance.attribute.critRate ? false : true;
            
            if (noCrit == true)
            {
                
                hitObj.SendMessage("Msg_DeHP", new EnemyBase.Msg_DeHP_Parameter()
                {
                    value = (int)demageValue,
                    type = FloatCanvas.NumberType.Yellow
                });
                // The enemy's hp is read after the damage message, and the 3-second blackout is
                // sent only while that hp is still zero or more.
                if (hitObj.GetComponent<EnemyBase>().attribute.hp >= 0)
                {
                    hitObj.SendMessage("Msg_Blackout", new EnemyBase.Msg_Blackout_Parameter()
                    {
                        time = 3f
                    });
                }

                
            }
            else
            {
                // The int cast below truncates, so 12.7 damage with a scale of 2 gives 25.
                demageValue *= Player.instance.attribute.cirtScale;
               
                hitObj.SendMessage("Msg_DeHP", new EnemyBase.Msg_DeHP_Parameter()
                {
                    value = (int)demageValue,
                    type = FloatCanvas.NumberType.Yellow
                });

                if (hitObj.GetComponent<EnemyBase>().attribute.hp >= 0)
                {
                    hitObj.SendMessage("Msg_Blackout", new EnemyBase.Msg_Blackout_Parameter()
                    {
                        time = 3f
                    });
                }
            }
        }
    
        doB = false;
    }
}
