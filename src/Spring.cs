/*
 * Pushes the player upward, or makes an enemy jump to a marker point, when their collider enters
 * this trigger. Only colliders whose parent is tagged Player or Enemy are handled.
 */
using UnityEngine;
using DG.Tweening;

public class Spring : MonoBehaviour
{
    public enum PlayerJump
    {
        None,
        Left,
        Right
    }

    public enum SpringType
    {
        Big,Small
    }


    public GameObject enemyPointLeft;
    public GameObject enemyPointRight;
    public SpringType springType;
    PlayerJump playerJump;
    // Start is called before the first frame update
    void Start()
    {
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other && other.transform.parent && other.transform.parent.tag == "Player")
        {
            // The impulse goes to Player.instance's body, not to the collider's own body: 0.7
            // upward for Big and 0.6 for Small.
            if (springType == SpringType.Big)
                Player.instance.rigidbody.AddForce(new Vector2(0, 0.7f), ForceMode2D.Impulse);
            else
                Player.instance.rigidbody.AddForce(new Vector2(0, 0.6f), ForceMode2D.Impulse);
        }
        else if (other && other.transform.parent && other.transform.parent.tag == "Enemy")
        {
            var enemy = other.transform.parent.GetComponent<EnemyBase>();
            // Compares the GameObject name; enemies with these four exact names are left alone.
            switch (enemy.name)
            {
                case "fat":
                case "mosquito":
                case "eye":
                case "Bick":
                    return;
                default:
                    break;
            }
            // A flipped sprite jumps to the right point, an unflipped one to the left point, each
            // with height 1.2, one jump and 2 seconds; if the matching point is unassigned,
            // nothing happens.
            if (enemy.sprite.flipX && enemyPointRight)
            {
                other.transform.parent.GetComponent<EnemyBase>().rigidbody.DOJump(enemyPointRight.transform.position, 1.2f, 1, 2);
            }
            else if (!enemy.sprite.flipX && enemyPointLeft)
            {
                other.transform.parent.GetComponent<EnemyBase>().rigidbody.DOJump(enemyPointLeft.transform.position, 1.2f, 1, 2);
            }
        }
    }
}
