/*
 * Makes a UI skill icon draggable between skill slots. Its starting parent is kept as a home slot.
 * While dragged, the button sits under a separate panel and follows the mouse. On release it lands
 * in an empty slot, swaps with another slotted button, or goes back home. Raycasts are off during
 * the drag so the drop target under the pointer can be found.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SkillButton : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {

    /// <summary>
    /// Parent at Start, where any drop that matches no rule sends the button back.
    /// </summary>
    private Transform pSolt;
    private CanvasGroup cg;
    public Transform pParent;

    public SkillType skillType;
    public enum SkillType
    {
        Basic,
        Weapon
    }
    public EffectType effectType;
    public enum EffectType
    {
        Active,
        Passive
    }
    public Sprite icon;

    public string skillName;
    public string skillDes;
    public int value;
    public bool jumpDo;
    public float coolTime;

    private void Start()
    {
        pSolt = transform.parent;
        cg = GetComponent<CanvasGroup>();
        // The slot's own Image is given the same sprite as the button.
        transform.parent.GetComponent<Image>().sprite = GetComponent<Image>().sprite;
        icon = GetComponent<Image>().sprite;
    }

    public void OnBeginDrag (PointerEventData eventData)
    {
        cg.blocksRaycasts = false;
        // Parent at drag start, where a swap sends the other button.
        pParent = transform.parent;
        Transform pp = UICanvas.instance.playerPanel.playerSkillsPanel.preS.transform;
        transform.SetParent(pp);
    }

    public void OnDrag (PointerEventData eventData)
    {
        transform.position = Input.mousePosition;
    }

    public void OnEndDrag (PointerEventData eventData)
    {
        GameObject targetObj = eventData.pointerEnter;
        if(targetObj)
        {
            // Only an empty slot is accepted here.
            if(targetObj.tag == "UI_SkillSolt" && targetObj.transform.childCount == 0)
            {
                transform.SetParent(targetObj.transform);
            }
            else if(targetObj.tag == "UI_SkillButton" && targetObj.transform.parent.tag == "UI_SkillSolt" && transform.GetComponent<SkillButton>().pParent.tag == "UI_SkillSolt")
            {
                // Swap: the target button moves to this button's drag-start parent and this button
                // takes the target's slot, and both must come from slots.
                Transform tempSlot = targetObj.gameObject.transform.parent;
                targetObj.gameObject.transform.parent = gameObject.GetComponent<SkillButton>().pParent;
                gameObject.transform.parent = tempSlot;
                targetObj.transform.localPosition = Vector2.zero;
            }
            else
            {
                transform.SetParent(pSolt);
            }
        }
        else
        {
            transform.SetParent(pSolt);
        }
        // Centres the button in whichever parent it ended under.
        transform.localPosition = Vector2.zero;
        cg.blocksRaycasts = true;
    }

}
