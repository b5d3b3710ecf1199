/*
 * Makes a dropped weapon pickable after a short delay. When the player touches it, every
 * weapon-type skill button is destroyed and new ones are built for this weapon. The weapon name is
 * then written to the info panel and the player, two known weapons get a new attack-button image,
 * and the icon is removed.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class WeaponIcon : MonoBehaviour
{
    public string weaponName;//武器名称
    private bool enable;//是否开启碰撞检测 --- 捡取功能
    /// <summary>
    /// A tween of a throwaway float over 0.58 seconds serves as a timer: enable turns true only on
    /// completion, so touches during the first 0.58 seconds are ignored.
    /// </summary>
    void Start()
    {
        //漂浮效果
        float time = 0f;

        //DO.to类
        DOTween.To(
            ()=>time,//要做动画的属性 --- 
            (x) => time = x,//将属性的值赋给另外一个变量
            0.58f,//做动画的变量最终值
            0.58f//动画经历的时间

        ).OnStart(
                  () =>
                  {
                  }
        ).OnComplete(
                  () => enable = true);

    }
    void OnTriggerStay2D(Collider2D other)
    {
        if (!enable) return;
        // The player is recognised by the tag of the collider's parent, so the touching collider
        // sits on a child of the Player object.
        if (other && other.transform.parent && other.transform.parent.tag == "Player")
        {
            //删除Player下已有的武器技能
            AttackButtonX[] skills = UICanvas.instance.controllerPanel.attackPanel.skillButtons;
            // Every slot whose info type is Weapon is destroyed before the new buttons are made;
            // empty slots are skipped.
            for (int i = 0; i < skills.Length; i++)
            {
                //判断是武器技能
                if (skills[i] && skills[i].info.type == SkillInfo.SkillType.Weapon)
                {
                    Player.instance.EventPlayerSkillBusy -= skills[i].ShowOrangeMaskMust;
                    Destroy(skills[i].gameObject);
                }
            }
            //动态生成新的武器技能按钮
            UICanvas.instance.playerPanel.playerSkillsPanel.SetWeaponSkills(weaponName);
            //改变武器的名字
            UICanvas.instance.controllerPanel.infoPanel.weaponName = weaponName;
            //改变Player实例化的武器名字
            Player.instance.weaponName = weaponName;
            //改变按钮键面板的图像
            AttackButtonX attr = UICanvas.instance.controllerPanel.attackPanel.skillButtons[8];
            // Only these two names swap the sprite of the button at index 8; any other weapon
            // leaves its current image.
            if (weaponName== "Pistol_M1911")
            {
                Sprite sprite = Resources.Load("m1911_attack", typeof(Sprite)) as Sprite;
                attr.GetComponent<Image>().sprite = sprite;
            }
            else if (weaponName== "Pistol_Gold")
            {
                Sprite sprite = Resources.Load("gold_attack", typeof(Sprite)) as Sprite;
                attr.GetComponent<Image>().sprite = sprite;
            }
            // The icon is removed once the pickup has been applied.
            Destroy(this.gameObject);
            enable = true;
        }
    }
}
