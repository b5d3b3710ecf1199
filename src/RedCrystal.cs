/*
 * Item that sets the static equipped flag. The first activation places a crystal copy at the
 * player and saves that spot. A later activation teleports the player to the crystal, clears
 * equipped and destroys the item and the crystal. The count == 1 branch uses the saved spot when
 * the crystal reference is null.
 */
using UnityEngine;

/// <summary>
/// 赤色水晶
/// </summary>
public class RedCrystal : ItemBase
{
    public GameObject preCrystal;
    /// <summary>
    /// Static, so the placed crystal is shared across every RedCrystal instance.
    /// </summary>
    public static GameObject crystal;
    public static bool equipped;

    int count = 0;
    Vector3 pos = Vector3.zero;


    public override void Effect()
    {

        equipped = true;

    }
    public override void ActiveFunc()
    {
        if (crystal != null)
        {
            Player.instance.transform.position = crystal.transform.position;
            equipped = false;

            Destroy(this.gameObject);
            Destroy(crystal);
        }
        else if (count == 0)
        {
            pos = Player.instance.transform.position;

            crystal = Instantiate(preCrystal);
            crystal.transform.position = Player.instance.transform.position;
            count++;
        }
        else if (count == 1)
        {
            Player.instance.transform.position = pos;
            equipped = false;
            Destroy(this.gameObject);
            Destroy(crystal);
        }

    }
    public override void Remove()
    {
        Destroy(this.gameObject);
    }


}
