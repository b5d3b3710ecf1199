/*
 * Blade slash that starts at the player's left or right attack point, depending on the sprite's
 * flipX, and slides horizontally by distance over time at constant speed before destroying itself.
 * Any enemy it touches takes a hit scaled from the player's demageValue. Below half max hp the
 * multiplier is cirtScale with a yellow number; otherwise it is a fixed 1.5 with a white number.
 */
using UnityEngine;
using DG.Tweening;
public class LeeKnifeEffect : MonoBehaviour
{

    /// <summary>
    /// 移动的距离
    /// </summary>
    public float distance;
    /// <summary>
    /// 移动所需要的时间
    /// </summary>
    public float time;

    /// <summary>
    /// Start
    /// </summary>
    void Start()
    {
        //判断朝向
        SpriteRenderer tempRenderer = Player.instance.GetComponent<SpriteRenderer>();

       //依据面向朝向位置来运动
        if(tempRenderer.flipX)//左
        {
            //设置刀的初始位置
            transform.position = Player.instance.leftAp.position;
            //设置刀的翻转
            GetComponent<SpriteRenderer>().flipX = true;

            // Facing left moves toward smaller x; the tween's completion is the only place the
            // slash is destroyed.
            transform.DOMoveX(transform.position.x - distance, time).OnComplete(() => 
            {
                //删除刀光
                Destroy(this.gameObject);
            }).SetEase(Ease.Linear);
        }
        else//右
        {
            //设置刀的初始位置
            transform.position = Player.instance.rightAp.position;
            //设置刀的翻转
            GetComponent<SpriteRenderer>().flipX = false;

            // Mirror of the left case, moving distance units toward larger x.
            transform.DOMoveX(transform.position.x + distance, time).OnComplete(() => 
            {
                //删除刀光
                Destroy(this.gameObject);
            }).SetEase(Ease.Linear);
        }
       
    }
    /// <summary>
    /// 碰撞检测
    /// </summary>
    /// <param name="other"></param>
    public void OnTriggerEnter2D(Collider2D other)
    {
        // The enemy is the collider's parent object, so parentless colliders are skipped.
        if (other == null || other.gameObject.transform.parent == null) return;
        GameObject tempGo = other.gameObject.transform.parent.gameObject;
        if (tempGo.tag == "Enemy")
        {
          
            // Example with demageValue 10: an enemy at 40 of 100 hp is below 50, so it takes 10
            // times cirtScale in yellow. At 50 or 60 hp it takes 10 × 1.5 = 15 in white. Values
            // are truncated to int, so 10.5 sends 10.
            EnemyBase tempEnemyBase=tempGo.GetComponent<EnemyBase>();
            //如果当前hp低于50%则触发斩杀效果(检测敌人hp是否低于50%)
            if (tempEnemyBase.attribute .hp < tempEnemyBase.attribute.maxHp*0.5f) {
                //检测是否暴击并计算伤害值
                float tempCritValue = Player.instance.attribute.demageValue * Player.instance.attribute.cirtScale;
                //设置伤害文本类型
                //发送伤害
                tempGo.SendMessage("Msg_DeHP", new EnemyBase.Msg_DeHP_Parameter()
                {
                    value = (int)tempCritValue,
                    type = FloatCanvas.NumberType.Yellow
                });
            }
            else
            {
                //没有斩杀进行伤害
                float tempValue = Player.instance.attribute.demageValue * 1.5f;

                //发送伤害
                tempGo.SendMessage("Msg_DeHP", new EnemyBase.Msg_DeHP_Parameter()
                {
                    value = (int)tempValue,
                    
                    type = FloatCanvas.NumberType.White
                });
            }
        }
    }
}
