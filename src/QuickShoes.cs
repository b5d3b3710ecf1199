/*
 * Item that scales moveSpeed and jumpHeight by 1.3. Remove divides by the same factor to undo it.
 */
using UnityEngine;

/// <summary>
/// 迅捷鞋
/// </summary>
public class QuickShoes : ItemBase
{

    public override void Effect()
    {
        Player.instance.attribute.moveSpeed *= 1.3f;
        Player.instance.attribute.jumpHeight *= 1.3f;
    }

    public override void Remove()
    {
        Player.instance.attribute.moveSpeed /= 1.3f;
        Player.instance.attribute.jumpHeight /= 1.3f;
    }


}
