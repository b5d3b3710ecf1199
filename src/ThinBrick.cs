/*
 * A spinning hazard. Start tweens an integer angle from 0 to 270 over 0.8 s and applies it as the
 * z rotation on each update. When it touches a collider whose parent is tagged Player, it deals 25
 * damage, stops the spin, clears its parent enemy's close-range flag and destroys itself.
 */
using UnityEngine;
using DG.Tweening;

public class ThinBrick : MonoBehaviour {
    Tweener tw;
	// Use this for initialization
	void Start () {
        int n = 0;
       tw= DOTween.To(delegate()
        {

            return n;
        }, delegate (int x)
        {
            n = x;
        },270, 0.8f).OnUpdate(delegate()
        {
            // The integer tween moves the angle in whole degrees.
            transform.rotation = Quaternion.Euler(0,0,n);
        });

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnTriggerEnter2D(Collider2D other)
    {
        if(other)
        {
            if (other.transform.parent)
            {
                if (other.transform.parent.tag == "Player")
                {
                    // The damage goes by SendMessage to the parent object that holds the player
                    // components.
                    other.transform.parent.gameObject.SendMessage("Msg_DeHP",new Player.Msg_DeHP_Parameter { value = 25, 
                        type=FloatCanvas.NumberTypeX.LRed});

                    tw.Kill(true);
                    // This requires the brick's own parent to carry EnemyBase.
                    transform.parent.GetComponent<EnemyBase>().isInCloseAttackRange = false;
                    Destroy(gameObject);

                }
            }
        }

    }
}
