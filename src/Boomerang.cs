/*
 * Using it spawns the boomerang prefab and then destroys this item.
 */
using UnityEngine;

public class Boomerang : ItemBase
{
    public GameObject preBoom;
    public override void ActiveFunc()
    {
        GameObject bang = Instantiate(preBoom);
        Destroy(gameObject);
    }
}
