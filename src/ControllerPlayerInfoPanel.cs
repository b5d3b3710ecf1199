/*
 * Shows the player's name and gold whenever Player raises its info update event, and handles the
 * portrait click that opens the player panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class ControllerPlayerInfoPanel : MonoBehaviour {
	private Image playerImage;

	private Text playerName;
	private Text playerMoney; 

    public string weaponName;//玩家当前装备的武器名

    // Use this for initialization
    void Start () {
        

		playerImage = transform.FindChild("playerImage").GetComponent<Image>();
		playerName = transform.FindChild("playerName").GetComponent<Text>();
		playerMoney = transform.FindChild("playerMoney").GetComponent<Text>();
        
        // Matches the weapon resource that PlayerSkillsPanel loads at start.
        weaponName = "Pistol_M1911";

        Player.instance.EventControllerPlayerInfoPanelDataUpdate += OnControllerPlayerInfoPanelDataUpdate;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Opens the player panel. It moves the controller panel to where the player panel sat, centres
	/// the player panel and pauses scaled time. It then destroys the equipped item icons, the
	/// controller item buttons, the selected skill icons and the skill buttons.
	/// </summary>
	public void OnPlayerImageClick () {
		playerImage.GetComponent<AudioSource> ().Play();
		UICanvas.instance.controllerPanel.GetComponent<RectTransform>().localPosition = UICanvas.instance.playerPanel.GetComponent<RectTransform>().localPosition;
		UICanvas.instance.playerPanel.GetComponent<RectTransform>().localPosition = Vector3.zero;

		Time.timeScale = 0;

		UICanvas.instance.playerPanel.playerItemsPanel.DestoryAllItemIcon ();
		UICanvas.instance.controllerPanel.statusPanel.DestortAllItemButtons ();

		UICanvas.instance.playerPanel.playerSkillsPanel.DestoryAllSkillIcon ();
		UICanvas.instance.controllerPanel.attackPanel.DestoryAllSkillButton ();
	}

	private void OnControllerPlayerInfoPanelDataUpdate () {
		Player p = Player.instance;

		playerName.text = p.name;
		playerMoney.text = p.gold.ToString();
	}
}
