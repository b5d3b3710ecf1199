/*
 * Shows the player's HP and EP as bars with current/max text, and builds the controller's item
 * buttons from the equipped item icons. Both refreshes are event-driven: Player raises the status
 * update, and ItemsPanel raises the item update after it fills its items array.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class ControllerPlayerStatusPanel : MonoBehaviour {
	private Slider hpBar;
	private Text hpBarText;

	private Slider epBar;
	private Text epBarText;

	private GridLayoutGroup itemList;
	/// <summary>
	/// Indexed like ItemsPanel.items, so it needs an entry for every index that can hold an item.
	/// </summary>
	public List<GameObject> itemSolts;
	public List<GameObject> itemObjList;
	// Use this for initialization
	void Start () {
		hpBar = transform.FindChild("hpBar").GetComponent<Slider>();
		hpBarText = hpBar.transform.FindChild("Text").GetComponent<Text>();

		epBar = transform.FindChild("ePBar").GetComponent<Slider>();
		epBarText = epBar.transform.FindChild("Text").GetComponent<Text>();

		itemList = transform.FindChild("itemList").GetComponent<GridLayoutGroup> ();

		Player.instance.EventControllerPlayerStatusPanelDataUpdate += OnControllerPlayerStatusPanelDataUpdate;
		UICanvas.instance.playerPanel.playerItemsPanel.E_ControllerPlayerItemPanelUpdate += OnPlayerItemDataUpdate;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnControllerPlayerStatusPanelDataUpdate () {
		Player p = Player.instance;
		hpBarText.text = p.attribute.hp + "/" + p.attribute.maxHp;
		epBarText.text = p.attribute.ep + "/" + p.attribute.maxEp;

		// The float casts stop integer division from truncating the ratio. HP 45 of 60 gives the
		// text 45/60 and a bar value of 0.75.
		hpBar.value = (float)p.attribute.hp / (float)p.attribute.maxHp;
		epBar.value = (float)p.attribute.ep / (float)p.attribute.maxEp;
	}

	/// <summary>
	/// For each equip slot i that holds an icon, instantiates the prefab at Items/ plus the item's
	/// name and copies the item's type, effect and remaining cooldown. It then starts the cooldown
	/// with SetTw and places the button in itemSolts[i]. Empty slots are skipped.
	/// </summary>
	private void OnPlayerItemDataUpdate () {
		ItemIcon []icions = UICanvas.instance.playerPanel.playerItemsPanel.items;
		for (int i = 0; i < icions.Length; i ++) {
			if (icions[i] != null ) {
				string iconName = icions [i].itemName; 
				GameObject itemPre= Resources.Load("Items/"+iconName) as GameObject;

				GameObject item = Instantiate(itemPre);
                item.GetComponent<ItemBase>().itemType = icions[i].itemType;
                item.GetComponent<ItemBase>().effectType = icions[i].effectType;
				item.transform.SetParent (itemSolts[i].transform);
				item.transform.localPosition = Vector2.zero;

                item.GetComponent<ItemButton>().itemName = icions[i].itemName;
                item.GetComponent<ItemButton>().itemID = icions[i].itemID;
                item.GetComponent<ItemButton>().timer = icions[i].timer;
				item.GetComponent<ItemButton>().coolTime = icions[i].coolTime;
				item.GetComponent<ItemButton>().SetTw();
				// Keeps a reference to the equip slot the icon came from.
				item.GetComponent<ItemButton>().sslot = icions[i].transform.parent.gameObject;

				item.transform.localScale = new Vector2 (1f, 1f);
			}
		}

	}

	public void DestortAllItemButtons () {
		for (int i = 0; i < itemSolts.Count ; i ++ ) {
			// Only the first child of each non-empty slot is destroyed.
			if (itemSolts[i].transform.childCount != 0) {
				itemSolts [i].transform.GetChild(0).GetComponent<ItemButton>().DestoryMe ();
			}
		}
	}

	public void AddItem (int id) {

	}
}
