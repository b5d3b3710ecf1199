/*
 * While equipped, speeds up the player's animator and raises damage by 10%, so damage 20 becomes
 * 22; Remove writes back the values saved in Effect. Using it spawns preKnife.
 */
using UnityEngine;

public class LeeKnife : ItemBase {

    public GameObject preKnife;

    /// <summary>
    /// These hold the pre-bonus values that Remove restores.
    /// </summary>
    public float actionSpeed;
    public float demage;
    public override void Effect()
    {
        Animator anim = Player.instance.GetComponent<Animator>();
        actionSpeed = anim.speed;
        demage=Player.instance.attribute.demageValue;

        anim.speed = actionSpeed * (11f / 10);
        Player.instance.attribute.demageValue = demage *(11f / 10) ;
    }

    public override void Remove()
    {
        Animator anim = Player.instance.GetComponent<Animator>();
        anim.speed = actionSpeed;
        Player.instance.attribute.demageValue = demage;
    }

    public override void ActiveFunc()
    {
        GameObject knife = Instantiate(preKnife);
    }
}
