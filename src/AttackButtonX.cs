/*
 * Makes a skill button that runs its own cooldown with a DOTween counter. A click that passes
 * every guard fires the skill through SkillManager and takes EP from the player, then drains the
 * child 2 image fill until cooled is set again. Pausing the tween copies the elapsed time into
 * timer, which Init uses to resume a cooldown and Create hands on to a new SkillIcon in DestoryMe.
 * The object named "aButton" gets no cooldown fill and no mask tint. Hovering leaves only the
 * hovered button interactable in the panel.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using DG.Tweening.Core;
using UnityEngine.EventSystems;
using DG.Tweening.Plugins.Options;

public class AttackButtonX : Button,IPointerClickHandler
{
    /// <summary>
    /// Set true by a tween's OnComplete and false when a cooldown starts; every pointer handler
    /// returns early while it is false.
    /// </summary>
    public bool cooled;
    public bool isJumping;
    public SkillInfo info;
    /// <summary>
    /// Elapsed cooldown seconds, written by the tween's OnPause; Init resumes from this value.
    /// </summary>
    public float timer;

    private Button[] buttons;
    private Button aButton;
    private CanvasGroup canvasGroup;

    /// <summary>
    /// The current cooldown tween; each new one kills the previous one first.
    /// </summary>
    public Tweener tw;

    public Transform iconp;
    public Transform pTrs;
    public Transform cTrs;



    // Use this for initialization
    protected override void Start () {
        buttons = UICanvas.instance.controllerPanel.attackPanel.skillButtons;
        // Slot 8 is kept as the "aButton" entry, which OnPointerEnter toggles apart from the other
        // slots.
        aButton = UICanvas.instance.controllerPanel.attackPanel.skillButtons[8];
        canvasGroup = GetComponent<CanvasGroup>();
        // DestoryMe removes this handler before the object is destroyed.
        Player.instance.EventPlayerSkillBusy += ShowOrangeMaskMust;
    }

    public void Init()
    {
        // Kill(true) completes the old tween, so its OnComplete sets cooled to true just before
        // this method sets it back to false.
        if (tw != null) tw.Kill(true);
        if (transform.name != "aButton")
        {
            float a = timer;  //保存技能冷却后cd
            // Example: with coolTime 10 and timer 4, the counter runs from 4 to 10 over 6 seconds,
            // and the fill goes from 0.6 down to 0.
            float b = info.coolTime - timer; //设置实际剩余cd
            cooled = false;
            // SetUpdate(true) runs the tween apart from Time.timeScale, and OnPause stores the
            // progress back into timer.
            tw = DOTween.To(() => { return a; }, x => a = x, info.coolTime, b).OnUpdate(() => { transform.GetChild(2).GetComponent<Image>().fillAmount = 1 - a / info.coolTime; }).SetUpdate(true).SetEase(DG.Tweening.Ease.Linear).OnPause(() => { timer = a; }).OnComplete(() => { cooled = true; });
        }
    }

    //技能图标删除后保存cd
    public void DestoryMe()
    {
        // Pausing fires OnPause, so timer holds the elapsed time before Create copies it into the
        // new icon.
        tw.Pause();
        Create();
        tw.Kill(true);
        Player.instance.EventPlayerSkillBusy -= ShowOrangeMaskMust;
        Destroy(gameObject);
    }

    private void Create()
    {
        // The new SkillIcon takes this button's info, sprite, transforms and timer, and timer is
        // assigned before SetTw is called.
        GameObject go = Resources.Load("SkillIcon") as GameObject;
        GameObject temp = Instantiate(go);
        temp.GetComponent<SkillIcon>().info = info;
        temp.transform.SetParent(iconp);
        temp.transform.localPosition = Vector2.zero;
        temp.transform.localScale = Vector2.one;
        temp.GetComponent<Image>().sprite = GetComponent<Image>().sprite;
        temp.GetComponent<SkillIcon>().cTrs = cTrs;
        temp.GetComponent<SkillIcon>().pTrs = pTrs;
        temp.GetComponent<SkillIcon>().timer = timer;
        temp.GetComponent<SkillIcon>().SetTw();
    }



    //当点击时变色
    public override void OnPointerDown(PointerEventData eventData)
    {
        // The press tint is skipped while cooling, while jumping if the skill forbids it, and when
        // the skill has an empty callback.
        if (!cooled || (isJumping && !info.doJumping) || info.callback == "") return;
        GetComponent<Image>().color = colors.pressedColor;
    }

    //当点击释放时变色
    public override void OnPointerUp(PointerEventData eventData)
    {
        if (!cooled || (isJumping && !info.doJumping) || info.callback == "") return;
        GetComponent<Image>().color = colors.normalColor;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        // Adds one more guard to the press checks: no cast while the player reports skillBusy.
        if (!cooled || (isJumping && !info.doJumping) || info.callback == "" || Player.instance.skillBusy) return;
        UICanvas.instance.controllerPanel.infoPanel.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("head_attack");
        float a = 0;
        Image img = null;
        if (tw != null) tw.Kill(true);
        // The counter runs from 0 to coolTime over coolTime seconds, so a equals the elapsed
        // seconds. OnStart clears cooled, casts the skill and takes the EP. img stays null for
        // "aButton", so that button gets no fill.
        tw = DOTween.To(() => { return a; }, x => a = x, info.coolTime, info.coolTime).OnStart(() => { cooled = false; if (gameObject.name != "aButton") { img = transform.GetChild(2).GetComponent<Image>(); } SkillManager.instance.Do(info.callback, Player.instance.gameObject, gameObject); Player.instance.Msg_DeEP(new Player.Msg_DeEP_Parameter { value = info.valueEP, type = FloatCanvas.NumberType.Green}); }).OnComplete(() => { cooled = true; }).OnUpdate(() => { if (img) { img.fillAmount = 1 - a / info.coolTime; } }).SetUpdate(true).OnPause(()=> { timer = a; });
    }

    //鼠标悬停
    public override void OnPointerEnter(PointerEventData eventData)
    {
        // A skill button disables aButton and every other non-null slot, and enables only itself.
        if(gameObject.name != "aButton")
        {
            aButton.interactable = false;
            for (int i = 0;i<buttons.Length;i++)
            {
                if (buttons[i] == null) continue;
                if(buttons[i] == this)
                {
                    buttons[i].interactable = true;
                }else
                {
                    buttons[i].interactable = false;
                }
            }
        }else
        {
            aButton.interactable = true;
            // Stops before the last slot, so every other non-null button is disabled while aButton
            // stays enabled.
            for(int i = 0; i < buttons.Length - 1; i++)
            {
                if (buttons[i] == null) continue;
                buttons[i].interactable = false;
            }
        }
    }

    //黄色遮罩
    public void ShowOrangeMask(bool b)
    {
        if (gameObject.name == "aButton") return;
        Color color;
        // Tints the child 1 mask only when b is true and the skill cannot be used in a jump;
        // otherwise the mask becomes fully transparent.
        if (b&&!info.doJumping)
        {
            color = Color.HSVToRGB(0.0724234f, 1f, 1f);
        }else
        {
            color = new Color32(0, 0, 0, 0);
        }
        transform.GetChild(1).GetComponent<Image>().color = color;
    }

    /// <summary>
    /// Handler for the player's skill-busy event; it ignores doJumping and tints whenever b is
    /// true.
    /// </summary>
    public void ShowOrangeMaskMust(bool b)
    {
        if (gameObject.name == "aButton") return;
        Color color;
        if (b)
        {
            color = Color.HSVToRGB(0.0724234f, 1f, 1f);
        }
        else
        {
            color = new Color32(0, 0, 0, 0);
        }
        transform.GetChild(1).GetComponent<Image>().color = color;
    }
}
