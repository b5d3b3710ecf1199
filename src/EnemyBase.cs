/*
 * Shared enemy component: it holds an enemy's stats and component references, takes hit, heal,
 * stun and knockback messages that change those stats, and answers range and facing questions
 * about the target. InitEnemy fills the component references from the object and its children and
 * must run before Dead, which uses the private attack trigger that only InitEnemy sets. Damage
 * that takes hp to zero or below calls Dead, which shuts down the AI, drops gold and a Recover
 * pickup and plays the death animation, while OnDeadEnd destroys the object. Close reach comes
 * from trigger callbacks setting isInCloseAttackRange, and long reach is a distance band around
 * the target.
 */
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using DG.Tweening;
using BehaviorDesigner.Runtime;

public class EnemyBase : MonoBehaviour
{
    /// <summary>
    /// The object that every range, facing and knockback check measures against; those methods
    /// expect it to be set.
    /// </summary>
    public GameObject target;          //玩家
    public string name;                 //怪物名
    public ActionStatus status;         //怪物的行动状态
    public string des;                  //怪物描述
    public EnemyType type;              //怪物类型（飞行 地面)
    public AttackType attackType;       //怪物攻击类型
    public HpBar hpBar;                 //血条
    /// <summary>
    /// When false, InSpyRange reports the target as always in sight instead of checking
    /// spyDistance.
    /// </summary>
    public bool openSpy;                //可以追踪
    public bool openFear;               //可以害怕
    public bool openEscape;             //可以逃跑
    public bool openChase;              //可以追逐
    public GameObject objNear;          //近距离目标   
    public GameObject objFar;           //远距离目标
    public float eTargetHpRate;         //逃走 目标HP小于值
    public float eSelfHpRate;           //逃走 自身HP小于值
    public float eFearValue;            //逃走 恐惧值小于值
    public float cTargetHpRate;         //追逐 目标HP小于值
    public float cSelfHpRate;           //追逐 自身HP小于值
    public float cFearValue;            //追逐 恐惧值小于值

    /// <summary>
    /// Set and cleared by the trigger callbacks at the end of the class when a Player-tagged
    /// collider enters or leaves; InCloseAttackRange returns it as it stands.
    /// </summary>
    public bool isInCloseAttackRange;   //进入近距离攻击范围
    public bool isInLongAttackRange;    //进入远距离攻击范围

    //基础属性
    public EnemyAttribute attribute;                //属性
    public CircleCollider2D enemyCollider;                //模型碰撞体
    /// <summary>
    /// Assigned only in InitEnemy; Dead deactivates its GameObject.
    /// </summary>
    private BoxCollider2D attackTrigger;                //攻击检测碰撞体
    public Rigidbody2D rigidbody;                    //刚体
    public SpriteRenderer sprite;                    //精灵
    public BehaviorTree aiTree;                     //Behavior Tree
    public Animator animator;
    public Transform bloodPoint;
    public int gold;
    public int reHp;
    public int reMp;

    //当前属性
    private EnemyAttribute baseAttribute;           //基础属性(基础属性会随等级、buff改变)
    private EnemyAttribute effectAttribute;         //表面上的属性
    public EnemyEffectSystem enemyEffectSystem;
    /// <summary>
    /// The running stun tween, kept so that a new stun can finish the old one first.
    /// </summary>
    private Tweener blackout;                       //定身

    public enum ActionStatus
    {
        Idle,                  //待机
        Following,             //跟随
        Spy,                   //侦查
        Chase,                 //追逐
        Escape,                //逃跑
        Attack,                //攻击
    }

    public enum AttackType
    {
        CloseRange,             //近距离攻击
        LongRange,              //远距离攻击
        DoubleRange,            //远近距离攻击
    }

    //属性类
    [System.Serializable]
    public struct EnemyAttribute
    {
        public int hp;                          //生命
        public int maxHp;                       //最大生命
        public int demage;                      //攻击力
        public float floatDemage;               //攻击力浮动(百分比)
        public float defenceValue;              //防御力（百分比）
        public float spyDistance;               //视野距离
        public float longRangeAttackDistance;   //最大远程攻击距离
        public float maxLongAttackDistance;     //远程最大可攻击距离            
        public float minLongAttackDistance;     //远程最小可攻击距离           
        public float moveSpeed;                 //移动速度(每秒)
        public float fearValue;                 //惧怕程度（恐惧)
    }

    public struct Msg_Blackout_Parameter
    {
        public float time;
    }

    public struct Msg_DeHP_Parameter
    {
        public int value;
        public FloatCanvas.NumberType type;//伤害类型
    }

    public struct Msg_ReHP_Parameter
    {
        public int value;
        public FloatCanvas.NumberType type;//伤害类型
    }

    [System.Serializable]
    public enum EnemyType
    {
        Fly,
        Ground
    }

    public virtual void Msg_Blackout(Msg_Blackout_Parameter par)
    {
        float time = 0;
        // Killing with complete set to true runs the previous stun's OnComplete first, so its
        // effect is destroyed and moveSpeed restored before the speed is saved below; otherwise a
        // stun landing during a stun would save 0 and leave the enemy frozen.
        blackout.Kill(true);
        GameObject effect = GameObject.Instantiate(Resources.Load("Gold_SX_Effect")) as GameObject;
        effect.transform.SetParent(transform);
        // Placed a quarter unit above the blood point in local space, so the effect moves with the
        // enemy.
        effect.transform.localPosition = bloodPoint.localPosition + new Vector3(0, 0.25f, 0);
        float moveSpeed = attribute.moveSpeed;
        // The tween counts a throwaway value from 0 to 3 over 3 seconds, serving only as a timer:
        // OnStart freezes movement and animation, and OnComplete restores the saved speed, sets
        // the animator back to speed 1 and removes the effect.
        blackout = DOTween.To(() => { return time; }, x => { time = x; }, 3, 3)
            .OnStart(() =>
            {
                attribute.moveSpeed = 0;
                animator.speed = 0;
            })
            .OnComplete(() =>
            {
                attribute.moveSpeed = moveSpeed;
                animator.speed = 1;
                Destroy(effect);
            });
    }

    public virtual void Msg_DeHP(Msg_DeHP_Parameter par)
    {
        // Negative damage is ignored, and so is any hit on an enemy already at zero hp or below,
        // so Dead is reached from here at most once.
        if (par.value < 0 || attribute.hp <= 0) return;

        attribute.hp -= par.value;

        // Example: hp 15 and a hit of 20 leave hp at -5, which calls Dead; hp is not clamped to
        // zero.
        if (attribute.hp <= 0) { Dead(); }

        hpBar.GetComponent<HpBar>().DeValue(par.value);
        string number = "-" + par.value.ToString();
        // The floating number appears at the blood point's offset from the enemy's position.
        FloatCanvas.instance.CreateMFloatNumber(number, transform.position + bloodPoint.localPosition, par.type);
    }

    public void Msg_ReHP(Msg_ReHP_Parameter par)
    {
        if (par.value < 0) return;

        string number = "+" + par.value.ToString();
        FloatCanvas.instance.CreateMFloatNumber(number, transform.position, par.type);

        int temp = attribute.hp + par.value;
        // Overheal is capped: with hp 80, maxHp 100 and a heal of 30, temp is 110, so the bar gets
        // DeValue(-20) and hp becomes 100, while the floating text still shows +30.
        if (temp >= attribute.maxHp)
        {
            int value = attribute.maxHp - attribute.hp;
            hpBar.GetComponent<HpBar>().DeValue(-value);
            attribute.hp = attribute.maxHp;
        }
        else
        {
            attribute.hp += par.value;
            // Below the cap the whole heal goes to the bar's DeValue as a negative amount, the
            // same call that damage makes with a positive one.
            hpBar.GetComponent<HpBar>().DeValue(-par.value);
        }
    }

    /// <summary>
    /// Pushes the enemy dis units along x away from the target, to the left when the target is to
    /// the right, keeping y and setting z to 0; DOMove moves the Rigidbody2D there over 0.3
    /// seconds.
    /// </summary>
    public virtual void Msg_Repel(float dis)
    {
        if (target.transform.position.x > transform.position.x)
        {
            Vector3 desPosition = new Vector3(transform.position.x - dis, transform.position.y, 0);

            rigidbody.DOMove(desPosition, 0.3f);
        }
        else
        {
            Vector3 desPosition = new Vector3(transform.position.x + dis, transform.position.y, 0);

            rigidbody.DOMove(desPosition, 0.3f);
        }
    }

    public virtual void Dead()
    {
        // Turning off the behaviour tree, the attack trigger and the hp bar first keeps the dead
        // enemy from acting, hitting or showing health while the animation plays.
        aiTree.enabled = false;
        attackTrigger.gameObject.SetActive(false);
        hpBar.gameObject.SetActive(false);
        // The death animation state is this class's name field plus "_dead", so a name of Bat
        // plays Bat_dead.
        string deadStr = name + "_dead";
        GoldManager.instance.CreateGold(gold, transform);
        EnemyManager.instance.DelectEnemy(this);
        // Spawns a Recover object at the enemy's position and hands it reHp and reMp.
        GameObject obj = Resources.Load("Recover") as GameObject;
        GameObject temp = GameObject.Instantiate(obj);
        temp.transform.position = transform.position;
        temp.GetComponent<Recover>().Blast(reHp, reMp);
        // The object is not destroyed here; OnDeadEnd does that.
        animator.Play(deadStr);
    }

    public void OnDeadEnd()
    {
        Destroy(this.gameObject);
    }
    /// <summary>
    /// The collider and attack trigger come from this object or its children (the first match of
    /// each type), and the rest come from this object itself.
    /// </summary>
    public void InitEnemy()
    {
        enemyCollider = GetComponentInChildren<CircleCollider2D>();
        attackTrigger = GetComponentInChildren<BoxCollider2D>();
        rigidbody = this.GetComponent<Rigidbody2D>();
        sprite = this.GetComponent<SpriteRenderer>();
        aiTree = this.GetComponent<BehaviorTree>();
        animator = this.GetComponent<Animator>();
    }

    void Update()
    {
    }

    /// <summary>
    /// 判断怪物是否可侦查到目标
    /// </summary>
    /// <returns></returns>
    public bool InSpyRange()
    {
        if (openSpy == false)
            return true;

        return (Vector2.Distance(target.transform.position, this.gameObject.transform.position) <= attribute.spyDistance);
    }

    /// <summary>
    /// CloseRange enemies rely only on the trigger flag, LongRange uses only the distance band, and
    /// DoubleRange accepts either.
    /// </summary>
    public virtual bool InAttackRange()
    {
        if (attackType == AttackType.CloseRange)
        {
            //近两攻击函数
            return InCloseAttackRange();
        }
        else
        {
            return InLongAttackRange() || (attackType == AttackType.DoubleRange && InCloseAttackRange());
        }
    }

    public virtual bool InLongAttackRange()
    {
        if (attackType == AttackType.CloseRange)
        {
            return false;
        }

        float dis = Vector2.Distance(this.gameObject.transform.position, target.transform.position);
        // Both bounds are exclusive: with minLongAttackDistance 2 and longRangeAttackDistance 8,
        // distances 2 and 8 fail and 5 passes.
        return (dis < attribute.longRangeAttackDistance) && (dis > attribute.minLongAttackDistance);
    }

    public virtual bool InCloseAttackRange()
    {
        return isInCloseAttackRange;
    }

    public void ForwardToTarget()
    {
        // flipX is set when the target is to the right, so the unflipped sprite is treated as
        // facing left; an equal x counts as left.
        if (target.transform.position.x > transform.position.x)
        {
            sprite.flipX = true;
        }
        else
        {
            sprite.flipX = false;
        }
    }

    /// <summary>
    /// 绘制视野范围和远距离攻击范围
    /// </summary>
    private void OnDrawGizmos()
    {
        //绘制视野范围
        if (openSpy == true)
        {
            // Drawing in the enemy's local space makes the circle follow its position, rotation
            // and scale; the matrix and colour are put back afterwards so other gizmo drawing is
            // unaffected.
            Matrix4x4 temp = Gizmos.matrix;
            Gizmos.matrix = transform.localToWorldMatrix; //20200202,添加碰撞体旋转后绘制同步旋转
            Color oldColor = Gizmos.color;
            Gizmos.color = Color.green;
            Vector2 lastUpdate = Vector2.zero;
            Vector2 last = Vector2.zero;
            // The circle is a polyline of points 0.1 radians apart: angles 0 to 6.2 give 63
            // points, joined in order.
            for (float angle = 0.0f; angle < Mathf.PI * 2; angle += 0.1f)
            {
                //计算圆上的点，并描点
                float x = attribute.spyDistance * Mathf.Cos(angle);
                float y = attribute.spyDistance * Mathf.Sin(angle);
                Vector2 point = new Vector2(x, y);

                //首个点记录
                if (angle == 0.0f)
                    last = point;
                else          //画线
                    Gizmos.DrawLine(lastUpdate, new Vector3(x, y));

                lastUpdate = point;
            }//循环体结束，画最后一条线
            // Closes the circle from the last point, at 6.2 radians, back to the first at angle 0.
            Gizmos.DrawLine(last, lastUpdate);
            Gizmos.color = oldColor;
            Gizmos.matrix = temp;
        }

        // The long-range circles are drawn for LongRange and DoubleRange: red for the outer limit
        // and yellow for the minimum distance.
        if (attackType != AttackType.CloseRange)
        {
            //绘制 远距离最大攻击范围
            {
                Matrix4x4 temp = Gizmos.matrix;
                Gizmos.matrix = transform.localToWorldMatrix; //20200202,添加碰撞体旋转后绘制同步旋转
                Color oldColor = Gizmos.color;
                Gizmos.color = Color.red;
                Vector2 lastUpdate = Vector2.zero;
                Vector2 last = Vector2.zero;
                for (float angle = 0.0f; angle < Mathf.PI * 2; angle += 0.1f)
                {
                    //计算圆上的点，并描点
                    float x = attribute.longRangeAttackDistance * Mathf.Cos(angle);
                    float y = attribute.longRangeAttackDistance * Mathf.Sin(angle);
                    Vector2 point = new Vector2(x, y);

                    //首个点记录
                    if (angle == 0.0f)
                        last = point;
                    else          //画线
                        Gizmos.DrawLine(lastUpdate, new Vector3(x, y));

                    lastUpdate = point;
                }//循环体结束，画最后一条线
                Gizmos.DrawLine(last, lastUpdate);
                Gizmos.color = oldColor;
                Gizmos.matrix = temp;
            }

            //绘制 最小攻击范围
            {
                Matrix4x4 temp = Gizmos.matrix;
                Gizmos.matrix = transform.localToWorldMatrix; //20200202,添加碰撞体旋转后绘制同步旋转
                Color oldColor = Gizmos.color;
                Gizmos.color = Color.yellow;
                Vector2 lastUpdate = Vector2.zero;
                Vector2 last = Vector2.zero;
                for (float angle = 0.0f; angle < Mathf.PI * 2; angle += 0.1f)
                {
                    //计算圆上的点，并描点
                    float x = attribute.minLongAttackDistance * Mathf.Cos(angle);
                    float y = attribute.minLongAttackDistance * Mathf.Sin(angle);
                    Vector2 point = new Vector2(x, y);

                    //首个点记录
                    if (angle == 0.0f)
                        last = point;
                    else          //画线
                        Gizmos.DrawLine(lastUpdate, new Vector3(x, y));

                    lastUpdate = point;
                }//循环体结束，画最后一条线
                Gizmos.DrawLine(last, lastUpdate);
                Gizmos.color = oldColor;
                Gizmos.matrix = temp;
            }
        }
    }

    /// <summary>
    /// XShot and YShot do nothing here; subclasses can override them.
    /// </summary>
    public virtual void XShot()
    {
    }

    public virtual void YShot()
    {
    }

    /// <summary>
    /// Any Player-tagged collider entering this object's triggers sets the close-range flag and is
    /// stored in objNear; exit undoes both.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            objNear = other.gameObject;
            isInCloseAttackRange = true;
        }
    }

    public void OnTriggerStay2D(Collider2D other)
    {

    }

    public void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            objNear = null;
            isInCloseAttackRange = false;
        }
    }
}
