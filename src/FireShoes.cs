/*
 * Every half second while equipped, drops a preFire instance at the player's position unless the
 * player is jumping; the first check is immediate and Remove stops the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireShoes : ItemBase
{
    public GameObject preFire;

    public override void Effect()
    {
        StartCoroutine(Do());
    }

    public override void Remove()
    {
        StopAllCoroutines();
    }
    public IEnumerator Do()
    {
        if(!Player.instance.IsJumping())
        {
            GameObject fire = Instantiate(preFire);
            fire.transform.position = Player.instance.transform.position;
        }

        yield return new WaitForSeconds(0.5f);
        StartCoroutine(Do());
    }
}
