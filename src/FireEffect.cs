/*
 * Burning area that damages enemies inside it once per second for three seconds. Trigger enter and
 * exit keep the list of enemies inside. DeHp sends each listed enemy a red 2-point Msg_DeHP every
 * second, and Do destroys the object after 3 seconds, which ends both coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FireEffect : MonoBehaviour
{
    public List<GameObject> enemies; //保存当前火焰效果伤害的物体
	void Start () 
    {
        enemies = new List<GameObject>();//初始化
        StartCoroutine(DeHp());//开启持续伤害
        StartCoroutine(Do());//开启销毁功能
	
	}
    public  IEnumerator Do()//动画时间
    {
        yield return new WaitForSeconds(3.0f);
        //动画完成后销毁
        Destroy(this.gameObject);
    }
    public void OnTriggerEnter2D(Collider2D other)
    {
        // Enemies are identified by the collider's parent object, so colliders without a parent
        // are skipped.
        if (other == null || other.gameObject.transform.parent == null) return;
        GameObject go = other.gameObject.transform.parent.gameObject;
        // The Contains check stops an enemy with several child colliders from being listed, and
        // burned, more than once.
        if (go.tag == "Enemy"&&!enemies.Contains(go))   enemies.Add(go);//判断是敌人则添加

    }
    public void OnTriggerExit2D(Collider2D other)
    {
        if (other == null || other.gameObject.transform.parent == null) return;
        GameObject go = other.gameObject.transform.parent.gameObject;
        if (go.tag == "Enemy" && enemies.Contains(go)) enemies.Remove(go);//脱离则不添加

    }

    /// <summary>
    ///燃烧伤害
    /// </summary>
    public IEnumerator DeHp()
    {
        //便利当前保存的敌人
        //和敌人掉血
        foreach(var enemy in enemies)
        {
            // Every listed enemy takes a fixed 2 damage per tick, shown in red.
            enemy.SendMessage("Msg_DeHP",new EnemyBase.Msg_DeHP_Parameter()
            {
                value = 2, type = FloatCanvas.NumberType.Red
            });
        }
        yield return new WaitForSeconds(1.0f);
        // Waits one second and then runs itself again as a nested coroutine, so ticks repeat until
        // the object is destroyed.
        yield return DeHp();
    }
	
}
