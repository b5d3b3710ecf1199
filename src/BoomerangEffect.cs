/*
 * Flies a boomerang out from the player's facing side and back, damaging enemies it touches and
 * healing the player if it is caught on the return. Start picks the left or right anchor from the
 * player's sprite flip and tweens out by distance over time. It then sets go and tweens back to
 * the launch x. The trigger handler reads go to choose the damage and whether a catch counts.
 */
using UnityEngine;
using DG.Tweening;

public class BoomerangEffect : MonoBehaviour
{
    public float distance;
    public float time;
    public float pX = 0;
    /// <summary>
    /// False on the outbound leg and true once the return tween has started.
    /// </summary>
    public bool go = false;

    Tweener tw;

    // Use this for initialization
    void Start()
    {
        go = false;
        SpriteRenderer theSp = Player.instance.GetComponent<SpriteRenderer>();
        if(theSp.flipX)
        {
            transform.position = Player.instance.leftAp.position;
            pX = transform.position.x;

            GetComponent<SpriteRenderer>().flipX = true;
            // The return target pX is the launch x fixed at launch, not the player's current
            // position.
            transform.DOMoveX(transform.position.x - distance, time).OnComplete(() =>
            {
                go = true;
                tw = transform.DOMoveX(pX, time).OnComplete(()=>{
                    Destroy(gameObject);
                });
            });
        }
        else
        {
            transform.position = Player.instance.rightAp.position;
            pX = transform.position.x;

            GetComponent<SpriteRenderer>().flipX = false;
            transform.DOMoveX(transform.position.x + distance, time).OnComplete(() =>
            {
                go = true;
                tw=transform.DOMoveX(pX, time).OnComplete(() => {

                    Destroy(gameObject);
                });
              
            });
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other == null || other.gameObject.transform.parent == null)
            return;
        // Hit colliders are expected on a child object; the tag check and the messages go to their
        // parent.
        GameObject demage = other.gameObject.transform.parent.gameObject;
        if(demage.tag=="Enemy")
        {
            if(!go)
            {
                // Outbound hits deal 65% of the player's damage and return hits deal 85%, both
                // truncated.
                float value = Player.instance.attribute.demageValue * 0.65f;
                demage.SendMessage("Msg_DeHP",
                    new EnemyBase.Msg_DeHP_Parameter
                    {
                        value = (int)value,
                        type = FloatCanvas.NumberType.White
                    }
                    );
            }
            else
            {
                float value = Player.instance.attribute.demageValue * 0.85f;
                demage.SendMessage("Msg_DeHP",
                    new EnemyBase.Msg_DeHP_Parameter
                    {
                        value = (int)value,
                        type = FloatCanvas.NumberType.Yellow
                    }
                    );
            }
        }

        if (demage.tag == "Player")
        {
            if(go)
            {
                Player.instance.Msg_ReHP(new Player.Msg_ReHP_Parameter
                {
                    value = 10,
                    type = FloatCanvas.NumberTypeX.SGreen
                });

                // Kill(true) completes the return tween, running its OnComplete, before the object
                // is destroyed.
                tw.Kill(true);
                Destroy(gameObject);
            }
        }
    }
}
