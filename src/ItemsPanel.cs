/*
 * Holds the player's bag slots and equip slots and adds new item icons to the bag. Before the
 * controller is shown, it copies the equipped icons into items and raises the update event the
 * status panel uses to build its buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ItemsPanel : MonoBehaviour
{
    public List<GameObject> itemSolts;
    public List<GameObject> itemSSolts;

    public int[] itemIds;
    public ItemIcon[] items;

    public GameObject preSolts;

    public Text itemNameText;
    public Text itemDesText;
    // Use this for initialization
    void Start ()
    {
        // items has 8 entries, one for each equip slot, so itemSSolts may hold at most 8.
        items = new ItemIcon[8];
        itemIds = new int[40];
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Puts the item into the first empty bag slot. The sprite loads from ItemIcons/item plus the
    /// id (id 3 gives ItemIcons/item3), and the name, type, effect and cooldown come from
    /// ItemManager, with timer starting at 0. If every slot is full, nothing is added.
    /// </summary>
    public void AddItemInBag(int id)
    {
        for (int i = 0; i < itemSolts.Count; i++)
        {
            if(itemSolts[i].transform.childCount ==0)
            {
                GameObject iconPre = Resources.Load("ItemIcon") as GameObject;

                GameObject iconP = Instantiate(iconPre);
                iconP.transform.SetParent(itemSolts[i].transform);
                iconP.transform.localPosition = new Vector2(0, 0);
                iconP.transform.localScale = new Vector2(1, 1);

                Sprite icon = Resources.Load("ItemIcons/item" + id, typeof(Sprite)) as Sprite;
                iconP.GetComponent<Image>().sprite = icon;

                ItemIconInfo info = ItemManager.instance.GetItemIconInfo(id);
                iconP.GetComponent<ItemIcon>().itemName = info.itemName;
                iconP.GetComponent<ItemIcon>().itemID = info.itemID;

                iconP.GetComponent<ItemIcon>().effectType = (ItemBase.EffectType)info.itemEffectType;
                iconP.GetComponent<ItemIcon>().timer = 0;
                iconP.GetComponent<ItemIcon>().coolTime = info.itemCooTime;
                iconP.GetComponent<ItemIcon>().itemType = (ItemBase.ItemType)info.itemType;
                break;
            }
        }

    }

    public event OnControllerPlayerItemPanelUpdate E_ControllerPlayerItemPanelUpdate;

    public delegate void OnControllerPlayerItemPanelUpdate ();

    public void EventControllerPlayerItemPanelUpdate()
    {
        // Empty slots set their entry to null, so references left from an earlier pass are
        // cleared.
        for (int i = 0; i < itemSSolts.Count; i++)
        {
            if (itemSSolts[i].transform.childCount == 0)
            {
                items[i] = null;
            }
            else
            {
                items[i] = itemSSolts[i].transform.GetChild(0).GetComponent<ItemIcon>();
            }
        }

        // Raised directly, so at least one handler must be subscribed; ControllerPlayerStatusPanel
        // subscribes in its Start.
        E_ControllerPlayerItemPanelUpdate();
    }

    public void DestoryAllItemIcon ()
    {
        for (int i = 0; i < itemSSolts.Count; i++)
        {
            if (itemSSolts[i].transform.childCount != 0)
            {
                // Calls DestoryMe on each equipped icon, which ends the icon's cooldown tween and
                // destroys it.
                itemSSolts[i].transform.GetChild(0).GetComponent<ItemIcon>().DestoryMe();
            }
        }
    }
}
