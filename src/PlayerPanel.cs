/*
 * Switches between the controller view and the player panel, and between the player panel's skills
 * and items tabs.
 */
using UnityEngine;

public class PlayerPanel : MonoBehaviour {
	public PlayerSkillsPanel playerSkillsPanel;
	public ItemsPanel playerItemsPanel;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
		
	/// <summary>
	/// Reverses the portrait click. It swaps the two panels' positions back and resumes time. It
	/// then has the skills and items panels raise the events that rebuild the controller's skill
	/// and item buttons from their slots.
	/// </summary>
	public void OnControlPanelButtonClick () {
		GetComponent<AudioSource> ().Play();
		UICanvas.instance.playerPanel.GetComponent<RectTransform>().localPosition = UICanvas.instance.controllerPanel.GetComponent<RectTransform>().localPosition;
		UICanvas.instance.controllerPanel.GetComponent<RectTransform>().localPosition = Vector3.zero;
        Time.timeScale = 1;
		playerSkillsPanel.EventControllerPlayerAttackPanelUpdate ();
		playerItemsPanel.EventControllerPlayerItemPanelUpdate ();
	}
	/// <summary>
	/// Shows the skills tab and hides the items tab. Alpha, input and raycasts are switched
	/// together so the hidden tab takes no clicks.
	/// </summary>
	public void OnSkillButtonClick () {

		GetComponent<AudioSource> ().Play();
		playerItemsPanel.GetComponent<CanvasGroup> ().interactable = false;
		playerItemsPanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		playerItemsPanel.GetComponent<CanvasGroup> ().alpha = 0;
	
		playerSkillsPanel.GetComponent<CanvasGroup> ().interactable = true;
		playerSkillsPanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		playerSkillsPanel.GetComponent<CanvasGroup> ().alpha = 1;
	}

	public void OnItemButtonClick () {

		GetComponent<AudioSource> ().Play();
		playerItemsPanel.GetComponent<CanvasGroup> ().interactable = true;
		playerItemsPanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		playerItemsPanel.GetComponent<CanvasGroup> ().alpha = 1;

		playerSkillsPanel.GetComponent<CanvasGroup> ().interactable = false;
		playerSkillsPanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		playerSkillsPanel.GetComponent<CanvasGroup> ().alpha = 0;
	}
}
