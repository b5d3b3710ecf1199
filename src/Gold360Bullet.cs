/*
 * A bullet that tweens to vPos over 1.7 seconds and is destroyed on arrival or on its first enemy
 * hit, which deals a fixed 8 damage.
 */
using UnityEngine;
using DG.Tweening;

public class Gold360Bullet : PlayerBullet {

    public Vector2 vPos;

    public Tweener twX;

    bool hit;

    public override void Do(bool b)
    {
        twX = transform.DOMove(vPos, 1.7f).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
    public void OnTriggerEnter2D(Collider2D other)
    {
        // The hit flag and the disabled collider stop a bullet that touches several enemies in one
        // frame from damaging more than once.
        if (hit)
            return;
        if (other == null || other.gameObject.transform.parent == null)
            return;
        Debug.Log("hehe");
        GameObject demage = other.gameObject.transform.parent.gameObject;
        if (demage.tag == "Enemy")
        {
            hit = true;
            demage.SendMessage("Msg_DeHP",
                new EnemyBase.Msg_DeHP_Parameter
                {
                    value = 8,
                    type = FloatCanvas.NumberType.Yellow
                }
                );
            GetComponent<BoxCollider2D>().enabled=false;
            Destroy(gameObject);
        }
    }
}
