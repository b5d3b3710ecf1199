/*
 * Lets a skill icon be dragged into empty skill slots or onto icons already in slots, which it
 * displaces, and runs its cooldown value as a tween. pTrs is the parent that a rejected drop
 * returns to, and cTrs is the parent stored by LoadInit; a drop onto another icon rewrites these
 * fields on that icon too. OnBeginDrag records pTrs and stops raycast blocking, so OnEndDrag sees
 * the object under the pointer rather than the icon itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class SkillIcon : MonoBehaviour,IDragHandler,IBeginDragHandler,IEndDragHandler{

    //기술정보
    public SkillInfo  info;
    //트윈 저장
    Tweener tw;


    CanvasGroup cg;

    //이전 트렌스폼
    public Transform        pTrs;
    //자식 트랜스폼
    public Transform        cTrs;

    public float timer;

    // Use this for initialization
    void Start () {
        cg = GetComponent<CanvasGroup>();
        // Starts equal to coolTime, so a SetTw call before timer is lowered computes a duration of
        // 0.
        timer = info.coolTime;
    }
    /// <summary>
    /// Stores the current parent as both cTrs and pTrs and shows a gray copy of this icon's sprite
    /// on that parent's Image, which must exist.
    /// </summary>
    public void LoadInit()
    {
        cTrs = transform.parent;
        pTrs = transform.parent;
        transform.parent.GetComponent<Image>().sprite = GetComponent<Image>().sprite;
        transform.parent.GetComponent<Image>().color = Color.gray;
    }

    public  void OnBeginDrag(PointerEventData eventData)
    {
        cg.blocksRaycasts = false;
        cg.interactable = false;
        pTrs = transform.parent;
        transform.SetParent(UICanvas.instance.playerPanel.playerSkillsPanel.preS.transform);
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        cg.blocksRaycasts = false;
        cg.interactable = false;
        var target = eventData.pointerEnter;
        if (target == null)
        {
            transform.SetParent(pTrs);
            transform.localPosition = Vector2.zero;
            if (transform.parent.tag == "UI_SkillSolt")
            {
                transform.SetParent(cTrs);
                transform.localPosition = Vector2.zero;
            }
        }
        //스킬 아이콘의 경우
        else if(target.tag == "UI_SkillButton")
        {
            //아이콘을 옮길곳이 스킬창의 경우
            if(target.transform.parent.tag=="UI_SkillSolt")
            {
                //자기자신이 스킬창일경우
                if (pTrs.tag == "UI_SkillSolt")
                {
                    // Both icons sit in slots, so they trade parents and each takes the other's
                    // old pTrs.
                    var temp1 = pTrs;
                    var temp2 = target.GetComponent<SkillIcon>().pTrs;
                    transform.SetParent(target.GetComponent<SkillIcon>().pTrs);
                    target.transform.SetParent(temp1);
                    transform.localPosition = Vector2.zero;
                    target.transform.localPosition = Vector2.zero;
                    pTrs = temp2;
                    target.GetComponent<SkillIcon>().pTrs = temp1;
                }
                //자기자신이 아이콘일경우
                else
                {
                    // This icon came from outside the slots, so it takes the target's slot, and
                    // the target moves to its own cTrs, which also becomes its pTrs.
                    var temp1 = target.GetComponent<SkillIcon>().cTrs;
                    var temp2 = target.GetComponent<SkillIcon>().pTrs;
                    transform.SetParent(target.GetComponent<SkillIcon>().pTrs);
                    target.transform.SetParent(temp1);
                    transform.localPosition = Vector2.zero;
                    target.transform.localPosition = Vector2.zero;

                    pTrs = temp2;
                    target.GetComponent<SkillIcon>().pTrs = temp1;
                }
            }
            else
            {
                transform.SetParent(pTrs);
                transform.localPosition = Vector2.zero;
            }
        }
        else if(target.tag=="UI_SkillSolt")
        {
            // Only an empty slot accepts the icon and becomes its new pTrs; an occupied slot sends
            // it back.
            if (target.transform.childCount == 0)
            {
                transform.SetParent(target.transform);
                pTrs = transform.parent;
                transform.localPosition = Vector2.zero;
            }
            else
            {
                transform.SetParent(pTrs);
                transform.localPosition = Vector2.zero;
            }
        }
        else
        {
            transform.SetParent(pTrs);
            transform.localPosition = Vector2.zero;
        }
        cg.blocksRaycasts = true;
        cg.interactable = true;
    }

    /// <summary>
    /// Tweens a copy of timer linearly up to coolTime over the amount still missing, ignoring time
    /// scale and writing timer on each update. For example, coolTime 5 and timer 2 give a 3-second
    /// run from 2 to 5.
    /// </summary>
    public void SetTw()
    {
        float temp = timer;
        float a = info.coolTime - timer;
        if (tw != null)
            tw.Kill(true);
        tw = DOTween.To(()=> temp, x=> temp = x, info.coolTime, a).OnUpdate(()=> timer = temp).SetEase(Ease.Linear).SetUpdate(true).SetUpdate(true);
    }

}
