/*
 * Serializable item data. ItemIconInfo holds the name, ID, cooldown, equip-or-consumable type, and
 * active, passive or double effect kind. ItemInfo holds the name, timer and cool time shown in the
 * scene.
 */
using System;
using UnityEngine;
using LitJson;

/// <summary>
/// 道具信息类型
/// </summary>
public enum ItemIconEffectType
{
    Active,
    Passive,
    Double

}
[Serializable]
public struct ItemIconInfo
{
    public string itemName;
    public int itemID;
    public  int itemCooTime;
    public ItemIconType itemType;
    public ItemIconEffectType itemEffectType;
}
public enum ItemIconType
{
    Equip,Comsumable
}
/// <summary>
/// 道具信息（在场景显示的信息）
/// </summary>
[Serializable]
public struct ItemInfo
{
    public string itemName;
    public float timer;
    public float coolTime;
}
