/*
 * Fills the player panel's skill list from JSON resources and reports the chosen skills to the
 * controller. icons has 16 entries: 0 to 7 come from the weapon file and 8 to 15 from BaseSkills.
 * EventControllerPlayerAttackPanelUpdate reads skillSolts into selectedSkills and raises one event
 * for each filled slot, which ControllerPlayerAttackPanel turns into buttons.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerSkillsPanel : MonoBehaviour {
    public GameObject preS;
    public GameObject[] skillSolts;
	public SkillIcon[] selectedSkills;

    public SkillIcon[] icons;
    public GameObject[] iconSolts;

    // Use this for initialization
    void Start () {
        preS = transform.FindChild("selectedSkills").transform.Find("preS").gameObject;
		selectedSkills = new SkillIcon[8];
        
        icons = new SkillIcon[16];

        // Weapon skills load before base skills. The two fill separate index ranges, so neither
        // overwrites the other.
        SetWeaponSkills("Pistol_M1911");
        SetNormalSkills();
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyUp(KeyCode.A))
        {
            
        }
    }

    public event D_ControllerPlayerAttackPanelUpdate E_ControllerPlayerAttackPanelUpdate;

    public delegate void D_ControllerPlayerAttackPanelUpdate(int index, SkillIcon button);

	private  void OnControllerPlayerAttackPanelDataUpdate () {

    }

	public void EventControllerPlayerAttackPanelUpdate () {

        // skillSolts may hold at most 8 entries, the size of selectedSkills.
        for(int i=0;i< skillSolts.Length;i++)
        {
            if(skillSolts [i].transform.childCount == 0)
            {
                selectedSkills[i] = null;
            }
            else 
            {
                selectedSkills[i]= skillSolts[i].transform.GetChild(0).GetComponent<SkillIcon>();
                // Only filled slots raise the event, so a controller slot matching an empty skill
                // slot keeps whatever button it held. The event needs a subscriber.
                E_ControllerPlayerAttackPanelUpdate(i, selectedSkills[i]);
            }
        }



	}

    
    

	public void LoadData () {

	}

	public void SaveData () {

	}

    /// <summary>
    /// Replaces any icon already at iconIndex, destroying its game object. It then parents the new
    /// icon to iconSolts[iconIndex] with zero position and unit scale before calling LoadInit.
    /// </summary>
    public void AddSkillIIconInSkills (int iconIndex, SkillIcon icon)
    {
        if(icons[iconIndex] != null)
        {
            Destroy(icons[iconIndex].gameObject);
        }

        icons[iconIndex] = icon;

        icon.transform.SetParent(iconSolts[iconIndex].transform);
        icon.transform.localPosition = Vector2.zero;
        icon.transform.localScale = Vector2.one;
        icon.LoadInit();
    }

    public void SetWeaponSkills(string str)
    {
        // The string is a Resources path to a JSON TextAsset. Only its first 8 skills are read, so
        // it needs at least 8, and entries with a blank skillName leave their slot unchanged.
        TextAsset data = Resources.Load(str) as TextAsset;
        WeaponInfo weaponInfo = JsonUtility.FromJson(data.text, typeof(WeaponInfo)) as WeaponInfo;

        for (int i=0;i<8;i++)
        {
            if (weaponInfo.skills[i].skillName !="")
            {
                GameObject sIPre = Resources.Load("SkillIcon") as GameObject;
                GameObject sIO = Instantiate(sIPre);
                sIO.GetComponent<SkillIcon>().info = weaponInfo.skills[i];


                Sprite sprite = Resources.Load(weaponInfo.skills[i].skillIcon.ToString(), typeof(Sprite)) as Sprite;
                sIO.GetComponent<Image>().sprite = sprite;

                AddSkillIIconInSkills(i, sIO.GetComponent<SkillIcon>());
            }
        }
    }
    

    public void SetNormalSkills()
    {
        TextAsset data = Resources.Load("BaseSkills") as TextAsset;
        SkillsInfo skillInfo = JsonUtility.FromJson(data.text, typeof(SkillsInfo)) as SkillsInfo;

        for (int i = 0; i < 8; i++)
        {
            if (skillInfo.skills[i].skillName != "")
            {
                GameObject sIPre = Resources.Load("SkillIcon") as GameObject;
                GameObject sIO = Instantiate(sIPre);
                sIO.GetComponent<SkillIcon>().info = skillInfo.skills[i];


                Sprite sprite = Resources.Load(skillInfo.skills[i].skillIcon.ToString(), typeof(Sprite)) as Sprite;
                sIO.GetComponent<Image>().sprite = sprite;

                // Offset by 8 so base skills land after the weapon skills.
                AddSkillIIconInSkills(i + 8, sIO.GetComponent<SkillIcon>());
            }
        }
    }

    public void RemoveWeaponSkills ()
    {

    }

    public void DestoryAllSkillIcon ()
    {
        for (int i = 0; i < selectedSkills.Length; i++)
        {
            if(selectedSkills[i] == null)
            {
                continue;
            }
            else
            {
                // Destroys the icons cached by the last update; the array entries themselves are
                // not cleared.
                Destroy(selectedSkills[i].gameObject);
            }
        }
    }
}
