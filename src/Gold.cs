/*
 * Gold pickup: Blast throws the coin with a random impulse and blocks collection for half a
 * second, after which a collider whose parent is tagged Player, while staying in its trigger,
 * collects it.
 */
using UnityEngine;
using DG.Tweening;

public class Gold : MonoBehaviour
{
    public float dis;
    public float moveSpeed;
    public int value;
    private bool isCenter;

    /// <summary>
    /// 掉落金币，先产生爆裂效果
    /// </summary>
    public void Blast()
    {
        // Integer Random.Range excludes its maximum, so each component runs from -5 to 4.
        int x = Random.Range(-5, 5);
        int y = Random.Range(-5, 5);
        isCenter = false;
        GetComponent<Rigidbody2D>().AddForce(new Vector2(x, y), ForceMode2D.Impulse);

        float time = 0;
        DOTween.To(() => { return time; }, t => { time = t; }, 0.5f, 0.5f).OnComplete(() =>
          {
              isCenter = true;
          });
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (isCenter == false) return;

        if (other == null || other.gameObject.transform.parent == null) return;
        if (other)
        {
            // Credits value to the player and destroys the coin.
            if (other.transform.parent.tag == "Player")
            {
                Player.instance.Msg_GetGold(new Player.Msg_GetGold_Parameter() { value = value });
                Destroy(this.gameObject);
            }
        }
    }
}
