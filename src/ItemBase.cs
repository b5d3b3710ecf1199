/*
 * Holds two public enum settings and three empty virtual hooks that subclasses override; called on
 * this class itself, each hook does nothing.
 */
using UnityEngine;

/// <summary>
/// 道具基类
/// </summary>
public class ItemBase : MonoBehaviour
{
    public enum ItemType { Equip, Consumable }
    public enum EffectType { Active, Passive, Double }

    public ItemType itemType;
    public EffectType effectType;

    // 被动效果
    public virtual void Effect()
    {
    }

    // 移除效果
    public virtual void Remove()
    {
    }

    // 主动效果
    public virtual void ActiveFunc()
    {
    }
}
