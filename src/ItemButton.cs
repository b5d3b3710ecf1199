/*
 * Cooldown button for an inventory item: a click while cooled runs the item's active function and
 * starts a linear cooldown tween that drains the child image's fill and records elapsed time in
 * timer. SetTw prepares the item at game start, applying its effect and resuming an equipped
 * active item's cooldown from the stored timer. DestoryMe hands the current state to a new
 * ItemIcon under sslot, then removes the item and this button.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemButton : Button
{
    public string itemName;
    public int itemID;
    public float timer;
    public float coolTime;
    public bool cooled;
    public Tweener tw;
    private ItemBase itemBase;

    public GameObject sslot;

    protected override void Awake()
    {
        itemBase = GetComponent<ItemBase>();
    }

    /// <summary>
    /// Clicks during a cooldown do nothing.
    /// </summary>
    public override void OnPointerClick(PointerEventData eventData)
    {
        if (cooled == true)
        {
            cooled = false;
            // Stops any earlier cooldown tween before a new one starts.
            tw.Kill(true);
            itemBase.ActiveFunc();
            timer = 0;
            float ts = timer;

            // With timer reset to 0 the tween runs from 0 to coolTime over coolTime seconds;
            // SetUpdate(true) makes it use unscaled time, so it keeps running while timeScale is
            // 0.
            tw = DOTween.To(() => { return ts; }, x => { ts = x; }, coolTime, coolTime - timer)
                .OnUpdate(() =>
                {
                    if (itemBase.itemType != ItemBase.ItemType.Consumable)
                    {
                        // The fill shows the cooldown still left: coolTime 10 with 4 seconds
                        // elapsed gives 1 - 4/10 = 0.6; consumables skip the fill.
                        transform.GetChild(0).GetComponent<Image>().fillAmount = 1 - ts / coolTime;
                    }
                    timer = ts;
                }).SetUpdate(true).SetEase(Ease.Linear).OnKill(() =>
                {
                    // Keeps timer at the last value reached if the tween is killed early.
                    timer = ts;
                })
                .OnComplete(() =>
                {
                    cooled = true;
                });
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
    }

    // 游戏开始时初始化道具 以及效果
    public void SetTw()
    {
        itemBase = GetComponent<ItemBase>();
        itemBase.Effect();
        // Only non-passive equip items resume a cooldown; every other item can be used at once.
        if (itemBase.effectType != ItemBase.EffectType.Passive && itemBase.itemType == ItemBase.ItemType.Equip)
        {
            float ts = timer;
            // Resumes from the saved timer: coolTime 10 and timer 4 run from 4 to 10 over 6
            // seconds, the same rate as a fresh cooldown.
            tw = DOTween.To(() => { return ts; }, x => { ts = x; }, coolTime, coolTime - timer)
                .OnUpdate(() =>
                {
                    transform.GetChild(0).GetComponent<Image>().fillAmount = 1 - ts / coolTime;
                    timer = ts;
                }).SetUpdate(true).SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    cooled = true;
                });
        }
        else
        {
            cooled = true;
        }

    }

    public void DestoryMe()
    {
        // Create copies timer before the tween is killed, so the icon gets the cooldown as it
        // stood.
        Create();
        tw.Kill(true);
        itemBase.Remove();
        Destroy(this.gameObject);

    }

    public GameObject Create()
    {
        GameObject prefab = Resources.Load("ItemIcon") as GameObject;
        GameObject temp = GameObject.Instantiate(prefab);
        temp.transform.SetParent(sslot.transform);
        temp.transform.localPosition = Vector3.zero;
        temp.transform.localScale = Vector3.one;
        temp.GetComponent<ItemIcon>().timer = this.timer;
        temp.GetComponent<ItemIcon>().coolTime = this.coolTime;
        temp.GetComponent<ItemIcon>().itemName = this.itemName;
        temp.GetComponent<ItemIcon>().itemID = this.itemID;
        temp.GetComponent<ItemIcon>().itemType = itemBase.itemType;
        temp.GetComponent<ItemIcon>().effectType = itemBase.effectType;
        temp.GetComponent<Image>().sprite = GetComponent<Image>().sprite;
        temp.GetComponent<Image>().color = GetComponent<Image>().color;
        temp.GetComponent<ItemIcon>().SetTW();
        return temp;
    }
}
