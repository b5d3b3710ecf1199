/*
 * Moves a spawned bullet along x with a linear DOTween tween and destroys it when the tween ends.
 * A hit on a collider whose parent is tagged Enemy rolls damage from Player.instance's attributes
 * and sends it through SendMessage. It can also knock the enemy back, and the bullet is destroyed
 * unless it pierces. The tween exists only after Do is called, which the Player's spawn methods do
 * right after instantiating.
 */
using UnityEngine;

using DG.Tweening;

public class PlayerBullet : MonoBehaviour {

    /// <summary>
    /// Travel time is distance / speed, so 10 and 20 give 0.5 s.
    /// </summary>
    public float distance;
    public float speed;

    // 穿透
    public bool trs;
    // 击退
    public bool repel;
    public float repleDis;
    /// <summary>
    /// Multiplies the rolled damage before truncation to int.
    /// </summary>
    public float scale;

    public Tweener tw;

    // Flash That Uesd On Player
    public virtual void Do(bool b)
    {
        // true moves toward negative x and flips the sprite.
        if (b)
        {
            float t = distance / speed;
            GetComponent<SpriteRenderer>().flipX = true;
            tw = transform.DOMoveX(transform.position.x - distance, t, false).OnComplete(() =>
            {
                Destroy(this.gameObject);
            }).SetEase(Ease.Linear);
        }
        else
        {
            float t = distance / speed;
            tw = transform.DOMoveX(transform.position.x + distance, t, false).OnComplete(() =>
            {
                Destroy(this.gameObject);
            }).SetEase(Ease.Linear);
        }
    }
    // Sencond Style : Collider2D
    public void OnTriggerEnter2D(Collider2D other)
    {
        // Damage goes to the parent object, so hits on colliders without a parent are ignored.
        if (other == null || other.gameObject.transform.parent == null)
            return;

        GameObject ob = other.gameObject.transform.parent.gameObject;
        if (ob.tag == "Enemy")
        {
            // Use Player's Attribute Demage
            float maxDemage = Player.instance.attribute.demageValue * (1 + Player.instance.attribute.floatDemage);
            float minDemage = Player.instance.attribute.demageValue * (1 - Player.instance.attribute.floatDemage);
            float demageValue = Random.Range(minDemage, maxDemage);
            bool isCrit = Random.Range(0, 1f) < Player.instance.attribute.critRate ? true : false;
            if (!isCrit)
            {
                ob.SendMessage("Msg_DeHP", new EnemyBase.Msg_DeHP_Parameter { value = (int)(demageValue * scale), type = FloatCanvas.NumberType.White });
            }
            else
            {
                demageValue *= Player.instance.attribute.cirtScale;
                ob.SendMessage("Msg_DeHP", new EnemyBase.Msg_DeHP_Parameter { value = (int)(demageValue * scale), type = FloatCanvas.NumberType.Yellow });
            }

            // 击退使用
            if (repel)
            {
                // The parent must carry an EnemyBase component for knockback.
                ob.GetComponent<EnemyBase>().Msg_Repel(repleDis);
            }

            if (!trs)
            {
                // Without piercing, the bullet ends its tween, completing it first, and is
                // destroyed on its first enemy hit.
                tw.Kill(true);
                Destroy(this.gameObject);
            }  
        }
    }
}
