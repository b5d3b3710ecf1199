/*
 * Item drop shown with a random item sprite; its trigger stays off for one second after spawning,
 * and after that a collider whose parent is tagged Player entering it adds the item's id to the
 * bag and removes the drop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemDropIcon : MonoBehaviour
{
    public int id;

    void Start()
    {
        // Integer range, so id is 0 to 13.
        id = Random.Range(0, 14);
        Sprite sp = Resources.Load("ItemIcons/item" + id, typeof(Sprite)) as Sprite;
        GetComponent<SpriteRenderer>().sprite = sp;
        GetComponent<BoxCollider2D>().enabled = false;
        StartCoroutine(Do());
    }

    private IEnumerator Do()
    {
        yield return new WaitForSeconds(1.0f);
        GetComponent<BoxCollider2D>().enabled = true;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other)
        {
            if (other.transform.parent && other.transform.parent.tag == "Player")
            {
                UICanvas.instance.playerPanel.playerItemsPanel.AddItemInBag(id);
                Destroy(this.gameObject);
            }
        }
    }
}
