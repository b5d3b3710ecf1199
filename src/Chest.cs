/*
 * Drives a chest from trigger contacts with colliders whose parent is tagged "Player". Entering
 * plays the outline animation, and leaving returns the chest to normal unless key is set. While
 * the player stays in contact and its animator plays a shooting state, the chest sets key, hides
 * the price sprite and plays the open animation. Do plays a sound, spawns an "ItemDropIcon" above
 * the chest, and turns off the collider and animator.
 */
using UnityEngine;
using DG.Tweening;

public class Chest : MonoBehaviour {
    public SpriteRenderer priceSprite;
    public enum ChestType { Small,Big}
    public ChestType chestType;
    /// <summary>
    /// Once true, leaving the trigger no longer resets the chest to its normal animation.
    /// </summary>
    public bool key;

    Animator animator;

    // Use this for initialization
    void Start () {
        animator = GetComponent<Animator>();
        key = false;
        priceSprite.color = new Color32(0, 0, 0, 0);
    }
	
	// Update is called once per frame
	void Update () {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other && other.transform.parent && other.transform.parent.tag == "Player")
        {
            if(chestType == ChestType.Big)
            {
                animator.Play("big_chest_outline");
            }else
            {
                animator.Play("small_chest_outline");
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other && other.transform.parent && other.transform.parent.tag == "Player")
        {
            if (!key)
            {
                if (chestType == ChestType.Big)
                {
                    animator.Play("big_chest_normal");
                }
                else
                {
                    animator.Play("small_chest_normal");
                }
            }
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other && other.transform.parent && other.transform.parent.tag == "Player")
        {
            // Reads layer 0 of the player's Animator on each stay callback, so a shot fired while
            // in range opens the chest.
            AnimatorStateInfo stateCur = Player.instance.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
            if (stateCur.IsName("suit_stand_shot") || stateCur.IsName("suit_run_shot"))
            {
                key = true;
                priceSprite.color = new Color32(0, 0, 0, 0);
                if (chestType == ChestType.Big)
                {
                    animator.Play("big_chest_open");
                }
                else
                {
                    animator.Play("small_chest_open");
                }
            }
        }
    }

    public void ChestOpen()
    {

    }


    void Do()
    {
        GetComponent<AudioSource>().Play();
        GameObject go = Resources.Load("ItemDropIcon") as GameObject;
        GameObject temp = Instantiate(go);
        // Places the drop 0.64 units above the chest's position.
        temp.transform.position = transform.position + new Vector3(0, 0.64f, 0);
        // Turning off the collider stops further trigger callbacks, and turning off the animator
        // keeps the current frame.
        GetComponent<CircleCollider2D>().enabled = false;
        animator.enabled = false;
        GetComponent<SpriteRenderer>().sortingLayerName = "L2";
        GetComponent<SpriteRenderer>().sortingOrder =  1;
    }
}
