/*
 * Lets an item icon in the player panel be dragged between bag slots and equip slots, or swapped
 * with another icon. It shows the item's name and description on click or drag start, and runs a
 * cooldown fill on its mask. pParent holds the slot the icon returns to when a drop is refused,
 * and Start must set it before any drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
public class ItemIcon : MonoBehaviour,IDragHandler,IBeginDragHandler,IEndDragHandler,IPointerClickHandler{
	private CanvasGroup canvasGroup;
	public  Transform pParent;

	public string itemName;
	public int itemID;
	public Image mask;
    public bool twDo;

	public float timer;
	public float coolTime;

    public ItemBase.ItemType itemType;
    public ItemBase.EffectType effectType;
    public Tweener tw;

    public void OnBeginDrag(PointerEventData eventData)
	{
        // Shows the description first. It then stops the icon from blocking raycasts, so OnEndDrag
        // sees the drop target under the pointer, and keeps the icon under preSolts while it is
        // dragged.
        ItemDesInfo info = ItemInfoManager.instance.LoadItemData(itemID);

        UICanvas.instance.playerPanel.playerItemsPanel.itemDesText.text = info.des;
        UICanvas.instance.playerPanel.playerItemsPanel.itemNameText.text = info.name;

        canvasGroup.blocksRaycasts = false;
		pParent = transform.parent;
		transform.SetParent(UICanvas.instance.playerPanel.playerItemsPanel.preSolts.transform);
	}


    public void OnDrag(PointerEventData eventData)
	{
		transform.position = Input.mousePosition;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
        // There are four outcomes: an empty equip slot takes the icon, an empty bag slot takes it,
        // another icon swaps places with it, or it goes back to pParent. Every path turns raycast
        // blocking back on.
        GameObject target = eventData.pointerEnter;
		if (target && target.tag =="UI_ItemSSolt" && target.transform.childCount == 0) {
            // RedCrystal.equipped is a shared flag. The first RedCrystal equipped sets it, and
            // while it is set, any RedCrystal dropped on an equip slot goes back to where it came
            // from.
            if(itemName =="RedCrystal" && RedCrystal.equipped )
            {
                transform.SetParent(pParent);

                transform.localPosition = Vector2.zero;
                canvasGroup.blocksRaycasts = true;
                return;
            }
            else if(itemName == "RedCrystal" && RedCrystal.equipped ==false )
            {
               RedCrystal.equipped = true;
            }

            transform.SetParent (target.transform);
			pParent = transform.parent;

			transform.localPosition = Vector2.zero;
			canvasGroup.blocksRaycasts = true;
		}else if (target && target.tag == "UI_ItemSolt" && target.transform.childCount == 0)
        {

			transform.SetParent(target.transform);
			pParent = transform.parent;

			transform.localPosition = Vector2.zero;
			canvasGroup.blocksRaycasts = true;
		}else if (target && target.tag == "UI_ItemIcon") 
		{
			// Swap: this icon moves into the target's remembered slot, the target moves into this
			// icon's slot, and both pParent fields are updated to match.
			Transform pParent1 = pParent;

			transform.SetParent (target.GetComponent<ItemIcon> ().pParent);
			target.GetComponent<ItemIcon>().transform.SetParent (pParent1);

			target.GetComponent<ItemIcon> ().pParent = pParent1;
			pParent = transform.parent;

            target.transform.localPosition = Vector2.zero;
			transform.localPosition = Vector2.zero;
			canvasGroup.blocksRaycasts = true;
		}else
		{
			transform.SetParent(pParent);

			transform.localPosition = Vector2.zero;
			canvasGroup.blocksRaycasts = true;
		}
	}

	// Use this for initialization
	void Start () {
		canvasGroup = GetComponent<CanvasGroup> ();
		pParent = transform.parent;
	}

	public void SetValue (float value) {
		mask.fillAmount = value;
	}

    public void SetTW()
    {
        float time = this.timer;
        float sTime = coolTime - timer;

        // Passive items get no tween.
        if (this.effectType != ItemBase.EffectType.Passive)
        {
            // Tweens time linearly from the current timer to coolTime over the remaining seconds,
            // writing it back to timer and setting the mask fill to 1 - time / coolTime. With
            // coolTime 10 and timer 4, it runs for 6 seconds and the fill drops from 0.6 to 0.
            // SetUpdate(true) makes it ignore Time.timeScale, so it keeps running while the game
            // is paused.
            tw = DOTween.To(() => time, x => time = x, coolTime, sTime).OnUpdate(() =>
            {
                GetComponent<ItemIcon>().SetValue(1 - time / coolTime);
                timer = time;
            }).SetUpdate(true).SetEase(Ease.Linear);
        }
    }

    

    public void DestoryMe () {
		// Kill(true) completes the tween before killing it.
		tw.Kill (true);
		Destroy (gameObject);

	}

    public void OnPointerClick(PointerEventData eventData)
    {
        ItemDesInfo info = ItemInfoManager.instance.LoadItemData(itemID);

        UICanvas.instance.playerPanel.playerItemsPanel.itemDesText.text = info.des;
        UICanvas.instance.playerPanel.playerItemsPanel.itemNameText.text = info.name;
    }
}
