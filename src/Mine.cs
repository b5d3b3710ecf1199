/*
 * Using it only writes a log message and has no other effect.
 */
using UnityEngine;

public class Mine : ItemBase
{
    public override void ActiveFunc()
    {
        Debug.Log("Mine ");
    }
}
