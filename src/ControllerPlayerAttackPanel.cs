/*
 * Drives the in-game skill button bar. It rebuilds a button for each selected skill when the
 * skills panel reports one, greys out and disables skill buttons the player lacks EP for, marks
 * them while the player is jumping, and flips between two button panels. It listens to Player
 * events for status and EP changes and to the skills panel for rebuilds, and it also runs the EP
 * check every frame. skillButtons is the array these handlers share; it is indexed the same way as
 * skillButtonSolts and the skills panel's slots.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControllerPlayerAttackPanel : MonoBehaviour {
	private  Button cButton;//变身按钮
	private bool cStatus;//变身状态

	private  GameObject skillButtonsAPanel;
	private  GameObject skillButtonsBPanel;
	public GameObject[] skillButtonSolts;
	/// <summary>
	/// Entries are Button-derived components, and the EP check reads them as Button. Start
	/// configures index 8, so the array needs at least nine entries.
	/// </summary>
	public AttackButtonX[] skillButtons;

	public Material grayMaterial;
	public Material normalMaterial;
	// Use this for initialization
	void Start () {
		Player.instance.EventPlayerStatusChanged += OnPlayerStatusChanged;
		Player.instance.EventPlayerEPValueChaned +=OnPlayerEPChanged;
        
		// An AttackButtonX is assigned to a Button field here, so AttackButtonX derives from
		// Button.
		cButton = transform.FindChild("cButton").GetComponent<AttackButtonX>();

		skillButtonsAPanel = transform.FindChild("skillButtonsAPanel").gameObject;
		skillButtonsBPanel = transform.FindChild("skillButtonsBPanel").gameObject;

        UICanvas.instance.playerPanel.playerSkillsPanel.E_ControllerPlayerAttackPanelUpdate += OnControllerPlayerAttackPanelUpdateX;

        // Sets the skill data for the button at index 8 here instead of taking it from the skills
        // panel, so that element must already be assigned in the inspector.
        skillButtons[8].info.skillName = "Anim_Suit_ZuoLun_Attack";
        skillButtons[8].info.callback = "Anim_Suit_ZuoLun_Attack";
        skillButtons[8].info.doJumping = true;
        skillButtons[8].info.coolTime = 0.2f;
    }
    
	// Update is called once per frame
	void Update () {
        // Polls the current EP every frame, so button states follow EP even when the change event
        // is not raised.
        OnPlayerEPChanged(Player.instance.attribute.ep);
    }

	private  void OnControllerPlayerAttackPanelDataUpdate () {
	
	}

	public void OnCButtonClick () { 
		// Each click flips the state: true shows panel B and hides A, and false does the reverse.
		cStatus = !cStatus;
		if (cStatus) {
			SetSkillButtonAStatus (false);
			SetSkillButtonBStatus (true);
		}else {
			SetSkillButtonAStatus (true);
			SetSkillButtonBStatus (false);
		}

		// Swaps the two panels' sibling indices so their draw order flips on each click; later
		// siblings draw on top.
		int index = skillButtonsBPanel.transform.GetSiblingIndex ();
		skillButtonsBPanel.transform.SetSiblingIndex (skillButtonsAPanel.transform.GetSiblingIndex ());
		skillButtonsAPanel.transform.SetSiblingIndex (index);
	}

	/// <summary>
	/// Hiding sets alpha to 0 and turns off input and raycast blocking, so clicks pass through to
	/// whatever is beneath. Showing restores all three.
	/// </summary>
	private void SetSkillButtonBStatus (bool status) {
		skillButtonsBPanel.GetComponent<CanvasGroup>().interactable = status;
		skillButtonsBPanel.GetComponent<CanvasGroup>().blocksRaycasts = status;
		if (status == false) {
			skillButtonsBPanel.GetComponent<CanvasGroup>().alpha = 0;
		} else {
			skillButtonsBPanel.GetComponent<CanvasGroup>().alpha = 1;
		}
	}

	private void SetSkillButtonAStatus (bool status) {
		skillButtonsAPanel.GetComponent<CanvasGroup>().interactable = status;
		skillButtonsAPanel.GetComponent<CanvasGroup>().blocksRaycasts = status;
		if (status == false) {
			skillButtonsAPanel.GetComponent<CanvasGroup>().alpha = 0;
		} else {
			skillButtonsAPanel.GetComponent<CanvasGroup>().alpha = 1;
		}
	}

    /// <summary>
    /// Called through the skills panel event once for each filled slot. It builds a fresh button
    /// from the SkillButton resource, copies the icon's sprite, skill info and remaining cooldown
    /// timer, then places the button in skillButtonSolts[index].
    /// </summary>
    public void OnControllerPlayerAttackPanelUpdateX (int index, SkillIcon icon)
    {
        GameObject buttonPre = Resources.Load("SkillButton") as GameObject;

        GameObject sButton = Instantiate(buttonPre);
        sButton.GetComponent<Image>().sprite = icon.GetComponent<Image>().sprite;

        sButton.GetComponent<AttackButtonX>().info = icon.info;
        sButton.GetComponent<AttackButtonX>().timer = icon.timer;
        // Init runs after info and timer are copied but before iconp, pTrs and cTrs are set.
        sButton.GetComponent<AttackButtonX>().Init();
        sButton.GetComponent<AttackButtonX>().iconp = icon.transform.parent;
        sButton.GetComponent<AttackButtonX>().pTrs = icon.pTrs;
        sButton.GetComponent<AttackButtonX>().cTrs = icon.cTrs;

        sButton.transform.SetParent(this.skillButtonSolts[index].transform);
        sButton.transform.localPosition = Vector2.zero;
        sButton.transform.localScale = Vector2.one;
        
        // Overwrites the stored reference without destroying any older button;
        // DestoryAllSkillButton is run first when the player panel opens.
        skillButtons[index] = sButton.GetComponent<AttackButtonX>();
        
    }
	/// <summary>
	/// Only buttons tagged Skill are changed. The truth test on item skips empty or destroyed
	/// entries through Unity's object null check.
	/// </summary>
	public void OnPlayerStatusChanged (bool isJumping) {
        if (isJumping) {
            foreach (AttackButtonX item in skillButtons)
            {
                if (item && item.tag == "Skill") {
                    item.gameObject.GetComponent<AttackButtonX>().ShowOrangeMask(true);
                    item.GetComponent<AttackButtonX>().isJumping = true;

                }
            }
        }else {
            foreach (AttackButtonX item in skillButtons)
            {
                if (item && item.tag == "Skill") {
                    item.GetComponent<AttackButtonX>().isJumping = false;
                    item.gameObject.GetComponent<AttackButtonX>().ShowOrangeMask(false);
                }
            }
        }
	}

    /// <summary>
    /// A Skill button is disabled and given grayMaterial when the player's EP is below its
    /// info.valueEP; otherwise it is enabled with normalMaterial. For example, EP 30 against a cost
    /// of 40 greys it out, while EP 40 enables it. Each button needs a CanvasGroup.
    /// </summary>
    public void OnPlayerEPChanged(int value)
    {
        foreach (Button b in skillButtons)
        {
            if(b== null)
            {
                continue;
            }

            if (b.tag == "Skill")
            {
                int skillNeedValue = b.GetComponent<AttackButtonX>().info.valueEP;
                if (value < skillNeedValue)
                {
                    b.GetComponent<CanvasGroup>().blocksRaycasts = false;
                    b.GetComponent<CanvasGroup>().interactable = false;
                    b.image.material = grayMaterial;
                }
                else
                {
                    b.GetComponent<CanvasGroup>().blocksRaycasts = true;
                    b.GetComponent<CanvasGroup>().interactable = true;
                    b.image.material = normalMaterial;
                }
            }
        }
    }

    public void DestoryAllSkillButton()
    {
        // Destroys each stored button through DestoryMe and clears its entry, so later null checks
        // skip it.
        for (int i = 0; i < skillButtons.Length - 1; i++)
        {
            if (skillButtons[i] == null)
            {

            }
            else
            {
                skillButtons[i].GetComponent<AttackButtonX>().DestoryMe();
                skillButtons[i] = null;
            }
        }
    }
}
