/*
 * Singleton canvas that swaps visibility with UICanvas and reports its skill slots through
 * E_SkillChanged.
 */
using UnityEngine;
public class PlayerCanvas : MonoBehaviour {
    public static PlayerCanvas instance;

    private CanvasGroup uiCG;
    private CanvasGroup playerCG;

	public GameObject[] skillSolts;
    private SkillButton[] skillIcons;

    public Transform preSolt;


    public delegate void D_SkillChanged(int soltId, SkillButton icon);

    public event D_SkillChanged E_SkillChanged;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start () {
        uiCG = UICanvas.instance.GetComponent<CanvasGroup>();
        playerCG = GetComponent<CanvasGroup>();
    }
	
	// Update is called once per frame
	void Update () {
        // skillIcons is only created here, as a fresh 8-entry array every frame. UpdateSkills
        // therefore needs at least one frame to have run and at most 8 skillSolts.
        skillIcons = new SkillButton[8];

        
    }

	/// <summary>
	/// Shows UICanvas and hides this canvas through their CanvasGroups, then reports the skill
	/// slots.
	/// </summary>
	public void ClosePanelButtonClick () { 
		uiCG.alpha = 1;
		uiCG.interactable = true;
		uiCG.blocksRaycasts = true;
		playerCG.alpha = 0;
		playerCG.interactable = false;
		playerCG.blocksRaycasts = false;

        UpdateSkills();
	}


	public void UpdateSkills () {
        for(int i=0;i<skillSolts.Length;i++)
        {
            if (skillSolts[i].transform .childCount == 0) {
                skillIcons[i] = null;
            } else {
                skillIcons[i] = skillSolts[i].transform.GetChild(0).GetComponent<SkillButton>();
            }
            // Raised for every slot, with null for an empty slot, so it needs a subscriber.
            E_SkillChanged(i, skillIcons[i]);
        }

    }
}
