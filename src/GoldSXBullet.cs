using UnityEngine;

public class GoldSXBullet : MonoBehaviour
{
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
        if (other == null || other.gameObject.transform.parent == null)
        {
            return;
        }
        var sb2 = other.gameObject.transform.parent.gameObject;
        if (sb2.tag == "Enemy")
        {

            float max = Player.instance.attribute.demageValue * (1 + Player.instance.attribute.floatDemage);
            float min = Player.instance.attribute.demageValue * (1 - Player.instance.attribute.floatDemage);
            //浮动范围
            float S1 = UnityEngine.Random.Range(min, max);
            bool cr = UnityEngine.Random.Range(0, 1.0f) < Player.instance.attribute.critRate ? false : true;
            
            if (cr == true)
            {
                
                sb2.SendMessage("Msg_DeHP", new EnemyBase.Msg_DeHP_Parameter()
                {
                    value = (int)S1,
                    type = FloatCanvas.NumberType.Yellow
                });
                if (sb2.GetComponent<EnemyBase>().attribute.hp >= 0)
                {
                    sb2.SendMessage("Msg_Blackout", new EnemyBase.Msg_Blackout_Parameter()
                    {
                        time = 3f
                    });
                }

                
            }
            else
            {
                S1 *= Player.instance.attribute.cirtScale;
               
                sb2.SendMessage("Msg_DeHP", new EnemyBase.Msg_DeHP_Parameter()
                {
                    value = (int)S1,
                    type = FloatCanvas.NumberType.Yellow
                });

                if (sb2.GetComponent<EnemyBase>().attribute.hp >= 0)
                {
                    sb2.SendMessage("Msg_Blackout", new EnemyBase.Msg_Blackout_Parameter()
                    {
                        time = 3f
                    });
                }
            }
        }
    
        doB = false;
    }
}
